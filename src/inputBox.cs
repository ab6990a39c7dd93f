using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class InputBox
    {
        private static readonly TextBox textBox = new TextBox();

        public static DialogResult Display(string title, string promptText, ref string value)
        {
            var form = new Form();
            var label = new Label();
            var buttonOk = new Button();
            var buttonCancel = new Button();
            var CurrentLogicalResolution = Screen.PrimaryScreen.WorkingArea;
            _ = CurrentLogicalResolution.Height / 1080f;

            form.Font = new Font("Arial", 10f, form.Font.Style, form.Font.Unit);
            form.Text = title;
            form.ControlBox = false;
            label.Text = promptText;
            textBox.Text = value;
            textBox.SelectionStart = 0;
            textBox.SelectionLength = textBox.TextLength;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Click += buttonCancel_Click;

            label.SetBounds(9, 14, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            var verticalMargin = label.Height;
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            verticalMargin = label.Height - verticalMargin;
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height + verticalMargin + 20);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            textBox.Top += verticalMargin + 20;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            form.Controls.Remove(textBox);
            var formFont = form.Font;
            form.Dispose();
            formFont.Dispose();
            return dialogResult;
        }

        private static void buttonCancel_Click(object sender, EventArgs e)
        {
            textBox.Text = "";
        }
    }
}
