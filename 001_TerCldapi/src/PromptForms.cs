using System;
using System.Drawing;
using System.Windows.Forms;

namespace TerCldapi
{
    /// <summary>
    /// A small dialog with a text and a row of buttons; each button sets the result and closes.
    /// </summary>
    public abstract class PromptForm<TResult> : Form
    {
        private readonly FlowLayoutPanel _buttons;

        protected PromptForm(string text, TResult closedResult)
        {
            Result = closedResult;
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(0, 0, 0, 12) });
            _buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            layout.Controls.Add(_buttons);
            Controls.Add(layout);
        }

        public TResult Result { get; private set; }

        /// <summary>
        /// Buttons are laid out right to left in the order added.
        /// </summary>
        protected Button AddButton(string text, TResult result)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                Result = result;
                Close();
            };
            _buttons.Controls.Add(button);
            return button;
        }
    }

    /// <summary>
    /// Yes, Yes to all, No, No to all. Closing the window answers No.
    /// </summary>
    public class MessageBoxYesToAll : PromptForm<MessageBoxYesToAll.YesToAllResult>
    {
        public enum YesToAllResult { Yes, No, YesToAll, NoToAll }

        public MessageBoxYesToAll(string text) : base(text, YesToAllResult.No)
        {
            AddButton("No to all", YesToAllResult.NoToAll);
            AddButton("No", YesToAllResult.No);
            AddButton("Yes to all", YesToAllResult.YesToAll);
            AcceptButton = AddButton("Yes", YesToAllResult.Yes);
        }
    }

    /// <summary>
    /// Remove (from synchronization), Delete (from the project and the disk) or Cancel. Closing the
    /// window cancels.
    /// </summary>
    public class RemoveOrDeletePrompt : PromptForm<RemoveOrDeletePrompt.DialogResult>
    {
        public new enum DialogResult { Remove, Delete, Cancel }

        public RemoveOrDeletePrompt(string text) : base(text, DialogResult.Cancel)
        {
            CancelButton = AddButton("Cancel", DialogResult.Cancel);
            AddButton("Delete", DialogResult.Delete);
            RemoveButton = AddButton("Remove", DialogResult.Remove);
        }

        public Button RemoveButton { get; }
    }
}
