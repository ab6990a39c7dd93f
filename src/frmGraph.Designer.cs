namespace ZalleDor
{
    partial class frmGraph
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblXTop;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblYRight;
        private System.Windows.Forms.Label lblY0;
        private System.Windows.Forms.Label lblY1;
        private System.Windows.Forms.Label lblY2;
        private System.Windows.Forms.Label lblY3;
        private System.Windows.Forms.Label lblY4;
        private System.Windows.Forms.Label lblY5;
        private System.Windows.Forms.Label lblY6;
        private System.Windows.Forms.Label lblY7;
        private System.Windows.Forms.Label lblY8;
        private System.Windows.Forms.Label lblY9;
        private System.Windows.Forms.Label lblY10;
        private System.Windows.Forms.Label lblX0;
        private System.Windows.Forms.Label lblX1;
        private System.Windows.Forms.Label lblX2;
        private System.Windows.Forms.Label lblX5;
        private System.Windows.Forms.Label lblX4;
        private System.Windows.Forms.Label lblX3;
        private System.Windows.Forms.Label lblX11;
        private System.Windows.Forms.Label lblX10;
        private System.Windows.Forms.Label lblX9;
        private System.Windows.Forms.Label lblX8;
        private System.Windows.Forms.Label lblX7;
        private System.Windows.Forms.Label lblX6;
        private System.Windows.Forms.Label lblX17;
        private System.Windows.Forms.Label lblX16;
        private System.Windows.Forms.Label lblX15;
        private System.Windows.Forms.Label lblX14;
        private System.Windows.Forms.Label lblX13;
        private System.Windows.Forms.Label lblX12;
        private System.Windows.Forms.Label lblX18;
        private System.Windows.Forms.Label lblXDay0;
        private System.Windows.Forms.Label lblXDay1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblCW;
        private System.Windows.Forms.Label LBLPH;
        private System.Windows.Forms.Label lblDIG;
        private System.Windows.Forms.Label lbl160;
        private System.Windows.Forms.Label lbl80;
        private System.Windows.Forms.Label lbl40;
        private System.Windows.Forms.Label lbl20;
        private System.Windows.Forms.Label lbl15;
        private System.Windows.Forms.Label lbl10;
        private System.Windows.Forms.Label lbl6;
        private System.Windows.Forms.Label lbl2;
        private System.Windows.Forms.Label lbl125;
        private System.Windows.Forms.Label lbl70;
        private System.Windows.Forms.Label lbl33;
        private System.Windows.Forms.Label lbl23;
        private System.Windows.Forms.Label lblOther;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGraph));
            this.button1 = new System.Windows.Forms.Button();
            this.lblX = new System.Windows.Forms.Label();
            this.lblXTop = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            this.lblYRight = new System.Windows.Forms.Label();
            this.lblY0 = new System.Windows.Forms.Label();
            this.lblY1 = new System.Windows.Forms.Label();
            this.lblY2 = new System.Windows.Forms.Label();
            this.lblY3 = new System.Windows.Forms.Label();
            this.lblY4 = new System.Windows.Forms.Label();
            this.lblY5 = new System.Windows.Forms.Label();
            this.lblY6 = new System.Windows.Forms.Label();
            this.lblY7 = new System.Windows.Forms.Label();
            this.lblY8 = new System.Windows.Forms.Label();
            this.lblY9 = new System.Windows.Forms.Label();
            this.lblY10 = new System.Windows.Forms.Label();
            this.lblX0 = new System.Windows.Forms.Label();
            this.lblX1 = new System.Windows.Forms.Label();
            this.lblX2 = new System.Windows.Forms.Label();
            this.lblX5 = new System.Windows.Forms.Label();
            this.lblX4 = new System.Windows.Forms.Label();
            this.lblX3 = new System.Windows.Forms.Label();
            this.lblX11 = new System.Windows.Forms.Label();
            this.lblX10 = new System.Windows.Forms.Label();
            this.lblX9 = new System.Windows.Forms.Label();
            this.lblX8 = new System.Windows.Forms.Label();
            this.lblX7 = new System.Windows.Forms.Label();
            this.lblX6 = new System.Windows.Forms.Label();
            this.lblX17 = new System.Windows.Forms.Label();
            this.lblX16 = new System.Windows.Forms.Label();
            this.lblX15 = new System.Windows.Forms.Label();
            this.lblX14 = new System.Windows.Forms.Label();
            this.lblX13 = new System.Windows.Forms.Label();
            this.lblX12 = new System.Windows.Forms.Label();
            this.lblX18 = new System.Windows.Forms.Label();
            this.lblXDay0 = new System.Windows.Forms.Label();
            this.lblXDay1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblCW = new System.Windows.Forms.Label();
            this.LBLPH = new System.Windows.Forms.Label();
            this.lblDIG = new System.Windows.Forms.Label();
            this.lbl160 = new System.Windows.Forms.Label();
            this.lbl80 = new System.Windows.Forms.Label();
            this.lbl40 = new System.Windows.Forms.Label();
            this.lbl20 = new System.Windows.Forms.Label();
            this.lbl15 = new System.Windows.Forms.Label();
            this.lbl10 = new System.Windows.Forms.Label();
            this.lbl6 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl125 = new System.Windows.Forms.Label();
            this.lbl70 = new System.Windows.Forms.Label();
            this.lbl33 = new System.Windows.Forms.Label();
            this.lbl23 = new System.Windows.Forms.Label();
            this.lblOther = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(1275, 980);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Done";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblX
            // 
            this.lblX.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblX.Location = new System.Drawing.Point(92, 938);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(1800, 1);
            this.lblX.TabIndex = 1;
            // 
            // lblXTop
            // 
            this.lblXTop.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblXTop.Location = new System.Drawing.Point(92, 25);
            this.lblXTop.Name = "lblXTop";
            this.lblXTop.Size = new System.Drawing.Size(1800, 1);
            this.lblXTop.TabIndex = 2;
            // 
            // lblY
            // 
            this.lblY.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblY.Location = new System.Drawing.Point(92, 26);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(1, 910);
            this.lblY.TabIndex = 3;
            // 
            // lblYRight
            // 
            this.lblYRight.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblYRight.Location = new System.Drawing.Point(1892, 25);
            this.lblYRight.Name = "lblYRight";
            this.lblYRight.Size = new System.Drawing.Size(1, 910);
            this.lblYRight.TabIndex = 4;
            // 
            // lblY0
            // 
            this.lblY0.BackColor = System.Drawing.Color.Transparent;
            this.lblY0.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY0.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY0.Location = new System.Drawing.Point(25, 928);
            this.lblY0.Name = "lblY0";
            this.lblY0.Size = new System.Drawing.Size(60, 16);
            this.lblY0.TabIndex = 5;
            this.lblY0.Text = "0";
            this.lblY0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY1
            // 
            this.lblY1.BackColor = System.Drawing.Color.Transparent;
            this.lblY1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY1.Location = new System.Drawing.Point(25, 847);
            this.lblY1.Name = "lblY1";
            this.lblY1.Size = new System.Drawing.Size(60, 16);
            this.lblY1.TabIndex = 6;
            this.lblY1.Text = "0";
            this.lblY1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY2
            // 
            this.lblY2.BackColor = System.Drawing.Color.Transparent;
            this.lblY2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY2.Location = new System.Drawing.Point(25, 756);
            this.lblY2.Name = "lblY2";
            this.lblY2.Size = new System.Drawing.Size(60, 16);
            this.lblY2.TabIndex = 7;
            this.lblY2.Text = "0";
            this.lblY2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY3
            // 
            this.lblY3.BackColor = System.Drawing.Color.Transparent;
            this.lblY3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY3.Location = new System.Drawing.Point(25, 664);
            this.lblY3.Name = "lblY3";
            this.lblY3.Size = new System.Drawing.Size(60, 16);
            this.lblY3.TabIndex = 8;
            this.lblY3.Text = "0";
            this.lblY3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY4
            // 
            this.lblY4.BackColor = System.Drawing.Color.Transparent;
            this.lblY4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY4.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY4.Location = new System.Drawing.Point(25, 573);
            this.lblY4.Name = "lblY4";
            this.lblY4.Size = new System.Drawing.Size(60, 16);
            this.lblY4.TabIndex = 9;
            this.lblY4.Text = "0";
            this.lblY4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY5
            // 
            this.lblY5.BackColor = System.Drawing.Color.Transparent;
            this.lblY5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY5.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY5.Location = new System.Drawing.Point(25, 482);
            this.lblY5.Name = "lblY5";
            this.lblY5.Size = new System.Drawing.Size(60, 16);
            this.lblY5.TabIndex = 10;
            this.lblY5.Text = "0";
            this.lblY5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY6
            // 
            this.lblY6.BackColor = System.Drawing.Color.Transparent;
            this.lblY6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY6.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY6.Location = new System.Drawing.Point(25, 390);
            this.lblY6.Name = "lblY6";
            this.lblY6.Size = new System.Drawing.Size(60, 16);
            this.lblY6.TabIndex = 11;
            this.lblY6.Text = "0";
            this.lblY6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY7
            // 
            this.lblY7.BackColor = System.Drawing.Color.Transparent;
            this.lblY7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY7.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY7.Location = new System.Drawing.Point(25, 299);
            this.lblY7.Name = "lblY7";
            this.lblY7.Size = new System.Drawing.Size(60, 16);
            this.lblY7.TabIndex = 12;
            this.lblY7.Text = "0";
            this.lblY7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY8
            // 
            this.lblY8.BackColor = System.Drawing.Color.Transparent;
            this.lblY8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY8.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY8.Location = new System.Drawing.Point(25, 207);
            this.lblY8.Name = "lblY8";
            this.lblY8.Size = new System.Drawing.Size(60, 16);
            this.lblY8.TabIndex = 13;
            this.lblY8.Text = "0";
            this.lblY8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY9
            // 
            this.lblY9.BackColor = System.Drawing.Color.Transparent;
            this.lblY9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY9.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY9.Location = new System.Drawing.Point(25, 116);
            this.lblY9.Name = "lblY9";
            this.lblY9.Size = new System.Drawing.Size(60, 16);
            this.lblY9.TabIndex = 14;
            this.lblY9.Text = "0";
            this.lblY9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblY10
            // 
            this.lblY10.BackColor = System.Drawing.Color.Transparent;
            this.lblY10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY10.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblY10.Location = new System.Drawing.Point(25, 20);
            this.lblY10.Name = "lblY10";
            this.lblY10.Size = new System.Drawing.Size(60, 16);
            this.lblY10.TabIndex = 15;
            this.lblY10.Text = "0";
            this.lblY10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblX0
            // 
            this.lblX0.BackColor = System.Drawing.Color.Transparent;
            this.lblX0.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX0.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX0.Location = new System.Drawing.Point(62, 958);
            this.lblX0.Name = "lblX0";
            this.lblX0.Size = new System.Drawing.Size(60, 16);
            this.lblX0.TabIndex = 16;
            this.lblX0.Text = "00:00";
            this.lblX0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX1
            // 
            this.lblX1.BackColor = System.Drawing.Color.Transparent;
            this.lblX1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX1.Location = new System.Drawing.Point(162, 958);
            this.lblX1.Name = "lblX1";
            this.lblX1.Size = new System.Drawing.Size(60, 16);
            this.lblX1.TabIndex = 17;
            this.lblX1.Text = "00:00";
            this.lblX1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX2
            // 
            this.lblX2.BackColor = System.Drawing.Color.Transparent;
            this.lblX2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX2.Location = new System.Drawing.Point(262, 958);
            this.lblX2.Name = "lblX2";
            this.lblX2.Size = new System.Drawing.Size(60, 16);
            this.lblX2.TabIndex = 18;
            this.lblX2.Text = "00:00";
            this.lblX2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX5
            // 
            this.lblX5.BackColor = System.Drawing.Color.Transparent;
            this.lblX5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX5.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX5.Location = new System.Drawing.Point(562, 958);
            this.lblX5.Name = "lblX5";
            this.lblX5.Size = new System.Drawing.Size(60, 16);
            this.lblX5.TabIndex = 21;
            this.lblX5.Text = "00:00";
            this.lblX5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX4
            // 
            this.lblX4.BackColor = System.Drawing.Color.Transparent;
            this.lblX4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX4.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX4.Location = new System.Drawing.Point(462, 958);
            this.lblX4.Name = "lblX4";
            this.lblX4.Size = new System.Drawing.Size(60, 16);
            this.lblX4.TabIndex = 20;
            this.lblX4.Text = "00:00";
            this.lblX4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX3
            // 
            this.lblX3.BackColor = System.Drawing.Color.Transparent;
            this.lblX3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX3.Location = new System.Drawing.Point(362, 958);
            this.lblX3.Name = "lblX3";
            this.lblX3.Size = new System.Drawing.Size(60, 16);
            this.lblX3.TabIndex = 19;
            this.lblX3.Text = "00:00";
            this.lblX3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX11
            // 
            this.lblX11.BackColor = System.Drawing.Color.Transparent;
            this.lblX11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX11.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX11.Location = new System.Drawing.Point(1162, 958);
            this.lblX11.Name = "lblX11";
            this.lblX11.Size = new System.Drawing.Size(60, 16);
            this.lblX11.TabIndex = 27;
            this.lblX11.Text = "00:00";
            this.lblX11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX10
            // 
            this.lblX10.BackColor = System.Drawing.Color.Transparent;
            this.lblX10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX10.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX10.Location = new System.Drawing.Point(1062, 958);
            this.lblX10.Name = "lblX10";
            this.lblX10.Size = new System.Drawing.Size(60, 16);
            this.lblX10.TabIndex = 26;
            this.lblX10.Text = "00:00";
            this.lblX10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX9
            // 
            this.lblX9.BackColor = System.Drawing.Color.Transparent;
            this.lblX9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX9.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX9.Location = new System.Drawing.Point(962, 958);
            this.lblX9.Name = "lblX9";
            this.lblX9.Size = new System.Drawing.Size(60, 16);
            this.lblX9.TabIndex = 25;
            this.lblX9.Text = "00:00";
            this.lblX9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX8
            // 
            this.lblX8.BackColor = System.Drawing.Color.Transparent;
            this.lblX8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX8.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX8.Location = new System.Drawing.Point(862, 958);
            this.lblX8.Name = "lblX8";
            this.lblX8.Size = new System.Drawing.Size(60, 16);
            this.lblX8.TabIndex = 24;
            this.lblX8.Text = "00:00";
            this.lblX8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX7
            // 
            this.lblX7.BackColor = System.Drawing.Color.Transparent;
            this.lblX7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX7.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX7.Location = new System.Drawing.Point(762, 958);
            this.lblX7.Name = "lblX7";
            this.lblX7.Size = new System.Drawing.Size(60, 16);
            this.lblX7.TabIndex = 23;
            this.lblX7.Text = "00:00";
            this.lblX7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX6
            // 
            this.lblX6.BackColor = System.Drawing.Color.Transparent;
            this.lblX6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX6.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX6.Location = new System.Drawing.Point(662, 958);
            this.lblX6.Name = "lblX6";
            this.lblX6.Size = new System.Drawing.Size(60, 16);
            this.lblX6.TabIndex = 22;
            this.lblX6.Text = "00:00";
            this.lblX6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX17
            // 
            this.lblX17.BackColor = System.Drawing.Color.Transparent;
            this.lblX17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX17.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX17.Location = new System.Drawing.Point(1762, 958);
            this.lblX17.Name = "lblX17";
            this.lblX17.Size = new System.Drawing.Size(60, 16);
            this.lblX17.TabIndex = 33;
            this.lblX17.Text = "00:00";
            this.lblX17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX16
            // 
            this.lblX16.BackColor = System.Drawing.Color.Transparent;
            this.lblX16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX16.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX16.Location = new System.Drawing.Point(1662, 958);
            this.lblX16.Name = "lblX16";
            this.lblX16.Size = new System.Drawing.Size(60, 16);
            this.lblX16.TabIndex = 32;
            this.lblX16.Text = "00:00";
            this.lblX16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX15
            // 
            this.lblX15.BackColor = System.Drawing.Color.Transparent;
            this.lblX15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX15.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX15.Location = new System.Drawing.Point(1562, 958);
            this.lblX15.Name = "lblX15";
            this.lblX15.Size = new System.Drawing.Size(60, 16);
            this.lblX15.TabIndex = 31;
            this.lblX15.Text = "00:00";
            this.lblX15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX14
            // 
            this.lblX14.BackColor = System.Drawing.Color.Transparent;
            this.lblX14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX14.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX14.Location = new System.Drawing.Point(1462, 958);
            this.lblX14.Name = "lblX14";
            this.lblX14.Size = new System.Drawing.Size(60, 16);
            this.lblX14.TabIndex = 30;
            this.lblX14.Text = "00:00";
            this.lblX14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX13
            // 
            this.lblX13.BackColor = System.Drawing.Color.Transparent;
            this.lblX13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX13.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX13.Location = new System.Drawing.Point(1362, 958);
            this.lblX13.Name = "lblX13";
            this.lblX13.Size = new System.Drawing.Size(60, 16);
            this.lblX13.TabIndex = 29;
            this.lblX13.Text = "00:00";
            this.lblX13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX12
            // 
            this.lblX12.BackColor = System.Drawing.Color.Transparent;
            this.lblX12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX12.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX12.Location = new System.Drawing.Point(1262, 958);
            this.lblX12.Name = "lblX12";
            this.lblX12.Size = new System.Drawing.Size(60, 16);
            this.lblX12.TabIndex = 28;
            this.lblX12.Text = "00:00";
            this.lblX12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblX18
            // 
            this.lblX18.BackColor = System.Drawing.Color.Transparent;
            this.lblX18.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX18.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblX18.Location = new System.Drawing.Point(1833, 958);
            this.lblX18.Name = "lblX18";
            this.lblX18.Size = new System.Drawing.Size(60, 16);
            this.lblX18.TabIndex = 34;
            this.lblX18.Text = "00:00";
            this.lblX18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblXDay0
            // 
            this.lblXDay0.BackColor = System.Drawing.Color.Transparent;
            this.lblXDay0.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXDay0.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblXDay0.Location = new System.Drawing.Point(62, 974);
            this.lblXDay0.Name = "lblXDay0";
            this.lblXDay0.Size = new System.Drawing.Size(60, 16);
            this.lblXDay0.TabIndex = 35;
            this.lblXDay0.Text = "MM/DD";
            this.lblXDay0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblXDay1
            // 
            this.lblXDay1.BackColor = System.Drawing.Color.Transparent;
            this.lblXDay1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXDay1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblXDay1.Location = new System.Drawing.Point(1844, 974);
            this.lblXDay1.Name = "lblXDay1";
            this.lblXDay1.Size = new System.Drawing.Size(60, 16);
            this.lblXDay1.TabIndex = 36;
            this.lblXDay1.Text = "MM/DD";
            this.lblXDay1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblCW
            // 
            this.lblCW.AutoSize = true;
            this.lblCW.BackColor = System.Drawing.Color.Transparent;
            this.lblCW.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCW.ForeColor = System.Drawing.Color.Blue;
            this.lblCW.Location = new System.Drawing.Point(12, 317);
            this.lblCW.Name = "lblCW";
            this.lblCW.Size = new System.Drawing.Size(36, 19);
            this.lblCW.TabIndex = 37;
            this.lblCW.Text = "CW";
            this.lblCW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBLPH
            // 
            this.LBLPH.AutoSize = true;
            this.LBLPH.BackColor = System.Drawing.Color.Transparent;
            this.LBLPH.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBLPH.ForeColor = System.Drawing.Color.ForestGreen;
            this.LBLPH.Location = new System.Drawing.Point(12, 347);
            this.LBLPH.Name = "LBLPH";
            this.LBLPH.Size = new System.Drawing.Size(32, 19);
            this.LBLPH.TabIndex = 38;
            this.LBLPH.Text = "PH";
            this.LBLPH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDIG
            // 
            this.lblDIG.AutoSize = true;
            this.lblDIG.BackColor = System.Drawing.Color.Transparent;
            this.lblDIG.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDIG.ForeColor = System.Drawing.Color.LightGray;
            this.lblDIG.Location = new System.Drawing.Point(12, 377);
            this.lblDIG.Name = "lblDIG";
            this.lblDIG.Size = new System.Drawing.Size(37, 19);
            this.lblDIG.TabIndex = 39;
            this.lblDIG.Text = "DIG";
            this.lblDIG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl160
            // 
            this.lbl160.AutoSize = true;
            this.lbl160.BackColor = System.Drawing.Color.Transparent;
            this.lbl160.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl160.ForeColor = System.Drawing.Color.White;
            this.lbl160.Location = new System.Drawing.Point(12, 487);
            this.lbl160.Name = "lbl160";
            this.lbl160.Size = new System.Drawing.Size(36, 19);
            this.lbl160.TabIndex = 40;
            this.lbl160.Text = "160";
            this.lbl160.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl80
            // 
            this.lbl80.AutoSize = true;
            this.lbl80.BackColor = System.Drawing.Color.Transparent;
            this.lbl80.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl80.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl80.Location = new System.Drawing.Point(12, 517);
            this.lbl80.Name = "lbl80";
            this.lbl80.Size = new System.Drawing.Size(27, 19);
            this.lbl80.TabIndex = 41;
            this.lbl80.Text = "80";
            this.lbl80.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl40
            // 
            this.lbl40.AutoSize = true;
            this.lbl40.BackColor = System.Drawing.Color.Transparent;
            this.lbl40.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl40.ForeColor = System.Drawing.Color.Red;
            this.lbl40.Location = new System.Drawing.Point(12, 547);
            this.lbl40.Name = "lbl40";
            this.lbl40.Size = new System.Drawing.Size(27, 19);
            this.lbl40.TabIndex = 42;
            this.lbl40.Text = "40";
            this.lbl40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl20
            // 
            this.lbl20.AutoSize = true;
            this.lbl20.BackColor = System.Drawing.Color.Transparent;
            this.lbl20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl20.ForeColor = System.Drawing.Color.LimeGreen;
            this.lbl20.Location = new System.Drawing.Point(12, 577);
            this.lbl20.Name = "lbl20";
            this.lbl20.Size = new System.Drawing.Size(27, 19);
            this.lbl20.TabIndex = 43;
            this.lbl20.Text = "20";
            this.lbl20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl15
            // 
            this.lbl15.AutoSize = true;
            this.lbl15.BackColor = System.Drawing.Color.Transparent;
            this.lbl15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl15.ForeColor = System.Drawing.Color.PaleTurquoise;
            this.lbl15.Location = new System.Drawing.Point(12, 607);
            this.lbl15.Name = "lbl15";
            this.lbl15.Size = new System.Drawing.Size(27, 19);
            this.lbl15.TabIndex = 44;
            this.lbl15.Text = "15";
            this.lbl15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl10
            // 
            this.lbl10.AutoSize = true;
            this.lbl10.BackColor = System.Drawing.Color.Transparent;
            this.lbl10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl10.ForeColor = System.Drawing.Color.Salmon;
            this.lbl10.Location = new System.Drawing.Point(12, 637);
            this.lbl10.Name = "lbl10";
            this.lbl10.Size = new System.Drawing.Size(27, 19);
            this.lbl10.TabIndex = 45;
            this.lbl10.Text = "10";
            this.lbl10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.BackColor = System.Drawing.Color.Transparent;
            this.lbl6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl6.ForeColor = System.Drawing.Color.Cyan;
            this.lbl6.Location = new System.Drawing.Point(12, 667);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(18, 19);
            this.lbl6.TabIndex = 46;
            this.lbl6.Text = "6";
            this.lbl6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.BackColor = System.Drawing.Color.Transparent;
            this.lbl2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2.ForeColor = System.Drawing.Color.PapayaWhip;
            this.lbl2.Location = new System.Drawing.Point(12, 697);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(18, 19);
            this.lbl2.TabIndex = 47;
            this.lbl2.Text = "2";
            this.lbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl125
            // 
            this.lbl125.AutoSize = true;
            this.lbl125.BackColor = System.Drawing.Color.Transparent;
            this.lbl125.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl125.ForeColor = System.Drawing.Color.Teal;
            this.lbl125.Location = new System.Drawing.Point(12, 727);
            this.lbl125.Name = "lbl125";
            this.lbl125.Size = new System.Drawing.Size(40, 19);
            this.lbl125.TabIndex = 48;
            this.lbl125.Text = "1.25";
            this.lbl125.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl70
            // 
            this.lbl70.AutoSize = true;
            this.lbl70.BackColor = System.Drawing.Color.Transparent;
            this.lbl70.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl70.ForeColor = System.Drawing.Color.Yellow;
            this.lbl70.Location = new System.Drawing.Point(12, 757);
            this.lbl70.Name = "lbl70";
            this.lbl70.Size = new System.Drawing.Size(27, 19);
            this.lbl70.TabIndex = 49;
            this.lbl70.Text = "70";
            this.lbl70.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl33
            // 
            this.lbl33.AutoSize = true;
            this.lbl33.BackColor = System.Drawing.Color.Transparent;
            this.lbl33.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl33.ForeColor = System.Drawing.Color.OliveDrab;
            this.lbl33.Location = new System.Drawing.Point(12, 787);
            this.lbl33.Name = "lbl33";
            this.lbl33.Size = new System.Drawing.Size(27, 19);
            this.lbl33.TabIndex = 50;
            this.lbl33.Text = "33";
            this.lbl33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl23
            // 
            this.lbl23.AutoSize = true;
            this.lbl23.BackColor = System.Drawing.Color.Transparent;
            this.lbl23.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl23.ForeColor = System.Drawing.Color.Brown;
            this.lbl23.Location = new System.Drawing.Point(12, 817);
            this.lbl23.Name = "lbl23";
            this.lbl23.Size = new System.Drawing.Size(27, 19);
            this.lbl23.TabIndex = 51;
            this.lbl23.Text = "23";
            this.lbl23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOther
            // 
            this.lblOther.AutoSize = true;
            this.lblOther.BackColor = System.Drawing.Color.Transparent;
            this.lblOther.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOther.ForeColor = System.Drawing.Color.LightGray;
            this.lblOther.Location = new System.Drawing.Point(12, 847);
            this.lblOther.Name = "lblOther";
            this.lblOther.Size = new System.Drawing.Size(36, 19);
            this.lblOther.TabIndex = 52;
            this.lblOther.Text = "Oth";
            this.lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Location = new System.Drawing.Point(13, 914);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 14);
            this.label1.TabIndex = 53;
            this.label1.Text = "Mode";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Location = new System.Drawing.Point(13, 943);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 54;
            this.label2.Text = "Band";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(565, 980);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(207, 27);
            this.button2.TabIndex = 55;
            this.button2.Text = "&Copy to Clipboard";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmGraph
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1904, 1014);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblOther);
            this.Controls.Add(this.lbl23);
            this.Controls.Add(this.lbl33);
            this.Controls.Add(this.lbl70);
            this.Controls.Add(this.lbl125);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.lbl6);
            this.Controls.Add(this.lbl10);
            this.Controls.Add(this.lbl15);
            this.Controls.Add(this.lbl20);
            this.Controls.Add(this.lbl40);
            this.Controls.Add(this.lbl80);
            this.Controls.Add(this.lbl160);
            this.Controls.Add(this.lblDIG);
            this.Controls.Add(this.LBLPH);
            this.Controls.Add(this.lblCW);
            this.Controls.Add(this.lblXDay1);
            this.Controls.Add(this.lblXDay0);
            this.Controls.Add(this.lblX18);
            this.Controls.Add(this.lblX17);
            this.Controls.Add(this.lblX16);
            this.Controls.Add(this.lblX15);
            this.Controls.Add(this.lblX14);
            this.Controls.Add(this.lblX13);
            this.Controls.Add(this.lblX12);
            this.Controls.Add(this.lblX11);
            this.Controls.Add(this.lblX10);
            this.Controls.Add(this.lblX9);
            this.Controls.Add(this.lblX8);
            this.Controls.Add(this.lblX7);
            this.Controls.Add(this.lblX6);
            this.Controls.Add(this.lblX5);
            this.Controls.Add(this.lblX4);
            this.Controls.Add(this.lblX3);
            this.Controls.Add(this.lblX2);
            this.Controls.Add(this.lblX1);
            this.Controls.Add(this.lblX0);
            this.Controls.Add(this.lblY10);
            this.Controls.Add(this.lblY9);
            this.Controls.Add(this.lblY8);
            this.Controls.Add(this.lblY7);
            this.Controls.Add(this.lblY6);
            this.Controls.Add(this.lblY5);
            this.Controls.Add(this.lblY4);
            this.Controls.Add(this.lblY3);
            this.Controls.Add(this.lblY2);
            this.Controls.Add(this.lblY1);
            this.Controls.Add(this.lblY0);
            this.Controls.Add(this.lblYRight);
            this.Controls.Add(this.lblY);
            this.Controls.Add(this.lblXTop);
            this.Controls.Add(this.lblX);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmGraph";
            this.Text = "Activity Graph - QSOs per Hour Rate   (# QSOs over 20 minutes X 3)  (Ctrl G)";
            this.Load += new System.EventHandler(this.frmGraph_Load);
            this.ResizeBegin += new System.EventHandler(this.frmGraph_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmGraph_ResizeEnd);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
