/*
 * Dialog listing the PDF printers found by its controller and letting the user store one of them.
 * The constructor wires itself to a new controller before asking it to fill the list, and the
 * controller answers either with updatePdfPrinters or with a warning that disables Apply. Apply
 * hands the selection back to the controller for saving, and both buttons close the form.
 */
using ClrLib;
using weldavik.bridge;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BriroBex.View
{
    public partial class ChoosePdfPrinterView : Form, IChoosePdfPrinterView
    {
        Controller.IChoosePdfPrinterController controller;

        public ChoosePdfPrinterView(IDirectories directories, ILocalization localization)
        {
            InitializeComponent();
            // The view must be assigned before initPdfPrinterList, since the controller calls back
            // into View from it.
            this.controller = new Controller.ChoosePdfPrinterController(directories, localization);
            this.controller.View = this;
            this.setAllTexts(localization);
            this.controller.initPdfPrinterList();
        }

        private void setAllTexts(ILocalization localization)
        {
            this.Text = localization.localize("BriroBex", "PdfPrinter_Title");
            this.textBoxChoosePrinter.Text = localization.localize("BriroBex", "PdfPrinter_ChoosePrinter");
            this.buttonApply.Text = localization.localize("ClrLib", "OK");
            this.buttonCancel.Text = localization.localize("ClrLib", "CANCEL");
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            var choosedPdfPrinter = this.listBoxPdfPrinters.SelectedItem as string;
            
            // Nothing is saved without a selection, but the dialog closes either way, leaving the
            // stored entry as it was.
            if(!string.IsNullOrWhiteSpace(choosedPdfPrinter))
            {
                this.controller.saveChoosedPdfPrinter(choosedPdfPrinter);
            }
            this.Close();
        }

        public void updatePdfPrinters(IList<string> pdfPrinters)
        {
            this.listBoxPdfPrinters.Items.Clear();
            this.listBoxPdfPrinters.Items.AddRange(pdfPrinters.ToArray());
            this.listBoxPdfPrinters.SelectedIndex = 0;
        }

        public void warnAboutNonInstalledPdfPrinterFound(string title, string message)
        {
            new WeldavikMessageBox().Show(message, title, MessageBoxButtons.OK);
            this.buttonApply.Enabled = false;
        }
    }
}
