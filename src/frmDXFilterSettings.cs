/*
 * "More Filtering" dialog of the DX spotting window. It edits the DXFiltering statics that
 * PassFilter tests: blocked mode segments and bands, who posted the spot (continent, country,
 * poster strings to keep, poster calls to block), licence-class privileges, dupes, Super Check
 * Partial and home-country limits, and whether spots without a mode get the band plan's
 * sub-segment mode. The boxes are filled from the statics on load and written back only by OK;
 * frmDXSpotting saves the statics after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class frmDXFilterSettings : Form
    {
        private GroupBox grpSegments;

        private CheckBox chkBlockCW;

        private CheckBox chkBlockPhone;

        private CheckBox chkBlockDigital;

        private GroupBox grpBands;

        private CheckBox[] chkBands;

        private GroupBox grpSpottedBy;

        private RadioButton rdoSpottedByAll;

        private RadioButton rdoSpottedByContinent;

        private RadioButton rdoSpottedByCountry;

        private GroupBox grpLicense;

        private RadioButton rdoLicenseAll;

        private RadioButton rdoLicenseGeneral;

        private RadioButton rdoLicenseAdvanced;

        private RadioButton rdoLicenseTechnician;

        private GroupBox grpOther;

        private CheckBox chkBlockDuplicates;

        private CheckBox chkOnlySCP;

        private CheckBox chkOnlyOutsideHomeCountry;

        private CheckBox chkSubSegmentModes;

        private Label lblLimitingStrings;

        private TextBox txtLimitingStrings;

        private Label lblBlockCalls;

        private TextBox txtBlockCalls;

        private Button btnOK;

        private Button btnCancel;

        /// <summary>
        /// Captions of the band boxes, in the order of ReadBandBlocks and WriteBandBlocks. "8 m"
        /// is Block08, which drops 29.7 to 50 MHz; "2 m and up" is Block2, which drops anything
        /// above 54 MHz.
        /// </summary>
        private static readonly string[] bandCaptions = new string[]
        {
            "160 m", "80 m", "60 m", "40 m", "30 m", "20 m", "17 m", "15 m", "12 m", "10 m", "8 m", "6 m", "2 m and up"
        };

        public frmDXFilterSettings()
        {
            InitializeComponent();
        }

        private void frmDXFilterSettings_Load(object sender, EventArgs e)
        {
            chkBlockCW.Checked = DXFiltering.BlockCWSegments;
            chkBlockPhone.Checked = DXFiltering.BlockPhoneSegments;
            chkBlockDigital.Checked = DXFiltering.BlockDigitalSegments;
            bool[] blocks = ReadBandBlocks();
            for (int i = 0; i < chkBands.Length; i++)
            {
                chkBands[i].Checked = blocks[i];
            }
            switch (DXFiltering.SpottedByAllYourContinentYourCountry)
            {
                case 1:
                    rdoSpottedByContinent.Checked = true;
                    break;
                case 2:
                    rdoSpottedByCountry.Checked = true;
                    break;
                default:
                    rdoSpottedByAll.Checked = true;
                    break;
            }
            // PassFilter tests one class only, Advanced before Technician before General, so the
            // same order picks the button when a settings file has more than one set.
            if (DXFiltering.AdvancedClassOnly)
            {
                rdoLicenseAdvanced.Checked = true;
            }
            else if (DXFiltering.TechnicianClassOnly)
            {
                rdoLicenseTechnician.Checked = true;
            }
            else if (DXFiltering.GeneralClassOnly)
            {
                rdoLicenseGeneral.Checked = true;
            }
            else
            {
                rdoLicenseAll.Checked = true;
            }
            chkBlockDuplicates.Checked = DXFiltering.BlockDuplicates;
            chkOnlySCP.Checked = DXFiltering.OnlyShowSuperCheckPartials;
            chkOnlyOutsideHomeCountry.Checked = DXFiltering.OnlyOutsideHomeCountry;
            chkSubSegmentModes.Checked = DXFiltering.ReturnSubSegmentModesOnDXSpots;
            txtLimitingStrings.Text = DXFiltering.LimitingStrings;
            txtBlockCalls.Text = DXFiltering.postingCallsToBlock;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DXFiltering.BlockCWSegments = chkBlockCW.Checked;
            DXFiltering.BlockPhoneSegments = chkBlockPhone.Checked;
            DXFiltering.BlockDigitalSegments = chkBlockDigital.Checked;
            bool[] blocks = new bool[chkBands.Length];
            for (int i = 0; i < chkBands.Length; i++)
            {
                blocks[i] = chkBands[i].Checked;
            }
            WriteBandBlocks(blocks);
            if (rdoSpottedByContinent.Checked)
            {
                DXFiltering.SpottedByAllYourContinentYourCountry = 1;
            }
            else if (rdoSpottedByCountry.Checked)
            {
                DXFiltering.SpottedByAllYourContinentYourCountry = 2;
            }
            else
            {
                DXFiltering.SpottedByAllYourContinentYourCountry = 0;
            }
            DXFiltering.GeneralClassOnly = rdoLicenseGeneral.Checked;
            DXFiltering.AdvancedClassOnly = rdoLicenseAdvanced.Checked;
            DXFiltering.TechnicianClassOnly = rdoLicenseTechnician.Checked;
            DXFiltering.BlockDuplicates = chkBlockDuplicates.Checked;
            DXFiltering.OnlyShowSuperCheckPartials = chkOnlySCP.Checked;
            DXFiltering.OnlyOutsideHomeCountry = chkOnlyOutsideHomeCountry.Checked;
            DXFiltering.ReturnSubSegmentModesOnDXSpots = chkSubSegmentModes.Checked;
            // Calls are upper-cased because the poster block is an exact, case-sensitive match
            // against calls that arrive in capitals.
            DXFiltering.LimitingStrings = txtLimitingStrings.Text.Trim().ToUpper();
            DXFiltering.postingCallsToBlock = txtBlockCalls.Text.Trim().ToUpper();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private static bool[] ReadBandBlocks()
        {
            return new bool[]
            {
                DXFiltering.Block160, DXFiltering.Block80, DXFiltering.Block60, DXFiltering.Block40,
                DXFiltering.Block30, DXFiltering.Block20, DXFiltering.Block17, DXFiltering.Block15,
                DXFiltering.Block12, DXFiltering.Block10, DXFiltering.Block08, DXFiltering.Block6,
                DXFiltering.Block2
            };
        }

        private static void WriteBandBlocks(bool[] b)
        {
            DXFiltering.Block160 = b[0];
            DXFiltering.Block80 = b[1];
            DXFiltering.Block60 = b[2];
            DXFiltering.Block40 = b[3];
            DXFiltering.Block30 = b[4];
            DXFiltering.Block20 = b[5];
            DXFiltering.Block17 = b[6];
            DXFiltering.Block15 = b[7];
            DXFiltering.Block12 = b[8];
            DXFiltering.Block10 = b[9];
            DXFiltering.Block08 = b[10];
            DXFiltering.Block6 = b[11];
            DXFiltering.Block2 = b[12];
        }

        private static CheckBox NewCheckBox(string name, string text, int x, int y, int width, int tabIndex)
        {
            CheckBox c = new CheckBox();
            c.AutoSize = false;
            c.Location = new Point(x, y);
            c.Name = name;
            c.Size = new Size(width, 24);
            c.TabIndex = tabIndex;
            c.Text = text;
            c.UseVisualStyleBackColor = true;
            return c;
        }

        private static RadioButton NewRadioButton(string name, string text, int x, int y, int width, int tabIndex)
        {
            RadioButton r = new RadioButton();
            r.AutoSize = false;
            r.Location = new Point(x, y);
            r.Name = name;
            r.Size = new Size(width, 24);
            r.TabIndex = tabIndex;
            r.Text = text;
            r.UseVisualStyleBackColor = true;
            return r;
        }

        private void InitializeComponent()
        {
            this.grpSegments = new GroupBox();
            this.grpBands = new GroupBox();
            this.grpSpottedBy = new GroupBox();
            this.grpLicense = new GroupBox();
            this.grpOther = new GroupBox();
            this.lblLimitingStrings = new Label();
            this.txtLimitingStrings = new TextBox();
            this.lblBlockCalls = new Label();
            this.txtBlockCalls = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpSegments.SuspendLayout();
            this.grpBands.SuspendLayout();
            this.grpSpottedBy.SuspendLayout();
            this.grpLicense.SuspendLayout();
            this.grpOther.SuspendLayout();
            base.SuspendLayout();
            // Block mode segments (CW and phone are not applied on 160 m).
            this.chkBlockCW = NewCheckBox("chkBlockCW", "CW segments", 12, 24, 190, 0);
            this.chkBlockPhone = NewCheckBox("chkBlockPhone", "Phone segments", 12, 50, 190, 1);
            this.chkBlockDigital = NewCheckBox("chkBlockDigital", "Digital segments", 12, 76, 190, 2);
            this.grpSegments.Controls.Add(this.chkBlockCW);
            this.grpSegments.Controls.Add(this.chkBlockPhone);
            this.grpSegments.Controls.Add(this.chkBlockDigital);
            this.grpSegments.Location = new Point(12, 10);
            this.grpSegments.Name = "grpSegments";
            this.grpSegments.Size = new Size(215, 110);
            this.grpSegments.TabIndex = 0;
            this.grpSegments.TabStop = false;
            this.grpSegments.Text = "Hide spots in";
            // Block bands, in three columns.
            this.chkBands = new CheckBox[bandCaptions.Length];
            for (int i = 0; i < bandCaptions.Length; i++)
            {
                this.chkBands[i] = NewCheckBox("chkBand" + i, bandCaptions[i], 12 + (i / 5) * 100, 24 + (i % 5) * 26, i == 12 ? 110 : 95, i);
                this.grpBands.Controls.Add(this.chkBands[i]);
            }
            this.grpBands.Location = new Point(237, 10);
            this.grpBands.Name = "grpBands";
            this.grpBands.Size = new Size(330, 160);
            this.grpBands.TabIndex = 1;
            this.grpBands.TabStop = false;
            this.grpBands.Text = "Hide spots on these bands";
            // Where the poster of the spot is.
            this.rdoSpottedByAll = NewRadioButton("rdoSpottedByAll", "Anywhere", 12, 24, 190, 0);
            this.rdoSpottedByContinent = NewRadioButton("rdoSpottedByContinent", "My continent", 12, 50, 190, 1);
            this.rdoSpottedByCountry = NewRadioButton("rdoSpottedByCountry", "My country", 12, 76, 190, 2);
            this.grpSpottedBy.Controls.Add(this.rdoSpottedByAll);
            this.grpSpottedBy.Controls.Add(this.rdoSpottedByContinent);
            this.grpSpottedBy.Controls.Add(this.rdoSpottedByCountry);
            this.grpSpottedBy.Location = new Point(12, 126);
            this.grpSpottedBy.Name = "grpSpottedBy";
            this.grpSpottedBy.Size = new Size(215, 110);
            this.grpSpottedBy.TabIndex = 2;
            this.grpSpottedBy.TabStop = false;
            this.grpSpottedBy.Text = "Only spots posted from";
            // Licence class privileges.
            this.rdoLicenseAll = NewRadioButton("rdoLicenseAll", "Any (no limit)", 12, 24, 145, 0);
            this.rdoLicenseGeneral = NewRadioButton("rdoLicenseGeneral", "General", 12, 50, 145, 1);
            this.rdoLicenseAdvanced = NewRadioButton("rdoLicenseAdvanced", "Advanced", 165, 24, 150, 2);
            this.rdoLicenseTechnician = NewRadioButton("rdoLicenseTechnician", "Technician", 165, 50, 150, 3);
            this.grpLicense.Controls.Add(this.rdoLicenseAll);
            this.grpLicense.Controls.Add(this.rdoLicenseGeneral);
            this.grpLicense.Controls.Add(this.rdoLicenseAdvanced);
            this.grpLicense.Controls.Add(this.rdoLicenseTechnician);
            this.grpLicense.Location = new Point(237, 176);
            this.grpLicense.Name = "grpLicense";
            this.grpLicense.Size = new Size(330, 84);
            this.grpLicense.TabIndex = 3;
            this.grpLicense.TabStop = false;
            this.grpLicense.Text = "Only spots inside the privileges of";
            // Other filters.
            this.chkBlockDuplicates = NewCheckBox("chkBlockDuplicates", "Hide stations already worked (dupes)", 12, 24, 520, 0);
            this.chkOnlySCP = NewCheckBox("chkOnlySCP", "Only show calls found in the Super Check Partial list", 12, 50, 520, 1);
            this.chkOnlyOutsideHomeCountry = NewCheckBox("chkOnlyOutsideHomeCountry", "Only show stations outside my home country", 12, 76, 520, 2);
            this.chkSubSegmentModes = NewCheckBox("chkSubSegmentModes", "Give spots without a mode the band plan's sub-segment mode (RTTY, FT8, ...)", 12, 102, 540, 3);
            this.grpOther.Controls.Add(this.chkBlockDuplicates);
            this.grpOther.Controls.Add(this.chkOnlySCP);
            this.grpOther.Controls.Add(this.chkOnlyOutsideHomeCountry);
            this.grpOther.Controls.Add(this.chkSubSegmentModes);
            this.grpOther.Location = new Point(12, 266);
            this.grpOther.Name = "grpOther";
            this.grpOther.Size = new Size(555, 136);
            this.grpOther.TabIndex = 4;
            this.grpOther.TabStop = false;
            this.grpOther.Text = "Other";
            // Poster lists, comma or space separated.
            this.lblLimitingStrings.AutoSize = false;
            this.lblLimitingStrings.Location = new Point(12, 410);
            this.lblLimitingStrings.Name = "lblLimitingStrings";
            this.lblLimitingStrings.Size = new Size(555, 20);
            this.lblLimitingStrings.TabIndex = 5;
            this.lblLimitingStrings.Text = "Only show spots whose poster contains (e.g. -# or K1, comma separated; overrides all else):";
            this.txtLimitingStrings.Location = new Point(12, 432);
            this.txtLimitingStrings.Name = "txtLimitingStrings";
            this.txtLimitingStrings.Size = new Size(555, 23);
            this.txtLimitingStrings.TabIndex = 6;
            this.lblBlockCalls.AutoSize = false;
            this.lblBlockCalls.Location = new Point(12, 464);
            this.lblBlockCalls.Name = "lblBlockCalls";
            this.lblBlockCalls.Size = new Size(555, 20);
            this.lblBlockCalls.TabIndex = 7;
            this.lblBlockCalls.Text = "Hide spots posted by these calls (exact calls, comma separated):";
            this.txtBlockCalls.Location = new Point(12, 486);
            this.txtBlockCalls.Name = "txtBlockCalls";
            this.txtBlockCalls.Size = new Size(555, 23);
            this.txtBlockCalls.TabIndex = 8;
            this.btnOK.Location = new Point(352, 524);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(100, 32);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(467, 524);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 32);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(580, 570);
            base.Controls.Add(this.grpSegments);
            base.Controls.Add(this.grpBands);
            base.Controls.Add(this.grpSpottedBy);
            base.Controls.Add(this.grpLicense);
            base.Controls.Add(this.grpOther);
            base.Controls.Add(this.lblLimitingStrings);
            base.Controls.Add(this.txtLimitingStrings);
            base.Controls.Add(this.lblBlockCalls);
            base.Controls.Add(this.txtBlockCalls);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmDXFilterSettings";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "More Filtering";
            base.Load += new EventHandler(this.frmDXFilterSettings_Load);
            this.grpSegments.ResumeLayout(false);
            this.grpBands.ResumeLayout(false);
            this.grpSpottedBy.ResumeLayout(false);
            this.grpLicense.ResumeLayout(false);
            this.grpOther.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
