/*
 * Runs the network window of the logger: it shows which station is on which band and mode, carries
 * a chat between networked stations, and edits the network settings held as static fields of
 * NetworkBandAndChat and NetworkLogging. The constructor indexes the 60 band/mode labels by their
 * design text. Each status event from the NetworkBandAndChat instance resets every label to green,
 * then marks each entry of NetworkList.Networklist in red with its station name. Message events
 * bring the window forward and reload the whole chat text. Entering the station name, server or
 * port fields unchecks the enable box, so the service is stopped while settings change and started
 * again when the box is checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The NetwokBandAndChat Display Form
    /// </summary>
    public class frmNetworkDisplay : Form
	{
		/// <summary>
		/// Form constructor
		/// </summary>
		/// <param name="NBaC">The NetwokBandAndChat instance</param>
		public frmNetworkDisplay(NetworkBandAndChat NBaC)
		{
			// The instance is stored before InitializeComponent so that it is already set when
			// Load later subscribes to its events.
			this.NBaC = NBaC;
			InitializeComponent();
			// Collects every lblBnd label in Controls order, which is the order of the
			// Controls.Add calls at the end of InitializeComponent. This must run after
			// InitializeComponent, while the labels still hold their design text, because
			// TurnGreenAndClear later blanks that text.
			System.Collections.IEnumerator iterator = Controls.GetEnumerator();
			int index = 0;
			while (iterator.MoveNext())
			{
				if (iterator.Current is Label)
				{
					Label label = (Label) iterator.Current;
					if (label.Name.StartsWith("lblBnd"))
					{
						// The key is the upper-cased design text, so "DiG80" becomes "DIG80" and
						// "PH6cm" becomes "PH6CM". MarkStation compares against these keys, never
						// against the live label text.
						labelID[index] = label.Text.ToUpper();
						labelControl[index] = label;
						index++;
					}
				}
			}
		}
		/// <summary>
		/// String array to hold the band/mode data
		/// </summary>
		private string[] labelID = new string[61];
		/// <summary>
		/// Label array to hold the band/mode data
		/// </summary>
		private Label[] labelControl = new Label[61];
		/// <summary>
		/// Form height for Hide / Show button
		/// </summary>
		private int FullHeight;
		/// <summary>
		/// The NetwokBandAndChat instance
		/// </summary>
		private NetworkBandAndChat NBaC;
		/// <summary>
		/// True while the form is loading
		/// </summary>
		private bool formloading = true;

		/// <summary>
		/// Subscribe to the update events of the NetwokBandAndChat form
		/// </summary>
		/// <param name="NBaC">The NetwokBandAndChat instance</param>
		private void SubscribeNetworkBandAndChatStatusUpdate(NetworkBandAndChat NBaC)
		{
			// Load calls this once. Because a user close only hides the form, Load does not run
			// again and the handlers are not added twice.
			NBaC.NewStatus += new ZalleDor.NetworkBandAndChat.StatusUpdate(DisplayNewStatus);
			NBaC.NewMessage += new ZalleDor.NetworkBandAndChat.MessageUpdate(DisplayNewMessage);
		}

		/// <summary>
		/// Set the band information as received
		/// </summary>
		/// <param name="q">The band information XML string</param>
		private void DisplayNBaC(string q)
		{
			FormFunctions.SetTextToControl(this, txtData, q, 2, false);
		}

		/// <summary>
		/// Show a new status
		/// </summary>
		private void DisplayNewStatus()
		{
			try
            {
                // Every status event redraws the grid from scratch. A band no longer listed goes
                // back to green because all labels are reset before marking.
                TurnGreenAndClear();
				// Iterates over an array taken from the shared list rather than over the list
				// itself.
				foreach (VariablesNetworkList NL in NetworkList.Networklist.ToArray())
				{
					MarkStation(NL.fldStationName, NL.fldMode, NL.fldBand);
					FormFunctions.SetAddTextListboxItem(this, lstPCsOnNetwork, NL.fldStationName);
				}
				// Item count is read after the adds above. An empty list with networking enabled
				// shows "attempting". Any entry shows "connected". An empty list with networking
				// disabled leaves the status text unchanged.
				if (lstPCsOnNetwork.Items.Count == 0 && NetworkBandAndChat.NetworkFunctionsEnabled == true)
				{
					FormFunctions.SetTextToControl(this, lblStatus, "Status: Attempting to connect to: " + NetworkBandAndChat.ServerName, 0, true);
				}
				if (lstPCsOnNetwork.Items.Count > 0)
				{
					FormFunctions.SetTextToControl(this, lblStatus, "Status: Connected to: " + NetworkBandAndChat.ServerName, 0, true);
                }
			}
			catch
			{ }
		}

		/// <summary>
		/// Show a new message
		/// </summary>
		/// <param name="message">The message</param>
		/// <param name="messageto">The message target</param>
		/// <param name="messagefrom">The mesage source</param>
		private void DisplayNewMessage(string message, string messageto, string messagefrom)
		{
			try
            {
                string thisClient = System.Net.Dns.GetHostName();
				// The window is raised for messages addressed to this machine's host name or to
				// this client name (case-insensitive), for broadcasts (empty target), and for
				// messages this client sent itself.
				if (messageto.ToUpper() == thisClient.ToUpper() || messageto.ToUpper() == NetworkBandAndChat.thisClientName.ToUpper() || messageto.Length == 0 || messagefrom.ToUpper() == NetworkBandAndChat.thisClientName.ToUpper())
				{
					FormFunctions.FormShowSafe(this);
					FormFunctions.FormBringFrontSafe(this);
				}
				// A directed message from another station sets the reply target to the sender, so
				// pressing Enter answers it. A broadcast clears the target, so a reply is also
				// broadcast. This comparison of the sender is case-sensitive, unlike the one
				// above.
				if (messageto.Length > 0 && messagefrom != NetworkBandAndChat.thisClientName)
				{
					FormFunctions.SetTextToControl(this, txtMessageTo, messagefrom, 0, true);
				}
				else
				{
                    if (messageto == "")
                    {
						FormFunctions.SetTextToControl(this, txtMessageTo, "", 0, true);
                    }
                }
				// The box is emptied and then refilled with the full accumulated chat text, not
				// appended to.
				FormFunctions.SetTextToControl(this, txtData, "", 0, true);
                FormFunctions.SetTextToControl(this, txtData, NetworkBandAndChat.frmNetworkChatText, 0, false);
			}
			catch
			{ }
		}

		/// <summary>
		/// Form load event handler
		/// </summary>
		private void frmNetworkDisplay_Load(object sender, EventArgs e)
		{
			// Static flag, set here and cleared by the Done button, recording whether this window
			// is meant to be showing.
			frmNetworkDisplayShow = true;
			FormResize.Resize2(this, 1372, 751, "", true, 1920, 1040, false, 0, true, true);
			// Captured after Resize2 has sized the form. The Hide/Show button and the closing
			// handler restore this height.
			FullHeight = Height;
            txtData.Text = "";
            txtStationName.Text = NetworkBandAndChat.thisClientName;
            txtPort.Text = NetworkBandAndChat.port.ToString();
            // With no server configured, the default is the PC name taken from the log file path,
            // or else the local DNS host name.
            if (NetworkBandAndChat.ServerName.Length == 0)
            {
            string thisMachine = StringFunctions.GetPCNameFromFilePath(MainWorker.userPathFile);
                if (thisMachine.Length == 0)
                {
                    thisMachine = System.Net.Dns.GetHostName();
                }
                NetworkBandAndChat.ServerName = thisMachine;
            }
            txtServer.Text = NetworkBandAndChat.ServerName;
            CheckEnableServerHostButton();

            txtData.AppendText(NetworkBandAndChat.frmNetworkChatText);
            txtData.SelectionStart = 0;

			// Order matters: the grid is cleared, handlers are subscribed, and the current list is
			// drawn once so the grid is correct before any new event arrives.
			TurnGreenAndClear();
			SubscribeNetworkBandAndChatStatusUpdate(NBaC);
			DisplayNewStatus();
            txtStationName.Text = NetworkBandAndChat.thisClientName;
            // Assigning Checked raises CheckedChanged when the value changes. Loading with
            // networking enabled therefore runs NetworkToggle and starts the service.
            chkFunctionsEnabled.Checked = NetworkBandAndChat.NetworkFunctionsEnabled;

            RBTCP.Checked = NetworkLogging.TCPNetworkLogging;
			// Cleared only after RBTCP is set, so setting the radio button during load does not
			// reset the log counters in RBTCP_CheckedChanged.
			formloading = false;

        }

		/// <summary>
		/// Done button click event handler
		/// </summary>
		private void btnDone_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the station name, server, enable state and port to
                // NetworkDisplaySettings.xml in the settings folder before the general settings
                // are saved.
                string filename = MainWorker.userPathSettings + "\\NetworkDisplaySettings.xml";
                UserPreferencesGeneric preferences = new UserPreferencesGeneric();
                preferences.UpdateUserPreferences("thisClientName", NetworkBandAndChat.thisClientName);
                preferences.UpdateUserPreferences("ServerName", NetworkBandAndChat.ServerName);
                preferences.UpdateUserPreferences("NetworkFunctionsEnabled", NetworkBandAndChat.NetworkFunctionsEnabled.ToString());
                preferences.UpdateUserPreferences("Port", NetworkBandAndChat.port.ToString());
                preferences.SaveSettingsFile(filename);
                MainWorker.SaveSettings();
                frmNetworkDisplayShow = false;
				// Close raises FormClosing, whose handler decides whether the form is hidden or
				// really closed.
				Close();

			}
			catch
            { }
        }

		/// <summary>
		/// Set all bands to the non-active state
		/// </summary>
		private void TurnGreenAndClear()
		{
			try
			{
				// Label 0's current text colour is reused for all labels, so every label ends with
				// the same foreground.
				Color foreColor = labelControl[0].ForeColor;
				Color green = Color.Green;
				// Covers the 60 lblBnd labels collected by the constructor.
				for (int index = 0; index < 60; ++index)
				{
					FormFunctions.SetNewControlColor(this, labelControl[index], foreColor, green);
					FormFunctions.SetTextToControl(this, labelControl[index], "", 0, true);
				}
				FormFunctions.SetClearAllListboxTextItems(this, lstPCsOnNetwork);
                
            }
			catch
			{ }
		}

		/// <summary>
		/// Set a band to the active state
		/// </summary>
		/// <param name="stationName">The band name string</param>
		/// <param name="mode">The mode string</param>
		/// <param name="band">The band string</param>
		private void MarkStation(string stationName, string mode, string band)
		{
			try
			{
				// Builds the key in the same form as labelID. For example, mode "cw" and band "20"
				// give "CW20", and mode "DIG" with band "6cm" gives "DIG6CM".
				string str = mode.ToUpper() + band.ToUpper();
				for (int index = 0; index < 60; ++index)
				{
					if (labelID[index] == str)
					{
						// Only the background turns red; the text colour is kept. The break means
						// only the first matching label is marked.
						FormFunctions.SetNewControlColor(this, labelControl[index], labelControl[index].ForeColor, Color.Red);
						FormFunctions.SetTextToControl(this, labelControl[index], stationName, 0, true);
                        break;
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Form closing event handler
		/// </summary>
		private void frmNetworkDisplay_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The expanded height is restored before saving, so a form collapsed by the Hide
			// button is not stored at its collapsed size.
			Height = FullHeight;
			FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + Name + ".xml", false);
			// A close by the user is cancelled and the form is only hidden. This keeps the
			// instance, its chat text and its event subscriptions alive. Other close reasons,
			// such as session end or application exit, are allowed through.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// This station name text changed event handler
		/// </summary>
		private void txtStationName_TextChanged(object sender, EventArgs e)
		{
			// Every keystroke updates the shared client name immediately. Client/server status is
			// only recomputed on Leave.
			NetworkBandAndChat.thisClientName = txtStationName.Text;
		}

		/// <summary>
		/// Sync clocks button click event handler
		/// </summary>
		private void btnSyncClocks_Click(object sender, EventArgs e)
		{
			NBaC.SyncClocks();
			MessageBox.Show("For Windows 7 and later, on the machines targeted for the time change, the user account must have administrator privileges and the program(s) on the targeted machine(s) must be running with administrator privileges.  If the target machines do not have the necessary privileges, please set your clocks on those machines manually.", "Administrator Privileges on Target Machines Required", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Message target list box click event handler.
		/// </summary>
		private void lstPCsOnNetwork_Click(object sender, EventArgs e)
		{
			// Clicking a listed station makes it the message target and moves focus to the message
			// box.
			txtMessageTo.Text = lstPCsOnNetwork.Text;
			txtMessageToSend.Focus();
		}

		/// <summary>
		/// Function enable checkbox chaned event handler
		/// </summary>
		private void chkFunctionsEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// Client/server role is recomputed before the enabled flag is stored, so NetworkToggle
			// starts the service in the current role.
			CheckIfClientOrServer();
			NetworkBandAndChat.NetworkFunctionsEnabled = chkFunctionsEnabled.Checked;
			NetworkToggle();
			btnSyncClocks.Enabled = chkFunctionsEnabled.Checked;
		}
        /// <summary>
        /// Toggles in/out of Network mode
        /// </summary>
		private void NetworkToggle()
        {
            try
            {
                // Both names must be non-empty before the service is started or stopped.
                if (NetworkBandAndChat.ServerName.Length > 0 && NetworkBandAndChat.thisClientName.Length > 0)
                {
                    if (NetworkBandAndChat.NetworkFunctionsEnabled == true)
                    {
						CheckIfClientOrServer();
                        lblStatus.Text = "Status: Attempting to connect to: " + NetworkBandAndChat.ServerName;
                        txtData.AppendText("\r\n\r\nAttempting to connect to " + NetworkBandAndChat.ServerName + " for band status and messaging options.\r\n\r\nIf " + NetworkBandAndChat.ServerName + " is inaccessible or you are not currently running this program on the server, please wait and this client will unlock momentarily.\r\n\r\n");
                        // Lets the status label and appended text appear before StartService runs.
                        Application.DoEvents();
                        NBaC.StartService();
                    }
                    else
                    {
                        // On disable, the display is cleared and the shared station list is
                        // emptied, so a later status event does not redraw stale stations.
                        NBaC.StopService();
                        TurnGreenAndClear();
                        NetworkList.Networklist.Clear();
                        lblStatus.Text = "Status: Disconnected";
                    }
                }
                else
                {
                    if (NetworkBandAndChat.NetworkFunctionsEnabled == true)
                    {
                        // Unchecking here re-enters chkFunctionsEnabled_CheckedChanged with the
                        // box off. That pass reaches this same method, where the names are still
                        // missing and the flag is false, so it does nothing more.
                        chkFunctionsEnabled.Checked = false;
                        MessageBox.Show("Please enter the server PC name or IP and a name to identify this client!");
                    }
                }
            }
            catch { }
        }

		/// <summary>
		/// Message to send textbox text changedevent handler
		/// </summary>
		private void txtMessageToSend_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Message to send text box key press event handler
		/// </summary>
		private void txtMessageToSend_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{

				if (txtMessageToSend.TextLength == 0)
				{
					// Only the first character typed into an empty box is passed to CapitalForce.
					StringFunctions.CapitalForce(e);
				}
				if (e.KeyChar == '\r' && txtMessageToSend.TextLength > 0)
				{
					// Sends one tagged record. For example, target "SHACK2", client "PC1" and text
					// "Hi" produce
					// "<BOR><MESG><TO>SHACK2</TO><FROM>PC1</FROM><MSGTXT>Hi</MSGTXT><EOR>". An
					// empty target is sent as an empty TO element, which the label describes as a
					// broadcast.
					NBaC.SendFromClientToServer("<BOR><MESG><TO>" + txtMessageTo.Text + "</TO><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><MSGTXT>" + txtMessageToSend.Text + "</MSGTXT><EOR>");
					// Clearing the key and marking it handled keeps the Enter from reaching the
					// text box.
					e.KeyChar = '\0';
					e.Handled = true;
					txtMessageToSend.Text = "";
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// This station name enter event handler
		/// </summary>
		private void txtStationName_Enter(object sender, EventArgs e)
        {
			// Entering the name, server or port field unchecks the enable box, which stops the
			// service through NetworkToggle while the settings are edited.
			chkFunctionsEnabled.Checked = false;
        }

        private void txtServer_Enter(object sender, EventArgs e)
        {
			chkFunctionsEnabled.Checked = false;
        }
        private void txtServer_TextChanged(object sender, EventArgs e)
        {
            // Updates the shared server name on every change, including changes made by
            // btnSetServer, and refreshes the host button.
            NetworkBandAndChat.ServerName = txtServer.Text;
            CheckEnableServerHostButton();
        }

		private void btnSetServer_Click(object sender, EventArgs e)
        {
            // Assigning Text raises txtServer_TextChanged, which stores the new server name.
            txtServer.Text = StringFunctions.GetPCNameFromFilePath(MainWorker.userPathFile);
            if (txtServer.TextLength == 0)
            {
                txtServer.Text = System.Net.Dns.GetHostName();
            }
            txtServer.Focus();
        }

        /// <summary>
        /// The button is enabled only while the server field differs (case-insensitive) from the
        /// log file's host, or from the DNS host name when the path yields no PC name.
        /// </summary>
        private void CheckEnableServerHostButton()
        {
            string thisMachine = StringFunctions.GetPCNameFromFilePath(MainWorker.userPathFile);
            if (thisMachine.Length == 0)
            {
                thisMachine = System.Net.Dns.GetHostName();
            }

            if (thisMachine.ToUpper() != txtServer.Text.ToUpper())
            {
                btnSetServer.Enabled = true;


            }
            else
            {
                btnSetServer.Enabled = false;
            }
        }

        private void frmNetworkDisplay_Activated(object sender, EventArgs e)
        {
            // Rechecked on every activation because MainWorker.userPathFile can change while the
            // window is not focused.
            CheckEnableServerHostButton();
        }

		/// <summary>
		/// Runs on both checking and unchecking, since selecting File Share unchecks TCP.
		/// </summary>
		private void RBTCP_CheckedChanged(object sender, EventArgs e)
		{

				if (!formloading)
				{
					NetworkLogging.TCPNetworkLogging = RBTCP.Checked;

					CheckIfClientOrServer();

					// The QSO list and all contact counters are reset so the log is rebuilt from
					// the newly chosen source.
					QSOList.QSOlist.Clear();
					MainWorker.CCounter = 0;
					MainWorker.CWContactCount = 0;
					MainWorker.PHContactCount = 0;
					MainWorker.DIGContactCount = 0;
					MainWorker.TotalContactPoints = 0;
					MainWorker.DeductedPoints = 0;
					MainWorker.LastLoadedPrimaryKey = 0;
					MainWorker.LastLoadedPrimaryKeyNumberIncrement = 0;

					if (NetworkLogging.TCPNetworkLogging == false)
					{
						MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, true);
						N3FJPTCP.FormAction("<CMD><CHECKLOG></CMD>");
						MessageBox.Show(MainWorker.userPathFile + " will appear on the next refresh rate cycle.", "File Share Enabled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						// TCPNetworkClient was just set by CheckIfClientOrServer. A client sends a
						// check record; the server instead rewrites the log file. Both then check
						// the enable box, which starts the service.
						if (NetworkLogging.TCPNetworkClient == true)
						{
							NBaC.SendFromClientToServer("<BOR><NTWK><CHECK>");
							MessageBox.Show("TCP Networking enabled." + "\r\n\r\n" + "This PC, " + NetworkBandAndChat.thisClientName + " is a client.\r\n\r\nMake sure you are connected to the server: " + NetworkBandAndChat.ServerName + " on port " + NetworkBandAndChat.port.ToString() + " and enable Status / Chat functions.", "TCP Networking Enabled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							chkFunctionsEnabled.Focus();
							chkFunctionsEnabled.Checked = true; 
						}
						else
						{
							MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, true);
							N3FJPTCP.FormAction("<CMD><CHECKLOG></CMD>");
							MessageBox.Show("TCP Networking enabled.  This PC, " + NetworkBandAndChat.ServerName + " is the server.\r\n\r\nMake sure you have enabled Status / Chat functions.  When enabled, the server will listen for connections on port " + NetworkBandAndChat.port.ToString() + ".", "TCP Networking Enabled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							chkFunctionsEnabled.Focus();
							chkFunctionsEnabled.Checked = true; 
						}



					}
				}



		}

        private void txtServer_Leave(object sender, EventArgs e)
        {
			CheckIfClientOrServer();
        }

		private void CheckIfClientOrServer()
        {
				// Server name equal to this client name (case-insensitive) means this PC is the
				// server. For example, server "SHACK" with client "shack" gives TCPNetworkClient
				// false.
				if (NetworkBandAndChat.ServerName.ToUpper() == NetworkBandAndChat.thisClientName.ToUpper())
				{
					NetworkLogging.TCPNetworkClient = false;

				}
				else
				{
					NetworkLogging.TCPNetworkClient = true;
				}
        }

		private void txtStationName_Leave(object sender, EventArgs e)
        {
			CheckIfClientOrServer();
        }

		private void button1_Click(object sender, EventArgs e)
        {
			// Opens the networking help page with the shell's default handler, then returns focus
			// to Done.
			System.Diagnostics.Process.Start("http://www.fenvidex.com/help/networkinghelp.html");
			btnDone.Focus();
        }

        private void rbFileShare_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Restricts port input through StringFunctions.NumberForce.
            StringFunctions.NumberForce(e, true, false);
        }

        private void txtPort_Leave(object sender, EventArgs e)
        {
			// TryParse sets the port to 0 when parsing fails. For example, "" or "abc" give 0, and
			// the next line turns that into 1000; "0" also becomes 1000.
			Int32.TryParse(txtPort.Text, out NetworkBandAndChat.port);
			if (NetworkBandAndChat.port == 0)
            {
                NetworkBandAndChat.port = 1000;
            }
            // Writes the normalized value back, so the box always shows the port actually stored.
            txtPort.Text = NetworkBandAndChat.port.ToString();
        }

		private void txtPort_Enter(object sender, EventArgs e)
        {
			chkFunctionsEnabled.Checked = false;
        }

        private void frmNetworkDisplay_Resize(object sender, EventArgs e)
        {
        }

        private void frmNetworkDisplay_ResizeBegin(object sender, EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }

        private void frmNetworkDisplay_ResizeEnd(object sender, EventArgs e)
        {
            // Only an expanded form ("Hide" showing) records the new size as FullHeight and
            // re-spaces the label rows.
            if(btnSize.Text == "Hide")
            {
                FormResize.UserManualResizeEnd(this, true, true, true, true);
                FullHeight = Height;
                ResizeCleanup();
            }
            
        }

        private void btnSize_Click(object sender, EventArgs e)
        {
            if (btnSize.Text == "Hide")
            { 
                btnSize.Text = "Show";
                // Collapses the form to just below btnSize. Height minus ClientSize.Height is the
                // frame and title bar. At design size, 24 + 217 = 241 client pixels plus that
                // frame.
                Height = btnSize.Height + btnSize.Top + Height - ClientSize.Height;
               
            }
            else
            {
                btnSize.Text = "Hide";
                Height = FullHeight;
            }
            btnDone.Focus();
        }


        public void ResizeCleanup()
        {
            // Row pitch is the distance between the phone and CW rows. At design size this is 81 -
            // 57 = 24, so labels become (int)22.8 = 22 high, leaving a gap between rows.
            double size = (lblBndCW160.Top - lblBndPH160.Top) * 0.95;
            foreach (System.Windows.Forms.Control control in Controls)
            {
                // The length check keeps Substring(0, 6) in range. Only lblHdr and lblBnd labels
                // are resized.
                if (control is Label && control.Name.Length > 6)
                {
                    if (control.Name.Substring(0, 6) == "lblHdr" || control.Name.Substring(0, 6) == "lblBnd")
                    {
                        control.Height = (int)size;
                    }
                }
            }
        }
        public static bool frmNetworkDisplayShow = false;
        /// <summary>
        /// Container for designer components, disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Lays out the band grid, the settings fields and the chat area. Each band label's Text is
        /// its mode+band key, read by the constructor. The order of the Controls.Add calls fixes
        /// the order of labelControl.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNetworkDisplay));
            this.lblHdr160 = new System.Windows.Forms.Label();
            this.lblHdr80 = new System.Windows.Forms.Label();
            this.lblHdr60 = new System.Windows.Forms.Label();
            this.lblHdr40 = new System.Windows.Forms.Label();
            this.lblHdr15 = new System.Windows.Forms.Label();
            this.lblHdr17 = new System.Windows.Forms.Label();
            this.lblHdr20 = new System.Windows.Forms.Label();
            this.lblHdr30 = new System.Windows.Forms.Label();
            this.lblHdr10 = new System.Windows.Forms.Label();
            this.lblHdr12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblHdr3 = new System.Windows.Forms.Label();
            this.lblHdr6cm = new System.Windows.Forms.Label();
            this.lblHdr9 = new System.Windows.Forms.Label();
            this.lblHdr13 = new System.Windows.Forms.Label();
            this.lblHdr23 = new System.Windows.Forms.Label();
            this.lblHdr33 = new System.Windows.Forms.Label();
            this.lblHdr70 = new System.Windows.Forms.Label();
            this.lblHdr125 = new System.Windows.Forms.Label();
            this.lblHdr2 = new System.Windows.Forms.Label();
            this.lblHdr6 = new System.Windows.Forms.Label();
            this.lblBndPH10 = new System.Windows.Forms.Label();
            this.lblBndPH12 = new System.Windows.Forms.Label();
            this.lblBndPH15 = new System.Windows.Forms.Label();
            this.lblBndPH17 = new System.Windows.Forms.Label();
            this.lblBndPH20 = new System.Windows.Forms.Label();
            this.lblBndPH30 = new System.Windows.Forms.Label();
            this.lblBndPH40 = new System.Windows.Forms.Label();
            this.lblBndPH60 = new System.Windows.Forms.Label();
            this.lblBndPH80 = new System.Windows.Forms.Label();
            this.lblBndPH160 = new System.Windows.Forms.Label();
            this.lblBndCW10 = new System.Windows.Forms.Label();
            this.lblBndCW12 = new System.Windows.Forms.Label();
            this.lblBndCW15 = new System.Windows.Forms.Label();
            this.lblBndCW17 = new System.Windows.Forms.Label();
            this.lblBndCW20 = new System.Windows.Forms.Label();
            this.lblBndCW30 = new System.Windows.Forms.Label();
            this.lblBndCW40 = new System.Windows.Forms.Label();
            this.lblBndCW60 = new System.Windows.Forms.Label();
            this.lblBndCW80 = new System.Windows.Forms.Label();
            this.lblBndCW160 = new System.Windows.Forms.Label();
            this.lblBndDIG10 = new System.Windows.Forms.Label();
            this.lblBndDIG12 = new System.Windows.Forms.Label();
            this.lblBndDIG15 = new System.Windows.Forms.Label();
            this.lblBndDIG17 = new System.Windows.Forms.Label();
            this.lblBndDIG20 = new System.Windows.Forms.Label();
            this.lblBndDIG30 = new System.Windows.Forms.Label();
            this.lblBndDIG40 = new System.Windows.Forms.Label();
            this.lblBndDIG60 = new System.Windows.Forms.Label();
            this.lblBndDIG80 = new System.Windows.Forms.Label();
            this.lblBndDIG160 = new System.Windows.Forms.Label();
            this.lblBndPH3 = new System.Windows.Forms.Label();
            this.lblBndPH6cm = new System.Windows.Forms.Label();
            this.lblBndPH9 = new System.Windows.Forms.Label();
            this.lblBndPH13 = new System.Windows.Forms.Label();
            this.lblBndPH23 = new System.Windows.Forms.Label();
            this.lblBndPH33 = new System.Windows.Forms.Label();
            this.lblBndPH70 = new System.Windows.Forms.Label();
            this.lblBndPH125 = new System.Windows.Forms.Label();
            this.lblBndPH2 = new System.Windows.Forms.Label();
            this.lblBndPH6 = new System.Windows.Forms.Label();
            this.lblBndCW3 = new System.Windows.Forms.Label();
            this.lblBndCW6cm = new System.Windows.Forms.Label();
            this.lblBndCW9 = new System.Windows.Forms.Label();
            this.lblBndCW13 = new System.Windows.Forms.Label();
            this.lblBndCW23 = new System.Windows.Forms.Label();
            this.lblBndCW33 = new System.Windows.Forms.Label();
            this.lblBndCW70 = new System.Windows.Forms.Label();
            this.lblBndCW125 = new System.Windows.Forms.Label();
            this.lblBndCW2 = new System.Windows.Forms.Label();
            this.lblBndCW6 = new System.Windows.Forms.Label();
            this.lblBndDIG3 = new System.Windows.Forms.Label();
            this.lblBndDIG6cm = new System.Windows.Forms.Label();
            this.lblBndDIG9 = new System.Windows.Forms.Label();
            this.lblBndDIG13 = new System.Windows.Forms.Label();
            this.lblBndDIG23 = new System.Windows.Forms.Label();
            this.lblBndDIG33 = new System.Windows.Forms.Label();
            this.lblBndDIG70 = new System.Windows.Forms.Label();
            this.lblBndDIG125 = new System.Windows.Forms.Label();
            this.lblBndDIG2 = new System.Windows.Forms.Label();
            this.lblBndDIG6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtData = new System.Windows.Forms.TextBox();
            this.txtStationName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMessageToSend = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMessageTo = new System.Windows.Forms.TextBox();
            this.lstPCsOnNetwork = new System.Windows.Forms.ListBox();
            this.chkFunctionsEnabled = new System.Windows.Forms.CheckBox();
            this.btnSyncClocks = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSetServer = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RBTCP = new System.Windows.Forms.RadioButton();
            this.rbFileShare = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.btnSize = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHdr160
            // 
            this.lblHdr160.BackColor = System.Drawing.Color.Black;
            this.lblHdr160.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr160.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr160.ForeColor = System.Drawing.Color.White;
            this.lblHdr160.Location = new System.Drawing.Point(125, 33);
            this.lblHdr160.Name = "lblHdr160";
            this.lblHdr160.Size = new System.Drawing.Size(108, 24);
            this.lblHdr160.TabIndex = 0;
            this.lblHdr160.Text = "160";
            this.lblHdr160.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr80
            // 
            this.lblHdr80.BackColor = System.Drawing.Color.Black;
            this.lblHdr80.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr80.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr80.ForeColor = System.Drawing.Color.White;
            this.lblHdr80.Location = new System.Drawing.Point(245, 33);
            this.lblHdr80.Name = "lblHdr80";
            this.lblHdr80.Size = new System.Drawing.Size(108, 24);
            this.lblHdr80.TabIndex = 1;
            this.lblHdr80.Text = "80";
            this.lblHdr80.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr60
            // 
            this.lblHdr60.BackColor = System.Drawing.Color.Black;
            this.lblHdr60.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr60.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr60.ForeColor = System.Drawing.Color.White;
            this.lblHdr60.Location = new System.Drawing.Point(365, 33);
            this.lblHdr60.Name = "lblHdr60";
            this.lblHdr60.Size = new System.Drawing.Size(108, 24);
            this.lblHdr60.TabIndex = 2;
            this.lblHdr60.Text = "60";
            this.lblHdr60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr40
            // 
            this.lblHdr40.BackColor = System.Drawing.Color.Black;
            this.lblHdr40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr40.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr40.ForeColor = System.Drawing.Color.White;
            this.lblHdr40.Location = new System.Drawing.Point(485, 33);
            this.lblHdr40.Name = "lblHdr40";
            this.lblHdr40.Size = new System.Drawing.Size(108, 24);
            this.lblHdr40.TabIndex = 3;
            this.lblHdr40.Text = "40";
            this.lblHdr40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr15
            // 
            this.lblHdr15.BackColor = System.Drawing.Color.Black;
            this.lblHdr15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr15.ForeColor = System.Drawing.Color.White;
            this.lblHdr15.Location = new System.Drawing.Point(965, 33);
            this.lblHdr15.Name = "lblHdr15";
            this.lblHdr15.Size = new System.Drawing.Size(108, 24);
            this.lblHdr15.TabIndex = 7;
            this.lblHdr15.Text = "15";
            this.lblHdr15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr17
            // 
            this.lblHdr17.BackColor = System.Drawing.Color.Black;
            this.lblHdr17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr17.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr17.ForeColor = System.Drawing.Color.White;
            this.lblHdr17.Location = new System.Drawing.Point(845, 33);
            this.lblHdr17.Name = "lblHdr17";
            this.lblHdr17.Size = new System.Drawing.Size(108, 24);
            this.lblHdr17.TabIndex = 6;
            this.lblHdr17.Text = "17";
            this.lblHdr17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr20
            // 
            this.lblHdr20.BackColor = System.Drawing.Color.Black;
            this.lblHdr20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr20.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr20.ForeColor = System.Drawing.Color.White;
            this.lblHdr20.Location = new System.Drawing.Point(725, 33);
            this.lblHdr20.Name = "lblHdr20";
            this.lblHdr20.Size = new System.Drawing.Size(108, 24);
            this.lblHdr20.TabIndex = 5;
            this.lblHdr20.Text = "20";
            this.lblHdr20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr30
            // 
            this.lblHdr30.BackColor = System.Drawing.Color.Black;
            this.lblHdr30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr30.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr30.ForeColor = System.Drawing.Color.White;
            this.lblHdr30.Location = new System.Drawing.Point(605, 33);
            this.lblHdr30.Name = "lblHdr30";
            this.lblHdr30.Size = new System.Drawing.Size(108, 24);
            this.lblHdr30.TabIndex = 4;
            this.lblHdr30.Text = "30";
            this.lblHdr30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr10
            // 
            this.lblHdr10.BackColor = System.Drawing.Color.Black;
            this.lblHdr10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr10.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr10.ForeColor = System.Drawing.Color.White;
            this.lblHdr10.Location = new System.Drawing.Point(1205, 33);
            this.lblHdr10.Name = "lblHdr10";
            this.lblHdr10.Size = new System.Drawing.Size(108, 24);
            this.lblHdr10.TabIndex = 9;
            this.lblHdr10.Text = "10";
            this.lblHdr10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr12
            // 
            this.lblHdr12.BackColor = System.Drawing.Color.Black;
            this.lblHdr12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr12.ForeColor = System.Drawing.Color.White;
            this.lblHdr12.Location = new System.Drawing.Point(1085, 33);
            this.lblHdr12.Name = "lblHdr12";
            this.lblHdr12.Size = new System.Drawing.Size(108, 24);
            this.lblHdr12.TabIndex = 8;
            this.lblHdr12.Text = "12";
            this.lblHdr12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(35, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 19);
            this.label10.TabIndex = 10;
            this.label10.Text = "Phone:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(35, 81);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 19);
            this.label11.TabIndex = 11;
            this.label11.Text = "CW:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(37, 105);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(63, 19);
            this.label12.TabIndex = 12;
            this.label12.Text = "Digital:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(35, 218);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 19);
            this.label13.TabIndex = 25;
            this.label13.Text = "Digital:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label14.Location = new System.Drawing.Point(37, 192);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(42, 19);
            this.label14.TabIndex = 24;
            this.label14.Text = "CW:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(37, 168);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 19);
            this.label15.TabIndex = 23;
            this.label15.Text = "Phone:";
            // 
            // lblHdr3
            // 
            this.lblHdr3.BackColor = System.Drawing.Color.Black;
            this.lblHdr3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr3.ForeColor = System.Drawing.Color.White;
            this.lblHdr3.Location = new System.Drawing.Point(1205, 144);
            this.lblHdr3.Name = "lblHdr3";
            this.lblHdr3.Size = new System.Drawing.Size(108, 24);
            this.lblHdr3.TabIndex = 22;
            this.lblHdr3.Text = "3 cm";
            this.lblHdr3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr6cm
            // 
            this.lblHdr6cm.BackColor = System.Drawing.Color.Black;
            this.lblHdr6cm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr6cm.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr6cm.ForeColor = System.Drawing.Color.White;
            this.lblHdr6cm.Location = new System.Drawing.Point(1085, 144);
            this.lblHdr6cm.Name = "lblHdr6cm";
            this.lblHdr6cm.Size = new System.Drawing.Size(108, 24);
            this.lblHdr6cm.TabIndex = 21;
            this.lblHdr6cm.Text = "6 cm";
            this.lblHdr6cm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr9
            // 
            this.lblHdr9.BackColor = System.Drawing.Color.Black;
            this.lblHdr9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr9.ForeColor = System.Drawing.Color.White;
            this.lblHdr9.Location = new System.Drawing.Point(965, 144);
            this.lblHdr9.Name = "lblHdr9";
            this.lblHdr9.Size = new System.Drawing.Size(108, 24);
            this.lblHdr9.TabIndex = 20;
            this.lblHdr9.Text = "9 cm";
            this.lblHdr9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr13
            // 
            this.lblHdr13.BackColor = System.Drawing.Color.Black;
            this.lblHdr13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr13.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr13.ForeColor = System.Drawing.Color.White;
            this.lblHdr13.Location = new System.Drawing.Point(845, 144);
            this.lblHdr13.Name = "lblHdr13";
            this.lblHdr13.Size = new System.Drawing.Size(108, 24);
            this.lblHdr13.TabIndex = 19;
            this.lblHdr13.Text = "13 cm";
            this.lblHdr13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr23
            // 
            this.lblHdr23.BackColor = System.Drawing.Color.Black;
            this.lblHdr23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr23.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr23.ForeColor = System.Drawing.Color.White;
            this.lblHdr23.Location = new System.Drawing.Point(725, 144);
            this.lblHdr23.Name = "lblHdr23";
            this.lblHdr23.Size = new System.Drawing.Size(108, 24);
            this.lblHdr23.TabIndex = 18;
            this.lblHdr23.Text = "23 cm";
            this.lblHdr23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr33
            // 
            this.lblHdr33.BackColor = System.Drawing.Color.Black;
            this.lblHdr33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr33.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr33.ForeColor = System.Drawing.Color.White;
            this.lblHdr33.Location = new System.Drawing.Point(605, 144);
            this.lblHdr33.Name = "lblHdr33";
            this.lblHdr33.Size = new System.Drawing.Size(108, 24);
            this.lblHdr33.TabIndex = 17;
            this.lblHdr33.Text = "33 cm";
            this.lblHdr33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr70
            // 
            this.lblHdr70.BackColor = System.Drawing.Color.Black;
            this.lblHdr70.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr70.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr70.ForeColor = System.Drawing.Color.White;
            this.lblHdr70.Location = new System.Drawing.Point(485, 144);
            this.lblHdr70.Name = "lblHdr70";
            this.lblHdr70.Size = new System.Drawing.Size(108, 24);
            this.lblHdr70.TabIndex = 16;
            this.lblHdr70.Text = "70 cm";
            this.lblHdr70.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr125
            // 
            this.lblHdr125.BackColor = System.Drawing.Color.Black;
            this.lblHdr125.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr125.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr125.ForeColor = System.Drawing.Color.White;
            this.lblHdr125.Location = new System.Drawing.Point(365, 144);
            this.lblHdr125.Name = "lblHdr125";
            this.lblHdr125.Size = new System.Drawing.Size(108, 24);
            this.lblHdr125.TabIndex = 15;
            this.lblHdr125.Text = "1.25";
            this.lblHdr125.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr2
            // 
            this.lblHdr2.BackColor = System.Drawing.Color.Black;
            this.lblHdr2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr2.ForeColor = System.Drawing.Color.White;
            this.lblHdr2.Location = new System.Drawing.Point(245, 144);
            this.lblHdr2.Name = "lblHdr2";
            this.lblHdr2.Size = new System.Drawing.Size(108, 24);
            this.lblHdr2.TabIndex = 14;
            this.lblHdr2.Text = "2";
            this.lblHdr2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHdr6
            // 
            this.lblHdr6.BackColor = System.Drawing.Color.Black;
            this.lblHdr6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHdr6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdr6.ForeColor = System.Drawing.Color.White;
            this.lblHdr6.Location = new System.Drawing.Point(125, 144);
            this.lblHdr6.Name = "lblHdr6";
            this.lblHdr6.Size = new System.Drawing.Size(108, 24);
            this.lblHdr6.TabIndex = 13;
            this.lblHdr6.Text = "6";
            this.lblHdr6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH10
            // 
            this.lblBndPH10.BackColor = System.Drawing.Color.Green;
            this.lblBndPH10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH10.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH10.ForeColor = System.Drawing.Color.White;
            this.lblBndPH10.Location = new System.Drawing.Point(1205, 57);
            this.lblBndPH10.Name = "lblBndPH10";
            this.lblBndPH10.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH10.TabIndex = 35;
            this.lblBndPH10.Text = "PH10";
            this.lblBndPH10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH12
            // 
            this.lblBndPH12.BackColor = System.Drawing.Color.Green;
            this.lblBndPH12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH12.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH12.ForeColor = System.Drawing.Color.White;
            this.lblBndPH12.Location = new System.Drawing.Point(1085, 57);
            this.lblBndPH12.Name = "lblBndPH12";
            this.lblBndPH12.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH12.TabIndex = 34;
            this.lblBndPH12.Text = "PH12";
            this.lblBndPH12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH15
            // 
            this.lblBndPH15.BackColor = System.Drawing.Color.Green;
            this.lblBndPH15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH15.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH15.ForeColor = System.Drawing.Color.White;
            this.lblBndPH15.Location = new System.Drawing.Point(965, 57);
            this.lblBndPH15.Name = "lblBndPH15";
            this.lblBndPH15.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH15.TabIndex = 33;
            this.lblBndPH15.Text = "PH15";
            this.lblBndPH15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH17
            // 
            this.lblBndPH17.BackColor = System.Drawing.Color.Green;
            this.lblBndPH17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH17.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH17.ForeColor = System.Drawing.Color.White;
            this.lblBndPH17.Location = new System.Drawing.Point(845, 57);
            this.lblBndPH17.Name = "lblBndPH17";
            this.lblBndPH17.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH17.TabIndex = 32;
            this.lblBndPH17.Text = "PH17";
            this.lblBndPH17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH20
            // 
            this.lblBndPH20.BackColor = System.Drawing.Color.Green;
            this.lblBndPH20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH20.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH20.ForeColor = System.Drawing.Color.White;
            this.lblBndPH20.Location = new System.Drawing.Point(725, 57);
            this.lblBndPH20.Name = "lblBndPH20";
            this.lblBndPH20.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH20.TabIndex = 31;
            this.lblBndPH20.Text = "PH20";
            this.lblBndPH20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH30
            // 
            this.lblBndPH30.BackColor = System.Drawing.Color.Green;
            this.lblBndPH30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH30.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH30.ForeColor = System.Drawing.Color.White;
            this.lblBndPH30.Location = new System.Drawing.Point(605, 57);
            this.lblBndPH30.Name = "lblBndPH30";
            this.lblBndPH30.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH30.TabIndex = 30;
            this.lblBndPH30.Text = "PH30";
            this.lblBndPH30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH40
            // 
            this.lblBndPH40.BackColor = System.Drawing.Color.Green;
            this.lblBndPH40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH40.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH40.ForeColor = System.Drawing.Color.White;
            this.lblBndPH40.Location = new System.Drawing.Point(485, 57);
            this.lblBndPH40.Name = "lblBndPH40";
            this.lblBndPH40.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH40.TabIndex = 29;
            this.lblBndPH40.Text = "PH40";
            this.lblBndPH40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH60
            // 
            this.lblBndPH60.BackColor = System.Drawing.Color.Green;
            this.lblBndPH60.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH60.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH60.ForeColor = System.Drawing.Color.White;
            this.lblBndPH60.Location = new System.Drawing.Point(365, 57);
            this.lblBndPH60.Name = "lblBndPH60";
            this.lblBndPH60.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH60.TabIndex = 28;
            this.lblBndPH60.Text = "PH60";
            this.lblBndPH60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH80
            // 
            this.lblBndPH80.BackColor = System.Drawing.Color.Green;
            this.lblBndPH80.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH80.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH80.ForeColor = System.Drawing.Color.White;
            this.lblBndPH80.Location = new System.Drawing.Point(245, 57);
            this.lblBndPH80.Name = "lblBndPH80";
            this.lblBndPH80.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH80.TabIndex = 27;
            this.lblBndPH80.Text = "PH80";
            this.lblBndPH80.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH160
            // 
            this.lblBndPH160.BackColor = System.Drawing.Color.Green;
            this.lblBndPH160.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH160.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH160.ForeColor = System.Drawing.Color.White;
            this.lblBndPH160.Location = new System.Drawing.Point(125, 57);
            this.lblBndPH160.Name = "lblBndPH160";
            this.lblBndPH160.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH160.TabIndex = 26;
            this.lblBndPH160.Text = "PH160";
            this.lblBndPH160.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW10
            // 
            this.lblBndCW10.BackColor = System.Drawing.Color.Green;
            this.lblBndCW10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW10.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW10.ForeColor = System.Drawing.Color.White;
            this.lblBndCW10.Location = new System.Drawing.Point(1205, 81);
            this.lblBndCW10.Name = "lblBndCW10";
            this.lblBndCW10.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW10.TabIndex = 45;
            this.lblBndCW10.Text = "CW10";
            this.lblBndCW10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW12
            // 
            this.lblBndCW12.BackColor = System.Drawing.Color.Green;
            this.lblBndCW12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW12.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW12.ForeColor = System.Drawing.Color.White;
            this.lblBndCW12.Location = new System.Drawing.Point(1085, 81);
            this.lblBndCW12.Name = "lblBndCW12";
            this.lblBndCW12.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW12.TabIndex = 44;
            this.lblBndCW12.Text = "CW12";
            this.lblBndCW12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW15
            // 
            this.lblBndCW15.BackColor = System.Drawing.Color.Green;
            this.lblBndCW15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW15.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW15.ForeColor = System.Drawing.Color.White;
            this.lblBndCW15.Location = new System.Drawing.Point(965, 81);
            this.lblBndCW15.Name = "lblBndCW15";
            this.lblBndCW15.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW15.TabIndex = 43;
            this.lblBndCW15.Text = "CW15";
            this.lblBndCW15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW17
            // 
            this.lblBndCW17.BackColor = System.Drawing.Color.Green;
            this.lblBndCW17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW17.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW17.ForeColor = System.Drawing.Color.White;
            this.lblBndCW17.Location = new System.Drawing.Point(845, 81);
            this.lblBndCW17.Name = "lblBndCW17";
            this.lblBndCW17.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW17.TabIndex = 42;
            this.lblBndCW17.Text = "CW17";
            this.lblBndCW17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW20
            // 
            this.lblBndCW20.BackColor = System.Drawing.Color.Green;
            this.lblBndCW20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW20.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW20.ForeColor = System.Drawing.Color.White;
            this.lblBndCW20.Location = new System.Drawing.Point(725, 81);
            this.lblBndCW20.Name = "lblBndCW20";
            this.lblBndCW20.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW20.TabIndex = 41;
            this.lblBndCW20.Text = "CW20";
            this.lblBndCW20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW30
            // 
            this.lblBndCW30.BackColor = System.Drawing.Color.Green;
            this.lblBndCW30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW30.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW30.ForeColor = System.Drawing.Color.White;
            this.lblBndCW30.Location = new System.Drawing.Point(605, 81);
            this.lblBndCW30.Name = "lblBndCW30";
            this.lblBndCW30.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW30.TabIndex = 40;
            this.lblBndCW30.Text = "CW30";
            this.lblBndCW30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW40
            // 
            this.lblBndCW40.BackColor = System.Drawing.Color.Green;
            this.lblBndCW40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW40.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW40.ForeColor = System.Drawing.Color.White;
            this.lblBndCW40.Location = new System.Drawing.Point(485, 81);
            this.lblBndCW40.Name = "lblBndCW40";
            this.lblBndCW40.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW40.TabIndex = 39;
            this.lblBndCW40.Text = "CW40";
            this.lblBndCW40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW60
            // 
            this.lblBndCW60.BackColor = System.Drawing.Color.Green;
            this.lblBndCW60.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW60.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW60.ForeColor = System.Drawing.Color.White;
            this.lblBndCW60.Location = new System.Drawing.Point(365, 81);
            this.lblBndCW60.Name = "lblBndCW60";
            this.lblBndCW60.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW60.TabIndex = 38;
            this.lblBndCW60.Text = "CW60";
            this.lblBndCW60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW80
            // 
            this.lblBndCW80.BackColor = System.Drawing.Color.Green;
            this.lblBndCW80.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW80.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW80.ForeColor = System.Drawing.Color.White;
            this.lblBndCW80.Location = new System.Drawing.Point(245, 81);
            this.lblBndCW80.Name = "lblBndCW80";
            this.lblBndCW80.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW80.TabIndex = 37;
            this.lblBndCW80.Text = "CW80";
            this.lblBndCW80.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW160
            // 
            this.lblBndCW160.BackColor = System.Drawing.Color.Green;
            this.lblBndCW160.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW160.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW160.ForeColor = System.Drawing.Color.White;
            this.lblBndCW160.Location = new System.Drawing.Point(125, 81);
            this.lblBndCW160.Name = "lblBndCW160";
            this.lblBndCW160.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW160.TabIndex = 36;
            this.lblBndCW160.Text = "CW160";
            this.lblBndCW160.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG10
            // 
            this.lblBndDIG10.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG10.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG10.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG10.Location = new System.Drawing.Point(1205, 105);
            this.lblBndDIG10.Name = "lblBndDIG10";
            this.lblBndDIG10.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG10.TabIndex = 55;
            this.lblBndDIG10.Text = "DIG10";
            this.lblBndDIG10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG12
            // 
            this.lblBndDIG12.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG12.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG12.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG12.Location = new System.Drawing.Point(1085, 105);
            this.lblBndDIG12.Name = "lblBndDIG12";
            this.lblBndDIG12.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG12.TabIndex = 54;
            this.lblBndDIG12.Text = "DIG12";
            this.lblBndDIG12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG15
            // 
            this.lblBndDIG15.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG15.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG15.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG15.Location = new System.Drawing.Point(965, 105);
            this.lblBndDIG15.Name = "lblBndDIG15";
            this.lblBndDIG15.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG15.TabIndex = 53;
            this.lblBndDIG15.Text = "DIG15";
            this.lblBndDIG15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG17
            // 
            this.lblBndDIG17.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG17.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG17.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG17.Location = new System.Drawing.Point(845, 105);
            this.lblBndDIG17.Name = "lblBndDIG17";
            this.lblBndDIG17.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG17.TabIndex = 52;
            this.lblBndDIG17.Text = "DIG17";
            this.lblBndDIG17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG20
            // 
            this.lblBndDIG20.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG20.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG20.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG20.Location = new System.Drawing.Point(725, 105);
            this.lblBndDIG20.Name = "lblBndDIG20";
            this.lblBndDIG20.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG20.TabIndex = 51;
            this.lblBndDIG20.Text = "DIG20";
            this.lblBndDIG20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG30
            // 
            this.lblBndDIG30.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG30.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG30.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG30.Location = new System.Drawing.Point(605, 105);
            this.lblBndDIG30.Name = "lblBndDIG30";
            this.lblBndDIG30.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG30.TabIndex = 50;
            this.lblBndDIG30.Text = "DIG30";
            this.lblBndDIG30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG40
            // 
            this.lblBndDIG40.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG40.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG40.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG40.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG40.Location = new System.Drawing.Point(485, 105);
            this.lblBndDIG40.Name = "lblBndDIG40";
            this.lblBndDIG40.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG40.TabIndex = 49;
            this.lblBndDIG40.Text = "DIG40";
            this.lblBndDIG40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG60
            // 
            this.lblBndDIG60.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG60.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG60.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG60.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG60.Location = new System.Drawing.Point(365, 105);
            this.lblBndDIG60.Name = "lblBndDIG60";
            this.lblBndDIG60.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG60.TabIndex = 48;
            this.lblBndDIG60.Text = "DIG60";
            this.lblBndDIG60.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG80
            // 
            this.lblBndDIG80.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG80.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG80.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG80.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG80.Location = new System.Drawing.Point(245, 105);
            this.lblBndDIG80.Name = "lblBndDIG80";
            this.lblBndDIG80.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG80.TabIndex = 47;
            this.lblBndDIG80.Text = "DiG80";
            this.lblBndDIG80.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG160
            // 
            this.lblBndDIG160.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG160.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG160.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG160.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG160.Location = new System.Drawing.Point(125, 105);
            this.lblBndDIG160.Name = "lblBndDIG160";
            this.lblBndDIG160.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG160.TabIndex = 46;
            this.lblBndDIG160.Text = "DIG160";
            this.lblBndDIG160.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH3
            // 
            this.lblBndPH3.BackColor = System.Drawing.Color.Green;
            this.lblBndPH3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH3.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH3.ForeColor = System.Drawing.Color.White;
            this.lblBndPH3.Location = new System.Drawing.Point(1205, 168);
            this.lblBndPH3.Name = "lblBndPH3";
            this.lblBndPH3.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH3.TabIndex = 65;
            this.lblBndPH3.Text = "PH3";
            this.lblBndPH3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH6cm
            // 
            this.lblBndPH6cm.BackColor = System.Drawing.Color.Green;
            this.lblBndPH6cm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH6cm.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH6cm.ForeColor = System.Drawing.Color.White;
            this.lblBndPH6cm.Location = new System.Drawing.Point(1085, 168);
            this.lblBndPH6cm.Name = "lblBndPH6cm";
            this.lblBndPH6cm.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH6cm.TabIndex = 64;
            this.lblBndPH6cm.Text = "PH6cm";
            this.lblBndPH6cm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH9
            // 
            this.lblBndPH9.BackColor = System.Drawing.Color.Green;
            this.lblBndPH9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH9.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH9.ForeColor = System.Drawing.Color.White;
            this.lblBndPH9.Location = new System.Drawing.Point(965, 168);
            this.lblBndPH9.Name = "lblBndPH9";
            this.lblBndPH9.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH9.TabIndex = 63;
            this.lblBndPH9.Text = "PH9";
            this.lblBndPH9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH13
            // 
            this.lblBndPH13.BackColor = System.Drawing.Color.Green;
            this.lblBndPH13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH13.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH13.ForeColor = System.Drawing.Color.White;
            this.lblBndPH13.Location = new System.Drawing.Point(845, 168);
            this.lblBndPH13.Name = "lblBndPH13";
            this.lblBndPH13.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH13.TabIndex = 62;
            this.lblBndPH13.Text = "PH13";
            this.lblBndPH13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH23
            // 
            this.lblBndPH23.BackColor = System.Drawing.Color.Green;
            this.lblBndPH23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH23.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH23.ForeColor = System.Drawing.Color.White;
            this.lblBndPH23.Location = new System.Drawing.Point(725, 168);
            this.lblBndPH23.Name = "lblBndPH23";
            this.lblBndPH23.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH23.TabIndex = 61;
            this.lblBndPH23.Text = "PH23";
            this.lblBndPH23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH33
            // 
            this.lblBndPH33.BackColor = System.Drawing.Color.Green;
            this.lblBndPH33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH33.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH33.ForeColor = System.Drawing.Color.White;
            this.lblBndPH33.Location = new System.Drawing.Point(605, 168);
            this.lblBndPH33.Name = "lblBndPH33";
            this.lblBndPH33.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH33.TabIndex = 60;
            this.lblBndPH33.Text = "PH33";
            this.lblBndPH33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH70
            // 
            this.lblBndPH70.BackColor = System.Drawing.Color.Green;
            this.lblBndPH70.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH70.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH70.ForeColor = System.Drawing.Color.White;
            this.lblBndPH70.Location = new System.Drawing.Point(485, 168);
            this.lblBndPH70.Name = "lblBndPH70";
            this.lblBndPH70.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH70.TabIndex = 59;
            this.lblBndPH70.Text = "PH70";
            this.lblBndPH70.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH125
            // 
            this.lblBndPH125.BackColor = System.Drawing.Color.Green;
            this.lblBndPH125.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH125.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH125.ForeColor = System.Drawing.Color.White;
            this.lblBndPH125.Location = new System.Drawing.Point(365, 168);
            this.lblBndPH125.Name = "lblBndPH125";
            this.lblBndPH125.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH125.TabIndex = 58;
            this.lblBndPH125.Text = "PH1.25";
            this.lblBndPH125.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH2
            // 
            this.lblBndPH2.BackColor = System.Drawing.Color.Green;
            this.lblBndPH2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH2.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH2.ForeColor = System.Drawing.Color.White;
            this.lblBndPH2.Location = new System.Drawing.Point(245, 168);
            this.lblBndPH2.Name = "lblBndPH2";
            this.lblBndPH2.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH2.TabIndex = 57;
            this.lblBndPH2.Text = "PH2";
            this.lblBndPH2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndPH6
            // 
            this.lblBndPH6.BackColor = System.Drawing.Color.Green;
            this.lblBndPH6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndPH6.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndPH6.ForeColor = System.Drawing.Color.White;
            this.lblBndPH6.Location = new System.Drawing.Point(125, 168);
            this.lblBndPH6.Name = "lblBndPH6";
            this.lblBndPH6.Size = new System.Drawing.Size(108, 24);
            this.lblBndPH6.TabIndex = 56;
            this.lblBndPH6.Text = "PH6";
            this.lblBndPH6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW3
            // 
            this.lblBndCW3.BackColor = System.Drawing.Color.Green;
            this.lblBndCW3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW3.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW3.ForeColor = System.Drawing.Color.White;
            this.lblBndCW3.Location = new System.Drawing.Point(1205, 192);
            this.lblBndCW3.Name = "lblBndCW3";
            this.lblBndCW3.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW3.TabIndex = 75;
            this.lblBndCW3.Text = "CW3";
            this.lblBndCW3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW6cm
            // 
            this.lblBndCW6cm.BackColor = System.Drawing.Color.Green;
            this.lblBndCW6cm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW6cm.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW6cm.ForeColor = System.Drawing.Color.White;
            this.lblBndCW6cm.Location = new System.Drawing.Point(1085, 192);
            this.lblBndCW6cm.Name = "lblBndCW6cm";
            this.lblBndCW6cm.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW6cm.TabIndex = 74;
            this.lblBndCW6cm.Text = "CW6cm";
            this.lblBndCW6cm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW9
            // 
            this.lblBndCW9.BackColor = System.Drawing.Color.Green;
            this.lblBndCW9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW9.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW9.ForeColor = System.Drawing.Color.White;
            this.lblBndCW9.Location = new System.Drawing.Point(965, 192);
            this.lblBndCW9.Name = "lblBndCW9";
            this.lblBndCW9.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW9.TabIndex = 73;
            this.lblBndCW9.Text = "CW9";
            this.lblBndCW9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW13
            // 
            this.lblBndCW13.BackColor = System.Drawing.Color.Green;
            this.lblBndCW13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW13.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW13.ForeColor = System.Drawing.Color.White;
            this.lblBndCW13.Location = new System.Drawing.Point(845, 192);
            this.lblBndCW13.Name = "lblBndCW13";
            this.lblBndCW13.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW13.TabIndex = 72;
            this.lblBndCW13.Text = "CW13";
            this.lblBndCW13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW23
            // 
            this.lblBndCW23.BackColor = System.Drawing.Color.Green;
            this.lblBndCW23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW23.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW23.ForeColor = System.Drawing.Color.White;
            this.lblBndCW23.Location = new System.Drawing.Point(725, 192);
            this.lblBndCW23.Name = "lblBndCW23";
            this.lblBndCW23.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW23.TabIndex = 71;
            this.lblBndCW23.Text = "CW23";
            this.lblBndCW23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW33
            // 
            this.lblBndCW33.BackColor = System.Drawing.Color.Green;
            this.lblBndCW33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW33.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW33.ForeColor = System.Drawing.Color.White;
            this.lblBndCW33.Location = new System.Drawing.Point(605, 192);
            this.lblBndCW33.Name = "lblBndCW33";
            this.lblBndCW33.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW33.TabIndex = 70;
            this.lblBndCW33.Text = "CW33";
            this.lblBndCW33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW70
            // 
            this.lblBndCW70.BackColor = System.Drawing.Color.Green;
            this.lblBndCW70.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW70.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW70.ForeColor = System.Drawing.Color.White;
            this.lblBndCW70.Location = new System.Drawing.Point(485, 192);
            this.lblBndCW70.Name = "lblBndCW70";
            this.lblBndCW70.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW70.TabIndex = 69;
            this.lblBndCW70.Text = "CW70";
            this.lblBndCW70.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW125
            // 
            this.lblBndCW125.BackColor = System.Drawing.Color.Green;
            this.lblBndCW125.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW125.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW125.ForeColor = System.Drawing.Color.White;
            this.lblBndCW125.Location = new System.Drawing.Point(365, 192);
            this.lblBndCW125.Name = "lblBndCW125";
            this.lblBndCW125.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW125.TabIndex = 68;
            this.lblBndCW125.Text = "CW1.25";
            this.lblBndCW125.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW2
            // 
            this.lblBndCW2.BackColor = System.Drawing.Color.Green;
            this.lblBndCW2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW2.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW2.ForeColor = System.Drawing.Color.White;
            this.lblBndCW2.Location = new System.Drawing.Point(245, 192);
            this.lblBndCW2.Name = "lblBndCW2";
            this.lblBndCW2.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW2.TabIndex = 67;
            this.lblBndCW2.Text = "CW2";
            this.lblBndCW2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndCW6
            // 
            this.lblBndCW6.BackColor = System.Drawing.Color.Green;
            this.lblBndCW6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndCW6.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndCW6.ForeColor = System.Drawing.Color.White;
            this.lblBndCW6.Location = new System.Drawing.Point(125, 192);
            this.lblBndCW6.Name = "lblBndCW6";
            this.lblBndCW6.Size = new System.Drawing.Size(108, 24);
            this.lblBndCW6.TabIndex = 66;
            this.lblBndCW6.Text = "CW6";
            this.lblBndCW6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG3
            // 
            this.lblBndDIG3.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG3.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG3.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG3.Location = new System.Drawing.Point(1205, 216);
            this.lblBndDIG3.Name = "lblBndDIG3";
            this.lblBndDIG3.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG3.TabIndex = 85;
            this.lblBndDIG3.Text = "DIG3";
            this.lblBndDIG3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG6cm
            // 
            this.lblBndDIG6cm.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG6cm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG6cm.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG6cm.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG6cm.Location = new System.Drawing.Point(1085, 216);
            this.lblBndDIG6cm.Name = "lblBndDIG6cm";
            this.lblBndDIG6cm.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG6cm.TabIndex = 84;
            this.lblBndDIG6cm.Text = "DIG6cm";
            this.lblBndDIG6cm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG9
            // 
            this.lblBndDIG9.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG9.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG9.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG9.Location = new System.Drawing.Point(965, 216);
            this.lblBndDIG9.Name = "lblBndDIG9";
            this.lblBndDIG9.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG9.TabIndex = 83;
            this.lblBndDIG9.Text = "DIG9";
            this.lblBndDIG9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG13
            // 
            this.lblBndDIG13.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG13.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG13.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG13.Location = new System.Drawing.Point(845, 216);
            this.lblBndDIG13.Name = "lblBndDIG13";
            this.lblBndDIG13.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG13.TabIndex = 82;
            this.lblBndDIG13.Text = "DIG13";
            this.lblBndDIG13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG23
            // 
            this.lblBndDIG23.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG23.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG23.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG23.Location = new System.Drawing.Point(725, 216);
            this.lblBndDIG23.Name = "lblBndDIG23";
            this.lblBndDIG23.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG23.TabIndex = 81;
            this.lblBndDIG23.Text = "DIG23";
            this.lblBndDIG23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG33
            // 
            this.lblBndDIG33.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG33.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG33.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG33.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG33.Location = new System.Drawing.Point(605, 216);
            this.lblBndDIG33.Name = "lblBndDIG33";
            this.lblBndDIG33.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG33.TabIndex = 80;
            this.lblBndDIG33.Text = "DIG33";
            this.lblBndDIG33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG70
            // 
            this.lblBndDIG70.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG70.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG70.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG70.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG70.Location = new System.Drawing.Point(485, 216);
            this.lblBndDIG70.Name = "lblBndDIG70";
            this.lblBndDIG70.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG70.TabIndex = 79;
            this.lblBndDIG70.Text = "DIG70";
            this.lblBndDIG70.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG125
            // 
            this.lblBndDIG125.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG125.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG125.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG125.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG125.Location = new System.Drawing.Point(365, 216);
            this.lblBndDIG125.Name = "lblBndDIG125";
            this.lblBndDIG125.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG125.TabIndex = 78;
            this.lblBndDIG125.Text = "DIG1.25";
            this.lblBndDIG125.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG2
            // 
            this.lblBndDIG2.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG2.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG2.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG2.Location = new System.Drawing.Point(245, 216);
            this.lblBndDIG2.Name = "lblBndDIG2";
            this.lblBndDIG2.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG2.TabIndex = 77;
            this.lblBndDIG2.Text = "DIG2";
            this.lblBndDIG2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBndDIG6
            // 
            this.lblBndDIG6.BackColor = System.Drawing.Color.Green;
            this.lblBndDIG6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBndDIG6.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBndDIG6.ForeColor = System.Drawing.Color.White;
            this.lblBndDIG6.Location = new System.Drawing.Point(125, 216);
            this.lblBndDIG6.Name = "lblBndDIG6";
            this.lblBndDIG6.Size = new System.Drawing.Size(108, 24);
            this.lblBndDIG6.TabIndex = 76;
            this.lblBndDIG6.Text = "DIG6";
            this.lblBndDIG6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 11F);
            this.label1.Location = new System.Drawing.Point(36, 258);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 17);
            this.label1.TabIndex = 98;
            this.label1.Text = "This Station's Name:";
            // 
            // txtData
            // 
            this.txtData.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtData.Location = new System.Drawing.Point(39, 316);
            this.txtData.Multiline = true;
            this.txtData.Name = "txtData";
            this.txtData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtData.Size = new System.Drawing.Size(999, 407);
            this.txtData.TabIndex = 106;
            // 
            // txtStationName
            // 
            this.txtStationName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtStationName.Location = new System.Drawing.Point(39, 278);
            this.txtStationName.Name = "txtStationName";
            this.txtStationName.Size = new System.Drawing.Size(142, 26);
            this.txtStationName.TabIndex = 98;
            this.txtStationName.TextChanged += new System.EventHandler(this.txtStationName_TextChanged);
            this.txtStationName.Enter += new System.EventHandler(this.txtStationName_Enter);
            this.txtStationName.Leave += new System.EventHandler(this.txtStationName_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 11F);
            this.label2.Location = new System.Drawing.Point(602, 258);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(266, 17);
            this.label2.TabIndex = 103;
            this.label2.Text = "Type message to send and press enter:";
            // 
            // txtMessageToSend
            // 
            this.txtMessageToSend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessageToSend.Location = new System.Drawing.Point(605, 278);
            this.txtMessageToSend.Name = "txtMessageToSend";
            this.txtMessageToSend.Size = new System.Drawing.Size(433, 26);
            this.txtMessageToSend.TabIndex = 103;
            this.txtMessageToSend.TextChanged += new System.EventHandler(this.txtMessageToSend_TextChanged);
            this.txtMessageToSend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMessageToSend_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 11F);
            this.label3.Location = new System.Drawing.Point(1070, 258);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(223, 17);
            this.label3.TabIndex = 104;
            this.label3.Text = "Message To (blank to broadcast):";
            // 
            // txtMessageTo
            // 
            this.txtMessageTo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessageTo.Location = new System.Drawing.Point(1073, 278);
            this.txtMessageTo.Name = "txtMessageTo";
            this.txtMessageTo.Size = new System.Drawing.Size(240, 26);
            this.txtMessageTo.TabIndex = 104;
            // 
            // lstPCsOnNetwork
            // 
            this.lstPCsOnNetwork.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstPCsOnNetwork.FormattingEnabled = true;
            this.lstPCsOnNetwork.ItemHeight = 18;
            this.lstPCsOnNetwork.Location = new System.Drawing.Point(1073, 316);
            this.lstPCsOnNetwork.Name = "lstPCsOnNetwork";
            this.lstPCsOnNetwork.Size = new System.Drawing.Size(240, 184);
            this.lstPCsOnNetwork.TabIndex = 105;
            this.lstPCsOnNetwork.Click += new System.EventHandler(this.lstPCsOnNetwork_Click);
            // 
            // chkFunctionsEnabled
            // 
            this.chkFunctionsEnabled.AutoSize = true;
            this.chkFunctionsEnabled.Font = new System.Drawing.Font("Arial", 11F);
            this.chkFunctionsEnabled.Location = new System.Drawing.Point(1078, 613);
            this.chkFunctionsEnabled.Name = "chkFunctionsEnabled";
            this.chkFunctionsEnabled.Size = new System.Drawing.Size(233, 21);
            this.chkFunctionsEnabled.TabIndex = 107;
            this.chkFunctionsEnabled.Text = "Enable Status /  Chat Functions";
            this.chkFunctionsEnabled.UseVisualStyleBackColor = true;
            this.chkFunctionsEnabled.CheckedChanged += new System.EventHandler(this.chkFunctionsEnabled_CheckedChanged);
            // 
            // btnSyncClocks
            // 
            this.btnSyncClocks.Enabled = false;
            this.btnSyncClocks.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSyncClocks.Location = new System.Drawing.Point(1071, 642);
            this.btnSyncClocks.Name = "btnSyncClocks";
            this.btnSyncClocks.Size = new System.Drawing.Size(240, 33);
            this.btnSyncClocks.TabIndex = 108;
            this.btnSyncClocks.Text = "&Sync Clocks";
            this.btnSyncClocks.UseVisualStyleBackColor = true;
            this.btnSyncClocks.Click += new System.EventHandler(this.btnSyncClocks_Click);
            // 
            // btnDone
            // 
            this.btnDone.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDone.Location = new System.Drawing.Point(1195, 690);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(118, 33);
            this.btnDone.TabIndex = 97;
            this.btnDone.Text = "&Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(1058, 503);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(268, 20);
            this.label6.TabIndex = 105;
            this.label6.Text = "Server and clients connected";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtServer
            // 
            this.txtServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtServer.Location = new System.Drawing.Point(193, 278);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(142, 26);
            this.txtServer.TabIndex = 99;
            this.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            this.txtServer.Enter += new System.EventHandler(this.txtServer_Enter);
            this.txtServer.Leave += new System.EventHandler(this.txtServer_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 11F);
            this.label7.Location = new System.Drawing.Point(195, 258);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(132, 17);
            this.label7.TabIndex = 99;
            this.label7.Text = "Server Name or IP:";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Arial", 11F);
            this.lblStatus.Location = new System.Drawing.Point(36, 726);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(148, 17);
            this.lblStatus.TabIndex = 105;
            this.lblStatus.Text = "Status: Disconnected";
            // 
            // btnSetServer
            // 
            this.btnSetServer.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetServer.Location = new System.Drawing.Point(349, 251);
            this.btnSetServer.Name = "btnSetServer";
            this.btnSetServer.Size = new System.Drawing.Size(152, 53);
            this.btnSetServer.TabIndex = 100;
            this.btnSetServer.Text = "Set Msg Server to Log File &Host";
            this.btnSetServer.UseVisualStyleBackColor = true;
            this.btnSetServer.Click += new System.EventHandler(this.btnSetServer_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RBTCP);
            this.groupBox1.Controls.Add(this.rbFileShare);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 11F);
            this.groupBox1.Location = new System.Drawing.Point(1073, 538);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 59);
            this.groupBox1.TabIndex = 106;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Network Method:";
            // 
            // RBTCP
            // 
            this.RBTCP.AutoSize = true;
            this.RBTCP.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RBTCP.Location = new System.Drawing.Point(155, 23);
            this.RBTCP.Name = "RBTCP";
            this.RBTCP.Size = new System.Drawing.Size(56, 21);
            this.RBTCP.TabIndex = 1;
            this.RBTCP.Text = "TCP";
            this.RBTCP.UseVisualStyleBackColor = true;
            this.RBTCP.CheckedChanged += new System.EventHandler(this.RBTCP_CheckedChanged);
            // 
            // rbFileShare
            // 
            this.rbFileShare.AutoSize = true;
            this.rbFileShare.Checked = true;
            this.rbFileShare.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbFileShare.Location = new System.Drawing.Point(12, 23);
            this.rbFileShare.Name = "rbFileShare";
            this.rbFileShare.Size = new System.Drawing.Size(92, 21);
            this.rbFileShare.TabIndex = 0;
            this.rbFileShare.TabStop = true;
            this.rbFileShare.Text = "File Share";
            this.rbFileShare.UseVisualStyleBackColor = true;
            this.rbFileShare.CheckedChanged += new System.EventHandler(this.rbFileShare_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(1071, 690);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(118, 33);
            this.button1.TabIndex = 109;
            this.button1.Text = "&Help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 11F);
            this.label4.Location = new System.Drawing.Point(516, 258);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 17);
            this.label4.TabIndex = 101;
            this.label4.Text = "Port:";
            // 
            // txtPort
            // 
            this.txtPort.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPort.Location = new System.Drawing.Point(514, 278);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(78, 26);
            this.txtPort.TabIndex = 101;
            this.txtPort.Enter += new System.EventHandler(this.txtPort_Enter);
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            this.txtPort.Leave += new System.EventHandler(this.txtPort_Leave);
            // 
            // btnSize
            // 
            this.btnSize.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSize.Location = new System.Drawing.Point(1319, 217);
            this.btnSize.Name = "btnSize";
            this.btnSize.Size = new System.Drawing.Size(51, 24);
            this.btnSize.TabIndex = 110;
            this.btnSize.Text = "Hide";
            this.btnSize.UseVisualStyleBackColor = true;
            this.btnSize.Click += new System.EventHandler(this.btnSize_Click);
            // 
            // frmNetworkDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1372, 751);
            this.ControlBox = false;
            this.Controls.Add(this.btnSize);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtStationName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMessageToSend);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMessageTo);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSetServer);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnSyncClocks);
            this.Controls.Add(this.chkFunctionsEnabled);
            this.Controls.Add(this.lstPCsOnNetwork);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.lblBndDIG3);
            this.Controls.Add(this.lblBndDIG6cm);
            this.Controls.Add(this.lblBndDIG9);
            this.Controls.Add(this.lblBndDIG13);
            this.Controls.Add(this.lblBndDIG23);
            this.Controls.Add(this.lblBndDIG33);
            this.Controls.Add(this.lblBndDIG70);
            this.Controls.Add(this.lblBndDIG125);
            this.Controls.Add(this.lblBndDIG2);
            this.Controls.Add(this.lblBndDIG6);
            this.Controls.Add(this.lblBndCW3);
            this.Controls.Add(this.lblBndCW6cm);
            this.Controls.Add(this.lblBndCW9);
            this.Controls.Add(this.lblBndCW13);
            this.Controls.Add(this.lblBndCW23);
            this.Controls.Add(this.lblBndCW33);
            this.Controls.Add(this.lblBndCW70);
            this.Controls.Add(this.lblBndCW125);
            this.Controls.Add(this.lblBndCW2);
            this.Controls.Add(this.lblBndCW6);
            this.Controls.Add(this.lblBndPH3);
            this.Controls.Add(this.lblBndPH6cm);
            this.Controls.Add(this.lblBndPH9);
            this.Controls.Add(this.lblBndPH13);
            this.Controls.Add(this.lblBndPH23);
            this.Controls.Add(this.lblBndPH33);
            this.Controls.Add(this.lblBndPH70);
            this.Controls.Add(this.lblBndPH125);
            this.Controls.Add(this.lblBndPH2);
            this.Controls.Add(this.lblBndPH6);
            this.Controls.Add(this.lblBndDIG10);
            this.Controls.Add(this.lblBndDIG12);
            this.Controls.Add(this.lblBndDIG15);
            this.Controls.Add(this.lblBndDIG17);
            this.Controls.Add(this.lblBndDIG20);
            this.Controls.Add(this.lblBndDIG30);
            this.Controls.Add(this.lblBndDIG40);
            this.Controls.Add(this.lblBndDIG60);
            this.Controls.Add(this.lblBndDIG80);
            this.Controls.Add(this.lblBndDIG160);
            this.Controls.Add(this.lblBndCW10);
            this.Controls.Add(this.lblBndCW12);
            this.Controls.Add(this.lblBndCW15);
            this.Controls.Add(this.lblBndCW17);
            this.Controls.Add(this.lblBndCW20);
            this.Controls.Add(this.lblBndCW30);
            this.Controls.Add(this.lblBndCW40);
            this.Controls.Add(this.lblBndCW60);
            this.Controls.Add(this.lblBndCW80);
            this.Controls.Add(this.lblBndCW160);
            this.Controls.Add(this.lblBndPH10);
            this.Controls.Add(this.lblBndPH12);
            this.Controls.Add(this.lblBndPH15);
            this.Controls.Add(this.lblBndPH17);
            this.Controls.Add(this.lblBndPH20);
            this.Controls.Add(this.lblBndPH30);
            this.Controls.Add(this.lblBndPH40);
            this.Controls.Add(this.lblBndPH60);
            this.Controls.Add(this.lblBndPH80);
            this.Controls.Add(this.lblBndPH160);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.lblHdr3);
            this.Controls.Add(this.lblHdr6cm);
            this.Controls.Add(this.lblHdr9);
            this.Controls.Add(this.lblHdr13);
            this.Controls.Add(this.lblHdr23);
            this.Controls.Add(this.lblHdr33);
            this.Controls.Add(this.lblHdr70);
            this.Controls.Add(this.lblHdr125);
            this.Controls.Add(this.lblHdr2);
            this.Controls.Add(this.lblHdr6);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.lblHdr10);
            this.Controls.Add(this.lblHdr12);
            this.Controls.Add(this.lblHdr15);
            this.Controls.Add(this.lblHdr17);
            this.Controls.Add(this.lblHdr20);
            this.Controls.Add(this.lblHdr30);
            this.Controls.Add(this.lblHdr40);
            this.Controls.Add(this.lblHdr60);
            this.Controls.Add(this.lblHdr80);
            this.Controls.Add(this.lblHdr160);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmNetworkDisplay";
            this.Text = "Network Status Display 1.2   (Ctrl N)";
            this.Activated += new System.EventHandler(this.frmNetworkDisplay_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNetworkDisplay_FormClosing);
            this.Load += new System.EventHandler(this.frmNetworkDisplay_Load);
            this.ResizeBegin += new System.EventHandler(this.frmNetworkDisplay_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmNetworkDisplay_ResizeEnd);
            this.Resize += new System.EventHandler(this.frmNetworkDisplay_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Band header labels. Their lblHdr prefix is what ResizeCleanup selects on.
        /// </summary>
        private System.Windows.Forms.Label lblHdr160;
        private System.Windows.Forms.Label lblHdr80;
        private System.Windows.Forms.Label lblHdr60;
        private System.Windows.Forms.Label lblHdr40;
        private System.Windows.Forms.Label lblHdr15;
        private System.Windows.Forms.Label lblHdr17;
        private System.Windows.Forms.Label lblHdr20;
        private System.Windows.Forms.Label lblHdr30;
        private System.Windows.Forms.Label lblHdr10;
        private System.Windows.Forms.Label lblHdr12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblHdr3;
        private System.Windows.Forms.Label lblHdr6cm;
        private System.Windows.Forms.Label lblHdr9;
        private System.Windows.Forms.Label lblHdr13;
        private System.Windows.Forms.Label lblHdr23;
        private System.Windows.Forms.Label lblHdr33;
        private System.Windows.Forms.Label lblHdr70;
        private System.Windows.Forms.Label lblHdr125;
        private System.Windows.Forms.Label lblHdr2;
        private System.Windows.Forms.Label lblHdr6;
        /// <summary>
        /// Band/mode status labels. Their lblBnd prefix is what the constructor and ResizeCleanup
        /// select on.
        /// </summary>
        private System.Windows.Forms.Label lblBndPH10;
        private System.Windows.Forms.Label lblBndPH12;
        private System.Windows.Forms.Label lblBndPH15;
        private System.Windows.Forms.Label lblBndPH17;
        private System.Windows.Forms.Label lblBndPH20;
        private System.Windows.Forms.Label lblBndPH30;
        private System.Windows.Forms.Label lblBndPH40;
        private System.Windows.Forms.Label lblBndPH60;
        private System.Windows.Forms.Label lblBndPH80;
        private System.Windows.Forms.Label lblBndPH160;
        private System.Windows.Forms.Label lblBndCW10;
        private System.Windows.Forms.Label lblBndCW12;
        private System.Windows.Forms.Label lblBndCW15;
        private System.Windows.Forms.Label lblBndCW17;
        private System.Windows.Forms.Label lblBndCW20;
        private System.Windows.Forms.Label lblBndCW30;
        private System.Windows.Forms.Label lblBndCW40;
        private System.Windows.Forms.Label lblBndCW60;
        private System.Windows.Forms.Label lblBndCW80;
        private System.Windows.Forms.Label lblBndCW160;
        private System.Windows.Forms.Label lblBndDIG10;
        private System.Windows.Forms.Label lblBndDIG12;
        private System.Windows.Forms.Label lblBndDIG15;
        private System.Windows.Forms.Label lblBndDIG17;
        private System.Windows.Forms.Label lblBndDIG20;
        private System.Windows.Forms.Label lblBndDIG30;
        private System.Windows.Forms.Label lblBndDIG40;
        private System.Windows.Forms.Label lblBndDIG60;
        private System.Windows.Forms.Label lblBndDIG80;
        private System.Windows.Forms.Label lblBndDIG160;
        private System.Windows.Forms.Label lblBndPH3;
        private System.Windows.Forms.Label lblBndPH6cm;
        private System.Windows.Forms.Label lblBndPH9;
        private System.Windows.Forms.Label lblBndPH13;
        private System.Windows.Forms.Label lblBndPH23;
        private System.Windows.Forms.Label lblBndPH33;
        private System.Windows.Forms.Label lblBndPH70;
        private System.Windows.Forms.Label lblBndPH125;
        private System.Windows.Forms.Label lblBndPH2;
        private System.Windows.Forms.Label lblBndPH6;
        private System.Windows.Forms.Label lblBndCW3;
        private System.Windows.Forms.Label lblBndCW6cm;
        private System.Windows.Forms.Label lblBndCW9;
        private System.Windows.Forms.Label lblBndCW13;
        private System.Windows.Forms.Label lblBndCW23;
        private System.Windows.Forms.Label lblBndCW33;
        private System.Windows.Forms.Label lblBndCW70;
        private System.Windows.Forms.Label lblBndCW125;
        private System.Windows.Forms.Label lblBndCW2;
        private System.Windows.Forms.Label lblBndCW6;
        private System.Windows.Forms.Label lblBndDIG3;
        private System.Windows.Forms.Label lblBndDIG6cm;
        private System.Windows.Forms.Label lblBndDIG9;
        private System.Windows.Forms.Label lblBndDIG13;
        private System.Windows.Forms.Label lblBndDIG23;
        private System.Windows.Forms.Label lblBndDIG33;
        private System.Windows.Forms.Label lblBndDIG70;
        private System.Windows.Forms.Label lblBndDIG125;
        private System.Windows.Forms.Label lblBndDIG2;
        private System.Windows.Forms.Label lblBndDIG6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.TextBox txtStationName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMessageToSend;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMessageTo;
        private System.Windows.Forms.ListBox lstPCsOnNetwork;
        private System.Windows.Forms.CheckBox chkFunctionsEnabled;
        private System.Windows.Forms.Button btnSyncClocks;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSetServer;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Selects TCP networking. The File Share button of the same group is checked at design
        /// time.
        /// </summary>
        private System.Windows.Forms.RadioButton RBTCP;
        private System.Windows.Forms.RadioButton rbFileShare;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Button btnSize;
	}
}
