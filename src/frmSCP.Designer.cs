using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ZalleDor;

namespace ZalleDor
{
    public class frmSCP : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Timer tmrHideTitle;
        TextBox CallField = new TextBox();
        private System.Windows.Forms.RichTextBox rtbText;

        private delegate void SCPUpdate(string t);
        public frmSCP(System.Windows.Forms.TextBox c)
        {
            CallField = c;

            InitializeComponent();
        }

        
        private void UpdateTextBox(string pd, string scp, string call, int MatchFoundRTB)
        {
            try
            {
                rtbText.Text = "";

                if (pd.Length > 0)
                {
                    rtbText.SelectionBackColor = Color.DarkRed;
                    rtbText.AppendText(pd);
                }

                rtbText.SelectionBackColor = Color.DimGray;

                if (pd.Length > 0)
                {
                    rtbText.AppendText(" ");
                    if (MatchFoundRTB > -1)
                    {
                        MatchFoundRTB -= 1;
                    }
                }

                rtbText.AppendText(scp);

                if(scp.Length > 0 && MatchFoundRTB > -1)
                {
                    rtbText.SelectionStart = MatchFoundRTB;
                    rtbText.SelectionLength = call.Length;

                    if (pd.IndexOf(call + " ") > -1)
                    {
                        rtbText.SelectionBackColor = Color.LightYellow;
                        rtbText.SelectionColor = Color.Black;
                    }
                    else
                    {
                        rtbText.SelectionBackColor = Color.LightGreen;
                        rtbText.SelectionColor = Color.Black;
                    }
                }

                if (rtbText.TextLength > 0)
                {
                    rtbText.SelectionStart = 0;
                }
            }
            catch { }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void tmrHideTitle_Tick(object sender, EventArgs e)
        {
            tmrHideTitle.Enabled = false;
            this.FormBorderStyle = FormBorderStyle.None;
        }

        private void textBox1_MouseMove(object sender, MouseEventArgs e)
        {
            tmrHideTitle.Enabled = true;
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        }

        private void frmSCP_ResizeBegin(object sender, EventArgs e)
        {
            tmrHideTitle.Enabled = false;
        }

        private void frmSCP_ResizeEnd(object sender, EventArgs e)
        {
            tmrHideTitle.Enabled = true;
        }

        private void tmrHideTitle_Tick_1(object sender, EventArgs e)
        {
        }

        private void frmSCP_Load(object sender, EventArgs e)
        {
            ZalleDor.SuperCheckPartial.currentlyShowingForm = true;
            ZalleDor.SuperCheckPartial.UpdateFormSCP += new ZalleDor.SuperCheckPartial.SCPUpdate(this.UpdateTextBox);
            
            FormResize.Resize(this, 0, 0, 601, 214, true, true, "", false);
            FormResize.MakeFormPercentageSmaller(this, Variables.userFormSize, true);

            this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            this.Top = Screen.PrimaryScreen.WorkingArea.Height - this.Height;

            if (ZalleDor.SuperCheckPartial.frmTop < Screen.PrimaryScreen.WorkingArea.Height && ZalleDor.SuperCheckPartial.frmTop + ZalleDor.SuperCheckPartial.frmHeight > 0)
            {
                if (ZalleDor.SuperCheckPartial.frmLeft < Screen.PrimaryScreen.WorkingArea.Width && ZalleDor.SuperCheckPartial.frmWidth + ZalleDor.SuperCheckPartial.frmLeft > 0)
                {
                    this.Top = ZalleDor.SuperCheckPartial.frmTop;
                    this.Left= ZalleDor.SuperCheckPartial.frmLeft;
                    this.Height = ZalleDor.SuperCheckPartial.frmHeight;
                    this.Width = ZalleDor.SuperCheckPartial.frmWidth;
                }
            }

            rtbText.Width = ClientSize.Width;
            rtbText.Height = ClientSize.Height;
        }

        private void frmSCP_Resize(object sender, EventArgs e)
        {
            rtbText.Width = ClientSize.Width;
            rtbText.Height = ClientSize.Height;
        }

        private void frmSCP_FormClosed_1(object sender, FormClosedEventArgs e)
        {
            ZalleDor.SuperCheckPartial.currentlyShowingForm = false;

            ZalleDor.SuperCheckPartial.frmHeight = this.Height;
            ZalleDor.SuperCheckPartial.frmLeft = this.Left;
            ZalleDor.SuperCheckPartial.frmTop = this.Top;
            ZalleDor.SuperCheckPartial.frmWidth = this.Width;

            ZalleDor.SuperCheckPartial.SaveSettings();

            ZalleDor.SuperCheckPartial.UpdateFormSCP -= new ZalleDor.SuperCheckPartial.SCPUpdate(this.UpdateTextBox);
        }

        private void rtbText_DoubleClick(object sender, EventArgs e)
        {
            CallField.Text = rtbText.SelectedText.Trim();
            CallField.Focus();
        }

        private void rtbText_TextChanged(object sender, EventArgs e)
        {

        }

        private void frmSCP_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tmrHideTitle = new System.Windows.Forms.Timer(this.components);
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 0;

            // 
            // tmrHideTitle
            // 
            this.tmrHideTitle.Tick += new System.EventHandler(this.tmrHideTitle_Tick_1);
            // 
            // rtbText
            // 
            this.rtbText.BackColor = System.Drawing.Color.DimGray;
            this.rtbText.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.rtbText.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.rtbText.Location = new System.Drawing.Point(0, 0);
            this.rtbText.Name = "rtbText";
            this.rtbText.Size = new System.Drawing.Size(352, 148);
            this.rtbText.TabIndex = 0;
            this.rtbText.Text = "";
            this.rtbText.TextChanged += new System.EventHandler(this.rtbText_TextChanged);
            this.rtbText.DoubleClick += new System.EventHandler(this.rtbText_DoubleClick);
            // 
            // frmSCP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(601, 199);
            this.Controls.Add(this.rtbText);
            this.Font = new System.Drawing.Font("Arial", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmSCP";
            this.ShowInTaskbar = false;
            this.Text = "Super Check Partial";
            this.Activated += new System.EventHandler(this.frmSCP_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSCP_FormClosed_1);
            this.Load += new System.EventHandler(this.frmSCP_Load);
            this.Resize += new System.EventHandler(this.frmSCP_Resize);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
