using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace ZalleDor
{
    public class frmSuperCPSettings: Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkSA;
        private System.Windows.Forms.CheckBox chkOC;
        private System.Windows.Forms.CheckBox chkNA;
        private System.Windows.Forms.CheckBox chkEU;
        private System.Windows.Forms.CheckBox chkAS;
        private System.Windows.Forms.CheckBox chkAF;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbFloatingForm;
        private System.Windows.Forms.RadioButton rbPossibleDuplicates;
        private System.Windows.Forms.Label lblCallsCount;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label lblLastUpload;

        public frmSuperCPSettings()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ZalleDor.SuperCheckPartial.SCPEnabled = chkEnable.Checked;
            ZalleDor.SuperCheckPartial.contAFDisplay = chkAF.Checked;
            ZalleDor.SuperCheckPartial.contASDisplay = chkAS.Checked;
            ZalleDor.SuperCheckPartial.contEUDisplay = chkEU.Checked;
            ZalleDor.SuperCheckPartial.contNADisplay = chkNA.Checked;
            ZalleDor.SuperCheckPartial.contOCDisplay = chkOC.Checked;
            ZalleDor.SuperCheckPartial.contSADisplay = chkSA.Checked;
            ZalleDor.SuperCheckPartial.showResultsOnSeperateForm = rbFloatingForm.Checked;

            ZalleDor.SuperCheckPartial.SaveSettings();

            if (ZalleDor.SuperCheckPartial.SCPEnabled == true && ZalleDor.SuperCheckPartial.SCPList == null)
            {
                ZalleDor.SuperCheckPartial.OpenSCPFile();
            }

            // Closed, not disposed: disposing it inside ShowDialog left the main form disabled under Mono.
            this.Close();
        }

        private void frmSuperCPSettings_Load(object sender, EventArgs e)
        {
            FormResize.Resize(this, 0, 0, 582, 576, true, true, "", false);

            if (ZalleDor.SuperCheckPartial.CheckIfFileExists() == false)
            {
                if (MessageBox.Show("To implement this feature, you will need the Super Check Partial master file.  Would you like to download the file now?", "Download Super Check Partial File?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ZalleDor.SuperCheckPartial.DownloadSPCFile();
                }
            }

            chkEnable.Checked = ZalleDor.SuperCheckPartial.SCPEnabled;
            chkAF.Checked = ZalleDor.SuperCheckPartial.contAFDisplay;
            chkAS.Checked = ZalleDor.SuperCheckPartial.contASDisplay;
            chkEU.Checked = ZalleDor.SuperCheckPartial.contEUDisplay;
            chkNA.Checked = ZalleDor.SuperCheckPartial.contNADisplay;
            chkOC.Checked = ZalleDor.SuperCheckPartial.contOCDisplay;
            chkSA.Checked = ZalleDor.SuperCheckPartial.contSADisplay;
            rbFloatingForm.Checked = ZalleDor.SuperCheckPartial.showResultsOnSeperateForm;

            string s = "The Super Check Partial database contains call signs of active contesters.  You'll find lots more details here:\r\n\r\n";
            s = s + "http://www.supercheckpartial.com/\r\n\r\n";
            s = s + "The idea is that as you start to type a call, all the similar calls of active contesters are displayed, which can help you to determine the call you are trying to work. The search is performed as you type the call, provided the field is longer than one character.  The period (.) and question mark (?) can be used as wildcards.\r\n\r\n";
            s = s + "Check the check box below to enable this feature.  With Super check partial enabled, the possible dupes display will also list super check partial calls, in addition to the possible duplicates.  Possible duplicates will display first with a White font and Red back color, followed by the super check partials with a Black font and Gray back color.\r\n\r\n";
            s = s + "Alternatively, you can display the results in a floating form that you can position and resize to your preference.  Click the floating form option below to use the floating form instead of the possible duplicates control.\r\n\r\n";
            s = s + "You can filter the super check partial calls by continent as selected on this form.  This is handy for seeing applicable calls for DX vs state side contests.\r\n\r\n";
            s = s + "The 'Any Portion' option on the Possible Duplicates label will affect how both the possible duplicate and super check partial calls are filtered.\r\n\r\n";
            s = s + "The database used is master.scp.  You only need to download the file once for all my software to access it.  When you download the file, it is saved to:\r\n\r\n";
            s = s + MainWorker.userPathShared + "\\MASTER.SCP";
            s = s + "\r\n\r\nAny similar database will work, provided it is ASCII formatted and contains one call sign per line.\r\n\r\n";
            s = s + "After you complete the contest, if you would like to add the calls that you worked to the Super Check Partial database, first write your Cabrillo file (File > Write Cabrillo).  Then click the Submit Cabrillo to SCP button here and select the Cabrillo file that you created.\r\n\r\n";

            textBox1.Text = s;

            if (ZalleDor.SuperCheckPartial.SCPList != null)
            {
                lblCallsCount.Text = "Current file on your PC contains " + ZalleDor.SuperCheckPartial.SCPList.Count.ToString("N0") + " calls.";
            }

            if (ZalleDor.SuperCheckPartial.LastSCPUploadDate.Length == 0)
            {
                lblLastUpload.Visible = false;
            }
            else
            {
                lblLastUpload.Visible = true;
                lblLastUpload.Text = "Last upload: " + ZalleDor.SuperCheckPartial.LastSCPUploadDate;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            ZalleDor.SuperCheckPartial.DownloadSPCFile();


            if (ZalleDor.SuperCheckPartial.SCPList != null)
            {
                lblCallsCount.Text = "Current file on your PC contains " + ZalleDor.SuperCheckPartial.SCPList.Count.ToString("N0") + " calls.";
                chkEnable.Checked = true;
            }

            button1.Focus();
        }

        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            if(chkEnable.Checked == true && ZalleDor.SuperCheckPartial.SCPList == null)
            {
                if (ZalleDor.SuperCheckPartial.CheckIfFileExists() == true)
                {
                    if (ZalleDor.SuperCheckPartial.SCPList == null)
                    {
                        ZalleDor.SuperCheckPartial.OpenSCPFile();
                    }

                    if (ZalleDor.SuperCheckPartial.SCPList != null)
                    {
                        lblCallsCount.Text = "Current file on your PC contains " + ZalleDor.SuperCheckPartial.SCPList.Count.ToString("N0") + " calls.";
                    }
                }
                else
                {
                    MessageBox.Show("To implement this feature, you will need the Super Check Partial master file.  Please click the download button to download the file.", "Please Download Super Check Partial.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private async void btnSubmit_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = MainWorker.userPathSettings;
                ofd.Filter = "Cabrillo files (*.log)|*.log";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string s = await MiscellaneousFunctions.UploadLogToSCP(ofd.FileName, false);

                    MessageBox.Show("Upload result:\r\n" + s, "Upload SCP Result", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    ZalleDor.SuperCheckPartial.LastSCPUploadDate = DateTime.UtcNow.ToString("yyyy/MM/dd");

                    lblLastUpload.Visible = true;
                    lblLastUpload.Text = "Last upload: " + ZalleDor.SuperCheckPartial.LastSCPUploadDate;
                }
            }

            button1.Focus();
        }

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
            this.button1 = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkSA = new System.Windows.Forms.CheckBox();
            this.chkOC = new System.Windows.Forms.CheckBox();
            this.chkNA = new System.Windows.Forms.CheckBox();
            this.chkEU = new System.Windows.Forms.CheckBox();
            this.chkAS = new System.Windows.Forms.CheckBox();
            this.chkAF = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbFloatingForm = new System.Windows.Forms.RadioButton();
            this.rbPossibleDuplicates = new System.Windows.Forms.RadioButton();
            this.lblCallsCount = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.lblLastUpload = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Arial", 12F);
            this.button1.Location = new System.Drawing.Point(243, 537);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Done";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Font = new System.Drawing.Font("Arial", 12F);
            this.btnDownload.Location = new System.Drawing.Point(15, 342);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(252, 31);
            this.btnDownload.TabIndex = 1;
            this.btnDownload.Text = "Download Latest Master File";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.chkEnable.Location = new System.Drawing.Point(156, 394);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(236, 23);
            this.chkEnable.TabIndex = 2;
            this.chkEnable.Text = "&Enable Super Check Partial";
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F);
            this.label1.Location = new System.Drawing.Point(60, 439);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 44);
            this.label1.TabIndex = 3;
            this.label1.Text = "Include calls from the following continents:";
            // 
            // chkSA
            // 
            this.chkSA.AutoSize = true;
            this.chkSA.Checked = true;
            this.chkSA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSA.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkSA.Location = new System.Drawing.Point(167, 509);
            this.chkSA.Name = "chkSA";
            this.chkSA.Size = new System.Drawing.Size(46, 21);
            this.chkSA.TabIndex = 29;
            this.chkSA.Text = "SA";
            this.chkSA.UseVisualStyleBackColor = true;
            // 
            // chkOC
            // 
            this.chkOC.AutoSize = true;
            this.chkOC.Checked = true;
            this.chkOC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOC.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkOC.Location = new System.Drawing.Point(167, 486);
            this.chkOC.Name = "chkOC";
            this.chkOC.Size = new System.Drawing.Size(50, 21);
            this.chkOC.TabIndex = 28;
            this.chkOC.Text = "OC";
            this.chkOC.UseVisualStyleBackColor = true;
            // 
            // chkNA
            // 
            this.chkNA.AutoSize = true;
            this.chkNA.Checked = true;
            this.chkNA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNA.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkNA.Location = new System.Drawing.Point(114, 509);
            this.chkNA.Name = "chkNA";
            this.chkNA.Size = new System.Drawing.Size(46, 21);
            this.chkNA.TabIndex = 27;
            this.chkNA.Text = "NA";
            this.chkNA.UseVisualStyleBackColor = true;
            // 
            // chkEU
            // 
            this.chkEU.AutoSize = true;
            this.chkEU.Checked = true;
            this.chkEU.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEU.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkEU.Location = new System.Drawing.Point(114, 486);
            this.chkEU.Name = "chkEU";
            this.chkEU.Size = new System.Drawing.Size(47, 21);
            this.chkEU.TabIndex = 26;
            this.chkEU.Text = "EU";
            this.chkEU.UseVisualStyleBackColor = true;
            // 
            // chkAS
            // 
            this.chkAS.AutoSize = true;
            this.chkAS.Checked = true;
            this.chkAS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAS.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkAS.Location = new System.Drawing.Point(62, 509);
            this.chkAS.Name = "chkAS";
            this.chkAS.Size = new System.Drawing.Size(46, 21);
            this.chkAS.TabIndex = 25;
            this.chkAS.Text = "AS";
            this.chkAS.UseVisualStyleBackColor = true;
            // 
            // chkAF
            // 
            this.chkAF.AutoSize = true;
            this.chkAF.Checked = true;
            this.chkAF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAF.Font = new System.Drawing.Font("Arial", 11.25F);
            this.chkAF.Location = new System.Drawing.Point(62, 486);
            this.chkAF.Name = "chkAF";
            this.chkAF.Size = new System.Drawing.Size(45, 21);
            this.chkAF.TabIndex = 24;
            this.chkAF.Text = "AF";
            this.chkAF.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Arial", 12F);
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(552, 240);
            this.textBox1.TabIndex = 44;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(2, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(576, 1);
            this.label2.TabIndex = 45;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(2, 572);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(576, 1);
            this.label3.TabIndex = 46;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(2, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1, 570);
            this.label4.TabIndex = 47;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(577, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(1, 570);
            this.label5.TabIndex = 48;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbFloatingForm);
            this.groupBox1.Controls.Add(this.rbPossibleDuplicates);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F);
            this.groupBox1.Location = new System.Drawing.Point(325, 439);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 91);
            this.groupBox1.TabIndex = 49;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display Results:";
            // 
            // rbFloatingForm
            // 
            this.rbFloatingForm.AutoSize = true;
            this.rbFloatingForm.Location = new System.Drawing.Point(6, 53);
            this.rbFloatingForm.Name = "rbFloatingForm";
            this.rbFloatingForm.Size = new System.Drawing.Size(123, 22);
            this.rbFloatingForm.TabIndex = 1;
            this.rbFloatingForm.TabStop = true;
            this.rbFloatingForm.Text = "Floating Form";
            this.rbFloatingForm.UseVisualStyleBackColor = true;
            // 
            // rbPossibleDuplicates
            // 
            this.rbPossibleDuplicates.AutoSize = true;
            this.rbPossibleDuplicates.Checked = true;
            this.rbPossibleDuplicates.Location = new System.Drawing.Point(6, 25);
            this.rbPossibleDuplicates.Name = "rbPossibleDuplicates";
            this.rbPossibleDuplicates.Size = new System.Drawing.Size(165, 22);
            this.rbPossibleDuplicates.TabIndex = 0;
            this.rbPossibleDuplicates.TabStop = true;
            this.rbPossibleDuplicates.Text = "Possible Duplicates";
            this.rbPossibleDuplicates.UseVisualStyleBackColor = true;
            // 
            // lblCallsCount
            // 
            this.lblCallsCount.Font = new System.Drawing.Font("Arial", 11.25F);
            this.lblCallsCount.Location = new System.Drawing.Point(12, 255);
            this.lblCallsCount.Name = "lblCallsCount";
            this.lblCallsCount.Size = new System.Drawing.Size(555, 25);
            this.lblCallsCount.TabIndex = 50;
            this.lblCallsCount.Text = "Current file on your PC contains 0 calls. (Must be enabled for current count)";
            this.lblCallsCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F);
            this.label6.Location = new System.Drawing.Point(9, 295);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(555, 34);
            this.label6.TabIndex = 51;
            this.label6.Text = "This total may be slightly less than the number listed on the SCP website as docu" +
    "mentation lines are removed.";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Font = new System.Drawing.Font("Arial", 12F);
            this.btnSubmit.Location = new System.Drawing.Point(294, 342);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(270, 31);
            this.btnSubmit.TabIndex = 52;
            this.btnSubmit.Text = "Submit Cabrillo to SCP";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // lblLastUpload
            // 
            this.lblLastUpload.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblLastUpload.Location = new System.Drawing.Point(294, 376);
            this.lblLastUpload.Name = "lblLastUpload";
            this.lblLastUpload.Size = new System.Drawing.Size(270, 18);
            this.lblLastUpload.TabIndex = 53;
            this.lblLastUpload.Text = "Last uploaded: ";
            this.lblLastUpload.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmSuperCPSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(582, 576);
            this.ControlBox = false;
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblCallsCount);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.chkSA);
            this.Controls.Add(this.chkOC);
            this.Controls.Add(this.chkNA);
            this.Controls.Add(this.chkEU);
            this.Controls.Add(this.chkAS);
            this.Controls.Add(this.chkAF);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblLastUpload);
            this.Font = new System.Drawing.Font("Arial", 12F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSuperCPSettings";
            this.ShowInTaskbar = false;
            this.Text = "Super Check Partial";
            this.Load += new System.EventHandler(this.frmSuperCPSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
