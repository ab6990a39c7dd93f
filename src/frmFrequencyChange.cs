/*
 * Lets the user set a rig's frequency and mode through RigInterface, from typed text, band buttons
 * or ten memory slots. Each path writes text into textBox2 and runs ChangeFrequency, which splits
 * that text into a number part and a mode part, sends the frequency first and then the mode
 * through ChangeMode. The shared flag Variables.CloseFreqFrmOnAction decides whether the form
 * hides or closes after an action; the checkbox and Ctrl+A both change it. Memory values and
 * button labels are read from MemoryFrequencies.xml on Load and written back on FormClosed, while
 * MainWorker.DisplayingFrequencyForm stays true in between.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
    {
    public partial class frmFrequencyChange : Form
        {
        /// <summary>
        /// Text box that gets focus back after each frequency or mode action; the constructor
        /// replaces this initial instance with the caller's box.
        /// </summary>
        TextBox F1textbox = new TextBox();
        public frmFrequencyChange(TextBox t)
            {
            // Assigned before InitializeComponent, so the field is set before any designer-wired
            // handler can run.
            F1textbox = t;
            InitializeComponent();
            }

        private void button1_Click(object sender, EventArgs e)
            {
            Close();
            }
        private void btnSend_Click(object sender, EventArgs e)
            {
            ChangeFrequency();
            }
        /// <summary>
        /// Reads textBox2, sends any number it holds as a frequency and any remaining text as a
        /// mode, then clears the box and returns focus to F1textbox. Empty input, such as an empty
        /// memory slot, leaves both parts empty and sends nothing.
        /// </summary>
        private void ChangeFrequency()
            {
            // fstring is the part later parsed as a number; s is the part, upper-cased, later
            // treated as a mode name, so "14.030 cw" can set both in one entry.
            string fstring = StringFunctions.StripLettersFromString(textBox2.Text, true, true);
            string s = StringFunctions.StripNumbersFromString(textBox2.Text, false, false, false).ToUpper();
            textBox2.Text = "";
            if (fstring.Length > 0)
                {
                textBox2.Focus();
                textBox2.SelectionStart = 0;
                textBox2.SelectionLength = textBox2.Text.Length;
                double f = 28.475; 
                if (double.TryParse(fstring, out f))
                    {
                    // Values above 1799 are divided by 1000: "14030" becomes 14.03, while
                    // "146.520" is below the limit and is sent unchanged as MHz.
                    if (f > 1799)
                        { f = f / 1000; } //assume it was input in kHz
                    // Nothing is sent to the rig unless RigInterface.PollingRig is true; otherwise
                    // the user is told to enable the rig interface.
                    if (RigInterface.PollingRig)
                        {
                        if (Variables.CloseFreqFrmOnAction)
                            { this.Visible = false; } //this keeps it open longer
                        //User has requested a change in the frequency.  User input xxx.xxx format as MHz 
                        RigInterface.ChangeFrequency(f, true, false);
                        // When mode text follows, closing is left to ChangeMode further down, so
                        // the form stays open long enough for the mode to be sent.
                        if (Variables.CloseFreqFrmOnAction && s.Length == 0)
                            { this.Close(); }
                        }
                    else
                        { MessageBox.Show("You must be polling your rig.  Please enable rig interface and try again.", "Please Enable Rig Interface."); }
                    }
                else
                    {
                    MessageBox.Show("Please enter a numeric value in MHz.", "Numeric value in MHz required.");
                    }
                }
            if (s.Length > 0)
                { // it was in there.
                // "SSB" is turned into a sideband by the value RigInterface.numFrequency holds at
                // this moment: below 8 gives LSB (for example 7.2), otherwise USB (for example
                // 14.2).
                if (s == "SSB")
                    {
                    s = "USB";
                    if (RigInterface.numFrequency < 8)
                        { s = "LSB"; }
                    }
                ChangeMode(s);
                }
            F1textbox.Focus();
            }
        /// <summary>
        /// Enter (character 13) is marked handled and sends the entry; every keystroke, Enter
        /// included, is also passed to StringFunctions.CapitalForce.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
            {
            if (e.KeyChar == (char)13)  //ASCII code for Enter key
                {
                e.Handled = true;
                ChangeFrequency();
                }
            StringFunctions.CapitalForce(e);
            }
        /// <summary>
        /// Sends mode q through RigInterface.ChangeMode with 1 as the first argument. With
        /// CloseFreqFrmOnAction set, the form is hidden before the call and closed after it unless
        /// CloseNow is false; every caller here uses the default true.
        /// </summary>
        private void ChangeMode(String q, bool CloseNow = true)
            {
            textBox2.Focus();
            textBox2.SelectionStart = 0;
            textBox2.SelectionLength = textBox2.Text.Length;
            if (RigInterface.PollingRig)
                {
                if (Variables.CloseFreqFrmOnAction)
                    { this.Visible = false; } //this keeps it open longer
                RigInterface.ChangeMode(1, q);
                if (Variables.CloseFreqFrmOnAction)
                    {
                    if (CloseNow)
                        { this.Close(); }
                    }
                }
            else
                { MessageBox.Show("You must be polling your rig to change modes.  Please enable rig interface and try again.", "Please Enable Rig Interface."); }
            F1textbox.Focus();
            }
        private void btnCW_Click(object sender, EventArgs e)
            {
            ChangeMode("CW");
            }

        private void btnUSB_Click(object sender, EventArgs e)
            {
            ChangeMode("USB");
            }

        private void btnLSB_Click(object sender, EventArgs e)
            {
            ChangeMode("LSB");
            }

        private void brnAM_Click(object sender, EventArgs e)
            {
            ChangeMode("AM");
            }

        private void btnFM_Click(object sender, EventArgs e)
            {
            ChangeMode("FM");
            }

        private void btnRTTY_Click(object sender, EventArgs e)
            {
            ChangeMode("RTTY");
            }
        
        /// <summary>
        /// Returns the midpoint of the first FrequencyprivilegeList entry whose fldBand equals
        /// band, or 21.446 when none matches. For example, limits 14.000 and 14.350 give 14.175.
        /// Only the first match counts because of the break.
        /// </summary>
        internal static double FrequencyCenterFromBand(string band)
            {
            double d = 21.446;
            for (int i = 0; i < FrequencyPrivilegeList.FrequencyprivilegeList.Count; i++)
                {
                if (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldBand == band)
                    {
                    d = (FrequencyPrivilegeList.FrequencyprivilegeList[i].fldLowerLimit + FrequencyPrivilegeList.FrequencyprivilegeList[i].fldUpperLimit) / 2;
                    break;
                    }
                }
            return d;
            }

        private void btn160_Click(object sender, EventArgs e)
            {
            // The centre is written as text with three decimals so it goes through the same
            // parsing path as typed input.
            textBox2.Text = FrequencyCenterFromBand("160").ToString("N3");
            ChangeFrequency();
            }

        /// <summary>
        /// Sets up the form in order: checkbox from the shared flag, size limits and saved position
        /// from "&lt;Name&gt;2.xml", the open flag, then the memory slots. DoEvents lets the form
        /// draw before focus moves to the entry box.
        /// </summary>
        private void frmFrequencyChange_Load(object sender, EventArgs e)
            {
            // This can raise chkClose_CheckedChanged, which only writes the same value back to the
            // flag.
            chkClose.Checked = Variables.CloseFreqFrmOnAction;
            FormResize.Resize(this, 0, 0, 355, 356, true, true, MainWorker.userPathSettings + "\\" + Name + "2.xml", false);
            FormResize.OpenFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + Name + "2.xml", false);
            MainWorker.DisplayingFrequencyForm = true;
            LoadSettings();
            this.Visible = true;
            Application.DoEvents();
            textBox2.Focus();
            }

        private void btn80_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("80").ToString("N3");
            ChangeFrequency();
            }

        private void btn60_Click(object sender, EventArgs e)
            {
            // The 60 band uses this fixed value instead of a lookup in the privilege list.
            textBox2.Text = "5.357";
            ChangeFrequency();
            }

        private void btn40_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("40").ToString("N3");
            ChangeFrequency();
            }

        private void btn30_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("30").ToString("N3");
            ChangeFrequency();
            }

        private void btn20_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("20").ToString("N3");
            ChangeFrequency();
            }

        private void btn17_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("17").ToString("N3");
            ChangeFrequency();
            }

        private void btn15_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("15").ToString("N3");
            ChangeFrequency();
            }

        private void btn12_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("12").ToString("N3");
            ChangeFrequency();
            }

        private void btn10_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("10").ToString("N3");
            ChangeFrequency();
            }

        private void btn6_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("6").ToString("N3");
            ChangeFrequency();
            }

        private void btn2_Click(object sender, EventArgs e)
            {
            textBox2.Text = FrequencyCenterFromBand("2").ToString("N3");
            ChangeFrequency();
            }

        private void frmFrequencyChange_ResizeBegin(object sender, EventArgs e)
            {
            FormResize.UserManualResizeBegin(this);
            }

        private void frmFrequencyChange_ResizeEnd(object sender, EventArgs e)
            {
            FormResize.UserManualResizeEnd(this, true, true);
            }

        /// <summary>
        /// Memory slots are saved first, then the open flag is cleared and the window position is
        /// written to the same "&lt;Name&gt;2.xml" file read on Load.
        /// </summary>
        private void frmFrequencyChange_FormClosed(object sender, FormClosedEventArgs e)
            {
            SaveSettings();
            MainWorker.DisplayingFrequencyForm = false;
            FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + this.Name + "2.xml", false);
            }

        private void textBox2_Enter(object sender, EventArgs e)
            {
            textBox2.SelectionStart = 0;
            textBox2.SelectionLength = textBox2.Text.Length;
            textBox2.SelectedText = textBox2.Text;
            }

        private void textBox2_TextChanged(object sender, EventArgs e)
            {

            }

        /// <summary>
        /// timer1 is enabled by the designer; its first tick turns it off and it does nothing else.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
            {
            timer1.Enabled = false;
            }
        private void chkClose_CheckedChanged(object sender, EventArgs e)
            {
            textBox2.Focus();
            Variables.CloseFreqFrmOnAction = chkClose.Checked;
            }

        /// <summary>
        /// KeyPreview is true, so the form sees these keys before the focused control. With Ctrl
        /// held, Ctrl+A arrives as character 1 and Ctrl+F as character 6.
        /// </summary>
        private void frmFrequencyChange_KeyPress(object sender, KeyPressEventArgs e)
            {
            if ((ModifierKeys & Keys.Control) != 0)
                {
                if (e.KeyChar == (char)1)   //Crl A
                {
                    // Flips the close-on-action flag and updates the checkbox to match, so both
                    // stay in sync.
                    if(Variables.CloseFreqFrmOnAction)
                        { Variables.CloseFreqFrmOnAction = false; }
                    else
                        { Variables.CloseFreqFrmOnAction = true; }
                    chkClose.Checked = Variables.CloseFreqFrmOnAction;
                    }
                if (e.KeyChar == (char)6)  //Ctrl F
                    { Close(); }
                }
            }

        /// <summary>
        /// The memory buttons act in their MouseDown handlers below; these Click handlers have no
        /// body.
        /// </summary>
        private void btnMem1_Click(object sender, EventArgs e)
            {
            }

        private void btnMem2_Click(object sender, EventArgs e)
            {
            }

        private void btnMem3_Click(object sender, EventArgs e)
            {

            }

        private void btnMem4_Click(object sender, EventArgs e)
            {

            }

        private void btnMem5_Click(object sender, EventArgs e)
            {

            }

        private void btnMem6_Click(object sender, EventArgs e)
            {

            }

        private void btnMem7_Click(object sender, EventArgs e)
            {

            }

        private void btnMem8_Click(object sender, EventArgs e)
            {

            }

        private void btnMem9_Click(object sender, EventArgs e)
            {

            }

        private void btnMem10_Click(object sender, EventArgs e)
            {

            }

        /// <summary>
        /// Writes the ten memory values as Mem1..Mem10 and the ten button labels as Btn1..Btn10 to
        /// MemoryFrequencies.xml; LoadSettings reads the same keys.
        /// </summary>
        private void SaveSettings()
            {
            UserPreferencesGeneric ug = new UserPreferencesGeneric();
            ug.UpdateUserPreferences("Mem1", txtMem1.Text);
            ug.UpdateUserPreferences("Mem2", txtMem2.Text);
            ug.UpdateUserPreferences("Mem3", txtMem3.Text);
            ug.UpdateUserPreferences("Mem4", txtMem4.Text);
            ug.UpdateUserPreferences("Mem5", txtMem5.Text);
            ug.UpdateUserPreferences("Mem6", txtMem6.Text);
            ug.UpdateUserPreferences("Mem7", txtMem7.Text);
            ug.UpdateUserPreferences("Mem8", txtMem8.Text);
            ug.UpdateUserPreferences("Mem9", txtMem9.Text);
            ug.UpdateUserPreferences("Mem10", txtMem10.Text);
            ug.UpdateUserPreferences("Btn1", btnMem1.Text);
            ug.UpdateUserPreferences("Btn2", btnMem2.Text);
            ug.UpdateUserPreferences("Btn3", btnMem3.Text);
            ug.UpdateUserPreferences("Btn4", btnMem4.Text);
            ug.UpdateUserPreferences("Btn5", btnMem5.Text);
            ug.UpdateUserPreferences("Btn6", btnMem6.Text);
            ug.UpdateUserPreferences("Btn7", btnMem7.Text);
            ug.UpdateUserPreferences("Btn8", btnMem8.Text);
            ug.UpdateUserPreferences("Btn9", btnMem9.Text);
            ug.UpdateUserPreferences("Btn10", btnMem10.Text);
            ug.SaveSettingsFile(MainWorker.userPathSettings + "\\MemoryFrequencies.xml");
            }

        /// <summary>
        /// Designer defaults stay in place when the file is missing or preferenceData has one
        /// element or fewer. Any exception is shown in a message box, so the form still opens.
        /// </summary>
        private void LoadSettings()
            {
            try
                {
                string fileName = MainWorker.userPathSettings + "\\MemoryFrequencies.xml";
                if (ApplicationPath.FileExists(fileName))
                    {
                    UserPreferencesGeneric ug = new UserPreferencesGeneric();
                    ug.LoadSettingsFile(fileName);
                    if (ug.preferenceData.Length > 1)
                        {
                        txtMem1.Text = ug.GetUserPerferences("Mem1");
                        txtMem2.Text = ug.GetUserPerferences("Mem2");
                        txtMem3.Text = ug.GetUserPerferences("Mem3");
                        txtMem4.Text = ug.GetUserPerferences("Mem4");
                        txtMem5.Text = ug.GetUserPerferences("Mem5");
                        txtMem6.Text = ug.GetUserPerferences("Mem6");
                        txtMem7.Text = ug.GetUserPerferences("Mem7");
                        txtMem8.Text = ug.GetUserPerferences("Mem8");
                        txtMem9.Text = ug.GetUserPerferences("Mem9");
                        txtMem10.Text = ug.GetUserPerferences("Mem10");
                        btnMem1.Text = ug.GetUserPerferences("Btn1");
                        btnMem2.Text = ug.GetUserPerferences("Btn2");
                        btnMem3.Text = ug.GetUserPerferences("Btn3");
                        btnMem4.Text = ug.GetUserPerferences("Btn4");
                        btnMem5.Text = ug.GetUserPerferences("Btn5");
                        btnMem6.Text = ug.GetUserPerferences("Btn6");
                        btnMem7.Text = ug.GetUserPerferences("Btn7");
                        btnMem8.Text = ug.GetUserPerferences("Btn8");
                        btnMem9.Text = ug.GetUserPerferences("Btn9");
                        btnMem10.Text = ug.GetUserPerferences("Btn10");
                        }
                    }
                }
            catch (Exception e)
                {
                MessageBox.Show(e.Message, "Error Loading Memory Frequency Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// A right click edits the button's label; any other mouse button copies the slot's value
        /// into textBox2 and sends it as if Send were pressed. The nine handlers below work the
        /// same way for their own slots.
        /// </summary>
        private void btnMem1_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
            textBox2.Text = txtMem1.Text;
            btnSend_Click(sender, e);
                }
            }

        private void btnMem2_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
            textBox2.Text = txtMem2.Text;
            btnSend_Click(sender, e);
            }
            }

        private void btnMem3_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem3.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem4_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem4.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem5_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem5.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem6_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem6.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem7_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem7.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem8_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem8.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem9_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem9.Text;
                btnSend_Click(sender, e);
                }
            }

        private void btnMem10_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                { AssignButtonLabel((Button)sender); }
            else
                {
                textBox2.Text = txtMem10.Text;
                btnSend_Click(sender, e);
                }
            }

        /// <summary>
        /// The caption text is the control name minus its first three characters, for example
        /// "btnMem4" gives "Mem4". An empty reply keeps the old label, since btnLabel starts as the
        /// current text.
        /// </summary>
        private void AssignButtonLabel(Button b)
            {
            string btnLabel = b.Text;
            InputBox.Display("Label For " + b.Name.Substring(3), "Please enter a label for " + b.Name.Substring(3) + ".", ref btnLabel);
            if (btnLabel.Length == 0)
                { btnLabel = b.Text; }
            b.Text = btnLabel;
            }

        private void btnClearAll_Click(object sender, EventArgs e)
            {
            if(MessageBox.Show("Are you sure you want to clear all memory frequencies and memory labels on this form?\r\n\r\nThis action only clears the values on this form.  Memory values stored in your rig are not affected in any way.",
                "Clear All Memories?", MessageBoxButtons.YesNo, MessageBoxIcon.Question)== DialogResult.Yes)
                {
                // Only btnMem1..btnMem10 and txtMem1..txtMem10 have names starting with "btnM" or
                // "txtM", so just the memory controls are cleared. The change reaches
                // MemoryFrequencies.xml only when SaveSettings runs on close.
                for(int i=0;i<this.Controls.Count;i++)
                    {
                    if(this.Controls[i].Name.StartsWith("btnM") || this.Controls[i].Name.StartsWith("txtM"))
                        {
                        this.Controls[i].Text = "";
                        }
                    }  //for
                }  //if "Yes"
            textBox2.Focus();
            }
        }
    }
