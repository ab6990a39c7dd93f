/*
 * Read-only text viewer. Shows a block of text (CRLF line breaks) under a given caption in a
 * scrollable box with a Close button; Esc or Enter closes it. Used modally for the Cabrillo
 * cautions and warnings and for the shortcut list (Ctrl+O).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmViewText : Form
    {
        private TextBox txtView;

        private Panel pnlButtons;

        private Button btnClose;

        /// <summary>
        /// Shows text under the caption title. With wordWrap false (what both callers pass) lines
        /// are kept whole and a horizontal scroll bar appears for long ones, so Cabrillo QSO lines
        /// quoted in a warning stay on one line; with true, lines wrap at the window edge.
        /// </summary>
        public frmViewText(string text, string title, bool wordWrap)
        {
            InitializeComponent();
            Text = title;
            txtView.WordWrap = wordWrap;
            txtView.ScrollBars = wordWrap ? ScrollBars.Vertical : ScrollBars.Both;
            txtView.Text = text;
        }

        private void frmViewText_Shown(object sender, EventArgs e)
        {
            // Without this the whole text would show selected; the caret goes to the start and
            // focus to Close, so Enter or Esc closes at once.
            txtView.SelectionStart = 0;
            txtView.SelectionLength = 0;
            btnClose.Focus();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.txtView = new TextBox();
            this.pnlButtons = new Panel();
            this.btnClose = new Button();
            this.pnlButtons.SuspendLayout();
            base.SuspendLayout();
            this.txtView.BackColor = SystemColors.Window;
            this.txtView.Dock = DockStyle.Fill;
            this.txtView.Font = new Font("Courier New", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtView.Multiline = true;
            this.txtView.Name = "txtView";
            this.txtView.ReadOnly = true;
            this.txtView.TabIndex = 1;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(640, 50);
            this.pnlButtons.TabIndex = 0;
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(530, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 32);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AcceptButton = this.btnClose;
            base.CancelButton = this.btnClose;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(640, 480);
            base.Controls.Add(this.txtView);
            base.Controls.Add(this.pnlButtons);
            this.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.MaximizeBox = true;
            base.MinimizeBox = false;
            this.MinimumSize = new Size(300, 200);
            base.Name = "frmViewText";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.Shown += new EventHandler(this.frmViewText_Shown);
            this.pnlButtons.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
