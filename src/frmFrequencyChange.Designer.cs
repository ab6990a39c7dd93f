namespace ZalleDor
    {
    partial class frmFrequencyChange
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrequencyChange));
            this.btnRTTY = new System.Windows.Forms.Button();
            this.btnFM = new System.Windows.Forms.Button();
            this.brnAM = new System.Windows.Forms.Button();
            this.btnUSB = new System.Windows.Forms.Button();
            this.btnLSB = new System.Windows.Forms.Button();
            this.btnCW = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.btn160 = new System.Windows.Forms.Button();
            this.btn80 = new System.Windows.Forms.Button();
            this.btn60 = new System.Windows.Forms.Button();
            this.btn40 = new System.Windows.Forms.Button();
            this.btn30 = new System.Windows.Forms.Button();
            this.btn20 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn6 = new System.Windows.Forms.Button();
            this.btn10 = new System.Windows.Forms.Button();
            this.btn12 = new System.Windows.Forms.Button();
            this.btn15 = new System.Windows.Forms.Button();
            this.btn17 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.chkClose = new System.Windows.Forms.CheckBox();
            this.btnMem1 = new System.Windows.Forms.Button();
            this.txtMem1 = new System.Windows.Forms.TextBox();
            this.txtMem2 = new System.Windows.Forms.TextBox();
            this.btnMem2 = new System.Windows.Forms.Button();
            this.txtMem3 = new System.Windows.Forms.TextBox();
            this.btnMem3 = new System.Windows.Forms.Button();
            this.txtMem4 = new System.Windows.Forms.TextBox();
            this.btnMem4 = new System.Windows.Forms.Button();
            this.txtMem5 = new System.Windows.Forms.TextBox();
            this.btnMem5 = new System.Windows.Forms.Button();
            this.txtMem10 = new System.Windows.Forms.TextBox();
            this.btnMem10 = new System.Windows.Forms.Button();
            this.txtMem9 = new System.Windows.Forms.TextBox();
            this.btnMem9 = new System.Windows.Forms.Button();
            this.txtMem8 = new System.Windows.Forms.TextBox();
            this.btnMem8 = new System.Windows.Forms.Button();
            this.txtMem7 = new System.Windows.Forms.TextBox();
            this.btnMem7 = new System.Windows.Forms.Button();
            this.txtMem6 = new System.Windows.Forms.TextBox();
            this.btnMem6 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRTTY
            // 
            this.btnRTTY.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRTTY.Location = new System.Drawing.Point(286, 104);
            this.btnRTTY.Name = "btnRTTY";
            this.btnRTTY.Size = new System.Drawing.Size(65, 30);
            this.btnRTTY.TabIndex = 19;
            this.btnRTTY.Text = "RTTY";
            this.btnRTTY.UseVisualStyleBackColor = true;
            this.btnRTTY.Click += new System.EventHandler(this.btnRTTY_Click);
            // 
            // btnFM
            // 
            this.btnFM.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFM.Location = new System.Drawing.Point(230, 104);
            this.btnFM.Name = "btnFM";
            this.btnFM.Size = new System.Drawing.Size(55, 30);
            this.btnFM.TabIndex = 18;
            this.btnFM.Text = "FM";
            this.btnFM.UseVisualStyleBackColor = true;
            this.btnFM.Click += new System.EventHandler(this.btnFM_Click);
            // 
            // brnAM
            // 
            this.brnAM.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.brnAM.Location = new System.Drawing.Point(174, 104);
            this.brnAM.Name = "brnAM";
            this.brnAM.Size = new System.Drawing.Size(55, 30);
            this.brnAM.TabIndex = 17;
            this.brnAM.Text = "AM";
            this.brnAM.UseVisualStyleBackColor = true;
            this.brnAM.Click += new System.EventHandler(this.brnAM_Click);
            // 
            // btnUSB
            // 
            this.btnUSB.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUSB.Location = new System.Drawing.Point(62, 104);
            this.btnUSB.Name = "btnUSB";
            this.btnUSB.Size = new System.Drawing.Size(55, 30);
            this.btnUSB.TabIndex = 15;
            this.btnUSB.Text = "USB";
            this.btnUSB.UseVisualStyleBackColor = true;
            this.btnUSB.Click += new System.EventHandler(this.btnUSB_Click);
            // 
            // btnLSB
            // 
            this.btnLSB.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLSB.Location = new System.Drawing.Point(118, 104);
            this.btnLSB.Name = "btnLSB";
            this.btnLSB.Size = new System.Drawing.Size(55, 30);
            this.btnLSB.TabIndex = 16;
            this.btnLSB.Text = "LSB";
            this.btnLSB.UseVisualStyleBackColor = true;
            this.btnLSB.Click += new System.EventHandler(this.btnLSB_Click);
            // 
            // btnCW
            // 
            this.btnCW.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCW.Location = new System.Drawing.Point(6, 104);
            this.btnCW.Name = "btnCW";
            this.btnCW.Size = new System.Drawing.Size(55, 30);
            this.btnCW.TabIndex = 14;
            this.btnCW.Text = "CW";
            this.btnCW.UseVisualStyleBackColor = true;
            this.btnCW.Click += new System.EventHandler(this.btnCW_Click);
            // 
            // btnSend
            // 
            this.btnSend.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.Location = new System.Drawing.Point(256, 3);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(95, 31);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "&Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(3, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(85, 18);
            this.label12.TabIndex = 25;
            this.label12.Text = "Frequency:";
            // 
            // textBox2
            // 
            this.textBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(115, 6);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(114, 26);
            this.textBox2.TabIndex = 0;
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.Enter += new System.EventHandler(this.textBox2_Enter);
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // btn160
            // 
            this.btn160.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn160.Location = new System.Drawing.Point(6, 40);
            this.btn160.Name = "btn160";
            this.btn160.Size = new System.Drawing.Size(50, 30);
            this.btn160.TabIndex = 2;
            this.btn160.Text = "160";
            this.btn160.UseVisualStyleBackColor = true;
            this.btn160.Click += new System.EventHandler(this.btn160_Click);
            // 
            // btn80
            // 
            this.btn80.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn80.Location = new System.Drawing.Point(62, 40);
            this.btn80.Name = "btn80";
            this.btn80.Size = new System.Drawing.Size(50, 30);
            this.btn80.TabIndex = 3;
            this.btn80.Text = "80";
            this.btn80.UseVisualStyleBackColor = true;
            this.btn80.Click += new System.EventHandler(this.btn80_Click);
            // 
            // btn60
            // 
            this.btn60.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn60.Location = new System.Drawing.Point(118, 40);
            this.btn60.Name = "btn60";
            this.btn60.Size = new System.Drawing.Size(50, 30);
            this.btn60.TabIndex = 4;
            this.btn60.Text = "60";
            this.btn60.UseVisualStyleBackColor = true;
            this.btn60.Click += new System.EventHandler(this.btn60_Click);
            // 
            // btn40
            // 
            this.btn40.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn40.Location = new System.Drawing.Point(174, 40);
            this.btn40.Name = "btn40";
            this.btn40.Size = new System.Drawing.Size(50, 30);
            this.btn40.TabIndex = 5;
            this.btn40.Text = "40";
            this.btn40.UseVisualStyleBackColor = true;
            this.btn40.Click += new System.EventHandler(this.btn40_Click);
            // 
            // btn30
            // 
            this.btn30.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn30.Location = new System.Drawing.Point(230, 40);
            this.btn30.Name = "btn30";
            this.btn30.Size = new System.Drawing.Size(50, 30);
            this.btn30.TabIndex = 6;
            this.btn30.Text = "30";
            this.btn30.UseVisualStyleBackColor = true;
            this.btn30.Click += new System.EventHandler(this.btn30_Click);
            // 
            // btn20
            // 
            this.btn20.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn20.Location = new System.Drawing.Point(286, 40);
            this.btn20.Name = "btn20";
            this.btn20.Size = new System.Drawing.Size(50, 30);
            this.btn20.TabIndex = 7;
            this.btn20.Text = "20";
            this.btn20.UseVisualStyleBackColor = true;
            this.btn20.Click += new System.EventHandler(this.btn20_Click);
            // 
            // btn2
            // 
            this.btn2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn2.Location = new System.Drawing.Point(286, 72);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(50, 30);
            this.btn2.TabIndex = 13;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btn6
            // 
            this.btn6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn6.Location = new System.Drawing.Point(229, 72);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(50, 30);
            this.btn6.TabIndex = 12;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = true;
            this.btn6.Click += new System.EventHandler(this.btn6_Click);
            // 
            // btn10
            // 
            this.btn10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn10.Location = new System.Drawing.Point(173, 72);
            this.btn10.Name = "btn10";
            this.btn10.Size = new System.Drawing.Size(50, 30);
            this.btn10.TabIndex = 11;
            this.btn10.Text = "10";
            this.btn10.UseVisualStyleBackColor = true;
            this.btn10.Click += new System.EventHandler(this.btn10_Click);
            // 
            // btn12
            // 
            this.btn12.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn12.Location = new System.Drawing.Point(118, 72);
            this.btn12.Name = "btn12";
            this.btn12.Size = new System.Drawing.Size(50, 30);
            this.btn12.TabIndex = 10;
            this.btn12.Text = "12";
            this.btn12.UseVisualStyleBackColor = true;
            this.btn12.Click += new System.EventHandler(this.btn12_Click);
            // 
            // btn15
            // 
            this.btn15.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn15.Location = new System.Drawing.Point(62, 72);
            this.btn15.Name = "btn15";
            this.btn15.Size = new System.Drawing.Size(50, 30);
            this.btn15.TabIndex = 9;
            this.btn15.Text = "15";
            this.btn15.UseVisualStyleBackColor = true;
            this.btn15.Click += new System.EventHandler(this.btn15_Click);
            // 
            // btn17
            // 
            this.btn17.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn17.Location = new System.Drawing.Point(6, 72);
            this.btn17.Name = "btn17";
            this.btn17.Size = new System.Drawing.Size(50, 30);
            this.btn17.TabIndex = 8;
            this.btn17.Text = "17";
            this.btn17.UseVisualStyleBackColor = true;
            this.btn17.Click += new System.EventHandler(this.btn17_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // chkClose
            // 
            this.chkClose.AutoSize = true;
            this.chkClose.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkClose.Location = new System.Drawing.Point(39, 327);
            this.chkClose.Name = "chkClose";
            this.chkClose.Size = new System.Drawing.Size(117, 20);
            this.chkClose.TabIndex = 40;
            this.chkClose.Text = "Close on &action";
            this.chkClose.UseVisualStyleBackColor = true;
            this.chkClose.CheckedChanged += new System.EventHandler(this.chkClose_CheckedChanged);
            // 
            // btnMem1
            // 
            this.btnMem1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem1.Location = new System.Drawing.Point(6, 159);
            this.btnMem1.Name = "btnMem1";
            this.btnMem1.Size = new System.Drawing.Size(82, 26);
            this.btnMem1.TabIndex = 20;
            this.btnMem1.Text = "Mem 1";
            this.btnMem1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem1.UseVisualStyleBackColor = true;
            this.btnMem1.Click += new System.EventHandler(this.btnMem1_Click);
            this.btnMem1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem1_MouseDown);
            // 
            // txtMem1
            // 
            this.txtMem1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem1.Location = new System.Drawing.Point(94, 159);
            this.txtMem1.Name = "txtMem1";
            this.txtMem1.Size = new System.Drawing.Size(74, 26);
            this.txtMem1.TabIndex = 21;
            this.txtMem1.Text = "1.840";
            this.txtMem1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtMem2
            // 
            this.txtMem2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem2.Location = new System.Drawing.Point(94, 191);
            this.txtMem2.Name = "txtMem2";
            this.txtMem2.Size = new System.Drawing.Size(74, 26);
            this.txtMem2.TabIndex = 23;
            this.txtMem2.Text = "7.030";
            this.txtMem2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem2
            // 
            this.btnMem2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem2.Location = new System.Drawing.Point(6, 191);
            this.btnMem2.Name = "btnMem2";
            this.btnMem2.Size = new System.Drawing.Size(82, 26);
            this.btnMem2.TabIndex = 22;
            this.btnMem2.Text = "Mem 2";
            this.btnMem2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem2.UseVisualStyleBackColor = true;
            this.btnMem2.Click += new System.EventHandler(this.btnMem2_Click);
            this.btnMem2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem2_MouseDown);
            // 
            // txtMem3
            // 
            this.txtMem3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem3.Location = new System.Drawing.Point(94, 223);
            this.txtMem3.Name = "txtMem3";
            this.txtMem3.Size = new System.Drawing.Size(74, 26);
            this.txtMem3.TabIndex = 25;
            this.txtMem3.Text = "10.125";
            this.txtMem3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem3
            // 
            this.btnMem3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem3.Location = new System.Drawing.Point(6, 223);
            this.btnMem3.Name = "btnMem3";
            this.btnMem3.Size = new System.Drawing.Size(82, 26);
            this.btnMem3.TabIndex = 24;
            this.btnMem3.Text = "Mem 3";
            this.btnMem3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem3.UseVisualStyleBackColor = true;
            this.btnMem3.Click += new System.EventHandler(this.btnMem3_Click);
            this.btnMem3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem3_MouseDown);
            // 
            // txtMem4
            // 
            this.txtMem4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem4.Location = new System.Drawing.Point(94, 255);
            this.txtMem4.Name = "txtMem4";
            this.txtMem4.Size = new System.Drawing.Size(74, 26);
            this.txtMem4.TabIndex = 27;
            this.txtMem4.Text = "14.030";
            this.txtMem4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem4
            // 
            this.btnMem4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem4.Location = new System.Drawing.Point(6, 255);
            this.btnMem4.Name = "btnMem4";
            this.btnMem4.Size = new System.Drawing.Size(82, 26);
            this.btnMem4.TabIndex = 26;
            this.btnMem4.Text = "Mem 4";
            this.btnMem4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem4.UseVisualStyleBackColor = true;
            this.btnMem4.Click += new System.EventHandler(this.btnMem4_Click);
            this.btnMem4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem4_MouseDown);
            // 
            // txtMem5
            // 
            this.txtMem5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem5.Location = new System.Drawing.Point(94, 287);
            this.txtMem5.Name = "txtMem5";
            this.txtMem5.Size = new System.Drawing.Size(74, 26);
            this.txtMem5.TabIndex = 29;
            this.txtMem5.Text = "18.072";
            this.txtMem5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem5
            // 
            this.btnMem5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem5.Location = new System.Drawing.Point(6, 287);
            this.btnMem5.Name = "btnMem5";
            this.btnMem5.Size = new System.Drawing.Size(82, 26);
            this.btnMem5.TabIndex = 28;
            this.btnMem5.Text = "Mem 5";
            this.btnMem5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem5.UseVisualStyleBackColor = true;
            this.btnMem5.Click += new System.EventHandler(this.btnMem5_Click);
            this.btnMem5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem5_MouseDown);
            // 
            // txtMem10
            // 
            this.txtMem10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem10.Location = new System.Drawing.Point(277, 287);
            this.txtMem10.Name = "txtMem10";
            this.txtMem10.Size = new System.Drawing.Size(74, 26);
            this.txtMem10.TabIndex = 39;
            this.txtMem10.Text = "146.520";
            this.txtMem10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem10
            // 
            this.btnMem10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem10.Location = new System.Drawing.Point(189, 287);
            this.btnMem10.Name = "btnMem10";
            this.btnMem10.Size = new System.Drawing.Size(82, 26);
            this.btnMem10.TabIndex = 38;
            this.btnMem10.Text = "Mem 10";
            this.btnMem10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem10.UseVisualStyleBackColor = true;
            this.btnMem10.Click += new System.EventHandler(this.btnMem10_Click);
            this.btnMem10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem10_MouseDown);
            // 
            // txtMem9
            // 
            this.txtMem9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem9.Location = new System.Drawing.Point(277, 255);
            this.txtMem9.Name = "txtMem9";
            this.txtMem9.Size = new System.Drawing.Size(74, 26);
            this.txtMem9.TabIndex = 37;
            this.txtMem9.Text = "50.125";
            this.txtMem9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem9
            // 
            this.btnMem9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem9.Location = new System.Drawing.Point(189, 255);
            this.btnMem9.Name = "btnMem9";
            this.btnMem9.Size = new System.Drawing.Size(82, 26);
            this.btnMem9.TabIndex = 36;
            this.btnMem9.Text = "Mem 9";
            this.btnMem9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem9.UseVisualStyleBackColor = true;
            this.btnMem9.Click += new System.EventHandler(this.btnMem9_Click);
            this.btnMem9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem9_MouseDown);
            // 
            // txtMem8
            // 
            this.txtMem8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem8.Location = new System.Drawing.Point(277, 223);
            this.txtMem8.Name = "txtMem8";
            this.txtMem8.Size = new System.Drawing.Size(74, 26);
            this.txtMem8.TabIndex = 35;
            this.txtMem8.Text = "28.400";
            this.txtMem8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem8
            // 
            this.btnMem8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem8.Location = new System.Drawing.Point(189, 223);
            this.btnMem8.Name = "btnMem8";
            this.btnMem8.Size = new System.Drawing.Size(82, 26);
            this.btnMem8.TabIndex = 34;
            this.btnMem8.Text = "Mem 8";
            this.btnMem8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem8.UseVisualStyleBackColor = true;
            this.btnMem8.Click += new System.EventHandler(this.btnMem8_Click);
            this.btnMem8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem8_MouseDown);
            // 
            // txtMem7
            // 
            this.txtMem7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem7.Location = new System.Drawing.Point(277, 191);
            this.txtMem7.Name = "txtMem7";
            this.txtMem7.Size = new System.Drawing.Size(74, 26);
            this.txtMem7.TabIndex = 33;
            this.txtMem7.Text = "24.960";
            this.txtMem7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem7
            // 
            this.btnMem7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem7.Location = new System.Drawing.Point(189, 191);
            this.btnMem7.Name = "btnMem7";
            this.btnMem7.Size = new System.Drawing.Size(82, 26);
            this.btnMem7.TabIndex = 32;
            this.btnMem7.Text = "Mem 7";
            this.btnMem7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem7.UseVisualStyleBackColor = true;
            this.btnMem7.Click += new System.EventHandler(this.btnMem7_Click);
            this.btnMem7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem7_MouseDown);
            // 
            // txtMem6
            // 
            this.txtMem6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMem6.Location = new System.Drawing.Point(277, 159);
            this.txtMem6.Name = "txtMem6";
            this.txtMem6.Size = new System.Drawing.Size(74, 26);
            this.txtMem6.TabIndex = 31;
            this.txtMem6.Text = "21.446";
            this.txtMem6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMem6
            // 
            this.btnMem6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMem6.Location = new System.Drawing.Point(189, 159);
            this.btnMem6.Name = "btnMem6";
            this.btnMem6.Size = new System.Drawing.Size(82, 26);
            this.btnMem6.TabIndex = 30;
            this.btnMem6.Text = "Mem 6";
            this.btnMem6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMem6.UseVisualStyleBackColor = true;
            this.btnMem6.Click += new System.EventHandler(this.btnMem6_Click);
            this.btnMem6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMem6_MouseDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 138);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(345, 18);
            this.label1.TabIndex = 41;
            this.label1.Text = "Memory frequency in MHz.  Right click button to edit.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearAll
            // 
            this.btnClearAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearAll.Location = new System.Drawing.Point(201, 325);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(113, 25);
            this.btnClearAll.TabIndex = 41;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // frmFrequencyChange
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(355, 356);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMem10);
            this.Controls.Add(this.btnMem10);
            this.Controls.Add(this.txtMem9);
            this.Controls.Add(this.btnMem9);
            this.Controls.Add(this.txtMem8);
            this.Controls.Add(this.btnMem8);
            this.Controls.Add(this.txtMem7);
            this.Controls.Add(this.btnMem7);
            this.Controls.Add(this.txtMem6);
            this.Controls.Add(this.btnMem6);
            this.Controls.Add(this.txtMem5);
            this.Controls.Add(this.btnMem5);
            this.Controls.Add(this.txtMem4);
            this.Controls.Add(this.btnMem4);
            this.Controls.Add(this.txtMem3);
            this.Controls.Add(this.btnMem3);
            this.Controls.Add(this.txtMem2);
            this.Controls.Add(this.btnMem2);
            this.Controls.Add(this.txtMem1);
            this.Controls.Add(this.btnMem1);
            this.Controls.Add(this.chkClose);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn6);
            this.Controls.Add(this.btn10);
            this.Controls.Add(this.btn12);
            this.Controls.Add(this.btn15);
            this.Controls.Add(this.btn17);
            this.Controls.Add(this.btn20);
            this.Controls.Add(this.btn30);
            this.Controls.Add(this.btn40);
            this.Controls.Add(this.btn60);
            this.Controls.Add(this.btn80);
            this.Controls.Add(this.btn160);
            this.Controls.Add(this.btnRTTY);
            this.Controls.Add(this.btnFM);
            this.Controls.Add(this.brnAM);
            this.Controls.Add(this.btnUSB);
            this.Controls.Add(this.btnLSB);
            this.Controls.Add(this.btnCW);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox2);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "frmFrequencyChange";
            this.Text = "Frequency Change  (Ctrl F)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFrequencyChange_FormClosed);
            this.Load += new System.EventHandler(this.frmFrequencyChange_Load);
            this.ResizeBegin += new System.EventHandler(this.frmFrequencyChange_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmFrequencyChange_ResizeEnd);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmFrequencyChange_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        private System.Windows.Forms.Button btnRTTY;
        private System.Windows.Forms.Button btnFM;
        private System.Windows.Forms.Button brnAM;
        private System.Windows.Forms.Button btnUSB;
        private System.Windows.Forms.Button btnLSB;
        private System.Windows.Forms.Button btnCW;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btn160;
        private System.Windows.Forms.Button btn80;
        private System.Windows.Forms.Button btn60;
        private System.Windows.Forms.Button btn40;
        private System.Windows.Forms.Button btn30;
        private System.Windows.Forms.Button btn20;
        private System.Windows.Forms.Button btn2;
        private System.Windows.Forms.Button btn6;
        private System.Windows.Forms.Button btn10;
        private System.Windows.Forms.Button btn12;
        private System.Windows.Forms.Button btn15;
        private System.Windows.Forms.Button btn17;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox chkClose;
        private System.Windows.Forms.Button btnMem1;
        private System.Windows.Forms.TextBox txtMem1;
        private System.Windows.Forms.TextBox txtMem2;
        private System.Windows.Forms.Button btnMem2;
        private System.Windows.Forms.TextBox txtMem3;
        private System.Windows.Forms.Button btnMem3;
        private System.Windows.Forms.TextBox txtMem4;
        private System.Windows.Forms.Button btnMem4;
        private System.Windows.Forms.TextBox txtMem5;
        private System.Windows.Forms.Button btnMem5;
        private System.Windows.Forms.TextBox txtMem10;
        private System.Windows.Forms.Button btnMem10;
        private System.Windows.Forms.TextBox txtMem9;
        private System.Windows.Forms.Button btnMem9;
        private System.Windows.Forms.TextBox txtMem8;
        private System.Windows.Forms.Button btnMem8;
        private System.Windows.Forms.TextBox txtMem7;
        private System.Windows.Forms.Button btnMem7;
        private System.Windows.Forms.TextBox txtMem6;
        private System.Windows.Forms.Button btnMem6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnClearAll;
        }
    }
