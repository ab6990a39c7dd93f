namespace ZalleDor
{
    partial class frmFrequencyPrivileges
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                MainWorker.CompletedEnter -= EnterEvent;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrequencyPrivileges));
            this.btnDone = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.lblClass = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFrequenciesEffective = new System.Windows.Forms.Label();
            this.lblLine1 = new System.Windows.Forms.Label();
            this.lblRefereneceLabel = new System.Windows.Forms.Label();
            this.lblRigSpot = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmrStartThread = new System.Windows.Forms.Timer(this.components);
            this.chkShowSpots = new System.Windows.Forms.CheckBox();
            this.chkHFOnly = new System.Windows.Forms.CheckBox();
            this.chkOnTop = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDone.Location = new System.Drawing.Point(723, 803);
            this.btnDone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(110, 39);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "&Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(15, 6);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(171, 34);
            this.button2.TabIndex = 1;
            this.button2.Text = "&Novice";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.Location = new System.Drawing.Point(1003, 152);
            this.button3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(171, 34);
            this.button3.TabIndex = 2;
            this.button3.Text = "&Technician";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.Location = new System.Drawing.Point(192, 6);
            this.button4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(171, 34);
            this.button4.TabIndex = 3;
            this.button4.Text = "&Technician";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.Location = new System.Drawing.Point(369, 6);
            this.button5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(171, 34);
            this.button5.TabIndex = 4;
            this.button5.Text = "&General";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.Location = new System.Drawing.Point(546, 6);
            this.button6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(171, 34);
            this.button6.TabIndex = 5;
            this.button6.Text = "&Advanced";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.Location = new System.Drawing.Point(723, 6);
            this.button7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(171, 34);
            this.button7.TabIndex = 6;
            this.button7.Text = "&Extra";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // lblClass
            // 
            this.lblClass.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblClass.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblClass.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClass.ForeColor = System.Drawing.Color.White;
            this.lblClass.Location = new System.Drawing.Point(921, 6);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(619, 34);
            this.lblClass.TabIndex = 7;
            this.lblClass.Text = "Extra Frequency Privileges";
            this.lblClass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.ForestGreen;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(1235, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(302, 29);
            this.label2.TabIndex = 8;
            this.label2.Text = "PH";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Blue;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(918, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(302, 29);
            this.label1.TabIndex = 9;
            this.label1.Text = "CW";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFrequenciesEffective
            // 
            this.lblFrequenciesEffective.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblFrequenciesEffective.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrequenciesEffective.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequenciesEffective.ForeColor = System.Drawing.Color.White;
            this.lblFrequenciesEffective.Location = new System.Drawing.Point(12, 45);
            this.lblFrequenciesEffective.Name = "lblFrequenciesEffective";
            this.lblFrequenciesEffective.Size = new System.Drawing.Size(882, 29);
            this.lblFrequenciesEffective.TabIndex = 10;
            this.lblFrequenciesEffective.Text = "Frequencies Effective: ";
            this.lblFrequenciesEffective.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLine1
            // 
            this.lblLine1.BackColor = System.Drawing.Color.Black;
            this.lblLine1.Location = new System.Drawing.Point(12, 77);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new System.Drawing.Size(1525, 1);
            this.lblLine1.TabIndex = 11;
            // 
            // lblRefereneceLabel
            // 
            this.lblRefereneceLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefereneceLabel.Location = new System.Drawing.Point(1257, 115);
            this.lblRefereneceLabel.Name = "lblRefereneceLabel";
            this.lblRefereneceLabel.Size = new System.Drawing.Size(268, 30);
            this.lblRefereneceLabel.TabIndex = 12;
            this.lblRefereneceLabel.Text = "Reference Label for sizing.";
            this.lblRefereneceLabel.Visible = false;
            // 
            // lblRigSpot
            // 
            this.lblRigSpot.BackColor = System.Drawing.Color.Red;
            this.lblRigSpot.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRigSpot.ForeColor = System.Drawing.Color.White;
            this.lblRigSpot.Location = new System.Drawing.Point(1064, 93);
            this.lblRigSpot.Margin = new System.Windows.Forms.Padding(0);
            this.lblRigSpot.Name = "lblRigSpot";
            this.lblRigSpot.Size = new System.Drawing.Size(8, 8);
            this.lblRigSpot.TabIndex = 19;
            this.lblRigSpot.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrStartThread
            // 
            this.tmrStartThread.Interval = 300;
            this.tmrStartThread.Tick += new System.EventHandler(this.tmrStartThread_Tick);
            // 
            // chkShowSpots
            // 
            this.chkShowSpots.AutoSize = true;
            this.chkShowSpots.BackColor = System.Drawing.Color.MidnightBlue;
            this.chkShowSpots.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkShowSpots.ForeColor = System.Drawing.Color.White;
            this.chkShowSpots.Location = new System.Drawing.Point(716, 50);
            this.chkShowSpots.Name = "chkShowSpots";
            this.chkShowSpots.Size = new System.Drawing.Size(117, 20);
            this.chkShowSpots.TabIndex = 20;
            this.chkShowSpots.Text = "Show DX Spots";
            this.chkShowSpots.UseVisualStyleBackColor = false;
            this.chkShowSpots.CheckedChanged += new System.EventHandler(this.chkShowSpots_CheckedChanged);
            // 
            // chkHFOnly
            // 
            this.chkHFOnly.AutoSize = true;
            this.chkHFOnly.BackColor = System.Drawing.Color.MidnightBlue;
            this.chkHFOnly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkHFOnly.ForeColor = System.Drawing.Color.White;
            this.chkHFOnly.Location = new System.Drawing.Point(1450, 13);
            this.chkHFOnly.Name = "chkHFOnly";
            this.chkHFOnly.Size = new System.Drawing.Size(75, 20);
            this.chkHFOnly.TabIndex = 21;
            this.chkHFOnly.Text = "HF Only";
            this.chkHFOnly.UseVisualStyleBackColor = false;
            this.chkHFOnly.CheckedChanged += new System.EventHandler(this.chkHFOnly_CheckedChanged);
            // 
            // chkOnTop
            // 
            this.chkOnTop.AutoSize = true;
            this.chkOnTop.BackColor = System.Drawing.Color.MidnightBlue;
            this.chkOnTop.Checked = true;
            this.chkOnTop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOnTop.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOnTop.ForeColor = System.Drawing.Color.White;
            this.chkOnTop.Location = new System.Drawing.Point(930, 13);
            this.chkOnTop.Name = "chkOnTop";
            this.chkOnTop.Size = new System.Drawing.Size(68, 20);
            this.chkOnTop.TabIndex = 22;
            this.chkOnTop.Text = "On Top";
            this.chkOnTop.UseVisualStyleBackColor = false;
            this.chkOnTop.CheckedChanged += new System.EventHandler(this.chkOnTop_CheckedChanged);
            // 
            // frmFrequencyPrivileges
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1549, 855);
            this.Controls.Add(this.chkOnTop);
            this.Controls.Add(this.chkHFOnly);
            this.Controls.Add(this.chkShowSpots);
            this.Controls.Add(this.lblRigSpot);
            this.Controls.Add(this.lblRefereneceLabel);
            this.Controls.Add(this.lblLine1);
            this.Controls.Add(this.lblFrequenciesEffective);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblClass);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnDone);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmFrequencyPrivileges";
            this.Text = "Frequency Privileges  (Ctrl I)";
            this.Load += new System.EventHandler(this.frmFrequencyPrivileges_Load);
            this.ResizeBegin += new System.EventHandler(this.frmFrequencyPrivileges_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmFrequencyPrivileges_ResizeEnd);
            this.Click += new System.EventHandler(this.frmFrequencyPrivileges_Click);
            this.Resize += new System.EventHandler(this.frmFrequencyPrivileges_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label lblClass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFrequenciesEffective;
        private System.Windows.Forms.Label lblLine1;
        private System.Windows.Forms.Label lblRefereneceLabel;
        private System.Windows.Forms.Label lblRigSpot;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer tmrStartThread;
        private System.Windows.Forms.CheckBox chkShowSpots;
        private System.Windows.Forms.CheckBox chkHFOnly;
        private System.Windows.Forms.CheckBox chkOnTop;
    }
}
