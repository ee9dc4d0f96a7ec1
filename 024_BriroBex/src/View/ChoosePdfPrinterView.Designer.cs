namespace BriroBex.View
{
    partial class ChoosePdfPrinterView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoosePdfPrinterView));
            this.listBoxPdfPrinters = new System.Windows.Forms.ListBox();
            this.textBoxChoosePrinter = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxPdfPrinters
            // 
            this.listBoxPdfPrinters.FormattingEnabled = true;
            this.listBoxPdfPrinters.Location = new System.Drawing.Point(12, 87);
            this.listBoxPdfPrinters.Name = "listBoxPdfPrinters";
            this.listBoxPdfPrinters.Size = new System.Drawing.Size(238, 108);
            this.listBoxPdfPrinters.TabIndex = 1;
            // 
            // textBoxChoosePrinter
            // 
            this.textBoxChoosePrinter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxChoosePrinter.Location = new System.Drawing.Point(12, 12);
            this.textBoxChoosePrinter.Multiline = true;
            this.textBoxChoosePrinter.Name = "textBoxChoosePrinter";
            this.textBoxChoosePrinter.ReadOnly = true;
            this.textBoxChoosePrinter.Size = new System.Drawing.Size(238, 69);
            this.textBoxChoosePrinter.TabIndex = 2;
            this.textBoxChoosePrinter.TabStop = false;
            this.textBoxChoosePrinter.Text = "Choose Printer";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(17, 210);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(105, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(140, 210);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(105, 26);
            this.buttonApply.TabIndex = 4;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // ChoosePdfPrinterView
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(262, 248);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxChoosePrinter);
            this.Controls.Add(this.listBoxPdfPrinters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ChoosePdfPrinterView";
            this.Text = "Installed Printers";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBoxPdfPrinters;
        private System.Windows.Forms.TextBox textBoxChoosePrinter;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
    }
}
