using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ZalleDor
{
    partial class frmADIFExportMapping : Form
    {
        private System.ComponentModel.IContainer components;
        private Button button1;
        private Label label1;
        private CheckBox chkPHtoSSB;
        private CheckBox chkDIGtoRTTY;
        private CheckBox chkPHtoFM;
        private TextBox txtComment;
        private Label label2;
        private CheckBox chkDIGtoPSK;
        private CheckBox chkRTTYyoDIG;
        private Label label3;
        private TextBox txtPowerOutput;
        private Button button2;
        private CheckBox chkAllToCQPHorDIG;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private CheckBox chkDigToUserSpec;
        private TextBox txtDigUserDefined;
        private CheckBox chkUserCallInsteadOfOperatorCall;
        private CheckBox chkLeaveOperatorBlank;
        private Label label9;
        private Label label10;
        private CheckBox chkAddStationCall;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmADIFExportMapping));
            this.button1 = new Button();
            this.label1 = new Label();
            this.chkPHtoSSB = new CheckBox();
            this.chkDIGtoRTTY = new CheckBox();
            this.chkPHtoFM = new CheckBox();
            this.txtComment = new TextBox();
            this.label2 = new Label();
            this.chkDIGtoPSK = new CheckBox();
            this.chkRTTYyoDIG = new CheckBox();
            this.label3 = new Label();
            this.txtPowerOutput = new TextBox();
            this.button2 = new Button();
            this.chkAllToCQPHorDIG = new CheckBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.chkDigToUserSpec = new CheckBox();
            this.txtDigUserDefined = new TextBox();
            this.chkUserCallInsteadOfOperatorCall = new CheckBox();
            this.chkLeaveOperatorBlank = new CheckBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.chkAddStationCall = new CheckBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.button1.Location = new Point(275, 523);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(115, 38);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Continue";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.label1.Location = new Point(13, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(427, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Map the primary mode field for export as follows:";
            // 
            // chkPHtoSSB
            // 
            this.chkPHtoSSB.AutoSize = true;
            this.chkPHtoSSB.Checked = true;
            this.chkPHtoSSB.CheckState = CheckState.Checked;
            this.chkPHtoSSB.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkPHtoSSB.Location = new Point(51, 181);
            this.chkPHtoSSB.Name = "chkPHtoSSB";
            this.chkPHtoSSB.Size = new System.Drawing.Size(97, 21);
            this.chkPHtoSSB.TabIndex = 2;
            this.chkPHtoSSB.Text = "PH to SSB";
            this.chkPHtoSSB.UseVisualStyleBackColor = true;
            this.chkPHtoSSB.CheckedChanged += new System.EventHandler(this.chkPHtoSSB_CheckedChanged);
            // 
            // chkDIGtoRTTY
            // 
            this.chkDIGtoRTTY.AutoSize = true;
            this.chkDIGtoRTTY.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkDIGtoRTTY.Location = new Point(290, 146);
            this.chkDIGtoRTTY.Name = "chkDIGtoRTTY";
            this.chkDIGtoRTTY.Size = new System.Drawing.Size(110, 21);
            this.chkDIGtoRTTY.TabIndex = 4;
            this.chkDIGtoRTTY.Text = "DIG to RTTY";
            this.chkDIGtoRTTY.UseVisualStyleBackColor = true;
            this.chkDIGtoRTTY.CheckedChanged += new System.EventHandler(this.chkDIGtoRTTY_CheckedChanged);
            // 
            // chkPHtoFM
            // 
            this.chkPHtoFM.AutoSize = true;
            this.chkPHtoFM.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkPHtoFM.Location = new Point(51, 216);
            this.chkPHtoFM.Name = "chkPHtoFM";
            this.chkPHtoFM.Size = new System.Drawing.Size(87, 21);
            this.chkPHtoFM.TabIndex = 3;
            this.chkPHtoFM.Text = "PH to FM";
            this.chkPHtoFM.UseVisualStyleBackColor = true;
            this.chkPHtoFM.CheckedChanged += new System.EventHandler(this.chkPHtoFM_CheckedChanged);
            // 
            // txtComment
            // 
            this.txtComment.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.txtComment.Location = new Point(14, 474);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(440, 25);
            this.txtComment.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.label2.Location = new Point(14, 445);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(440, 26);
            this.label2.TabIndex = 13;
            this.label2.Text = "Comment field for each exported QSO record (optional):";
            // 
            // chkDIGtoPSK
            // 
            this.chkDIGtoPSK.AutoSize = true;
            this.chkDIGtoPSK.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkDIGtoPSK.Location = new Point(290, 181);
            this.chkDIGtoPSK.Name = "chkDIGtoPSK";
            this.chkDIGtoPSK.Size = new System.Drawing.Size(118, 21);
            this.chkDIGtoPSK.TabIndex = 5;
            this.chkDIGtoPSK.Text = "DIG to PSK31";
            this.chkDIGtoPSK.UseVisualStyleBackColor = true;
            this.chkDIGtoPSK.CheckedChanged += new System.EventHandler(this.chkDIGtoPSK_CheckedChanged);
            // 
            // chkRTTYyoDIG
            // 
            this.chkRTTYyoDIG.AutoSize = true;
            this.chkRTTYyoDIG.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkRTTYyoDIG.Location = new Point(290, 216);
            this.chkRTTYyoDIG.Name = "chkRTTYyoDIG";
            this.chkRTTYyoDIG.Size = new System.Drawing.Size(110, 21);
            this.chkRTTYyoDIG.TabIndex = 6;
            this.chkRTTYyoDIG.Text = "RTTY to DIG";
            this.chkRTTYyoDIG.UseVisualStyleBackColor = true;
            this.chkRTTYyoDIG.CheckedChanged += new System.EventHandler(this.chkRTTYyoDIG_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.label3.Location = new Point(13, 397);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(225, 21);
            this.label3.TabIndex = 12;
            this.label3.Text = "Your power output (optional):";
            // 
            // txtPowerOutput
            // 
            this.txtPowerOutput.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.txtPowerOutput.Location = new Point(290, 394);
            this.txtPowerOutput.Name = "txtPowerOutput";
            this.txtPowerOutput.Size = new System.Drawing.Size(100, 25);
            this.txtPowerOutput.TabIndex = 12;
            this.txtPowerOutput.KeyPress += new KeyPressEventHandler(this.txtPowerOutput_KeyPress);
            // 
            // button2
            // 
            this.button2.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.button2.Location = new Point(71, 523);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(115, 38);
            this.button2.TabIndex = 14;
            this.button2.Text = "&Help";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // chkAllToCQPHorDIG
            // 
            this.chkAllToCQPHorDIG.AutoSize = true;
            this.chkAllToCQPHorDIG.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkAllToCQPHorDIG.Location = new Point(51, 146);
            this.chkAllToCQPHorDIG.Name = "chkAllToCQPHorDIG";
            this.chkAllToCQPHorDIG.Size = new System.Drawing.Size(161, 21);
            this.chkAllToCQPHorDIG.TabIndex = 1;
            this.chkAllToCQPHorDIG.Text = "All to CW, PH or DIG";
            this.chkAllToCQPHorDIG.UseVisualStyleBackColor = true;
            this.chkAllToCQPHorDIG.CheckedChanged += new System.EventHandler(this.chkAllToCQPHorDIG_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.label4.Location = new Point(10, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(445, 91);
            this.label4.TabIndex = 14;
            this.label4.Text = "If you are exporting to another FENVIDEX contesting program, leave the check  boxes below blank.  If to AC Log, another general logging program or for upload to LoTW, map the mode appropriately.";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Black;
            this.label5.Location = new Point(2, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(1, 568);
            this.label5.TabIndex = 74;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Black;
            this.label6.Location = new Point(463, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 568);
            this.label6.TabIndex = 75;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Black;
            this.label7.Location = new Point(2, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(462, 1);
            this.label7.TabIndex = 76;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.Location = new Point(2, 570);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(462, 1);
            this.label8.TabIndex = 77;
            // 
            // chkDigToUserSpec
            // 
            this.chkDigToUserSpec.AutoSize = true;
            this.chkDigToUserSpec.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkDigToUserSpec.Location = new Point(51, 251);
            this.chkDigToUserSpec.Name = "chkDigToUserSpec";
            this.chkDigToUserSpec.Size = new System.Drawing.Size(208, 21);
            this.chkDigToUserSpec.TabIndex = 7;
            this.chkDigToUserSpec.Text = "DIG to user specified mode:";
            this.chkDigToUserSpec.UseVisualStyleBackColor = true;
            this.chkDigToUserSpec.CheckedChanged += new System.EventHandler(this.chkDigToUserSpec_CheckedChanged);
            // 
            // txtDigUserDefined
            // 
            this.txtDigUserDefined.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.txtDigUserDefined.Location = new Point(290, 249);
            this.txtDigUserDefined.Name = "txtDigUserDefined";
            this.txtDigUserDefined.Size = new System.Drawing.Size(100, 25);
            this.txtDigUserDefined.TabIndex = 8;
            this.txtDigUserDefined.KeyPress += new KeyPressEventHandler(this.txtDigUserDefined_KeyPress);
            this.txtDigUserDefined.Leave += new System.EventHandler(this.txtDigUserDefined_Leave);
            // 
            // chkUserCallInsteadOfOperatorCall
            // 
            this.chkUserCallInsteadOfOperatorCall.AutoSize = true;
            this.chkUserCallInsteadOfOperatorCall.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkUserCallInsteadOfOperatorCall.Location = new Point(51, 351);
            this.chkUserCallInsteadOfOperatorCall.Name = "chkUserCallInsteadOfOperatorCall";
            this.chkUserCallInsteadOfOperatorCall.Size = new System.Drawing.Size(199, 21);
            this.chkUserCallInsteadOfOperatorCall.TabIndex = 11;
            this.chkUserCallInsteadOfOperatorCall.Text = "Replace Operator call with";
            this.chkUserCallInsteadOfOperatorCall.UseVisualStyleBackColor = true;
            this.chkUserCallInsteadOfOperatorCall.CheckedChanged += new System.EventHandler(this.chkUserCallInsteadOfOperatorCall_CheckedChanged);
            // 
            // chkLeaveOperatorBlank
            // 
            this.chkLeaveOperatorBlank.AutoSize = true;
            this.chkLeaveOperatorBlank.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkLeaveOperatorBlank.Location = new Point(51, 324);
            this.chkLeaveOperatorBlank.Name = "chkLeaveOperatorBlank";
            this.chkLeaveOperatorBlank.Size = new System.Drawing.Size(301, 21);
            this.chkLeaveOperatorBlank.TabIndex = 10;
            this.chkLeaveOperatorBlank.Text = "Leave Operator field blank (if value exists).";
            this.chkLeaveOperatorBlank.UseVisualStyleBackColor = true;
            this.chkLeaveOperatorBlank.CheckedChanged += new System.EventHandler(this.chkLeaveOperatorBlank_CheckedChanged);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Location = new Point(2, 375);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(462, 1);
            this.label9.TabIndex = 80;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Black;
            this.label10.Location = new Point(2, 286);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(462, 1);
            this.label10.TabIndex = 81;
            // 
            // chkAddStationCall
            // 
            this.chkAddStationCall.AutoSize = true;
            this.chkAddStationCall.Font = new Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.chkAddStationCall.Location = new Point(51, 297);
            this.chkAddStationCall.Name = "chkAddStationCall";
            this.chkAddStationCall.Size = new System.Drawing.Size(134, 21);
            this.chkAddStationCall.TabIndex = 9;
            this.chkAddStationCall.Text = "Add Station_Call";
            this.chkAddStationCall.UseVisualStyleBackColor = true;
            this.chkAddStationCall.CheckedChanged += new System.EventHandler(this.chkAddStationCall_CheckedChanged);
            // 
            // frmADIFExportMapping
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(467, 573);
            this.ControlBox = false;
            this.Controls.Add(this.chkAddStationCall);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.chkLeaveOperatorBlank);
            this.Controls.Add(this.chkUserCallInsteadOfOperatorCall);
            this.Controls.Add(this.txtDigUserDefined);
            this.Controls.Add(this.chkDigToUserSpec);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkAllToCQPHorDIG);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPowerOutput);
            this.Controls.Add(this.chkRTTYyoDIG);
            this.Controls.Add(this.chkDIGtoPSK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.chkPHtoFM);
            this.Controls.Add(this.chkDIGtoRTTY);
            this.Controls.Add(this.chkPHtoSSB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Font = new Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)0));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmADIFExportMapping";
            this.Text = "ADIF Export Mapping";
            this.Load += new System.EventHandler(this.frmADIFExportMapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
