/*
 * Lets the user type the exact lower and upper frequency (MHz) of the band map's zoom. The band
 * map sets lower and upper before ShowDialog and reads them back afterwards whatever the result,
 * so they change only when OK is pressed with a valid pair (lower below upper); Cancel, Esc and
 * the close box leave them as they were.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmZoomSettings : Form
    {
        /// <summary>
        /// Upper zoom limit in MHz, read and written by the caller.
        /// </summary>
        public double upper;

        /// <summary>
        /// Lower zoom limit in MHz, read and written by the caller.
        /// </summary>
        public double lower;

        private Label lblLower;

        private TextBox txtLower;

        private Label lblUpper;

        private TextBox txtUpper;

        private Button btnOK;

        private Button btnCancel;

        public frmZoomSettings()
        {
            InitializeComponent();
        }

        private void frmZoomSettings_Load(object sender, EventArgs e)
        {
            // The fields are set by the caller after the constructor, so the boxes are filled here.
            txtLower.Text = lower.ToString("0.000###");
            txtUpper.Text = upper.ToString("0.000###");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double newLower;
            double newUpper;
            if (!TryParseMHz(txtLower.Text, out newLower) || !TryParseMHz(txtUpper.Text, out newUpper))
            {
                MessageBox.Show("Please enter both limits as frequencies in MHz, for example 14.000 and 14.350.", "Zoom", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (newLower <= 0.0 || newLower >= newUpper)
            {
                MessageBox.Show("The lower limit must be above zero and below the upper limit.", "Zoom", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            lower = newLower;
            upper = newUpper;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Reads a frequency in MHz in the user's number format (the band map shows the limits
        /// with group separators, e.g. 1,296.000), falling back to the invariant format.
        /// </summary>
        private static bool TryParseMHz(string s, out double value)
        {
            s = s.Trim();
            return double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value)
                || double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
        }

        private void InitializeComponent()
        {
            this.lblLower = new Label();
            this.txtLower = new TextBox();
            this.lblUpper = new Label();
            this.txtUpper = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblLower.AutoSize = true;
            this.lblLower.Location = new Point(20, 23);
            this.lblLower.Name = "lblLower";
            this.lblLower.Size = new Size(120, 19);
            this.lblLower.TabIndex = 0;
            this.lblLower.Text = "Lower (MHz)";
            this.txtLower.Location = new Point(150, 20);
            this.txtLower.Name = "txtLower";
            this.txtLower.Size = new Size(120, 26);
            this.txtLower.TabIndex = 1;
            this.txtLower.TextAlign = HorizontalAlignment.Right;
            this.lblUpper.AutoSize = true;
            this.lblUpper.Location = new Point(20, 63);
            this.lblUpper.Name = "lblUpper";
            this.lblUpper.Size = new Size(120, 19);
            this.lblUpper.TabIndex = 2;
            this.lblUpper.Text = "Upper (MHz)";
            this.txtUpper.Location = new Point(150, 60);
            this.txtUpper.Name = "txtUpper";
            this.txtUpper.Size = new Size(120, 26);
            this.txtUpper.TabIndex = 3;
            this.txtUpper.TextAlign = HorizontalAlignment.Right;
            this.btnOK.Location = new Point(40, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(100, 32);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(155, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 32);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(295, 160);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.txtUpper);
            base.Controls.Add(this.lblUpper);
            base.Controls.Add(this.txtLower);
            base.Controls.Add(this.lblLower);
            this.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmZoomSettings";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zoom";
            base.Load += new EventHandler(this.frmZoomSettings_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
