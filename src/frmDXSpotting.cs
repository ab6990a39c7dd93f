/*
 * Lets the user set up and run a telnet DX spotting connection. On Load, values from the shared
 * cTelnet settings object are copied into the controls. They are copied back through
 * UpdateDxSpottingSettings when spotting is switched on or Done is clicked, and SaveSettings then
 * writes them to an XML file. Text from the host arrives through TCPDataHasArrived, which the
 * constructor subscribes to telnetWorker, and is shown in the scrolling txtDXData box. The
 * formLoading flag stops the change handlers from writing settings back while Load fills the
 * controls. A one-minute timer drives the connection check, same-host reconnect and rotation
 * through DXSitesList, a list of "host:port" strings kept in a shared text file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class frmDXSpotting : Form
    {

        #region Declarations
        /// <summary>
        /// The worker that owns the connection. This form only asks it to open, close, write a
        /// line, send a keep-alive or report whether its connection thread is alive.
        /// </summary>
        private TelnetWorker telnetWorker;
        /// <summary>
        /// Settings object shared with telnetWorker. Most handlers write to it at once, but nothing
        /// reaches disk until SaveSettings runs.
        /// </summary>
        private clsTelnet cTelnet;

        /// <summary>
        /// Stays true until the last step of frmDXSpotting_Load. While it is true, setting Checked
        /// from cTelnet raises CheckedChanged, but the gated handlers then neither copy the value
        /// back nor show their message boxes, and chkEnableTelnet does not connect.
        /// </summary>
        private Boolean formLoading = true;

        /// <summary>
        /// Each entry is "host:port". Every lookup splits an entry at its first colon, so each
        /// entry must contain one. Entry order matters to TryNextTelnetHost, which steps through
        /// this list rather than the sorted combo box.
        /// </summary>
        List<string> DXSitesList = new List<string>();

        #endregion Declarations
        #region Startup

        /// <summary>
        /// Hooks FormClosing and the data subscription before InitializeComponent. txtDXData, which
        /// TCPDataHasArrived writes to, exists only once InitializeComponent has returned.
        /// </summary>
        public frmDXSpotting(TelnetWorker telnetWorker, clsTelnet cTelnet)
        {
            this.telnetWorker = telnetWorker;
            this.cTelnet = cTelnet;

            this.FormClosing += frmDXSpotting_FormClosing;
            // Subscribed once per instance. Because a user close only hides the form, later shows
            // reuse this subscription instead of adding another one.
            telnetWorker.Subscribe(TCPDataHasArrived);

            InitializeComponent();
        }

        #endregion Startup

        #region Form Events



        private void frmDXSpotting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user only hides the form. The same instance, and its telnetWorker
            // subscription, stays alive for the next show. Application exit is let through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Done. The control values are copied into cTelnet first, because SaveSettings reads
        /// cTelnet rather than the controls. A save failure keeps the form open and shows the
        /// exception message. Close then passes through frmDXSpotting_FormClosing, where a call to
        /// Close counts as a user close, so the form is hidden rather than disposed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            UpdateDxSpottingSettings();

            try
            {
                SaveSettings();

                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The DX spotting settings could not be saved.\r\n\r\n" + ex.Message, "Settings Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds one string entry per setting from cTelnet, ResizeDXSpotting, DXFiltering and
        /// Variables, then writes them all to DXSpottingSettings.xml in the user settings folder.
        /// Booleans and numbers are stored with ToString, for example "True", "23" or "0.12".
        /// Exceptions are not caught here: button1_Click catches them, but button2_Click does not.
        /// </summary>
        private void SaveSettings()
        {
            string filePath = MainWorker.userPathSettings + "\\DXSpottingSettings.xml";

            UserPreferencesGeneric UPG = new UserPreferencesGeneric();

            UPG.UpdateUserPreferences("TelnetEnabled", cTelnet.TelnetEnabled.ToString());
            UPG.UpdateUserPreferences("TelnetHost", cTelnet.TelnetHost);
            UPG.UpdateUserPreferences("TelnetPassword", cTelnet.TelnetPassword);
            UPG.UpdateUserPreferences("TelnetPort", cTelnet.TelnetPort.ToString());
            UPG.UpdateUserPreferences("TelnetLogin", cTelnet.TelnetLogin);
            UPG.UpdateUserPreferences("LogInCommand", cTelnet.LoginCommand);
            UPG.UpdateUserPreferences("TelnetDataSource", cTelnet.TelnetDatasource.ToString());
            // ControlSizeToForm is a fraction set by checkFormSizeSettings, so an entry of 12 % is
            // stored as "0.12".
            UPG.UpdateUserPreferences("TelnetControlSize", ResizeDXSpotting.ControlSizeToForm.ToString());
            UPG.UpdateUserPreferences("TelnetKeepAliveEnabled", cTelnet.KeepAliveEnabled.ToString());
            UPG.UpdateUserPreferences("TelnetcontAFDisplay", cTelnet.contAFDisplay.ToString());
            UPG.UpdateUserPreferences("TelnetcontASDisplay", cTelnet.contASDisplay.ToString());
            UPG.UpdateUserPreferences("TelnetcontEUDisplay", cTelnet.contEUDisplay.ToString());
            UPG.UpdateUserPreferences("TelnetcontNADisplay", cTelnet.contNADisplay.ToString());
            UPG.UpdateUserPreferences("TelnetcontOCDisplay", cTelnet.contOCDisplay.ToString());
            UPG.UpdateUserPreferences("TelnetcontSADisplay", cTelnet.contSADisplay.ToString());
            UPG.UpdateUserPreferences("TelnetPlayDXAudio", cTelnet.PlayDXAudio.ToString());
            UPG.UpdateUserPreferences("TelnetPlayNeededSpotAudio", cTelnet.PlayNeededSpotAudio.ToString());
            UPG.UpdateUserPreferences("TelnetPlayDXSpeak", cTelnet.PlayDXSpeak.ToString());
            UPG.UpdateUserPreferences("TelnetPlayNeededSpotSpeak", cTelnet.PlayNeededSpotSpeak.ToString());

            UPG.UpdateUserPreferences("AllCWorPhone", DXFiltering.AllCWorPhone.ToString());
            UPG.UpdateUserPreferences("BlockDigitalSegments", DXFiltering.BlockDigitalSegments.ToString());
            UPG.UpdateUserPreferences("BlockPhoneSegments", DXFiltering.BlockPhoneSegments.ToString());
            UPG.UpdateUserPreferences("BlockCWSegments", DXFiltering.BlockCWSegments.ToString());
            // Some keys differ from the property they hold (SpottedByLocation here, ItalicNewMult
            // below), so code that reads the file back must use these key strings.
            UPG.UpdateUserPreferences("SpottedByLocation", DXFiltering.SpottedByAllYourContinentYourCountry.ToString());
            UPG.UpdateUserPreferences("LimitingStrings", DXFiltering.LimitingStrings);
            UPG.UpdateUserPreferences("postingCallsToBlock", DXFiltering.postingCallsToBlock);
            UPG.UpdateUserPreferences("GeneralClassOnly", DXFiltering.GeneralClassOnly.ToString());
            UPG.UpdateUserPreferences("AdvancedClassOnly", DXFiltering.AdvancedClassOnly.ToString());
            UPG.UpdateUserPreferences("TechnicianClassOnly", DXFiltering.TechnicianClassOnly.ToString());
            UPG.UpdateUserPreferences("Block160", DXFiltering.Block160.ToString());
            UPG.UpdateUserPreferences("Block80", DXFiltering.Block80.ToString());
            UPG.UpdateUserPreferences("Block60", DXFiltering.Block60.ToString());
            UPG.UpdateUserPreferences("Block40", DXFiltering.Block40.ToString());
            UPG.UpdateUserPreferences("Block30", DXFiltering.Block30.ToString());
            UPG.UpdateUserPreferences("Block20", DXFiltering.Block20.ToString());
            UPG.UpdateUserPreferences("Block17", DXFiltering.Block17.ToString());
            UPG.UpdateUserPreferences("Block15", DXFiltering.Block15.ToString());
            UPG.UpdateUserPreferences("Block12", DXFiltering.Block12.ToString());
            UPG.UpdateUserPreferences("Block10", DXFiltering.Block10.ToString());
            UPG.UpdateUserPreferences("Block08", DXFiltering.Block08.ToString());
            UPG.UpdateUserPreferences("Block6", DXFiltering.Block6.ToString());
            UPG.UpdateUserPreferences("Block2", DXFiltering.Block2.ToString());

            UPG.UpdateUserPreferences("BlockDuplicates", DXFiltering.BlockDuplicates.ToString());
            UPG.UpdateUserPreferences("ItalicNewMult", DXFiltering.ItalicForNewMult.ToString());
            UPG.UpdateUserPreferences("HideHVButton", DXFiltering.ItalicForNewMult.ToString());
            UPG.UpdateUserPreferences("OnlyShowSCP", DXFiltering.OnlyShowSuperCheckPartials.ToString());
            UPG.UpdateUserPreferences("OnlyOutsideHomeCountry", DXFiltering.OnlyOutsideHomeCountry.ToString());

            UPG.UpdateUserPreferences("ReturnSubSegmentModesOnDXSpots", DXFiltering.ReturnSubSegmentModesOnDXSpots.ToString());

            UPG.UpdateUserPreferences("AutoReconnect", cTelnet.AutoReconnect.ToString());

            UPG.UpdateUserPreferences("PlayAudioAlertWhenMyCallSpotted", Variables.PlayAudioAlertWhenMyCallSpotted.ToString());
            
            // The settings file is written before the site list, so a failure while writing the
            // site list cannot undo it. SaveDXSiteList also swallows its own exceptions.
            UPG.SaveSettingsFile(filePath);

            // The host list is updated only when the worker reports spotting enabled and both host
            // and port hold text. A host that is typed in but never connected with is therefore
            // not remembered.
            if (telnetWorker.TelnetEnabled() && txtTelnetHost.Text.Length > 0 && txtTelnetPort.TextLength > 0)
            {
                SaveDXSiteList();
            }
        }

        /// <summary>
        /// Runs once per instance, since closing only hides the form. It copies cTelnet into the
        /// controls, fills defaults, locks the connection fields if spotting is on, loads the host
        /// list, replaces the output box with help text, and finally clears formLoading.
        /// </summary>
        private void frmDXSpotting_Load(object sender, EventArgs e)
        {
            txtTelnetHost.Text = cTelnet.TelnetHost;
            txtTelnetLogin.Text = cTelnet.TelnetLogin;
            txtPassword.Text = cTelnet.TelnetPassword;
            txtTelnetPort.Text = cTelnet.TelnetPort.ToString();
            txtLoginCommand.Text = cTelnet.LoginCommand;
            // This raises chkEnableTelnet_CheckedChanged while formLoading is still true. The
            // reminder label and minute timer follow the box and the minute counter is reset, but
            // no connection is opened and no settings are written back.
            chkEnableTelnet.Checked = cTelnet.TelnetEnabled;

            // Data source 0 selects Telnet Host and any other value selects LAN Relay.
            // radioButton1_CheckedChanged is not gated by formLoading, so these assignments can
            // rewrite cTelnet.TelnetDatasource as 0 or 1.
            if ( cTelnet.TelnetDatasource==0)
            {
                radioButton1.Checked = true;
                radioButton2.Checked = false;
            }
            else
            {
                radioButton2.Checked = true;
                radioButton1.Checked = false;
            }
            
            
            // An empty saved login falls back to the user's call. frmDXSpotting_Activated repeats
            // this check on every activation.
            if (txtTelnetLogin.TextLength == 0)
            {
                txtTelnetLogin.Text = Variables.userCall;
            }
            
            // Turns the stored fraction back into a whole percent: 0.12 * 100 with "N0" gives
            // "12".
            txtPercentOfForm.Text = (ResizeDXSpotting.ControlSizeToForm*100).ToString("N0");

            // When spotting is already on, the connection fields stay read-only until it is
            // switched off.
            if (chkEnableTelnet.Checked)
            {
                this.DisableControls();
            }

            chk5Min.Checked = cTelnet.KeepAliveEnabled;

            chkAF.Checked = cTelnet.contAFDisplay;
            chkAS.Checked = cTelnet.contASDisplay;
            chkEU.Checked = cTelnet.contEUDisplay;
            chkNA.Checked = cTelnet.contNADisplay;
            chkOC.Checked = cTelnet.contOCDisplay;
            chkSA.Checked = cTelnet.contSADisplay;

            chkDXAudio.Checked = cTelnet.PlayDXAudio;
            chkNeededSpotAudio.Checked = cTelnet.PlayNeededSpotAudio;
            chkDXSpeak.Checked = cTelnet.PlayDXSpeak;
            chkNeedSpotSpeak.Checked = cTelnet.PlayNeededSpotSpeak;

            chkBandMap.Checked = Variables.ShowBandMapOnStart;
            chkLargeList.Checked = Variables.ShowSeparateDXFormOnStart;
            chkAutoReconnect.Checked = cTelnet.AutoReconnect;
            chkBeepWhenSpotted.Checked = Variables.PlayAudioAlertWhenMyCallSpotted;

            // Called after txtTelnetHost.Text has been set, so the combo is filled from the host
            // list while the saved host text is already in place.
            this.InitializeDXSitesList();

            // Help text shown in the output box. Assigning it below replaces whatever the box
            // held, so received spots start after it.
            string myText = "\r\nTo enable Telnet DX spotting, enter your call sign in the login field above and then click the check box to enable DX spotting.  You can also optionally add a command to be sent automatically when you log in such as SHOW/DX to retrieve recent DX spots immediately when you connect.\r\n\r\n" +
                            "You can change the size of the DX spots list on the main form by adjusting the percentage above.\r\n\r\n";
            myText = myText + "Press Ctrl E from the main form to also display a band map.  The color codes on the band map are:\r\n\r\nYellow Bold = < 3 minutes\r\nYellow = 3 - 5 minutes\r\nWhite = 5 - 10 minutes\r\nLight Gray = 10 - 20 minutes\r\nGray = 20+ minutes\r\nItalics = New Multiplier / Entity (in programs where applicable - not in state QSO programs)\r\nRed = New Entity LoTW user (AC Log only - must enable ID of LoTW Users on LoTW setup form)\r\n\r\nNote these color codes only apply to the band map, not the list on the main form.  Also, only the last 200 spots are held in RAM, so during busy times, depending on your filtering, you may not see any gray spots.\r\n\r\n";
            myText = myText + "You can display the band map horizontally or vertically by clicking the Horz / Vert button at the bottom of the map.  The button disappears after five seconds, but you can redisplay it anytime by mousing over the band map.  Horizontally, the map only displays the prefix.  Vertically, it displays the frequency and full call.  In either orientation, as long as the form has the focus (click the title bar at the top if it doesn't) you can hover your mouse over the spot to see the full call, frequency and time of the spot.\r\n\r\n";
            myText = myText + "You can click on the spots on the list and band map to tune your rig to the spot frequency.\r\n\r\n";
            myText = myText + "To zoom in on a section of the band map, first click on the title bar of the form to give it focus.  Then, put your mouse over the area of the map you want to zoom in on and turn your mouse wheel forward (or use the  + and - keyboard buttons).  Move your mouse to a new location to update the target of the zoom.  After scrolling, you can click on the Zoom label to enter a specific frequency range.  To clear the zoom, scroll out, Right click the Zoom label or press Esc.\r\n\r\n";
            myText = myText + "With rig interface enabled, to have the band map follow along with your rig's current frequency, click the title bar of the band map to give it focus.  Then press F.  The segment will default to 50 KHz, but you can place your mouse over the red dot that indicates your rig's frequency and scroll your mouse wheel to narrow or enlarge the segment display.\r\n\r\n";
            myText = myText + "Please visit this link for more details and instruction for using the band map: http://www.fenvidex.com/help/bandmaphelp.html  \r\n\r\n";
            myText = myText + "Press Ctrl+Shift D from the main form to display the DX Spots list as a separate form.\r\n\r\n";

            myText = myText + "Depending on whether you are running AC Log or a contesting program, the fields displayed on the main form include:\r\n\r\n";
            myText = myText + "- Call sign of the station spotted\r\n";
            myText = myText + "- Frequency\r\n";
            myText = myText + "- Country (retrieved from a lookup to the country list based on the call sign)\r\n";
            myText = myText + "- Status (if a needed spot where applicable)\r\n";
            myText = myText + "- Call sign of the spotting station and any comments\r\n";
            myText = myText + "- Prefix (retrieved from a lookup to the country list based on the call sign)\r\n";
            myText = myText + "- Time from the telnet host spot post\r\n";
            myText = myText + "- Continent (retrieved from a lookup to the country list based on the call sign).\r\n";
            myText = myText + "- Bearing (calculated from your Long and Lat to the country list Long and Lat)\r\n";
            myText = myText + "- Distance (calculated from your Long and Lat to the country list Long and Lat)\r\n";
            myText = myText + "\r\nPlease note that the bearing and distance will be most useful for DX as there are often only one set of coordinates for each country in the country list.";


            myText = myText + "\r\n\r\nConnecting to a telnet host should be very easy.  If you have any trouble, make sure your Internet and Virus Protection Software are allowing this program to access the Internet.\r\n\r\n";
            myText = myText + "In addition to dxspots.com on port 23, there are many telnet DX spotting host options available.  If you would like to try others, just Google dx spotting sites.\r\n\r\n";
            myText = myText + "Note that you can filter which continents you would like to see on the main form above, which can be very useful for contests such as November Sweepstakes and other contests that are largely continent specific.  There are even more filters available by clicking the More Filtering button.\r\n\r\n";
            myText = myText + "Since many telnet hosts only allow one connection per IP, I've added a feature to enable you to see DX spots on all the PCs on your LAN at once!  If you are set up with multiple clients, just connect to the telnet host with one client.  On the other client(s), select LAN Relay as your data source from the option buttons above.  If you have enabled the network status functions (Settings > Network) on all the PCs on your LAN, you will see DX spots relayed from the PC connected to the telnet host to all your other clients as well!  " +
                "In this configuration, only the server PC connected to the telnet host can post DX spots out to the Internet.\r\n\r\n";

            // The assignment raises txtDXData_TextChanged, which trims the box only if it holds
            // more than 10000 characters.
            txtDXData.Text = myText;

            // 1160 by 857 matches the ClientSize that InitializeComponent gives the form.
            FormResize.Resize(this, 0, 0, 1160, 857, true, true, "", false);

            // Cleared last, so every CheckedChanged raised by the assignments above still saw the
            // loading state.
            formLoading = false;
        }


        /// <summary>
        /// Callback registered with telnetWorker. The text is passed to
        /// FormFunctions.SetTextToControl rather than written to txtDXData here.
        /// </summary>
        public void TCPDataHasArrived(string t)
        {
            FormFunctions.SetTextToControl(this, txtDXData, t, 2, false);
        }

        #endregion Form Events
        #region Windows Events

        /// <summary>
        /// The reminder label and minute timer follow the box in every case, and the counter
        /// restarts at 0 so reconnect timing begins fresh. Outside Load, the control values are
        /// pushed to cTelnet. Switching on then locks the fields, opens the connection for the
        /// Telnet Host source and grows the spot area; switching off closes it, shrinks the area
        /// and unlocks the fields.
        /// </summary>
        private void chkEnableTelnet_CheckedChanged(object sender, EventArgs e)
        {
            lblDisableReminder.Visible = chkEnableTelnet.Checked;
            tmrMinute.Enabled = chkEnableTelnet.Checked;
            cTelnet.TotalMinutesSinceLastSpot = 0;

            if (!formLoading)
            {
                this.UpdateDxSpottingSettings();

                if (chkEnableTelnet.Checked)
                {
                    txtDXData.AppendText("\r\n" + "Attempting to connect to " + cTelnet.TelnetHost + " on port " + cTelnet.TelnetPort.ToString() + "\r\n\r\n");

                    this.DisableControls();

                    // Source 0 is Telnet Host. With LAN Relay nothing is opened here and spots
                    // come from another machine. UpdateDxSpottingSettings has already stored the
                    // radio choice in cTelnet.
                    if (telnetWorker.TelnetDXDataSource() == 0)
                    {
                        telnetWorker.OpenTelnet();
                        
                    }

                    // Pending window messages are processed so that the "Attempting to connect"
                    // line is painted before the main form is resized.
                    Application.DoEvents();

                    ResizeDXSpotting.ResizeForDXSpotting();

                }
                else
                {
                    telnetWorker.CloseTelnet();
                    ResizeDXSpotting.ResizeForNODXSpotting();
                    this.EnableControls();
                }
            }

            // This also runs during Load, when the enable box is set from cTelnet.
            txtTextToSend.Focus();
            this.BringToFront();

        }

        /// <summary>
        /// Copies the text fields, enable box, size percent and data source into cTelnet. If the
        /// port does not parse, TryParse leaves TelnetPort at 0, so "abc" or an empty field becomes
        /// port 0. If neither radio button is checked, TelnetDatasource keeps its previous value.
        /// </summary>
        private void UpdateDxSpottingSettings()
        {
            cTelnet.TelnetHost = txtTelnetHost.Text;
            
            cTelnet.TelnetLogin = txtTelnetLogin.Text;
            cTelnet.LoginCommand = txtLoginCommand.Text;
            cTelnet.TelnetPassword = txtPassword.Text;
            Int32.TryParse(txtTelnetPort.Text, out cTelnet.TelnetPort);

            cTelnet.TelnetEnabled = chkEnableTelnet.Checked;

            // May show a message box and reset the percent field to 12 when the value is out of
            // range.
            checkFormSizeSettings();

            if (radioButton1.Checked) { cTelnet.TelnetDatasource = 0; }
            if (radioButton2.Checked) { cTelnet.TelnetDatasource = 1; }
        }

        private void txtTelnetHost_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void txtTelnetLogin_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each keystroke in the login field passes through StringFunctions.CapitalForce, which
            // can change or cancel the key in e.
            StringFunctions.CapitalForce(e);
        }

        /// <summary>
        /// Enter sends the typed line followed by CRLF and clears the box. Clearing KeyChar and
        /// setting Handled keeps the Enter key out of the single-line box. Unlike btnSend, which is
        /// disabled while the box is empty, Enter sends even an empty line, that is a bare CRLF.
        /// </summary>
        private void txtTextToSend_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                telnetWorker.TelnetWrite(txtTextToSend.Text + "\r\n");
                txtTextToSend.Text = "";
                e.KeyChar = '\0';
                e.Handled = true;
            }

        }

        /// <summary>
        /// Caps the output box. Past 10000 characters the first 7000 are dropped, so 10050
        /// characters become 3050. The cut can fall mid-line. Setting Text raises this handler
        /// again, but the shorter text is below the cap. The caret is then moved to the end and
        /// scrolled into view so the newest spots stay visible.
        /// </summary>
        private void txtDXData_TextChanged(object sender, EventArgs e)
        {
            if (txtDXData.TextLength > 10000)
            {
                txtDXData.Text = txtDXData.Text.Substring(7000);
                txtDXData.SelectionStart = txtDXData.TextLength;
                txtDXData.ScrollToCaret();
            }
        }

        /// <summary>
        /// Clicking the login label sends the login field text to the host as one line, whatever
        /// the connection state.
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {
            telnetWorker.TelnetWrite(txtTelnetLogin.Text + "\r\n");
        }



        #endregion Windows Events
        #region Initialization

        /// <summary>
        /// Runs on every activation. It refills an empty login field with the user's call and,
        /// while spotting is enabled, scrolls the output box to its end so the latest spots show.
        /// </summary>
        private void frmDXSpotting_Activated(object sender, EventArgs e)
        {
            if (txtTelnetLogin.Text.Length == 0)
            {
                txtTelnetLogin.Text = Variables.userCall;
            }

            if (txtDXData.TextLength > 1 && cTelnet.TelnetEnabled)
            {
                txtDXData.SelectionStart = txtDXData.TextLength;
                txtDXData.ScrollToCaret();
            }
        }

        /// <summary>
        /// Writes the data source straight to cTelnet, and this is not gated by formLoading.
        /// radioButton2 has no handler of its own; selecting it unchecks radioButton1, which runs
        /// this with Checked false and stores 1.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                cTelnet.TelnetDatasource = 0;
            }
            else
            {
                cTelnet.TelnetDatasource = 1;
            }
        }

        /// <summary>
        /// Only negative numbers are rejected here. The field is reset to 12 and refocused before
        /// the message. Text that is not a number passes and is handled later by
        /// checkFormSizeSettings.
        /// </summary>
        private void txtPercentOfForm_Leave(object sender, EventArgs e)
        {
            double myVal = 0;
            if (Double.TryParse(txtPercentOfForm.Text, out myVal))
            {
                if (myVal < 0)
                {
                    this.txtPercentOfForm.Text = "12";
                    this.txtPercentOfForm.Focus();
                    MessageBox.Show("Please enter a value of at least 0%.", "Value must be at least 0%.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        private void txtPercentOfForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystrokes in the percent field pass through StringFunctions.NumberForce, which can
            // cancel keys in e.
            StringFunctions.NumberForce(e, true, false);
        }

        /// <summary>
        /// Turns the percent field into the fraction stored in ResizeDXSpotting.ControlSizeToForm.
        /// A value from 0 through 51 is divided by 100, so "25" gives 0.25. Above 51 or below 0,
        /// the fraction becomes 0.12, the field shows "12" and a message is shown. Text that does
        /// not parse silently gives 0.12, and the field keeps what was typed.
        /// </summary>
        private void checkFormSizeSettings()
        {
            {
                float myVal;

                if (float.TryParse(txtPercentOfForm.Text, out myVal))
                {

                    if ((myVal > 51) || (myVal < 0))
                    {
                        myVal = 0.12f;
                        this.txtPercentOfForm.Text = "12";
                        MessageBox.Show("The display size of the DX spotting window must be 50% or less of the form size.  Resetting to default.", "Incorrect DX Window Size Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        myVal = myVal / 100;
                    }

                }
                else
                {
                    myVal = 0.12f;
                }

                ResizeDXSpotting.ControlSizeToForm = myVal;
            }
        }

        private void txtPercentOfForm_TextChanged(object sender, EventArgs e)
        {

        }

        #endregion Initialization
        #region Enable/Disable Controls
        /// <summary>
        /// The reverse of DisableControls: connection fields become editable and the send and spot
        /// controls are turned off. btnSend is not set here; it follows txtTextToSend_TextChanged.
        /// </summary>
        private void EnableControls()
        {
            groupBox1.Enabled = true;
            txtTelnetHost.Enabled = true;
            txtTelnetLogin.Enabled = true;
            txtTelnetPort.Enabled = true;
            txtPercentOfForm.Enabled = true;
            txtLoginCommand.Enabled = true;
            txtTextToSend.Enabled = false;
            btnSpotLast.Enabled = false;
            btnSpotMe.Enabled = false;

            txtPassword.Enabled = true;
        }

        /// <summary>
        /// Used while spotting is enabled. The connection fields are frozen and typing, Spot Last
        /// and Spot Me become usable. txtDXData_KeyPress treats btnSpotLast.Enabled as its sign
        /// that this state is active.
        /// </summary>
        private void DisableControls()
        {
            groupBox1.Enabled = false;
            txtTelnetHost.Enabled = false;
            txtTelnetLogin.Enabled = false;
            txtTelnetPort.Enabled = false;
            txtPercentOfForm.Enabled = false;
            txtLoginCommand.Enabled = false;
            txtTextToSend.Enabled = true;
            btnSpotLast.Enabled = true;
            btnSpotMe.Enabled = true;

            txtPassword.Enabled = false;
        }
        #endregion Enable/Disable Controls

        /// <summary>
        /// Fills the send box with a spot for the last entry in QSOList; nothing is sent until
        /// Enter or Send. The frequency text is multiplied by 1000, so "14.025" gives "DX 14025.0
        /// CALL" and the caret goes to the end. A zero or unparsable frequency gives placeholder
        /// text instead. Any exception, for example a missing entry field, is swallowed and the box
        /// is left as it was.
        /// </summary>
        private void btnSpotLast_Click(object sender, EventArgs e)
        {
            if (QSOList.QSOlist.Count > 0)
            {
                try
                {
                    string myCall = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall;
                    string myTextFreq = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency;


                    double myFreq = 0;

                    Double.TryParse(myTextFreq, out myFreq);

                    myFreq = myFreq * 1000;

                    if (myFreq == 0)
                    {
                        //Frequency in KHz
                        txtTextToSend.Text = "DX Frequency in kHz " + myCall + MainWorker.AdditionalSpotLastText();
                        txtTextToSend.Text = txtTextToSend.Text.Trim();
                        // Characters 3 to 18 are "Frequency in kHz", 16 characters. Selecting them
                        // lets the user type the real frequency over the placeholder.
                        txtTextToSend.SelectionStart = 3;
                        txtTextToSend.SelectionLength = 16;


                    }

                    else
                    {
                        //DX 14010.0 <call> <comments>
                        txtTextToSend.Text = "DX " + StringFunctions.CheckAndReformatForCommaInsteadOfDecimal(myFreq.ToString("f1")) + " " + myCall + MainWorker.AdditionalSpotLastText();
                        txtTextToSend.Text = txtTextToSend.Text.Trim();
                        txtTextToSend.SelectionStart = txtTextToSend.TextLength;
                        txtTextToSend.SelectionLength = 0;
                    }

                    txtTextToSend.Focus();
                }
                catch
                { }
            }

        }

        /// <summary>
        /// Send is usable exactly when the box has text. Clearing the box after a send therefore
        /// disables it again.
        /// </summary>
        private void txtTextToSend_TextChanged(object sender, EventArgs e)
        {
            if (txtTextToSend.TextLength > 0)
            {
                btnSend.Enabled = true;
            }
            else
            {
                btnSend.Enabled = false;
            }
        }

        /// <summary>
        /// Stores only the keep-alive flag in cTelnet, and shows the caution message when it is
        /// switched on. tmrMinute_Tick in this form does not read KeepAliveEnabled; it sends its
        /// check string on AutoReconnect instead.
        /// </summary>
        private void chk5Min_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.KeepAliveEnabled = chk5Min.Checked;

                if (chk5Min.Checked)
                {
                    MessageBox.Show("Please use this feature with caution.  Some DX Spotting hosts have their own keep alive routines and don't want the additional overhead of keep alive from users." +
                        "\r\n\r\nFirst, try and see if you can maintain a reliable connection without enabling keep alive.  If you can't, check with the DX Spotting host to see if it is okay to enable this feature on their system before enabling it." +
                        "\r\n\r\nWhen keep alive is enabled, the program will send a carriage return after each 3 minutes of inactivity.  The timer is reset to 0 on receipt of each new DX spot.",
                        "Please Enable Keep Alive with Caution.", MessageBoxButtons.OK, MessageBoxIcon.Information
                    );
                }

            }
        }

        /// <summary>
        /// Each of the six continent boxes writes its display flag straight to cTelnet once Load
        /// has finished. The value reaches disk only when SaveSettings runs.
        /// </summary>
        private void chkAF_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contAFDisplay = chkAF.Checked;
            }
        }

        private void chkAS_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contASDisplay = chkAS.Checked;
            }
        }

        private void chkEU_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contEUDisplay = chkEU.Checked;
            }
        }

        private void chkNA_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contNADisplay = chkNA.Checked;
            }
        }

        private void chkOC_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contOCDisplay = chkOC.Checked;
            }
        }

        private void chkSA_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.contSADisplay = chkSA.Checked;
            }
        }

        /// <summary>
        /// The two audio boxes and two speak boxes follow the same rule as the continent boxes.
        /// chkNeedSpotSpeak starts disabled, and this form never enables it.
        /// </summary>
        private void chkDXAudio_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.PlayDXAudio = chkDXAudio.Checked;

            }
        }

        private void chkNeededSpotAudio_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.PlayNeededSpotAudio = chkNeededSpotAudio.Checked;
            }
        }

        private void txtTelnetHost_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtTelnetLogin_TextChanged(object sender, EventArgs e)
        {

        }

        private void chkDXSpeak_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.PlayDXSpeak = chkDXSpeak.Checked;
            }
        }

        private void chkNeedSpotSpeak_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.PlayNeededSpotSpeak = chkNeedSpotSpeak.Checked;
            }
        }

        /// <summary>
        /// Opens the filter dialog modally and then saves at once, so filter changes reach disk
        /// without clicking Done. SaveSettings does not call UpdateDxSpottingSettings, so edits
        /// still sitting in the text fields are not included. Any save exception propagates from
        /// here.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            frmDXFilterSettings myfrmDXFilterSettings = new frmDXFilterSettings();
            
            myfrmDXFilterSettings.ShowDialog();

            button1.Focus();

            SaveSettings();
        }

        /// <summary>
        /// Same send as pressing Enter in the text box. Focus returns to the box for the next line.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            telnetWorker.TelnetWrite(txtTextToSend.Text + "\r\n");
            txtTextToSend.Text = "";
            txtTextToSend.Focus();
        }

        /// <summary>
        /// After a host is typed, a few known host names, compared case-insensitively, set a fixed
        /// port. GetPortForDXSite then runs and overwrites the port with the stored one when the
        /// host is in DXSitesList, so a stored port always wins.
        /// </summary>
        private void txtTelnetHost_Leave(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                if (txtTelnetHost.Text.ToUpper() == "DXC.LEADMON.NET")
                {
                    txtTelnetPort.Text = "7300";
                }

                if (txtTelnetHost.Text.ToUpper() == "DXSPOTS.COM" || txtTelnetHost.Text.ToUpper() == "DXC.VE7CC.NET" || txtTelnetHost.Text.ToUpper() == "DXC.K1TTT.NET")
                {
                    txtTelnetPort.Text = "23";
                }

                GetPortForDXSite();
            }
        }

        /// <summary>
        /// Written straight to Variables and not gated by formLoading. During Load the handler only
        /// writes back the value Load just read.
        /// </summary>
        private void chkBandMap_CheckedChanged(object sender, EventArgs e)
        {
            Variables.ShowBandMapOnStart = chkBandMap.Checked;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any failure to open the help page is ignored.
            try { System.Diagnostics.Process.Start("http://www.fenvidex.com/help/bandmaphelp.html"); }
            catch { }
        }

        private void chkLargeList_CheckedChanged(object sender, EventArgs e)
        {
            Variables.ShowSeparateDXFormOnStart = chkLargeList.Checked;
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys before the focused control. With Ctrl held, S
        /// arrives as character 19. With Shift also held, the autofill suppression flag is toggled,
        /// its new value is echoed to the output box, and Handled stops the key from reaching the
        /// control.
        /// </summary>
        private void frmDXSpotting_KeyPress(object sender, KeyPressEventArgs e)
        {

            if ((Control.ModifierKeys & Keys.Control) != 0 && (Control.ModifierKeys & Keys.Shift) != 0 && (e.KeyChar == 19))
            {
                if (Variables.SuppressDXSpotsTextAutofill)
                {
                    Variables.SuppressDXSpotsTextAutofill = false;
                }
                else
                {
                    Variables.SuppressDXSpotsTextAutofill = true;
                }

                txtDXData.AppendText("Suppress DX Spots Text Autofill = " + Variables.SuppressDXSpotsTextAutofill.ToString() + "\r\n");

                e.Handled = true;
            }

        }

        /// <summary>
        /// Two reserved login names are refused unless both the user's call and the registration
        /// call equal the first of them. A refused name is replaced with the user's call and the
        /// field is refocused.
        /// </summary>
        private void txtTelnetLogin_Leave(object sender, EventArgs e)
        {
            if (txtTelnetLogin.Text.ToUpper() == "FENVIDEX" || txtTelnetLogin.Text.ToUpper() == "SOLLEVIO")
            {
                if (Variables.userCall != "FENVIDEX" || Variables.RegistrationCall != "FENVIDEX")
                {
                    MessageBox.Show("FENVIDEX is the author of this software.  Please use your call sign for your DX Spotting login instead.", "Invalid Call Sign.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtTelnetLogin.Text = Variables.userCall;
                    txtTelnetLogin.Focus();
                }
            }
        }

        /// <summary>
        /// Starts from three built-in "host:port" entries. If the shared DXSitesList.txt exists,
        /// its lines replace them entirely, even when there are none. The combo gets each host
        /// part, the text before the first colon, and sorts itself, while DXSitesList keeps file
        /// order. A line with no colon makes Substring throw, and the catch leaves the combo
        /// holding only the hosts added before that line.
        /// </summary>
        private void InitializeDXSitesList()
        {
            try
            {


                DXSitesList.Clear();

                DXSitesList.Add("dxspots.com:23");
                DXSitesList.Add("dxc.wb3ffv.us:7300");

                DXSitesList.Add("dxc.ve7cc.net:23");

                if (ApplicationPath.FileExists(MainWorker.userPathShared + "\\DXSitesList.txt"))
                {
                    DXSitesList.Clear();
                    string[] strAscii = FileFunctions.ReadAsciiFile(MainWorker.userPathShared + "\\DXSitesList.txt", true).ToArray();

                    foreach (string s in strAscii)
                    {
                        DXSitesList.Add(s);
                    }
                }


                txtTelnetHost.Items.Clear();

                for (int i = 0; i < (DXSitesList.Count); i++)
                {
                    txtTelnetHost.Items.Add(DXSitesList[i].Substring(0, DXSitesList[i].IndexOf(":")));

                }
                txtTelnetHost.Sorted = true;

            }
            catch
            { }

        }

        /// <summary>
        /// Matches the typed host against stored host parts without regard to case. On a match,
        /// that entry becomes the typed host and port, so "hostA:23" becomes "hostA:7000". Without
        /// a match a new entry is added, provided both fields have text. The list is then sorted,
        /// written one entry per CRLF line, and reloaded so the list and combo mirror the file.
        /// </summary>
        public void SaveDXSiteList()
        {
            try
            {
                bool foundSite = false;
                for (int i = 0; i < (DXSitesList.Count); i++)
                {
                    if (DXSitesList[i].Substring(0, DXSitesList[i].IndexOf(":")).ToUpper() == txtTelnetHost.Text.ToUpper())
                    {
                        DXSitesList[i] = txtTelnetHost.Text + ":" + txtTelnetPort.Text;
                        foundSite = true;
                        break;
                    }
                }

                if (!foundSite)
                {
                    if (txtTelnetHost.Text.Length > 0 && txtTelnetPort.TextLength > 0)
                    {
                        DXSitesList.Add(txtTelnetHost.Text + ":" + txtTelnetPort.Text);
                    }
                }

                if (DXSitesList.Count > 0)
                {
                    // Sort uses the default string comparison, so after every save the file, and
                    // the rotation order TryNextTelnetHost follows, is alphabetical by host.
                    DXSitesList.Sort();

                    string strDXSitesList = "";
                    for (int i = 0; i < (DXSitesList.Count); i++)
                    {
                        strDXSitesList = strDXSitesList + DXSitesList[i] + "\r\n";
                    }

                    FileFunctions.WriteAsciiFile(strDXSitesList, MainWorker.userPathShared + "\\DXSitesList.txt", true);
                    this.InitializeDXSitesList();

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sets the port field to the text after the first colon of the first entry whose host
        /// matches without regard to case, so "hostA:7300" gives "7300". An unknown host leaves the
        /// port unchanged. Nothing happens during Load, so the saved port from cTelnet is kept.
        /// </summary>
        public void GetPortForDXSite()
        {
            try
            {

                if (DXSitesList.Count > 0)
                {
                    if (!formLoading)
                    {
                        for (int i = 0; i < (DXSitesList.Count); i++)
                        {
                            if (DXSitesList[i].Substring(0, DXSitesList[i].IndexOf(":")).ToUpper() == txtTelnetHost.Text.ToUpper())
                            {
                                txtTelnetPort.Text = (DXSitesList[i].Substring(DXSitesList[i].IndexOf(":") + 1));
                                break;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        private void txtTelnetHost_SelectedValueChanged(object sender, EventArgs e)
        {
            // Choosing a host from the drop-down fills its stored port.
            GetPortForDXSite();
        }

        private void txtTelnetHost_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Asks for confirmation, with No as the default. On Yes, the enable box is unchecked
        /// first; if it was checked, its handler closes the connection and unlocks the fields. The
        /// first matching entry is removed and the list is saved with empty fields, so nothing is
        /// added back. The port then defaults to "23". A host that is not in the list is not
        /// removed, but spotting is still turned off.
        /// </summary>
        private void butDelDXSite_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtTelnetHost.Text.Length > 0)
                {
                    DialogResult r = MessageBox.Show("Are you sure you want to remove " + txtTelnetHost.Text + "?\r\n\r\nYou can always add it back later by manually typing in the site, enabling DX spotting and then clicking Done.", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (r == DialogResult.Yes)
                    {

                        chkEnableTelnet.Checked = false;
                        for (int i = 0; i < (DXSitesList.Count); i++)
                        {
                            if (DXSitesList[i].Substring(0, DXSitesList[i].IndexOf(":")).ToUpper() == txtTelnetHost.Text.ToUpper())
                            {

                                // The loop stops right after removal, so the index shift from
                                // RemoveAt is never seen.
                                DXSitesList.RemoveAt(i);

                                txtTelnetHost.Text = "";
                                txtTelnetPort.Text = "";

                                SaveDXSiteList();
                                txtTelnetHost.Focus();
                                txtTelnetPort.Text = "23";
                                break;

                            }
                        }
                    }
                    else
                    {
                        button1.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Please first select the host you wish to delete from the drop down list.", "Please select the host you wish to delete.", MessageBoxButtons.OK, MessageBoxIcon.Information); ;
                    txtTelnetHost.Focus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// tmrMinute's Interval is 60000 ms, so the counter counts minutes. It acts only for the
        /// Telnet Host source with auto reconnect on and spotting enabled. When the connection
        /// thread is found dead and the count is at most 5, the same host is retried and the count
        /// set to 5. At the next tick the count is 6: if alive it resets to 0, otherwise the next
        /// host is tried. A dead connection then moves on one host per minute.
        /// </summary>
        private void tmrMinute_Tick(object sender, EventArgs e)
        {

            try
            {
                int cMinutes = 5;
                if (telnetWorker.TelnetDXDataSource() == 0 && cTelnet.AutoReconnect && chkEnableTelnet.Checked) //Not relaying DX spots
                {
                    cTelnet.TotalMinutesSinceLastSpot += 1;

                    // At 5 minutes the connection is checked even if it is alive. A dead thread is
                    // acted on at any minute.
                    if (cTelnet.TotalMinutesSinceLastSpot == cMinutes || !(telnetWorker.ConnectionThreadIsAlive()))
                    {

                        if (telnetWorker.ConnectionThreadIsAlive())
                        {
                            txtDXData.AppendText("\r\n\r\n" + DateTime.Now.ToString() + "\r\n" + "Checking Connection Status" + "\r\n\r\n");
                            // A keep-alive string is sent to test the live connection. The reset
                            // below then restarts the count at 0.
                            telnetWorker.SendKeepAliveString();
                        }

                        if (!(telnetWorker.ConnectionThreadIsAlive()))
                        {
                            // Only the first failure retries the same host. From count 6 on, the
                            // step below rotates hosts instead.
                            if (cTelnet.TotalMinutesSinceLastSpot < cMinutes + 1)
                            {
                                txtDXData.AppendText("\r\n\r\n" + DateTime.Now.ToString() + "\r\nIs Alive: " + telnetWorker.ConnectionThreadIsAlive().ToString() + "\r\nATTEMPTING RECONNECT with " + txtTelnetHost.Text + "\r\n\r\n");
                                telnetWorker.CloseTelnet();

                                Application.DoEvents();

                                cTelnet.TelnetEnabled = true;
                                // Pinning the count at 5 makes the next tick reach 6. That either
                                // resets on success or moves on to the next host.
                                cTelnet.TotalMinutesSinceLastSpot = cMinutes;

                                StartNewTelnetThread();
                            }

                        }
                    }

                    // Any count of 5 or more with a live thread, including right after a reconnect
                    // that is already up, restarts counting.
                    if (cTelnet.TotalMinutesSinceLastSpot >= cMinutes && telnetWorker.ConnectionThreadIsAlive())
                    {
                        cTelnet.TotalMinutesSinceLastSpot = 0;
                    }

                    // Holding the count at 6 keeps this branch active on every later tick until a
                    // host connects.
                    if ((cTelnet.TotalMinutesSinceLastSpot > cMinutes) && !(telnetWorker.ConnectionThreadIsAlive()))
                    {
                        cTelnet.TotalMinutesSinceLastSpot = cMinutes + 1;
                        TryNextTelnetHost();

                    }

                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Finds the current "host:port" by exact, case-sensitive string match. The next entry is
        /// chosen, wrapping from the last entry to the first. With list [A:23, B:7300, C:23] and
        /// current B:7300, C is chosen. No match runs the index to Count and then wraps it to 0. An
        /// empty list makes the index access throw, which is swallowed with the connection left
        /// closed.
        /// </summary>
        private void TryNextTelnetHost()
        {
            try
            {
                telnetWorker.CloseTelnet();

                int i = 0;
                for (i = 0; i < DXSitesList.Count; ++i)
                {

                    if (DXSitesList[i] == cTelnet.TelnetHost + ":" + cTelnet.TelnetPort.ToString())
                    {
                        break;
                    }
                }

                i += 1;
                if (i >= DXSitesList.Count)
                {
                    i = 0;
                }

                cTelnet.TelnetHost = DXSitesList[i].Substring(0, DXSitesList[i].IndexOf(":"));

                // A port that does not parse leaves cTelnet.TelnetPort at 0.
                Int32.TryParse(DXSitesList[i].Substring(DXSitesList[i].IndexOf(":") + 1), out cTelnet.TelnetPort);

                txtTelnetHost.Text = cTelnet.TelnetHost;
                txtTelnetPort.Text = cTelnet.TelnetPort.ToString();

                Application.DoEvents();

                cTelnet.TelnetEnabled = true;
                txtDXData.AppendText("\r\n\r\n" + DateTime.Now.ToString() + "\r\nIs Alive:  " + telnetWorker.ConnectionThreadIsAlive().ToString() + "\r\nTRYING NEXT SITE: " + txtTelnetHost.Text + "\r\n\r\n");

                StartNewTelnetThread();

            }
            catch
            {
            }
        }
        /// <summary>
        /// Opening runs on a new lowest-priority thread, so the timer handler on the UI thread
        /// returns without waiting for the connection. A new Thread is a foreground thread unless
        /// marked otherwise, so it keeps the process running until OpenTelnet returns.
        /// </summary>
        private void StartNewTelnetThread()
        {
            Thread TelnetReconnectThread = new Thread(OpenTelnetNewThread);
            TelnetReconnectThread.Priority = ThreadPriority.Lowest;
            TelnetReconnectThread.Start();
        }

        private void OpenTelnetNewThread()
        {
            telnetWorker.OpenTelnet();
        }

        /// <summary>
        /// Records the flag that tmrMinute_Tick requires before it does anything. The explanation
        /// is shown only when the box is turned on after Load.
        /// </summary>
        private void chkAutoReconnect_CheckedChanged(object sender, EventArgs e)
        {
            if (!formLoading)
            {
                cTelnet.AutoReconnect = chkAutoReconnect.Checked;

                if (chkAutoReconnect.Checked)
                {
                    MessageBox.Show("When checked, if the connection to the current Telnet host is lost, this program will automatically try to reconnect once with the same site.  If the reconnect fails, the next site in your DX Spot's list will be tried.", "Auto Reconnect Enabled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
        }

        /// <summary>
        /// Written straight to Variables and persisted by SaveSettings under
        /// PlayAudioAlertWhenMyCallSpotted.
        /// </summary>
        private void chkBeepWhenSpotted_CheckedChanged(object sender, EventArgs e)
        {
            Variables.PlayAudioAlertWhenMyCallSpotted = chkBeepWhenSpotted.Checked;
        }

        private void txtLoginCommand_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the user type a command into the output box. Enter sends the run of characters just
        /// left of the caret, stopping at a space, colon, CR or LF, so a caret after "sh/dx" on its
        /// own line sends "sh/dx". The key is swallowed only while spotting is enabled and a word
        /// was found. Otherwise Enter inserts a line break as usual.
        /// </summary>
        private void txtDXData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && txtDXData.TextLength > 0 && txtDXData.SelectionStart > 0)
            {
                string txt = "";
                for (int i = txtDXData.SelectionStart - 1; i > -1; i--)
                {
                    string s = txtDXData.Text.Substring(i, 1);
                    if (s == " " || s == ":" || s == Environment.NewLine || s == "\r" || s == "\n")
                    {
                        break;
                    }
                    txt = s + txt;
                }

                txt = txt.Replace(Environment.NewLine, "");

                if (btnSpotLast.Enabled && txt.Length > 0)
                {
                    telnetWorker.TelnetWrite(txt + "\r\n");
                    e.KeyChar = '\0';
                    e.Handled = true;
                }

            }
        }

        /// <summary>
        /// Fills the send box with a self-spot ending in " QRV"; nothing is sent until Enter or
        /// Send. While the rig is polled, its frequency is multiplied by 1000, so 7.025 gives "DX
        /// 7025.0 CALL QRV". With no rig, or a frequency of 0, the placeholder text is used with
        /// "Frequency in kHz" selected, the same way as Spot Last.
        /// </summary>
        private void btnSpotMe_Click(object sender, EventArgs e)
        {
            try
            {
                double myFreq = 0;

                if (RigInterface.PollingRig)
                {
                    myFreq = RigInterface.numFrequency * 1000;
                }

                if (myFreq == 0)
                {
                    //Frequency in KHz
                    txtTextToSend.Text = "DX Frequency in kHz " + Variables.userCall + " QRV";
                    txtTextToSend.SelectionStart = 3;
                    txtTextToSend.SelectionLength = 16;


                }

                else
                {
                    //DX 14010.0 <call> <comments>
                    txtTextToSend.Text = "DX " + StringFunctions.CheckAndReformatForCommaInsteadOfDecimal(myFreq.ToString("f1")) + " " + Variables.userCall;
                    txtTextToSend.Text = txtTextToSend.Text.Trim() + " QRV";
                    txtTextToSend.SelectionStart = txtTextToSend.TextLength;
                    txtTextToSend.SelectionLength = 0;
                }

                txtTextToSend.Focus();

            }
            catch
            { }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtTelnetPort_TextChanged(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {
            
        }
    }
}
