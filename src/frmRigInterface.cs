/*
 * Edits the rig interface settings: control events write straight into RigInterface's static
 * settings, and the RFI instance is used only to open and close the port and to receive frequency
 * updates. On load, the form fills the rig and COM port lists. GetSettingsForForm then copies the
 * current settings into the radio buttons and check boxes while formLoading is true, so handlers
 * that would close the port or show warnings stay quiet. Most serial parameter changes go through
 * ClosePortEvents, which stops polling and clears the readouts, so Test must be pressed again to
 * reopen the port with the new values. Loading a .rig file or swapping rigs repeats that load
 * sequence with formLoading raised, then restarts polling. Done saves to RigSettings.xml and
 * disposes the form, which also unsubscribes the frequency handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Net;
using System.Windows.Forms;

namespace ZalleDor {
   public class frmRigInterface : Form {
      /// <summary>
      /// Instance used here only for OpenPort, ClosePort and the FrequencyData event; every other
      /// setting this form touches is a static member of RigInterface.
      /// </summary>
      RigInterface RFI;
      /// <summary>
      /// The instance is stored before InitializeComponent builds the controls; the event
      /// subscription waits until the Load handler has filled them.
      /// </summary>
      public frmRigInterface(RigInterface RFI) {
         this.RFI = RFI;
         InitializeComponent();
      }

      /// <summary>
      /// Saves first, so the settings file matches the form even if the user then declines to poll.
      /// When a rig is chosen but not polled, a Yes answer tries OpenPort, and a false result calls
      /// ClosePortEvents to reset the polling flag and readouts. The form position is saved before
      /// Dispose, which also removes the frequency subscription.
      /// </summary>
      private void btnDone_Click(object sender, EventArgs e) {
         RigInterface.SaveRigInterfaceSettings(MainWorker.userPathSettings + "\\RigSettings.xml");
         // Cleared on every Done click, whatever set it.
         RigInterface.TemporarilyDisableRigInterface = false;
         // The prompt appears only when a rig other than "None" is selected and no poll is
         // running.
         if(RigInterface.RigName != "None" && RigInterface.PollingRig == false) {
            System.Media.SystemSounds.Beep.Play();
            if(MessageBox.Show("You have selected a rig from the rig list, but you are not currently polling it.  Only click End Test if the parameters you entered are unsuccessful.  Otherwise, please let Test continue to run, so that you can enjoy Rig Interface.\r\n\r\nNext time you start this software the polling will begin automatically.  If you don't wish polling to start with your current settings, please select None from the rig list.\r\n\r\nDo you wish to enable polling now?", "Rig Selected But Not Being Polled", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
               if(!RFI.OpenPort()) {
                  ClosePortEvents();
               }
            }
         }
         // Saved under the form's Name, so Resize2 in frmRigInterface_Load reads the same per-form
         // file next time.
         FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + this.Name + ".xml", false);
         Dispose();
      }

      private void frmRigInterface_Load(object sender, EventArgs e) {
         // Restores size and position from the per-form XML file written by btnDone_Click; 1838 by
         // 922 matches the designed ClientSize, and the remaining arguments are passed to
         // FormResize as they stand.
         FormResize.Resize2(this, 1838, 922, MainWorker.userPathSettings + "\\" + this.Name + ".xml", true, 1920, 1040, false, 0, true, true);
         // Matches the help text box height to the rig list after the resize.
         textBox1.Height = lstRigName.Height;
         // The swap paths come from Variables and are written back by the browse buttons and the
         // Leave handlers.
         txtRig1.Text = Variables.Rig1Path;
         txtRig2.Text = Variables.Rig2Path;
         txtRig3.Text = Variables.Rig3Path;
         // Order matters: doFormLoadStuff selects list items and checks radio buttons while
         // formLoading is still true, so their handlers neither close the port nor pop up
         // warnings. Only afterwards is the frequency event subscribed and formLoading cleared.
         doFormLoadStuff();
         SubscribeRigInterface(RFI);
         formLoading = false;
      }

      /// <summary>
      /// True from construction until the end of Load, and raised again while a loaded or swapped
      /// settings file is pushed into the controls. While it is true, ClosePortEvents does nothing,
      /// lstRigName_SelectedIndexChanged ignores the selection, and several check boxes suppress
      /// their warning boxes and skip storing their value.
      /// </summary>
      bool formLoading = true;
      /// <summary>
      /// Builds the rig list, copies the stored settings into the controls, fills the COM port list
      /// from the ports present now, and applies the restrictions for the API rig entry tested at
      /// the end.
      /// </summary>
      private void doFormLoadStuff() {
         OnFormLoadOnly();
         GetSettingsForForm();
         // GetPortNames returns the ports present at this moment, so a saved port that has been
         // unplugged leaves the list unselected.
         foreach (string comPort in SerialPort.GetPortNames()) {
            listBoxComPortList.Items.Add(comPort);
         }
         // Exact match, so a saved COM1 cannot select COM10 the way a prefix match could.
         int index = listBoxComPortList.FindStringExact(RigInterface.comPortName);
         if (index > -1) {
            listBoxComPortList.SelectedIndex = index;
         }
         // Disables the 100 ms rate and mode-by-frequency for this entry, as
         // lstRigName_SelectedIndexChanged does when the user picks it.
         if (RigInterface.RigName == "FENVIDEX API") {
            rbPollingRate100ms.Enabled = false;
            rbModeDetermineByFrequency.Enabled = false;
         }
      }

      private void button1_Click(object sender, EventArgs e) {

      }

      /// <summary>
      /// Applies the defaults of the chosen RigList entry to RigInterface. The handler does nothing
      /// while formLoading is true, so restoring a saved selection does not overwrite saved
      /// commands and serial parameters with the list defaults. A real selection first clears the
      /// last reading and closes the port.
      /// </summary>
      private void lstRigName_SelectedIndexChanged(object sender, EventArgs e) {
         if (!formLoading) {
            // Clears the previous reading so the readout does not carry a value over from the old
            // rig.
            RigInterface.strFrequency = "";
            RigInterface.numFrequency = 0;
            RigInterface.strMode = "";
            rbModeDetermineByFrequency.Enabled = true;
            ClosePortEvents();
            // These five entries show a hint label; its text depends on which one is selected, and
            // the last matching assignment wins.
            if (lstRigName.Text == "Icom" ||
                lstRigName.Text == "Icom 735" ||
                lstRigName.Text == "Icom2" ||
                lstRigName.Text == "Yaesu - Newer" ||
                lstRigName.Text == "Yaesu - Newer 2") {
               lblIcomMessage.Text = "Icom users change the 64 in the string to the ID of your rig.";
               if (lstRigName.Text == "Icom2") { lblIcomMessage.Text = "Icom users change the 00 in the string to the ID of your rig."; }
               if (lstRigName.Text == "Yaesu - Newer" || lstRigName.Text == "Yaesu - Newer 2") { lblIcomMessage.Text = "Use VS; for Frequency command to return your active VFO, if your rig supports it."; }
               lblIcomMessage.Visible = true;
            }
            else {
               lblIcomMessage.Visible = false;
            }
            // "Other" uses one free-form command, so the mode command box is disabled and the
            // frequency label is renamed.
            if (lstRigName.Text == "Other") {
               label3.Enabled = false;
               txtReadMode.Enabled = false;
               label2.Text = "Command:";
            }
            else {
               // Hex conversion can be toggled only for "Other"; that branch re-enables the box
               // further down.
               chkConvertToHex.Enabled = false;
               label3.Enabled = true;
               txtReadMode.Enabled = true;
               label2.Text = "Command to Read Frequency:";
            }
            // Linear search by display name. The first entry whose RigName equals the selected
            // text supplies the read commands, serial parameters and hex flag, and then the loop
            // breaks. If no entry matches, RigInterface keeps its previous values.
            foreach (RigListSettings s in RigList.Riglist) {
               if (s.RigName == lstRigName.Text) {
                  RigInterface.readFrequencyCommand = s.readFrequencyCommand;
                  RigInterface.readModeCommand = s.readModeCommand;
                  RigInterface.RigName = s.RigName;
                  RigInterface.baudRate = s.baudRate;
                  RigInterface.parity = s.parity;
                  RigInterface.stopBits = s.stopBits;
                  RigInterface.dataBits = s.dataBits;
                  RigInterface.ConvertCommandToHex = s.ConvertToHex;
                  // This entry uses no COM port, so the stored port name and the list selection
                  // are both cleared.
                  if (lstRigName.Text == "Client API") {
                     RigInterface.comPortName = "";
                     listBoxComPortList.ClearSelected();
                  }
                  // For this API entry the host is this machine's name and the port is 1100, and
                  // readFrequencyCommand is reused to hold host:port, for example "MYPC:1100". The
                  // faster rate and mode-by-frequency are disabled, and the API hint label
                  // replaces the others.
                  if (lstRigName.Text == "FENVIDEX API") {
                     N3FJPAPIClient.Host = Dns.GetHostName();
                     N3FJPAPIClient.Port = 1100;
                     RigInterface.ModeFromFrequency = false;
                     rbModeDetermineByFrequency.Enabled = false;
                     RigInterface.readFrequencyCommand = N3FJPAPIClient.Host + ":" + N3FJPAPIClient.Port.ToString();
                     // Calling the click handler closes the port and sets pollingRate to 2000; the
                     // radio button itself is checked afterwards by GetSettingsForForm.
                     rbPollingRate2sec_Click(sender, e);
                     rbPollingRate100ms.Enabled = false;
                     lblN3FJPAPI.Visible = true;
                  }
                  else {
                     lblN3FJPAPI.Visible = false;
                     rbPollingRate100ms.Enabled = true;
                  }
                  // Pushes the new defaults back into the controls. For "Other" the command boxes
                  // are emptied instead, and their TextChanged handlers then clear the stored
                  // commands copied from the list entry.
                  if (lstRigName.Text != "Other") {
                     GetSettingsForForm();
                  }
                  else {
                     chkConvertToHex.Enabled = true;
                     txtReadFrequency.Text = "";
                     txtReadMode.Text = "";
                  }
                  break;
               }
            }
         }
      }
      
      /// <summary>
      /// The baud, parity, data-bit, stop-bit, power and polling-rate handlers all follow one
      /// pattern: close the port, then store the value, so a running poll never continues on old
      /// parameters and Test must be pressed again.
      /// </summary>
      private void rbBaud12_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 1200;
      }

      private void rbBaud24_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 2400;
      }

      private void rbBaud48_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 4800;
      }

      private void rbBaud96_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 9600;
      }

      private void rbBaud144_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 14400;
      }
      private void rbBaud115_Click(object sender, EventArgs e) {
         ClosePortEvents();
         // 11520 is the value GetSettingsForForm maps back to this button.
         RigInterface.baudRate = 11520;
      }
      private void rbBaud192_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 19200;
      }

      private void rbBaud288_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 28800;
      }

      private void rbBaud384_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 38400;
      }

      private void rbBaud56_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.baudRate = 56000;
      }

      /// <summary>
      /// InitializeComponent wires this handler to CheckedChanged rather than Click, so it also
      /// runs when GetSettingsForForm checks the button in code. ClosePortEvents does nothing in
      /// that case whenever formLoading is raised.
      /// </summary>
      private void rbParityOdd_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.parity = "Odd";
      }

      private void rbParityNone_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.parity = "None";
      }

      private void rbParityEven_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.parity = "Even";
      }
      
      /// <summary>
      /// The data-bit, stop-bit and power handlers use the same CheckedChanged wiring as the parity
      /// handlers.
      /// </summary>
      private void rbDataBits7_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.dataBits = 7;
      }

      private void rbDataBits8_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.dataBits = 8;
      }

      /// <summary>
      /// Stop bits are stored as the strings "1" and "2", which are the cases GetSettingsForForm
      /// switches on.
      /// </summary>
      private void rbStopBits1_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.stopBits = "1";
      }

      private void rbStopBits2_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.stopBits = "2";
      }

      /// <summary>
      /// Power options are stored as the strings "None", "RTS", "DTR" and "Both", matching
      /// GetSettingsForForm.
      /// </summary>
      private void rbConnectPowerNone_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.powerOption = "None";
      }

      private void rbConnectPowerRTS_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.powerOption = "RTS";
      }

      private void rbConnectPowerDTR_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.powerOption = "DTR";
      }

      private void rbConnectPowerBoth_CheckedChanged(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.powerOption = "Both";
      }

      /// <summary>
      /// Runs on every selection change, including changes made in code while loading, when
      /// formLoading keeps ClosePortEvents inactive.
      /// </summary>
      private void listBoxComPortList_SelectedIndexChanged(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.comPortName = listBoxComPortList.Text;
      }

      /// <summary>
      /// Copied on every keystroke, without closing the port, unlike the serial parameter buttons.
      /// </summary>
      private void txtReadFrequency_TextChanged(object sender, EventArgs e) {
         RigInterface.readFrequencyCommand = txtReadFrequency.Text;
      }

      private void txtReadMode_TextChanged(object sender, EventArgs e) {
         RigInterface.readModeCommand = txtReadMode.Text;
      }

      /// <summary>
      /// Polling rates are in milliseconds; 100, 500, 2000 and 10000 are the four cases
      /// GetSettingsForForm recognises.
      /// </summary>
      private void rbPollingRate100ms_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.pollingRate = 100;
      }

      private void rbPollingRate500ms_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.pollingRate = 500;
      }

      private void rbPollingRate2sec_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.pollingRate = 2000;
      }

      private void rbPollingRate10sec_Click(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.pollingRate = 10000;
      }

      /// <summary>
      /// The three mode buttons encode two flags. Rig sets ReturnMode true and ModeFromFrequency
      /// false, Frequency sets both true, and Don't Use sets ReturnMode false.
      /// </summary>
      private void rbModeDetermineByRig_Click(object sender, EventArgs e) {
         RigInterface.ReturnMode = true;
         RigInterface.ModeFromFrequency = false;
      }

      private void rbModeDetermineByFrequency_Click(object sender, EventArgs e) {
         RigInterface.ReturnMode = true;
         RigInterface.ModeFromFrequency = true;
      }

      /// <summary>
      /// ModeFromFrequency is left as it was; GetSettingsForForm tests ReturnMode first, so the
      /// form still shows Don't Use.
      /// </summary>
      private void rbModeDetermineByDontUse_Click(object sender, EventArgs e) {
         RigInterface.ReturnMode = false;
      }

      /// <summary>
      /// Test: starts polling with the current settings. A COM port is required unless RigName is
      /// one of the four entries named in the first check, and "None" is rejected next. With "None"
      /// and no port chosen, the port message therefore appears first. A running poll is closed,
      /// and DoEvents lets the cleared labels repaint before OpenPort.
      /// </summary>
      private void button1_Click_1(object sender, EventArgs e) {
         if (RigInterface.comPortName.Trim().Length == 0 && RigInterface.RigName != "Ten Tec Pegasus" && RigInterface.RigName != "FENVIDEX API" && RigInterface.RigName != "Client API" && RigInterface.RigName != "Flex API") {
            MessageBox.Show("Please select the com port you wish to use by clicking on it in the com port list.", "Please first select a com port.");
            return;
         }
         if (RigInterface.RigName == "None") {
            MessageBox.Show("Please select your rig from the rig list at the top left of this form.", "Please select a rig from the rig list.");
            return;
         }
         if (RigInterface.PollingRig) {
            ClosePortEvents();
            Application.DoEvents();
         }
         // Placeholders shown until the first FrequencyData update overwrites them through
         // SetTextRigFrequency and SetTextRigMode.
         lblFrequency.Text = "Awaiting Response";
         lblMode.Text = "Awaiting Response";
         bool found = RFI.OpenPort();
         // Shown before the result is checked; if OpenPort returns false, ClosePortEvents hides it
         // again and resets PollingRig.
         lblPollingRig.Visible = true;
         if (!found) {
            ClosePortEvents();
         }
      }

      /// <summary>
      /// Closes the port and unchecks each radio button that sits directly inside a group box on
      /// the form; controls nested any deeper are not visited.
      /// </summary>
      private void ClearAll() {
         ClosePortEvents();
         foreach (Control c in Controls) {
            if (c is GroupBox) {
               foreach (Control c1 in c.Controls) {
                  if(c1 is RadioButton) { ((RadioButton)c1).Checked = false; }
               }
            }
         }
      }
      
      /// <summary>
      /// Stored directly, without closing the port, like the other behaviour flags further down.
      /// </summary>
      private void chkUseFrequency_CheckedChanged(object sender, EventArgs e) {
         RigInterface.ReturnFrequency = chkUseFrequency.Checked;
      }
      
      /// <summary>
      /// Changing the hex flag closes the port. The converted-buffer label is enabled to match, and
      /// SetTextRigFrequency checks that label before decoding the buffer.
      /// </summary>
      private void chkConvertToHex_CheckedChanged(object sender, EventArgs e) {
         ClosePortEvents();
         RigInterface.ConvertCommandToHex = chkConvertToHex.Checked;
         lblConvertFromHex.Enabled = chkConvertToHex.Checked;
      }

      /// <summary>
      /// Copies RigInterface's stored settings into the controls. A value with no matching case,
      /// such as a custom baud rate, leaves that group's buttons as they were. Setting Checked in
      /// code raises CheckedChanged, so the handlers wired to that event run too; callers raise
      /// formLoading first when those handlers must stay quiet.
      /// </summary>
      private void GetSettingsForForm() {
         switch (RigInterface.baudRate) {
            case 1200: {
               rbBaud12.Checked = true;
               break;
            }
            case 2400: {
               rbBaud24.Checked = true;
               break;
            }
            case 4800: {
               rbBaud48.Checked = true;
               break;
            }
            case 9600: {
               rbBaud96.Checked = true;
               break;
            }
            case 11520: {
               rbBaud115.Checked = true;
               break;
            }
            case 14400: {
               rbBaud144.Checked = true;
               break;
            }
            case 19200: {
               rbBaud192.Checked = true;
               break;
            }
            case 28800: {
               rbBaud288.Checked = true;
               break;
            }
            case 38400: {
               rbBaud384.Checked = true;
               break;
            }
            case 56000: {
               rbBaud56.Checked = true;
               break;
            }
         }
         switch (RigInterface.dataBits) {
            case 7: {
               rbDataBits7.Checked = true;
               break;
            }
            case 8: {
               rbDataBits8.Checked = true;
               break;
            }
         }
         switch (RigInterface.parity) {
            case "Odd": {
               rbParityOdd.Checked = true;
               break;
            }
            case "Even": {
               rbParityEven.Checked = true;
               break;
            }
            case "None": {
               rbParityNone.Checked = true;
               break;
            }
         }
         switch (RigInterface.pollingRate) {
            case 100: {
               rbPollingRate100ms.Checked = true;
               break;
            }
            case 500: {
               rbPollingRate500ms.Checked = true;
               break;
            }
            case 2000: {
               rbPollingRate2sec.Checked = true;
               break;
            }
            case 10000: {
               rbPollingRate10sec.Checked = true;
               break;
            }
         }
         switch (RigInterface.powerOption) {
            case "None": {
               rbConnectPowerNone.Checked = true;
               break;
            }
            case "RTS": {
               rbConnectPowerRTS.Checked = true;
               break;
            }
            case "DTR": {
               rbConnectPowerDTR.Checked = true;
               break;
            }
            case "Both": {
               rbConnectPowerBoth.Checked = true;
               break;
            }
         }
         switch (RigInterface.stopBits) {
            case "1": {
               rbStopBits1.Checked = true;
               break;
            }
            case "2": {
               rbStopBits2.Checked = true;
               break;
            }
         }
         // ReturnMode false takes precedence over ModeFromFrequency; otherwise ModeFromFrequency
         // chooses Frequency over Rig.
         if (!RigInterface.ReturnMode) {
            rbModeDetermineByDontUse.Checked = true;
         }
         else {
            if (RigInterface.ModeFromFrequency) {
               rbModeDetermineByFrequency.Checked = true;
            }
            else {
               rbModeDetermineByRig.Checked = true;
            }
         }
         // The remaining flags and texts are copied straight across; where a change handler stores
         // the value, it writes back the same value.
         chkUseFrequency.Checked = RigInterface.ReturnFrequency;
         chkConvertToHex.Checked = RigInterface.ConvertCommandToHex;
         chkChangeBandOnRigFromSoftwareMenu.Checked = RigInterface.ChangeRigWhenChangingBandFromSoftware;
         chkReturnLSBorUSB.Checked = RigInterface.ShowUSBorLSB;
         chkImmediateFrequencyChangeCommands.Checked = RigInterface.ImmediatelySendCommand;
         chkFrequencyFormOnStartup.Checked = Variables.ShowFrequencyChangeFormOnStart;
         txtReadFrequency.Text = RigInterface.readFrequencyCommand;
         txtReadMode.Text = RigInterface.readModeCommand;
         chkDontSendCWMode.Checked = RigInterface.DontSendCWCommandIfAlreadyOnMode;
         chkDontSendModeChange.Checked = RigInterface.DontSendModeCommandForFrequencyChange;
         chkAddOffset.Checked = RigInterface.AddOffsetToFreqChange;
         txtOffset.Text = RigInterface.OffsetAmount.ToString();
         // Set here as well as in chkConvertToHex_CheckedChanged, because checking the box in code
         // raises no event when its state already matches.
         if(RigInterface.ConvertCommandToHex) {
            lblConvertFromHex.Enabled = true;
         }
         else {
            lblConvertFromHex.Enabled = false;
         }
         chkFrequencyAllModes.Checked = RigInterface.ModeByFrequencyReturnAllModes;
         chkInvertKeyboardUpDown.Checked = RigInterface.InvertKeyboardUpDown;
         chkEnableKeyboardTuning.Checked = RigInterface.EnableCtrlKeyTuning;
         chkBlockBandOverlap.Checked = RigInterface.ProhibitBandOverlap;
         // Follows RigInterface.PollingRig, so reopening the form while a poll is running shows
         // the label.
         lblPollingRig.Visible = RigInterface.PollingRig;
         // The transverter offset is a double shown with the current culture's formatting; the
         // TextChanged handler parses it back.
         txtTransverterOffset.Text = RigInterface.TransverterOffset.ToString();
         chkClearOnTuneAway.Checked = RigInterface.ClearOnTuneAwayEnabled;
      }

      /// <summary>
      /// Runs once per load: fills the help text, loads RigList if it is empty, lists every rig
      /// name and restores the saved rig.
      /// </summary>
      private void OnFormLoadOnly() {
         textBox1.Text = "To use the Rig Control interface, select the appropriate parameters for your radio and click test.\r\n\r\nBe sure to select the RTS or DTR connection power option if your interface requires it.  Many interfaces require RTS.\r\n\r\nIcom users, after selecting Icom, don't forget to enter your rig ID into the command strings, which you will find in your rig's manual under CAT control.\r\n\r\nI have the detailed successful settings users have sent along for many rigs here:\r\n\r\nhttp://www.fenvidex.com/help/righelp.html\r\n\r\nI have tested this code personally on a Icom 7300, Icom 7610, Icom 756 Pro II and Kenwood TS440s (and all Icoms and Kenwoods are similar).  Icom and Kenwood users should start with the Icom2 and Kenwood2 (reads active VFO) options.  I have had good reports on all the rigs currently listed.\r\n\r\nIf your rig is listed, please select it from the list and give it a try.  If you need more help, click the 'More rig interface help and settings!' link below for lots more setup details and actual settings for many of the listed rigs.\r\n\r\nTo enter a frequency manually from the main form, press Ctrl F or simply type it in the Call field.\r\n\r\nTo tune your rig from your keyboard:\r\n\r\nSSB:\r\n\r\nCtrl + Right / Left: +-500 Hz\r\nCtrl + Shift + Right / Left: +-150 Hz\r\nCtrl + Down / Up: +-50 Hz\r\nCtrl + Shift + Down / Up: +-10 Hz\r\n\r\nCW / DIG:\r\n\r\nCtrl + Right / Left: +-250 Hz\r\nCtrl + Shift + Right / Left: +-80 Hz\r\nCtrl + Down / Up: +-20 Hz\r\nCtrl + Shift + Down / Up: +-5 Hz\r\n\r\n";
         // RigList is static and shared, so an empty list is loaded from the settings once and
         // then reused by later opens of the form.
         if (RigList.Riglist.Count == 0) {
            RigInterface.LoadRigSettings();
         }
         foreach (RigListSettings s in RigList.Riglist) {
            lstRigName.Items.Add(s.RigName);
         }
         // Clearing first means a saved rig name that matches no item leaves nothing selected.
         lstRigName.ClearSelected();
         // FindString matches the first item that begins with the saved name, so a saved name that
         // is a prefix of an earlier entry selects that entry. The resulting SelectedIndexChanged
         // does nothing because formLoading is still true.
         int index = lstRigName.FindString(RigInterface.RigName);
         if (index > -1) {
            lstRigName.SelectedIndex = index;
         }
      }

      /// <summary>
      /// End Test: stops polling and clears the readouts.
      /// </summary>
      private void button2_Click(object sender, EventArgs e) {
         ClosePortEvents();
      }

      /// <summary>
      /// Stops polling from this form: closes the port through RFI, blanks the stored frequency
      /// text, mode and raw buffer, clears the four readout labels, hides the polling label and
      /// sets PollingRig to false. It is skipped entirely while formLoading is true, so restoring
      /// controls at load never touches the port.
      /// </summary>
      private void ClosePortEvents() {
         if (!formLoading) {
            RFI.ClosePort();
            RigInterface.strFrequency = "";
            RigInterface.strMode = "";
            RigInterface.buffer = "";
            lblFrequency.Text = "";
            lblMode.Text = "";
            lblHexConversion.Text = "";
            lblBufferRaw.Text = "";
            lblPollingRig.Visible = false;
            RigInterface.PollingRig = false;
         }
      }

      private void rbBaud12_CheckedChanged(object sender, EventArgs e) {

      }

      /// <summary>
      /// Writes a plain-text dump of the settings and the last reading into the description box,
      /// with the form title as the version line, and copies it to the clipboard. The dump replaces
      /// the help text until the form is reopened.
      /// </summary>
      private void button3_Click(object sender, EventArgs e) {
         textBox1.Text =
            "Rig Name = " + RigInterface.RigName + "\r\n" +
            "Read Frequency Command = " + RigInterface.readFrequencyCommand + "\r\n" +
            "Read Mode Command = " + RigInterface.readModeCommand + "\r\n" +
            "Convert To Hex = " + RigInterface.ConvertCommandToHex + "\r\n" +
            "Com Port Name = " + RigInterface.comPortName + "\r\n" +
            "Baud Rate = " + RigInterface.baudRate + "\r\n" +
            "Parity = " + RigInterface.parity + "\r\n" +
            "Stop Bits = " + RigInterface.stopBits + "\r\n" +
            "Data Bits = " + RigInterface.dataBits + "\r\n" +
            "Power Option = " + RigInterface.powerOption + "\r\n" +
            "Numeric Frequency = " + RigInterface.numFrequency + "\r\n" +
            "String Frequency = " + RigInterface.strFrequency + "\r\n" +
            "Mode = " + RigInterface.strMode + "\r\n" +
            "Polling Rig = " + RigInterface.PollingRig + "\r\n" +
            "Polling Rate = " + RigInterface.pollingRate + "\r\n" +
            "Return Mode = " + RigInterface.ReturnMode + "\r\n" +
            "Return Frequency = " + RigInterface.ReturnFrequency + "\r\n" +
            "Mode From Frequency = " + RigInterface.ModeFromFrequency + "\r\n" +
            "Version = " + this.Text + "\r\n" +
            "Buffer = " + RigInterface.buffer;
         // The hex-decoded buffer is added only when hex conversion is on, using the same
         // ConvertFromHex call as the live label.
         if (RigInterface.ConvertCommandToHex) {
            textBox1.Text += "\r\nBuffer Converted from HEX = " + StringFunctions.ConvertFromHex(RigInterface.buffer, true) + "\r\n";
         }
         Clipboard.SetText(textBox1.Text);
         MessageBox.Show("The data displayed under the description heading has been copied to your Windows Clipboard.  To e-mail your information, now start your e-mail client, click in the area where you compose your message and from your e-mail client's menu options click Edit > Paste.\r\n\r\nThanks for sending me your data.  I really appreciate it!", "Transfer your copied data to your e-mail.");
      }

      private void btnSend_Click(object sender, EventArgs e) {
         ChangeFrequency();
      }

      /// <summary>
      /// Enter sends the frequency and is marked handled so the key goes no further. Every key
      /// except '.' then passes through NumberForceDecimalComma, so a period is never filtered
      /// here.
      /// </summary>
      private void textBox2_KeyPress(object sender, KeyPressEventArgs e) {
         if (e.KeyChar == '\r') {
            e.Handled = true;
            ChangeFrequency();
         }
         if (e.KeyChar != '.') {
            StringFunctions.NumberForceDecimalComma(e, true);
         }
      }

      /// <summary>
      /// Selects the whole entry so the next typed value replaces it. The text is parsed as MHz in
      /// the current culture; for example "21.446" becomes 21.446 and is sent only while a poll is
      /// running. TryParse assigns freq whether or not it succeeds, so the 28.475 initial value is
      /// always replaced.
      /// </summary>
      private void ChangeFrequency() {
         textBox2.Focus();
         textBox2.SelectionStart = 0;
         textBox2.SelectionLength = textBox2.Text.Length;
         double freq = 28.475;
         if (double.TryParse(textBox2.Text, out freq)) {
            if (RigInterface.PollingRig) {
               RigInterface.ChangeFrequency(freq, true, false);
            }
            else {
               MessageBox.Show("You must be polling your rig to test this function.  Please click the Test button above and try again.", "Please click the Test button above and try again.");
            }
         }
         else {
            MessageBox.Show("Please enter a numeric value in MHz.", "Numeric value in MHz required.");
         }
      }

      /// <summary>
      /// Sends a mode name such as "CW" or "USB" through RigInterface.ChangeMode with 1 as the
      /// first argument, only while polling; focus goes back to the frequency box first.
      /// </summary>
      private void ChangeMode(string M) {
         textBox2.Focus();
         if (RigInterface.PollingRig) {
            RigInterface.ChangeMode(1, M);
         }
         else {
            MessageBox.Show("You must be polling your rig to test this function.  Please click the Test button above and try again.", "Please click the Test button above and try again.");
         }
      }

      /// <summary>
      /// Any change of mode source blanks the displayed and stored mode, so the next poll fills it
      /// under the new rule. Choosing Rig also unchecks the all-modes option.
      /// </summary>
      private void rbModeDetermineByRig_CheckedChanged(object sender, EventArgs e) {
         lblMode.Text = "";
         RigInterface.strMode = "";
         if (rbModeDetermineByRig.Checked) {
            chkFrequencyAllModes.Checked = false;
         }
      }

      private void rbModeDetermineByFrequency_CheckedChanged(object sender, EventArgs e) {
         lblMode.Text = "";
         RigInterface.strMode = "";
         // The all-modes box can be used only while mode-by-frequency is checked.
         if (rbModeDetermineByFrequency.Checked) { chkFrequencyAllModes.Enabled = true; } else { chkFrequencyAllModes.Enabled = false; }
      }

      private void rbModeDetermineByDontUse_CheckedChanged(object sender, EventArgs e) {
         lblMode.Text = "";
         RigInterface.strMode = "";
      }

      /// <summary>
      /// Each mode button passes its own label text as the mode name.
      /// </summary>
      private void btnCW_Click(object sender, EventArgs e) {
         ChangeMode("CW");
      }

      private void btnLSB_Click(object sender, EventArgs e) {
         ChangeMode("LSB");
      }

      private void btnUSB_Click(object sender, EventArgs e) {
         ChangeMode("USB");
      }

      private void brnAM_Click(object sender, EventArgs e) {
         ChangeMode("AM");
      }

      private void btnFM_Click(object sender, EventArgs e) {
         ChangeMode("FM");
      }

      private void btnRTTY_Click(object sender, EventArgs e) {
         ChangeMode("RTTY");
      }
      
      private void frmRigInterface_FormClosed(object sender, FormClosedEventArgs e) {

      }

      private void rbBaud48_CheckedChanged(object sender, EventArgs e) {

      }

      /// <summary>
      /// The flag is stored even during load, but the advisory appears only when the user checks
      /// the box.
      /// </summary>
      private void chkChangeBandOnRigFromSoftwareMenu_CheckedChanged(object sender, EventArgs e) {
         RigInterface.ChangeRigWhenChangingBandFromSoftware = chkChangeBandOnRigFromSoftwareMenu.Checked;
         if (!formLoading) {
            if (chkChangeBandOnRigFromSoftwareMenu.Checked) {
               MessageBox.Show("If you will be changing bands by clicking on DX Spots to tune your rig, leave this option unchecked.\r\n\r\nOtherwise, your rig will tune to the default band frequency when the software updates the band following your DX Spot click.", "You may prefer to leave this unchecked.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Warning only; rbPollingRate100ms_Click sets the rate. It is suppressed during load, so
      /// restoring a saved 100 ms rate raises no message.
      /// </summary>
      private void rbPollingRate100ms_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            if (rbPollingRate100ms.Checked) {
               MessageBox.Show("100 ms is often too fast for many radios to consistently provide a response before the next poll, resulting in erroneous data.\r\n\r\nThere is no need for an overly fast polling rate.  Tuning to a contact and completing the exchange generally takes significantly longer than 10 seconds, so the 2 second or 10 second polling options will be fine.\r\n\r\nHigh polling rates will use more CPU resources and may make CW sending erratic.", "100 ms Polling Rate May Be Unnecessarily Fast", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// This flag is stored only outside loading, so the value GetSettingsForForm restores is not
      /// written back; the caution appears only when the box is checked.
      /// </summary>
      private void chkReturnLSBorUSB_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.ShowUSBorLSB = chkReturnLSBorUSB.Checked;
            if (chkReturnLSBorUSB.Checked) {
               MessageBox.Show("Caution, when specifically capturing LSB or USB instead of SSB, after transferring your contacts to AC Log and running awards totals by mode, each value will be treated as a separate mode.", "Caution - LSB / USB Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      private void rbPollingRate500ms_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            if (rbPollingRate500ms.Checked) {
               MessageBox.Show("500 ms may be too fast for some radios to consistently provide a response before the next poll, resulting in erroneous data.\r\n\r\nThere is no need for an overly fast polling rate.  Tuning to a contact and completing the exchange generally takes significantly longer than 10 seconds, so the 2 second or 10 second polling options will be fine.\r\n\r\nHigh polling rates will use more CPU resources and may make CW sending erratic.", "500 ms Polling Rate May Be Unnecessarily Fast", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Each typed key goes through StringFunctions.CapitalForce before
      /// txtReadFrequency_TextChanged stores the text.
      /// </summary>
      private void txtReadFrequency_KeyPress(object sender, KeyPressEventArgs e) {
         StringFunctions.CapitalForce(e);
      }

      private void txtReadMode_KeyPress(object sender, KeyPressEventArgs e) {
         StringFunctions.CapitalForce(e);
      }

      private void rbBaud96_CheckedChanged(object sender, EventArgs e) {

      }

      /// <summary>
      /// Opens the help page with the shell's default handler. Any exception is discarded, and
      /// focus then stays where it was, because the Focus call follows Start inside the try.
      /// </summary>
      private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         try {
            System.Diagnostics.Process.Start("http://www.fenvidex.com/help/righelp.html");
            btnDone.Focus();
         }
         catch {

         }
      }

      private void textBox1_Enter(object sender, EventArgs e) {
         textBox1.SelectionStart = 0;
      }

      /// <summary>
      /// Opens the same page as the link; this button is created hidden inside the baud group.
      /// </summary>
      private void button4_Click(object sender, EventArgs e) {
         System.Diagnostics.Process.Start("http://www.fenvidex.com/help/righelp.html");
         btnDone.Focus();
      }

      private void chkImmediateFrequencyChangeCommands_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.ImmediatelySendCommand = chkImmediateFrequencyChangeCommands.Checked;
            if (chkImmediateFrequencyChangeCommands.Checked) {
               MessageBox.Show("Caution, some rigs require their buffer to clear before accepting a command.  If your rig intermittently responds, please deselect this option", "Caution - Not All Rigs Consistently Respond", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Lets the user type a baud rate outside the fixed buttons. All baud buttons are unchecked
      /// first, since the entered value may match none of them, and the current rate is offered as
      /// the default text. GetSettingsForForm then re-checks a button only for a listed rate: 9600
      /// checks 9.6, but 57600 leaves all of them clear.
      /// </summary>
      private void btnOtherBaudRate_Click(object sender, EventArgs e) {
         ClosePortEvents();
         rbBaud12.Checked = false;
         rbBaud24.Checked = false;
         rbBaud48.Checked = false;
         rbBaud96.Checked = false;
         rbBaud115.Checked = false;
         rbBaud144.Checked = false;
         rbBaud192.Checked = false;
         rbBaud288.Checked = false;
         rbBaud384.Checked = false;
         rbBaud56.Checked = false;
         string r = RigInterface.baudRate.ToString();
         InputBox.Display("Baud Rate", "Enter any other baud rate value here.", ref r);
         int.TryParse(r, out RigInterface.baudRate);
         GetSettingsForForm();
      }

      /// <summary>
      /// Stored directly, without closing the port or showing a message.
      /// </summary>
      private void chkFrequencyFormOnStartup_CheckedChanged(object sender, EventArgs e) {
         Variables.ShowFrequencyChangeFormOnStart = chkFrequencyFormOnStartup.Checked;
      }

      /// <summary>
      /// Writes the current settings to a .rig file chosen by the user, starting in the shared
      /// folder and proposing "RigName.rig". It uses the same SaveRigInterfaceSettings that Done
      /// uses for RigSettings.xml. Exceptions are shown as a message box.
      /// </summary>
      private void button5_Click(object sender, EventArgs e) {
         SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
         SaveFileDialog1.InitialDirectory = MainWorker.userPathShared;
         SaveFileDialog1.Filter = "Rig Settings Files (*.rig)|*.rig";
         SaveFileDialog1.FileName = RigInterface.RigName + ".rig";
         SaveFileDialog1.FilterIndex = 1;
         SaveFileDialog1.RestoreDirectory = true;
            try {
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK) {
               Cursor = Cursors.WaitCursor;
               Application.DoEvents();
               RigInterface.SaveRigInterfaceSettings(SaveFileDialog1.FileName);
               Cursor = Cursors.Default;
            }
         }
         catch (Exception ex) {
            MessageBox.Show(ex.Message);
         }
         btnDone.Focus();
      }

      /// <summary>
      /// Loads a .rig file and replays the load sequence. The port is closed before loading, and
      /// formLoading is raised while the controls and both list selections are restored, so no
      /// handler overwrites the loaded values. ClosePortEvents set PollingRig to false, so the Test
      /// handler runs at the end only if the file turned PollingRig back on.
      /// </summary>
      private void button6_Click(object sender, EventArgs e) {
         OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
         OpenFileDialog1.InitialDirectory = MainWorker.userPathShared;
         OpenFileDialog1.Filter = "Rig Settings Files (*.rig)|*.rig";
         OpenFileDialog1.FilterIndex = 1;
         OpenFileDialog1.RestoreDirectory = true;
         if (OpenFileDialog1.ShowDialog() == DialogResult.OK) {
            string fileName = OpenFileDialog1.FileName;
            try {
               ClosePortEvents();
               RigInterface.LoadRigInterfaceSettings(fileName);
               formLoading = true;
               GetSettingsForForm();
               lstRigName.ClearSelected();
               int index = lstRigName.FindString(RigInterface.RigName);
               if (index > -1) {
                  lstRigName.SelectedIndex = index;
               }
               // The COM port is found by exact match and the rig name by prefix match, as in the
               // initial load.
               index = listBoxComPortList.FindStringExact(RigInterface.comPortName);
               if (index > -1) {
                  listBoxComPortList.SelectedIndex = index;
               }
               // formLoading is lowered only after both selections are made, so the Test call
               // below sees the restored values.
               button1.Focus();
               formLoading = false;
               if (RigInterface.PollingRig) {
                  button1_Click_1(sender, e);
               }
            }
            catch (Exception ex) {
               MessageBox.Show(ex.Message);
            }
         }
      }

      private void chkDontSendCWMode_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.DontSendCWCommandIfAlreadyOnMode = chkDontSendCWMode.Checked;
            if (chkDontSendCWMode.Checked) {
               MessageBox.Show("Use this option to disable the mode change command if your rig is already set to CW and you click on a DX spot in the CW portion of the band.\r\n\r\n" +
                  "Some rigs reset their CW filter to default with each mode command.  The intent of this option is to bypass that filter reset.\r\n\r\n" +
                  "Note that if you switch between CW and SSB back and forth quickly, the software may not have polled your rig during the time it was set to SSB and therefore not send the mode change for it to return to CW.  When that occurs, click the spot a second time after the software has updated for your current mode.\r\n\r\n" +
                  "To ensure the proper mode change with each click, leave this option unchecked.", "Caution - When Checked, Mode May Not Consistently Change Properly", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Hidden toggle: Ctrl and Shift held with KeyChar 6 flips DontSendCWCommandIfAlreadyOnMode
      /// and reports the new state in the frequency readout until the next update overwrites it.
      /// KeyPreview is on, so this works whichever control has focus.
      /// </summary>
      private void frmRigInterface_KeyPress(object sender, KeyPressEventArgs e) {
         if ((ModifierKeys & Keys.Control) != 0 && (ModifierKeys & Keys.Shift) != 0 && e.KeyChar == 6) {
            if (!RigInterface.DontSendCWCommandIfAlreadyOnMode) {
               RigInterface.DontSendCWCommandIfAlreadyOnMode = true;
               lblFrequency.Text = "Don't Send if CW";
            }
            else {
               RigInterface.DontSendCWCommandIfAlreadyOnMode = false;
               lblFrequency.Text = "Always Send";
            }
         }
      }

      private void rbPollingRate2sec_CheckedChanged(object sender, EventArgs e) {

      }

      /// <summary>
      /// Clicking the polling label runs RigInterface's test command; the label stays visible only
      /// while a poll started from this form is running.
      /// </summary>
      private void lblPollingRig_Click(object sender, EventArgs e) {
         RigInterface.TestCommandFromRigInterfaceFormPollingRig();
      }

      /// <summary>
      /// TX and RX move focus to the frequency box and then call RigInterface with false as given.
      /// </summary>
      private void btnTX_Click(object sender, EventArgs e) {
         textBox2.Focus();
         RigInterface.SetRigToTransmit(false);
      }

      private void btnRX_Click(object sender, EventArgs e) {
         textBox2.Focus();
         RigInterface.SetRigToReceive(false);
      }

      /// <summary>
      /// Help for the three-rig swap section; btnMRTest_Click shows the same text when a rig file
      /// is missing.
      /// </summary>
      private void brnMRHelp_Click(object sender, EventArgs e) {
         MessageBox.Show("To quickly toggle between rigs, configure the settings for each rig on this form, click the Save Settings button under the rig list above for each rig and give each rig's configuration file a unique name.\r\n\r\n" +
            "Then enter the path to each rig (Rig 1, Rig 2 and Rig 3 labels below).  You can click the browse buttons to quickly navigate to the files.\r\n\r\n" +
            "From the main form, press Ctrl + X to toggle between your rigs.\r\n\r\n" +
            "If you are only interfacing two rigs, leave Rig 3 blank.\r\n\r\n" +
            "If you are only interfacing with one radio, it is unnecessary to complete this section.", "Multiple Radio Configuration", MessageBoxButtons.OK, MessageBoxIcon.Information);
         btnDone.Focus();
      }

      /// <summary>
      /// The browse buttons store the chosen path in both the text box and Variables at once; typed
      /// paths are stored only when the box loses focus.
      /// </summary>
      private void btnBrowseR1_Click(object sender, EventArgs e) {
         OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
         OpenFileDialog1.InitialDirectory = MainWorker.userPathShared;
         OpenFileDialog1.Filter = "Rig Settings Files (*.rig)|*.rig";
         OpenFileDialog1.FilterIndex = 1;
         OpenFileDialog1.RestoreDirectory = true;
         if (OpenFileDialog1.ShowDialog() == DialogResult.OK) {
            txtRig1.Text = OpenFileDialog1.FileName;
            Variables.Rig1Path = txtRig1.Text;
         }
         btnDone.Focus();
      }

      private void btnBrowseR2_Click(object sender, EventArgs e) {
         OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
         OpenFileDialog1.InitialDirectory = MainWorker.userPathShared;
         OpenFileDialog1.Filter = "Rig Settings Files (*.rig)|*.rig";
         OpenFileDialog1.FilterIndex = 1;
         OpenFileDialog1.RestoreDirectory = true;
         if (OpenFileDialog1.ShowDialog() == DialogResult.OK) {
            txtRig2.Text = OpenFileDialog1.FileName;
            Variables.Rig2Path = txtRig2.Text;
         }
         btnDone.Focus();
      }

      private void txtRig1_TextChanged(object sender, EventArgs e) {
         
      }

      private void txtRig2_TextChanged(object sender, EventArgs e) {
         
      }

      /// <summary>
      /// Test Swap: advances Variables.LastRigToggled through 0, 1, 2 and back to 0, skipping 2
      /// when Rig3Path is empty. After a last value of 1, this gives 0 without a Rig 3 path and 2
      /// with one. Each slot supplies a rig file plus optional CW and phone settings files. The new
      /// index is saved before the file check, so a missing file still advances the cycle.
      /// </summary>
      private void btnMRTest_Click(object sender, EventArgs e) {
         try {
            string scheduledRigPath = "";
            string scheduledCWConfigPath = "";
            string scheduledPHConfigPath = "";
            byte rigToggleRequested = Variables.LastRigToggled;
            rigToggleRequested += 1;
            if (rigToggleRequested > 2) { rigToggleRequested = 0; }
            if (rigToggleRequested == 2 && Variables.Rig3Path == "") { rigToggleRequested = 0; }
            if (rigToggleRequested == 0) {
               scheduledRigPath = Variables.Rig1Path;
               scheduledCWConfigPath = Variables.CW1ConfigPath;
               scheduledPHConfigPath = Variables.PH1ConfigPath;
            }
            if (rigToggleRequested == 1) {
               scheduledRigPath = Variables.Rig2Path;
               scheduledCWConfigPath = Variables.CW2ConfigPath;
               scheduledPHConfigPath = Variables.PH2ConfigPath;
            }
            if (rigToggleRequested == 2) {
               scheduledRigPath = Variables.Rig3Path;
               scheduledCWConfigPath = Variables.CW3ConfigPath;
               scheduledPHConfigPath = Variables.PH3ConfigPath;
            }
            Variables.LastRigToggled = rigToggleRequested;
            // An empty path or a file that does not exist stops the swap before any port is
            // closed.
            if (scheduledRigPath.Length == 0 || !ApplicationPath.FileExists(scheduledRigPath)) {
               string t = "To quickly toggle between rigs, configure the settings for each rig on this form, click the Save Settings button under the rig list above for each rig and give each rig's configuration file a unique name.\r\n\r\n" +
                  "Then enter the path to each rig (Rig 1, Rig 2 and Rig 3 labels below).  You can click the browse buttons to quickly navigate to the files.\r\n\r\n" +
                  "From the main form, press Ctrl + X to toggle between your rigs.\r\n\r\n" +
                  "If you are only interfacing two rigs, leave Rig 3 blank.\r\n\r\n" +
                  "If you are only interfacing with one radio, it is unnecessary to complete this section.";
               MessageBox.Show("Unable to find file:\r\n\r\n" + scheduledRigPath + "\r\n\r\n" + t, "Rig Settings File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
               return;
            }
            // Closes the rig port through ClosePortEvents, then the CW and phone ports; DoEvents
            // lets queued UI messages run before the new settings load.
            ClosePortEvents();
            CW.ClosePort();
            PhoneWaves.ClosePort();
            Application.DoEvents();
            RigInterface.LoadRigInterfaceSettings(scheduledRigPath);
            // The CW and phone files are optional; an empty path keeps the current settings.
            // OnSettingsUpdated runs only after a CW load.
            if (scheduledCWConfigPath.Length > 0) {
               CW.LoadCWSettings(scheduledCWConfigPath);
               CW.OnSettingsUpdated();
            }
            if (scheduledPHConfigPath.Length > 0) { PhoneWaves.LoadPhoneSettings(scheduledPHConfigPath); }
            // Same guarded refresh as Load Settings, but Test is then clicked in code
            // unconditionally, whatever PollingRig holds.
            formLoading = true;
            GetSettingsForForm();
            lstRigName.ClearSelected();
            int index = lstRigName.FindString(RigInterface.RigName);
            if (index > -1) {
               lstRigName.SelectedIndex = index;
            }
            index = listBoxComPortList.FindStringExact(RigInterface.comPortName);
            if (index > -1) {
               listBoxComPortList.SelectedIndex = index;
            }
            formLoading = false;
            Application.DoEvents();
            button1_Click_1(sender, e);
         }
         catch (Exception ex) {
            MessageBox.Show(ex.Message);
         }
      }

      /// <summary>
      /// Typed paths are committed when the box loses focus; btnMRTest_Click reads these Variables
      /// fields.
      /// </summary>
      private void txtRig1_Leave(object sender, EventArgs e) {
         Variables.Rig1Path = txtRig1.Text;
      }

      private void txtRig2_Leave(object sender, EventArgs e) {
         Variables.Rig2Path = txtRig2.Text;
      }

      private void lstRigName_Click(object sender, EventArgs e) {
         
      }

      /// <summary>
      /// Stored only for user changes; the explanation appears only when the box is checked.
      /// </summary>
      private void chkDontSendModeChange_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.DontSendModeCommandForFrequencyChange = chkDontSendModeChange.Checked;
            if (chkDontSendModeChange.Checked) {
               MessageBox.Show("Selecting this option disables the CW or SSB mode change command that is included when clicking on a DX Spot, or entering a frequency in the Call field.\r\n\r\n" +
                  "This is useful when operating digital, as your rig is likely set to a mode other than CW, to enable digital communications in the CW / digital subband.\r\n\r\n" +
                  "For your rig to automatically change to SSB or CW, depending on the frequency of the DX Spot you've clicked, this option must be Disabled.", "Don't Send Mode Command for Frequency Change", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Stored only for user changes; the offset amount itself is set by txtOffset_Leave.
      /// </summary>
      private void chkAddOffset_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.AddOffsetToFreqChange = chkAddOffset.Checked;
            if (chkAddOffset.Checked) {
               MessageBox.Show("Selecting this option will cause the software to tune by the offset you specify when clicking on a DX Spot or entering a frequency in the Call field.\r\n\r\n" +
               "In CW, you may wish to adjust your offset so that you are not calling on the exact frequecy as others who have clicked on the spot.\r\n\r\n" +
               "In digital, you may wish to adjust to the likely area in the waterfall where the spot will appear.\r\n\r\n" +
               "The offset does not affect the phone portion of the band.", "Enable Offset", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Text that does not parse stores 0, and the box is rewritten with the stored value, so
      /// "abc" becomes "0" and "50" stays "50".
      /// </summary>
      private void txtOffset_Leave(object sender, EventArgs e) {
         double d = 0;
         double.TryParse(txtOffset.Text, out d);
         RigInterface.OffsetAmount = d;
         txtOffset.Text = d.ToString();
      }

      /// <summary>
      /// Here the message is shown before the flag is stored, and both happen only outside loading.
      /// </summary>
      private void chkFrequencyAllModes_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            if (chkFrequencyAllModes.Checked) { MessageBox.Show("When unchecked, only returns CW / PH.  Be sure to leave UNCHECKED for CW only contests!\r\n\r\nWhen checked, returns the modes mapped by frequency in your BandPlan.txt file, which resides in your shared settings folder.\r\n\r\nBe aware that sometimes CW contests encroach on the digital sub band.  If you have this checked and work a CW station on 14.070 (for example), it will be logged as digital PSK31!", "CW / PH When Unchecked, All Mapped Modes When Checked", MessageBoxButtons.OK, MessageBoxIcon.Information); }
            RigInterface.ModeByFrequencyReturnAllModes = chkFrequencyAllModes.Checked;
         }
      }

      private void chkInvertKeyboardUpDown_CheckedChanged(object sender, EventArgs e) {
         RigInterface.InvertKeyboardUpDown = chkInvertKeyboardUpDown.Checked;
      }

      private void chkEnableKeyboardTuning_CheckedChanged(object sender, EventArgs e) {
         RigInterface.EnableCtrlKeyTuning = chkEnableKeyboardTuning.Checked;
      }

      private void textBox3_TextChanged(object sender, EventArgs e) {

      }

      /// <summary>
      /// Rig 3 path; btnMRTest_Click skips slot 2 while this is empty.
      /// </summary>
      private void txtRig3_Leave(object sender, EventArgs e) {
         Variables.Rig3Path = txtRig3.Text;
      }

      private void btnBrowseR3_Click(object sender, EventArgs e) {
         OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
         OpenFileDialog1.InitialDirectory = MainWorker.userPathShared;
         OpenFileDialog1.Filter = "Rig Settings Files (*.rig)|*.rig";
         OpenFileDialog1.FilterIndex = 1;
         OpenFileDialog1.RestoreDirectory = true;
         if (OpenFileDialog1.ShowDialog() == DialogResult.OK) {
            txtRig3.Text = OpenFileDialog1.FileName;
            Variables.Rig3Path = txtRig3.Text;
         }
         btnDone.Focus();
      }

      /// <summary>
      /// Stored even during load; the advisory appears only for a user check.
      /// </summary>
      private void chkBlockBandOverlap_CheckedChanged(object sender, EventArgs e) {
         RigInterface.ProhibitBandOverlap = chkBlockBandOverlap.Checked;
         if (!formLoading) {
            if (chkBlockBandOverlap.Checked) {
               MessageBox.Show("Intended for multi transmitter stations, when enabled, if you click on a DX Spot on a band occupied by another transmitter, the tuning command will abort.\r\n\r\nThe Status / Chat functions on the Network form (Settings > Network) MUST be enabled and functioning.\r\n\r\nThis setting only affects this station.  Each station must enable this option to prevent them from tuning to your band on a DX Spot click.\r\n\r\nAll band overlap tuning via rig interface commands are prevented, but you can still manually tune your rig to a band occupied by another station, so be sure to carefully coordinate with your team!", "Band Overlap Prohibited", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Forwards resizes to FormResize with the current mouse buttons, except during load while
      /// Resize2 restores the saved size.
      /// </summary>
      private void frmRigInterface_Resize(object sender, EventArgs e) {
         if (!formLoading) {
            FormResize.FormMaximizeButtonEvent(this, Control.MouseButtons, true, true, true);
         }
      }

      /// <summary>
      /// Windows message for a left double click in the non-client area, such as the title bar.
      /// </summary>
      private const int WM_NCLBUTTONDBLCLK = 0xA3;

      /// <summary>
      /// Title-bar double clicks go to FormResize and are not passed to the base class, so the
      /// default maximise or restore on double click does not run; all other messages pass through.
      /// </summary>
      protected override void WndProc(ref Message m) {
         if (m.Msg == WM_NCLBUTTONDBLCLK) {  // Trap WM_NCLBUTTONDBLCLK
            FormResize.FormDoubleClickEvent(this, true);
            m.Result = IntPtr.Zero;
         } else {
            base.WndProc(ref m);
         }
      }

      /// <summary>
      /// The end of a user drag-resize is reported to FormResize; ResizeBegin reports the start.
      /// </summary>
      private void frmRigInterface_ResizeEnd(object sender, EventArgs e) {
         FormResize.UserManualResizeEnd(this, true, true, true, true);
      }

      private void frmRigInterface_ResizeBegin(object sender, EventArgs e) {
         FormResize.UserManualResizeBegin(this);
      }

      private void frmRigInterface_FormClosing(object sender, FormClosingEventArgs e) {

      }

      /// <summary>
      /// Same normalisation as txtOffset_Leave. TextChanged has already stored the value, so this
      /// step mainly rewrites the text, turning "1a" into "0".
      /// </summary>
      private void txtTransverterOffset_Leave(object sender, EventArgs e) {
         double d = 0;
         double.TryParse(txtTransverterOffset.Text, out d);
         RigInterface.TransverterOffset = d;
         txtTransverterOffset.Text = d.ToString();
      }

      /// <summary>
      /// Stores on every keystroke, so a partial entry such as "-" or an empty box stores 0 until a
      /// parsable value is typed.
      /// </summary>
      private void txtTransverterOffset_TextChanged(object sender, EventArgs e) {
         double d = 0;
         double.TryParse(txtTransverterOffset.Text, out d);
         RigInterface.TransverterOffset = d;
      }

      /// <summary>
      /// Keys are filtered through NumberForceDecimal before they reach the text.
      /// </summary>
      private void txtTransverterOffset_KeyPress(object sender, KeyPressEventArgs e) {
         StringFunctions.NumberForceDecimal(e, true);
      }

      /// <summary>
      /// Stored only for user changes; the note about the tune-away thresholds appears only when
      /// the box is checked.
      /// </summary>
      private void chkClearOnTuneAway_CheckedChanged(object sender, EventArgs e) {
         if (!formLoading) {
            RigInterface.ClearOnTuneAwayEnabled = chkClearOnTuneAway.Checked;
            if (chkClearOnTuneAway.Checked) {
               MessageBox.Show("When enabled, fields are cleared when tuning away (moving more than 1 kHz SSB or 400 Hz CW / DIG in either direction).\r\n\r\nYou can always press the Esc key to clear all your fields at any time.", "Clear on QSY (Tune Away)", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         }
      }

      /// <summary>
      /// Subscribes DisplayFrequency to RFI.FrequencyData. Dispose removes the handler with a new
      /// delegate for the same method and target, which compares equal, so the removal matches this
      /// subscription.
      /// </summary>
      private void SubscribeRigInterface(RigInterface RFI) {
         RFI.FrequencyData += new RigInterface.FrequencyUpdate(DisplayFrequency);
      }

      /// <summary>
      /// Called for each update: the frequency text first, then the mode text. Each setter moves
      /// itself to the UI thread, so the event may be raised from another thread.
      /// </summary>
      private void DisplayFrequency(string f, string m) {
         SetTextRigFrequency(f);
         SetTextRigMode(m);
      }

      /// <summary>
      /// Delegate that lets the two setters re-enter themselves on the UI thread.
      /// </summary>
      private delegate void SetTextRFI(string text);

      /// <summary>
      /// When called off the UI thread, Invoke re-runs this method synchronously on the UI thread
      /// with the same text. On the UI thread it also refreshes the raw buffer label and, when the
      /// hex label is enabled, the decoded buffer. Exceptions are discarded, including an Invoke
      /// that fails once the form's handle is gone.
      /// </summary>
      private void SetTextRigFrequency(string text) {
         try {
            if (lblFrequency.InvokeRequired) {
               SetTextRFI d = new SetTextRFI(SetTextRigFrequency);
               Invoke(d, new object[] { text });
            }
            else {
               lblFrequency.Text = text;
               lblBufferRaw.Text = RigInterface.buffer;
               if (lblConvertFromHex.Enabled) {
                  lblHexConversion.Text = StringFunctions.ConvertFromHex(RigInterface.buffer, true);
               }
            }
         } catch {}
      }

      /// <summary>
      /// Same marshalling pattern. It tests lblFrequency.InvokeRequired, which gives the same
      /// answer as lblMode because both belong to this form's thread.
      /// </summary>
      private void SetTextRigMode(string text) {
         try {
            if (lblFrequency.InvokeRequired) {
               SetTextRFI d = new SetTextRFI(SetTextRigMode);
               Invoke(d, new object[] { text });
            }
            else {
               lblMode.Text = text;
            }
         } catch {}
      }

      /// <summary>
      /// Designer component container; Dispose releases it when it is not null.
      /// </summary>
      private IContainer components = null;
      private Button btnDone;
      private ListBox listBoxComPortList;
      private Label label1;
      private ListBox lstRigName;
      private GroupBox groupBox1;
      private RadioButton rbBaud12;
      private TextBox txtReadFrequency;
      private TextBox txtReadMode;
      private Label label2;
      private Label label3;
      private RadioButton rbBaud56;
      private RadioButton rbBaud384;
      private RadioButton rbBaud288;
      private RadioButton rbBaud192;
      private RadioButton rbBaud144;
      private RadioButton rbBaud96;
      private RadioButton rbBaud48;
      private RadioButton rbBaud24;
      private Label label4;
      private GroupBox groupBox2;
      private RadioButton rbParityNone;
      private RadioButton rbParityOdd;
      private RadioButton rbParityEven;
      private RadioButton rbPollingRate10sec;
      private GroupBox groupBox3;
      private RadioButton rbDataBits8;
      private RadioButton rbDataBits7;
      private GroupBox groupBox4;
      private RadioButton rbStopBits2;
      private RadioButton rbStopBits1;
      private GroupBox groupBox5;
      private RadioButton rbConnectPowerNone;
      private RadioButton rbConnectPowerRTS;
      private RadioButton rbConnectPowerDTR;
      private GroupBox groupBox6;
      private RadioButton rbPollingRate100ms;
      private RadioButton rbPollingRate500ms;
      private RadioButton rbPollingRate2sec;
      private GroupBox groupBox7;
      private RadioButton rbModeDetermineByRig;
      private RadioButton rbModeDetermineByFrequency;
      private RadioButton rbModeDetermineByDontUse;
      private CheckBox chkUseFrequency;
      private CheckBox chkConvertToHex;
      private Button button1;
      private Label lblFrequency;
      private Button button2;
      private Button button3;
      private TextBox textBox1;
      private Label lblMode;
      private Label label5;
      private Label label6;
      private Label label7;
      private Label lblBufferRaw;
      private Label label8;
      private Label lblConvertFromHex;
      private Label lblHexConversion;
      private Label label9;
      private Label label10;
      private Label label11;
      /// <summary>
      /// Test frequency entry in MHz, designed with 21.446 as its starting text.
      /// </summary>
      private TextBox textBox2;
      private Label label12;
      private Button btnSend;
      private Label lblPollingRig;
      private Label lblIcomMessage;
      private Button btnCW;
      private Button btnLSB;
      private Button btnUSB;
      private Button brnAM;
      private Button btnFM;
      private Button btnRTTY;
      private CheckBox chkChangeBandOnRigFromSoftwareMenu;
      private CheckBox chkReturnLSBorUSB;
      private RadioButton rbBaud115;
      private LinkLabel linkLabel1;
      private Label label13;
      private Label label14;
      private Label label15;
      private Label label16;
      private Button button4;
      private RadioButton rbConnectPowerBoth;
      private CheckBox chkImmediateFrequencyChangeCommands;
      private Button btnOtherBaudRate;
      private CheckBox chkFrequencyFormOnStartup;
      private Button button5;
      private Button button6;
      private CheckBox chkDontSendCWMode;
      private Label lblN3FJPAPI;
      private Button btnTX;
      private Button btnRX;
      private TextBox txtRig1;
      private TextBox txtRig2;
      private Label label17;
      private Label label18;
      private Button btnBrowseR1;
      private Button btnBrowseR2;
      private Label label19;
      private Button brnMRHelp;
      private Button btnMRTest;
      private Label label20;
      private Label label21;
      private CheckBox chkDontSendModeChange;
      private TextBox txtOffset;
      private CheckBox chkAddOffset;
      private CheckBox chkFrequencyAllModes;
      private CheckBox chkInvertKeyboardUpDown;
      private CheckBox chkEnableKeyboardTuning;
      private Button btnBrowseR3;
      private Label label22;
      private TextBox txtRig3;
      private CheckBox chkBlockBandOverlap;
      private Label label23;
      private TextBox txtTransverterOffset;
      private CheckBox chkClearOnTuneAway;

      /// <summary>
      /// Besides releasing components, disposing removes DisplayFrequency from RFI, so the
      /// RigInterface instance no longer calls into a closed form. btnDone_Click reaches this
      /// through Dispose().
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         if (disposing && RFI != null) {
            RFI.FrequencyData -= new RigInterface.FrequencyUpdate(DisplayFrequency);
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds and places every control and wires their events. Parity, data-bit, stop-bit and
      /// power buttons have their handlers on CheckedChanged; baud, polling-rate and mode buttons
      /// use Click, and some of them also have CheckedChanged handlers. KeyPreview lets
      /// frmRigInterface_KeyPress see keys typed in any control, and ControlBox is false, so the
      /// title bar shows no close button.
      /// </summary>
      private void InitializeComponent() {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(frmRigInterface));
         btnDone = new Button();
         listBoxComPortList = new ListBox();
         label1 = new Label();
         lstRigName = new ListBox();
         groupBox1 = new GroupBox();
         btnOtherBaudRate = new Button();
         rbBaud115 = new RadioButton();
         rbBaud56 = new RadioButton();
         rbBaud384 = new RadioButton();
         rbBaud288 = new RadioButton();
         rbBaud192 = new RadioButton();
         rbBaud144 = new RadioButton();
         rbBaud96 = new RadioButton();
         rbBaud48 = new RadioButton();
         rbBaud24 = new RadioButton();
         rbBaud12 = new RadioButton();
         button4 = new Button();
         txtReadFrequency = new TextBox();
         txtReadMode = new TextBox();
         label2 = new Label();
         label3 = new Label();
         label4 = new Label();
         groupBox2 = new GroupBox();
         rbParityNone = new RadioButton();
         rbParityOdd = new RadioButton();
         rbParityEven = new RadioButton();
         rbPollingRate10sec = new RadioButton();
         groupBox3 = new GroupBox();
         rbDataBits8 = new RadioButton();
         rbDataBits7 = new RadioButton();
         groupBox4 = new GroupBox();
         rbStopBits2 = new RadioButton();
         rbStopBits1 = new RadioButton();
         groupBox5 = new GroupBox();
         rbConnectPowerBoth = new RadioButton();
         rbConnectPowerNone = new RadioButton();
         rbConnectPowerRTS = new RadioButton();
         rbConnectPowerDTR = new RadioButton();
         groupBox6 = new GroupBox();
         rbPollingRate100ms = new RadioButton();
         rbPollingRate500ms = new RadioButton();
         rbPollingRate2sec = new RadioButton();
         groupBox7 = new GroupBox();
         chkFrequencyAllModes = new CheckBox();
         rbModeDetermineByRig = new RadioButton();
         rbModeDetermineByFrequency = new RadioButton();
         rbModeDetermineByDontUse = new RadioButton();
         chkUseFrequency = new CheckBox();
         chkConvertToHex = new CheckBox();
         button1 = new Button();
         lblFrequency = new Label();
         button2 = new Button();
         button3 = new Button();
         textBox1 = new TextBox();
         lblMode = new Label();
         label5 = new Label();
         label6 = new Label();
         label7 = new Label();
         lblBufferRaw = new Label();
         label8 = new Label();
         lblConvertFromHex = new Label();
         lblHexConversion = new Label();
         label9 = new Label();
         label10 = new Label();
         label11 = new Label();
         textBox2 = new TextBox();
         label12 = new Label();
         btnSend = new Button();
         lblPollingRig = new Label();
         lblIcomMessage = new Label();
         btnCW = new Button();
         btnLSB = new Button();
         btnUSB = new Button();
         brnAM = new Button();
         btnFM = new Button();
         btnRTTY = new Button();
         chkChangeBandOnRigFromSoftwareMenu = new CheckBox();
         chkReturnLSBorUSB = new CheckBox();
         linkLabel1 = new LinkLabel();
         label13 = new Label();
         label14 = new Label();
         label15 = new Label();
         label16 = new Label();
         chkImmediateFrequencyChangeCommands = new CheckBox();
         chkFrequencyFormOnStartup = new CheckBox();
         button5 = new Button();
         button6 = new Button();
         chkDontSendCWMode = new CheckBox();
         lblN3FJPAPI = new Label();
         btnTX = new Button();
         btnRX = new Button();
         txtRig1 = new TextBox();
         txtRig2 = new TextBox();
         label17 = new Label();
         label18 = new Label();
         btnBrowseR1 = new Button();
         btnBrowseR2 = new Button();
         label19 = new Label();
         brnMRHelp = new Button();
         btnMRTest = new Button();
         label20 = new Label();
         label21 = new Label();
         chkDontSendModeChange = new CheckBox();
         txtOffset = new TextBox();
         chkAddOffset = new CheckBox();
         chkInvertKeyboardUpDown = new CheckBox();
         chkEnableKeyboardTuning = new CheckBox();
         btnBrowseR3 = new Button();
         label22 = new Label();
         txtRig3 = new TextBox();
         chkBlockBandOverlap = new CheckBox();
         label23 = new Label();
         txtTransverterOffset = new TextBox();
         chkClearOnTuneAway = new CheckBox();
         groupBox1.SuspendLayout();
         groupBox2.SuspendLayout();
         groupBox3.SuspendLayout();
         groupBox4.SuspendLayout();
         groupBox5.SuspendLayout();
         groupBox6.SuspendLayout();
         groupBox7.SuspendLayout();
         this.SuspendLayout();
         // 
         // btnDone
         // 
         btnDone.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnDone.Location = new Point(866, 869);
         btnDone.Margin = new Padding(4);
         btnDone.Name = "btnDone";
         btnDone.Size = new Size(114, 40);
         btnDone.TabIndex = 0;
         btnDone.Text = "&Done";
         btnDone.UseVisualStyleBackColor = true;
         btnDone.Click += new EventHandler(btnDone_Click);
         // 
         // listBoxComPortList
         // 
         listBoxComPortList.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         listBoxComPortList.FormattingEnabled = true;
         listBoxComPortList.ItemHeight = 18;
         listBoxComPortList.Location = new Point(266, 40);
         listBoxComPortList.Margin = new Padding(4);
         listBoxComPortList.Name = "listBoxComPortList";
         listBoxComPortList.Size = new Size(103, 508);
         listBoxComPortList.TabIndex = 2;
         listBoxComPortList.SelectedIndexChanged += new EventHandler(listBoxComPortList_SelectedIndexChanged);
         // 
         // label1
         // 
         label1.AutoSize = true;
         label1.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         label1.Location = new Point(10, 15);
         label1.Margin = new Padding(4, 0, 4, 0);
         label1.Name = "label1";
         label1.Size = new Size(109, 22);
         label1.TabIndex = 1;
         label1.Text = "Select Rig:";
         // 
         // lstRigName
         // 
         lstRigName.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         lstRigName.FormattingEnabled = true;
         lstRigName.ItemHeight = 18;
         lstRigName.Location = new Point(12, 40);
         lstRigName.Name = "lstRigName";
         lstRigName.Size = new Size(234, 508);
         lstRigName.TabIndex = 1;
         lstRigName.Click += new EventHandler(lstRigName_Click);
         lstRigName.SelectedIndexChanged += new EventHandler(lstRigName_SelectedIndexChanged);
         // 
         // groupBox1
         // 
         groupBox1.Controls.Add(btnOtherBaudRate);
         groupBox1.Controls.Add(rbBaud115);
         groupBox1.Controls.Add(rbBaud56);
         groupBox1.Controls.Add(rbBaud384);
         groupBox1.Controls.Add(rbBaud288);
         groupBox1.Controls.Add(rbBaud192);
         groupBox1.Controls.Add(rbBaud144);
         groupBox1.Controls.Add(rbBaud96);
         groupBox1.Controls.Add(rbBaud48);
         groupBox1.Controls.Add(rbBaud24);
         groupBox1.Controls.Add(rbBaud12);
         groupBox1.Controls.Add(button4);
         groupBox1.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox1.Location = new Point(389, 27);
         groupBox1.Name = "groupBox1";
         groupBox1.Size = new Size(1079, 55);
         groupBox1.TabIndex = 3;
         groupBox1.TabStop = false;
         groupBox1.Text = "Baud Rate:";
         // 
         // btnOtherBaudRate
         // 
         btnOtherBaudRate.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnOtherBaudRate.Location = new Point(984, 18);
         btnOtherBaudRate.Name = "btnOtherBaudRate";
         btnOtherBaudRate.Size = new Size(75, 32);
         btnOtherBaudRate.TabIndex = 257;
         btnOtherBaudRate.Text = "Other";
         btnOtherBaudRate.UseVisualStyleBackColor = true;
         btnOtherBaudRate.Click += new EventHandler(btnOtherBaudRate_Click);
         // 
         // rbBaud115
         // 
         rbBaud115.AutoSize = true;
         rbBaud115.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud115.Location = new Point(387, 25);
         rbBaud115.Name = "rbBaud115";
         rbBaud115.Size = new Size(65, 26);
         rbBaud115.TabIndex = 48;
         rbBaud115.TabStop = true;
         rbBaud115.Text = "11.5";
         rbBaud115.UseVisualStyleBackColor = true;
         rbBaud115.Click += new EventHandler(rbBaud115_Click);
         // 
         // rbBaud56
         // 
         rbBaud56.AutoSize = true;
         rbBaud56.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud56.Location = new Point(904, 25);
         rbBaud56.Name = "rbBaud56";
         rbBaud56.Size = new Size(50, 26);
         rbBaud56.TabIndex = 9;
         rbBaud56.TabStop = true;
         rbBaud56.Text = "56";
         rbBaud56.UseVisualStyleBackColor = true;
         rbBaud56.Click += new EventHandler(rbBaud56_Click);
         // 
         // rbBaud384
         // 
         rbBaud384.AutoSize = true;
         rbBaud384.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud384.Location = new Point(804, 25);
         rbBaud384.Name = "rbBaud384";
         rbBaud384.Size = new Size(66, 26);
         rbBaud384.TabIndex = 8;
         rbBaud384.TabStop = true;
         rbBaud384.Text = "38.4";
         rbBaud384.UseVisualStyleBackColor = true;
         rbBaud384.Click += new EventHandler(rbBaud384_Click);
         // 
         // rbBaud288
         // 
         rbBaud288.AutoSize = true;
         rbBaud288.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud288.Location = new Point(696, 25);
         rbBaud288.Name = "rbBaud288";
         rbBaud288.Size = new Size(66, 26);
         rbBaud288.TabIndex = 7;
         rbBaud288.TabStop = true;
         rbBaud288.Text = "28.8";
         rbBaud288.UseVisualStyleBackColor = true;
         rbBaud288.Click += new EventHandler(rbBaud288_Click);
         // 
         // rbBaud192
         // 
         rbBaud192.AutoSize = true;
         rbBaud192.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud192.Location = new Point(587, 25);
         rbBaud192.Name = "rbBaud192";
         rbBaud192.Size = new Size(66, 26);
         rbBaud192.TabIndex = 6;
         rbBaud192.TabStop = true;
         rbBaud192.Text = "19.2";
         rbBaud192.UseVisualStyleBackColor = true;
         rbBaud192.Click += new EventHandler(rbBaud192_Click);
         // 
         // rbBaud144
         // 
         rbBaud144.AutoSize = true;
         rbBaud144.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud144.Location = new Point(486, 25);
         rbBaud144.Name = "rbBaud144";
         rbBaud144.Size = new Size(66, 26);
         rbBaud144.TabIndex = 5;
         rbBaud144.TabStop = true;
         rbBaud144.Text = "14.4";
         rbBaud144.UseVisualStyleBackColor = true;
         rbBaud144.Click += new EventHandler(rbBaud144_Click);
         // 
         // rbBaud96
         // 
         rbBaud96.AutoSize = true;
         rbBaud96.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud96.Location = new Point(294, 25);
         rbBaud96.Name = "rbBaud96";
         rbBaud96.Size = new Size(55, 26);
         rbBaud96.TabIndex = 4;
         rbBaud96.TabStop = true;
         rbBaud96.Text = "9.6";
         rbBaud96.UseVisualStyleBackColor = true;
         rbBaud96.CheckedChanged += new EventHandler(rbBaud96_CheckedChanged);
         rbBaud96.Click += new EventHandler(rbBaud96_Click);
         // 
         // rbBaud48
         // 
         rbBaud48.AutoSize = true;
         rbBaud48.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud48.Location = new Point(209, 25);
         rbBaud48.Name = "rbBaud48";
         rbBaud48.Size = new Size(55, 26);
         rbBaud48.TabIndex = 3;
         rbBaud48.TabStop = true;
         rbBaud48.Text = "4.8";
         rbBaud48.UseVisualStyleBackColor = true;
         rbBaud48.CheckedChanged += new EventHandler(rbBaud48_CheckedChanged);
         rbBaud48.Click += new EventHandler(rbBaud48_Click);
         // 
         // rbBaud24
         // 
         rbBaud24.AutoSize = true;
         rbBaud24.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud24.Location = new Point(124, 25);
         rbBaud24.Name = "rbBaud24";
         rbBaud24.Size = new Size(55, 26);
         rbBaud24.TabIndex = 2;
         rbBaud24.TabStop = true;
         rbBaud24.Text = "2.4";
         rbBaud24.UseVisualStyleBackColor = true;
         rbBaud24.Click += new EventHandler(rbBaud24_Click);
         // 
         // rbBaud12
         // 
         rbBaud12.AutoSize = true;
         rbBaud12.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbBaud12.Location = new Point(33, 25);
         rbBaud12.Name = "rbBaud12";
         rbBaud12.Size = new Size(55, 26);
         rbBaud12.TabIndex = 0;
         rbBaud12.TabStop = true;
         rbBaud12.Text = "1.2";
         rbBaud12.UseVisualStyleBackColor = true;
         rbBaud12.CheckedChanged += new EventHandler(rbBaud12_CheckedChanged);
         rbBaud12.Click += new EventHandler(rbBaud12_Click);
         // 
         // button4
         // 
         button4.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button4.Location = new Point(711, -9);
         button4.Name = "button4";
         button4.Size = new Size(331, 36);
         button4.TabIndex = 254;
         button4.Text = "View Rig Interface Help";
         button4.UseVisualStyleBackColor = true;
         button4.Visible = false;
         button4.Click += new EventHandler(button4_Click);
         // 
         // txtReadFrequency
         // 
         txtReadFrequency.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtReadFrequency.Location = new Point(584, 498);
         txtReadFrequency.Name = "txtReadFrequency";
         txtReadFrequency.Size = new Size(250, 26);
         txtReadFrequency.TabIndex = 10;
         txtReadFrequency.TextChanged += new EventHandler(txtReadFrequency_TextChanged);
         txtReadFrequency.KeyPress += new KeyPressEventHandler(txtReadFrequency_KeyPress);
         // 
         // txtReadMode
         // 
         txtReadMode.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtReadMode.Location = new Point(982, 498);
         txtReadMode.Name = "txtReadMode";
         txtReadMode.Size = new Size(269, 26);
         txtReadMode.TabIndex = 13;
         txtReadMode.TextChanged += new EventHandler(txtReadMode_TextChanged);
         txtReadMode.KeyPress += new KeyPressEventHandler(txtReadMode_KeyPress);
         // 
         // label2
         // 
         label2.AutoSize = true;
         label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label2.Location = new Point(581, 477);
         label2.Name = "label2";
         label2.Size = new Size(221, 18);
         label2.TabIndex = 10;
         label2.Text = "Command to Read Frequency:";
         // 
         // label3
         // 
         label3.AutoSize = true;
         label3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label3.Location = new Point(979, 477);
         label3.Name = "label3";
         label3.Size = new Size(272, 18);
         label3.TabIndex = 13;
         label3.Text = "Command to Read Mode (if required):";
         // 
         // label4
         // 
         label4.AutoSize = true;
         label4.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         label4.Location = new Point(262, 15);
         label4.Margin = new Padding(4, 0, 4, 0);
         label4.Name = "label4";
         label4.Size = new Size(104, 22);
         label4.TabIndex = 2;
         label4.Text = "Com Port:";
         // 
         // groupBox2
         // 
         groupBox2.Controls.Add(rbParityNone);
         groupBox2.Controls.Add(rbParityOdd);
         groupBox2.Controls.Add(rbParityEven);
         groupBox2.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox2.Location = new Point(389, 94);
         groupBox2.Name = "groupBox2";
         groupBox2.Size = new Size(429, 55);
         groupBox2.TabIndex = 4;
         groupBox2.TabStop = false;
         groupBox2.Text = "Parity:";
         // 
         // rbParityNone
         // 
         rbParityNone.AutoSize = true;
         rbParityNone.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbParityNone.Location = new Point(181, 23);
         rbParityNone.Name = "rbParityNone";
         rbParityNone.Size = new Size(73, 26);
         rbParityNone.TabIndex = 2;
         rbParityNone.TabStop = true;
         rbParityNone.Text = "None";
         rbParityNone.UseVisualStyleBackColor = true;
         rbParityNone.CheckedChanged += new EventHandler(rbParityNone_Click);
         // 
         // rbParityOdd
         // 
         rbParityOdd.AutoSize = true;
         rbParityOdd.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbParityOdd.Location = new Point(35, 23);
         rbParityOdd.Name = "rbParityOdd";
         rbParityOdd.Size = new Size(65, 26);
         rbParityOdd.TabIndex = 0;
         rbParityOdd.TabStop = true;
         rbParityOdd.Text = "Odd";
         rbParityOdd.UseVisualStyleBackColor = true;
         rbParityOdd.CheckedChanged += new EventHandler(rbParityOdd_Click);
         // 
         // rbParityEven
         // 
         rbParityEven.AutoSize = true;
         rbParityEven.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbParityEven.Location = new Point(317, 23);
         rbParityEven.Name = "rbParityEven";
         rbParityEven.Size = new Size(71, 26);
         rbParityEven.TabIndex = 3;
         rbParityEven.TabStop = true;
         rbParityEven.Text = "Even";
         rbParityEven.UseVisualStyleBackColor = true;
         rbParityEven.CheckedChanged += new EventHandler(rbParityEven_Click);
         // 
         // rbPollingRate10sec
         // 
         rbPollingRate10sec.AutoSize = true;
         rbPollingRate10sec.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbPollingRate10sec.Location = new Point(447, 21);
         rbPollingRate10sec.Name = "rbPollingRate10sec";
         rbPollingRate10sec.Size = new Size(86, 26);
         rbPollingRate10sec.TabIndex = 4;
         rbPollingRate10sec.TabStop = true;
         rbPollingRate10sec.Text = "10 sec";
         rbPollingRate10sec.UseVisualStyleBackColor = true;
         rbPollingRate10sec.Click += new EventHandler(rbPollingRate10sec_Click);
         // 
         // groupBox3
         // 
         groupBox3.Controls.Add(rbDataBits8);
         groupBox3.Controls.Add(rbDataBits7);
         groupBox3.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox3.Location = new Point(887, 94);
         groupBox3.Name = "groupBox3";
         groupBox3.Size = new Size(324, 55);
         groupBox3.TabIndex = 5;
         groupBox3.TabStop = false;
         groupBox3.Text = "Data Bits:";
         // 
         // rbDataBits8
         // 
         rbDataBits8.AutoSize = true;
         rbDataBits8.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbDataBits8.Location = new Point(185, 23);
         rbDataBits8.Name = "rbDataBits8";
         rbDataBits8.Size = new Size(39, 26);
         rbDataBits8.TabIndex = 2;
         rbDataBits8.TabStop = true;
         rbDataBits8.Text = "8";
         rbDataBits8.UseVisualStyleBackColor = true;
         rbDataBits8.CheckedChanged += new EventHandler(rbDataBits8_Click);
         // 
         // rbDataBits7
         // 
         rbDataBits7.AutoSize = true;
         rbDataBits7.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbDataBits7.Location = new Point(85, 23);
         rbDataBits7.Name = "rbDataBits7";
         rbDataBits7.Size = new Size(39, 26);
         rbDataBits7.TabIndex = 0;
         rbDataBits7.TabStop = true;
         rbDataBits7.Text = "7";
         rbDataBits7.UseVisualStyleBackColor = true;
         rbDataBits7.CheckedChanged += new EventHandler(rbDataBits7_Click);
         // 
         // groupBox4
         // 
         groupBox4.Controls.Add(rbStopBits2);
         groupBox4.Controls.Add(rbStopBits1);
         groupBox4.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox4.Location = new Point(1285, 94);
         groupBox4.Name = "groupBox4";
         groupBox4.Size = new Size(183, 55);
         groupBox4.TabIndex = 6;
         groupBox4.TabStop = false;
         groupBox4.Text = "Stop Bits:";
         // 
         // rbStopBits2
         // 
         rbStopBits2.AutoSize = true;
         rbStopBits2.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbStopBits2.Location = new Point(107, 23);
         rbStopBits2.Name = "rbStopBits2";
         rbStopBits2.Size = new Size(39, 26);
         rbStopBits2.TabIndex = 2;
         rbStopBits2.TabStop = true;
         rbStopBits2.Text = "2";
         rbStopBits2.UseVisualStyleBackColor = true;
         rbStopBits2.CheckedChanged += new EventHandler(rbStopBits2_Click);
         // 
         // rbStopBits1
         // 
         rbStopBits1.AutoSize = true;
         rbStopBits1.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbStopBits1.Location = new Point(35, 23);
         rbStopBits1.Name = "rbStopBits1";
         rbStopBits1.Size = new Size(39, 26);
         rbStopBits1.TabIndex = 0;
         rbStopBits1.TabStop = true;
         rbStopBits1.Text = "1";
         rbStopBits1.UseVisualStyleBackColor = true;
         rbStopBits1.CheckedChanged += new EventHandler(rbStopBits1_Click);
         // 
         // groupBox5
         // 
         groupBox5.Controls.Add(rbConnectPowerBoth);
         groupBox5.Controls.Add(rbConnectPowerNone);
         groupBox5.Controls.Add(rbConnectPowerRTS);
         groupBox5.Controls.Add(rbConnectPowerDTR);
         groupBox5.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox5.Location = new Point(389, 173);
         groupBox5.Name = "groupBox5";
         groupBox5.Size = new Size(427, 55);
         groupBox5.TabIndex = 7;
         groupBox5.TabStop = false;
         groupBox5.Text = "Connection Power:";
         // 
         // rbConnectPowerBoth
         // 
         rbConnectPowerBoth.AutoSize = true;
         rbConnectPowerBoth.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbConnectPowerBoth.Location = new Point(339, 21);
         rbConnectPowerBoth.Name = "rbConnectPowerBoth";
         rbConnectPowerBoth.Size = new Size(67, 26);
         rbConnectPowerBoth.TabIndex = 4;
         rbConnectPowerBoth.TabStop = true;
         rbConnectPowerBoth.Text = "Both";
         rbConnectPowerBoth.UseVisualStyleBackColor = true;
         rbConnectPowerBoth.CheckedChanged += new EventHandler(rbConnectPowerBoth_CheckedChanged);
         // 
         // rbConnectPowerNone
         // 
         rbConnectPowerNone.AutoSize = true;
         rbConnectPowerNone.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbConnectPowerNone.Location = new Point(35, 21);
         rbConnectPowerNone.Name = "rbConnectPowerNone";
         rbConnectPowerNone.Size = new Size(73, 26);
         rbConnectPowerNone.TabIndex = 2;
         rbConnectPowerNone.TabStop = true;
         rbConnectPowerNone.Text = "None";
         rbConnectPowerNone.UseVisualStyleBackColor = true;
         rbConnectPowerNone.CheckedChanged += new EventHandler(rbConnectPowerNone_Click);
         // 
         // rbConnectPowerRTS
         // 
         rbConnectPowerRTS.AutoSize = true;
         rbConnectPowerRTS.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbConnectPowerRTS.Location = new Point(149, 21);
         rbConnectPowerRTS.Name = "rbConnectPowerRTS";
         rbConnectPowerRTS.Size = new Size(67, 26);
         rbConnectPowerRTS.TabIndex = 0;
         rbConnectPowerRTS.TabStop = true;
         rbConnectPowerRTS.Text = "RTS";
         rbConnectPowerRTS.UseVisualStyleBackColor = true;
         rbConnectPowerRTS.CheckedChanged += new EventHandler(rbConnectPowerRTS_Click);
         // 
         // rbConnectPowerDTR
         // 
         rbConnectPowerDTR.AutoSize = true;
         rbConnectPowerDTR.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbConnectPowerDTR.Location = new Point(243, 21);
         rbConnectPowerDTR.Name = "rbConnectPowerDTR";
         rbConnectPowerDTR.Size = new Size(68, 26);
         rbConnectPowerDTR.TabIndex = 3;
         rbConnectPowerDTR.TabStop = true;
         rbConnectPowerDTR.Text = "DTR";
         rbConnectPowerDTR.UseVisualStyleBackColor = true;
         rbConnectPowerDTR.CheckedChanged += new EventHandler(rbConnectPowerDTR_Click);
         // 
         // groupBox6
         // 
         groupBox6.Controls.Add(rbPollingRate100ms);
         groupBox6.Controls.Add(rbPollingRate500ms);
         groupBox6.Controls.Add(rbPollingRate2sec);
         groupBox6.Controls.Add(rbPollingRate10sec);
         groupBox6.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox6.Location = new Point(887, 173);
         groupBox6.Name = "groupBox6";
         groupBox6.Size = new Size(581, 55);
         groupBox6.TabIndex = 8;
         groupBox6.TabStop = false;
         groupBox6.Text = "Radio Polling Rate:";
         // 
         // rbPollingRate100ms
         // 
         rbPollingRate100ms.AutoSize = true;
         rbPollingRate100ms.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbPollingRate100ms.Location = new Point(42, 21);
         rbPollingRate100ms.Name = "rbPollingRate100ms";
         rbPollingRate100ms.Size = new Size(92, 26);
         rbPollingRate100ms.TabIndex = 2;
         rbPollingRate100ms.TabStop = true;
         rbPollingRate100ms.Text = "100 ms";
         rbPollingRate100ms.UseVisualStyleBackColor = true;
         rbPollingRate100ms.CheckedChanged += new EventHandler(rbPollingRate100ms_CheckedChanged);
         rbPollingRate100ms.Click += new EventHandler(rbPollingRate100ms_Click);
         // 
         // rbPollingRate500ms
         // 
         rbPollingRate500ms.AutoSize = true;
         rbPollingRate500ms.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbPollingRate500ms.Location = new Point(203, 21);
         rbPollingRate500ms.Name = "rbPollingRate500ms";
         rbPollingRate500ms.Size = new Size(92, 26);
         rbPollingRate500ms.TabIndex = 0;
         rbPollingRate500ms.TabStop = true;
         rbPollingRate500ms.Text = "500 ms";
         rbPollingRate500ms.UseVisualStyleBackColor = true;
         rbPollingRate500ms.CheckedChanged += new EventHandler(rbPollingRate500ms_CheckedChanged);
         rbPollingRate500ms.Click += new EventHandler(rbPollingRate500ms_Click);
         // 
         // rbPollingRate2sec
         // 
         rbPollingRate2sec.AutoSize = true;
         rbPollingRate2sec.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbPollingRate2sec.Location = new Point(340, 21);
         rbPollingRate2sec.Name = "rbPollingRate2sec";
         rbPollingRate2sec.Size = new Size(75, 26);
         rbPollingRate2sec.TabIndex = 3;
         rbPollingRate2sec.TabStop = true;
         rbPollingRate2sec.Text = "2 sec";
         rbPollingRate2sec.UseVisualStyleBackColor = true;
         rbPollingRate2sec.CheckedChanged += new EventHandler(rbPollingRate2sec_CheckedChanged);
         rbPollingRate2sec.Click += new EventHandler(rbPollingRate2sec_Click);
         // 
         // groupBox7
         // 
         groupBox7.Controls.Add(chkFrequencyAllModes);
         groupBox7.Controls.Add(rbModeDetermineByRig);
         groupBox7.Controls.Add(rbModeDetermineByFrequency);
         groupBox7.Controls.Add(rbModeDetermineByDontUse);
         groupBox7.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         groupBox7.Location = new Point(389, 257);
         groupBox7.Name = "groupBox7";
         groupBox7.Size = new Size(427, 93);
         groupBox7.TabIndex = 9;
         groupBox7.TabStop = false;
         groupBox7.Text = "Mode Determined By:";
         // 
         // chkFrequencyAllModes
         // 
         chkFrequencyAllModes.AutoSize = true;
         chkFrequencyAllModes.Enabled = false;
         chkFrequencyAllModes.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkFrequencyAllModes.Location = new Point(33, 64);
         chkFrequencyAllModes.Name = "chkFrequencyAllModes";
         chkFrequencyAllModes.Size = new Size(351, 22);
         chkFrequencyAllModes.TabIndex = 279;
         chkFrequencyAllModes.Text = "Mode by Frequency: Return All Mapped Modes";
         chkFrequencyAllModes.UseVisualStyleBackColor = true;
         chkFrequencyAllModes.CheckedChanged += new EventHandler(chkFrequencyAllModes_CheckedChanged);
         // 
         // rbModeDetermineByRig
         // 
         rbModeDetermineByRig.AutoSize = true;
         rbModeDetermineByRig.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbModeDetermineByRig.Location = new Point(35, 23);
         rbModeDetermineByRig.Name = "rbModeDetermineByRig";
         rbModeDetermineByRig.Size = new Size(57, 26);
         rbModeDetermineByRig.TabIndex = 2;
         rbModeDetermineByRig.TabStop = true;
         rbModeDetermineByRig.Text = "Rig";
         rbModeDetermineByRig.UseVisualStyleBackColor = true;
         rbModeDetermineByRig.CheckedChanged += new EventHandler(rbModeDetermineByRig_CheckedChanged);
         rbModeDetermineByRig.Click += new EventHandler(rbModeDetermineByRig_Click);
         // 
         // rbModeDetermineByFrequency
         // 
         rbModeDetermineByFrequency.AutoSize = true;
         rbModeDetermineByFrequency.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbModeDetermineByFrequency.Location = new Point(137, 23);
         rbModeDetermineByFrequency.Name = "rbModeDetermineByFrequency";
         rbModeDetermineByFrequency.Size = new Size(118, 26);
         rbModeDetermineByFrequency.TabIndex = 0;
         rbModeDetermineByFrequency.TabStop = true;
         rbModeDetermineByFrequency.Text = "Frequency";
         rbModeDetermineByFrequency.UseVisualStyleBackColor = true;
         rbModeDetermineByFrequency.CheckedChanged += new EventHandler(rbModeDetermineByFrequency_CheckedChanged);
         rbModeDetermineByFrequency.Click += new EventHandler(rbModeDetermineByFrequency_Click);
         // 
         // rbModeDetermineByDontUse
         // 
         rbModeDetermineByDontUse.AutoSize = true;
         rbModeDetermineByDontUse.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         rbModeDetermineByDontUse.Location = new Point(294, 23);
         rbModeDetermineByDontUse.Name = "rbModeDetermineByDontUse";
         rbModeDetermineByDontUse.Size = new Size(111, 26);
         rbModeDetermineByDontUse.TabIndex = 3;
         rbModeDetermineByDontUse.TabStop = true;
         rbModeDetermineByDontUse.Text = "Don't Use";
         rbModeDetermineByDontUse.UseVisualStyleBackColor = true;
         rbModeDetermineByDontUse.CheckedChanged += new EventHandler(rbModeDetermineByDontUse_CheckedChanged);
         rbModeDetermineByDontUse.Click += new EventHandler(rbModeDetermineByDontUse_Click);
         // 
         // chkUseFrequency
         // 
         chkUseFrequency.AutoSize = true;
         chkUseFrequency.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkUseFrequency.Location = new Point(887, 234);
         chkUseFrequency.Name = "chkUseFrequency";
         chkUseFrequency.Size = new Size(232, 22);
         chkUseFrequency.TabIndex = 28;
         chkUseFrequency.Text = "Use Frequency on Main Form";
         chkUseFrequency.UseVisualStyleBackColor = true;
         chkUseFrequency.CheckedChanged += new EventHandler(chkUseFrequency_CheckedChanged);
         // 
         // chkConvertToHex
         // 
         chkConvertToHex.AutoSize = true;
         chkConvertToHex.Enabled = false;
         chkConvertToHex.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkConvertToHex.Location = new Point(1164, 234);
         chkConvertToHex.Name = "chkConvertToHex";
         chkConvertToHex.Size = new Size(206, 22);
         chkConvertToHex.TabIndex = 29;
         chkConvertToHex.Text = "Convert Command to Hex";
         chkConvertToHex.UseVisualStyleBackColor = true;
         chkConvertToHex.CheckedChanged += new EventHandler(chkConvertToHex_CheckedChanged);
         // 
         // button1
         // 
         button1.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button1.Location = new Point(652, 581);
         button1.Name = "button1";
         button1.Size = new Size(121, 33);
         button1.TabIndex = 15;
         button1.Text = "&Test";
         button1.UseVisualStyleBackColor = true;
         button1.Click += new EventHandler(button1_Click_1);
         // 
         // lblFrequency
         // 
         lblFrequency.BackColor = Color.Black;
         lblFrequency.BorderStyle = BorderStyle.Fixed3D;
         lblFrequency.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblFrequency.ForeColor = Color.Red;
         lblFrequency.Location = new Point(584, 527);
         lblFrequency.Name = "lblFrequency";
         lblFrequency.Size = new Size(250, 35);
         lblFrequency.TabIndex = 12;
         lblFrequency.TextAlign = ContentAlignment.MiddleCenter;
         // 
         // button2
         // 
         button2.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button2.Location = new Point(1091, 581);
         button2.Name = "button2";
         button2.Size = new Size(113, 33);
         button2.TabIndex = 16;
         button2.Text = "&End Test";
         button2.UseVisualStyleBackColor = true;
         button2.Click += new EventHandler(button2_Click);
         // 
         // button3
         // 
         button3.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button3.Location = new Point(1631, 658);
         button3.Name = "button3";
         button3.Size = new Size(195, 50);
         button3.TabIndex = 26;
         button3.Text = "&Copy Data to Clipboard";
         button3.UseVisualStyleBackColor = true;
         button3.Click += new EventHandler(button3_Click);
         // 
         // textBox1
         // 
         textBox1.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         textBox1.Location = new Point(1484, 39);
         textBox1.Multiline = true;
         textBox1.Name = "textBox1";
         textBox1.ScrollBars = ScrollBars.Vertical;
         textBox1.Size = new Size(346, 509);
         textBox1.TabIndex = 27;
         textBox1.Enter += new EventHandler(textBox1_Enter);
         // 
         // lblMode
         // 
         lblMode.BackColor = Color.Black;
         lblMode.BorderStyle = BorderStyle.Fixed3D;
         lblMode.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblMode.ForeColor = Color.Red;
         lblMode.Location = new Point(1048, 527);
         lblMode.Name = "lblMode";
         lblMode.Size = new Size(203, 35);
         lblMode.TabIndex = 13;
         lblMode.TextAlign = ContentAlignment.MiddleCenter;
         // 
         // label5
         // 
         label5.AutoSize = true;
         label5.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label5.Location = new Point(441, 536);
         label5.Name = "label5";
         label5.Size = new Size(85, 18);
         label5.TabIndex = 12;
         label5.Text = "Frequency:";
         label5.TextAlign = ContentAlignment.TopRight;
         // 
         // label6
         // 
         label6.AutoSize = true;
         label6.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label6.Location = new Point(979, 536);
         label6.Name = "label6";
         label6.Size = new Size(52, 18);
         label6.TabIndex = 14;
         label6.Text = "Mode:";
         // 
         // label7
         // 
         label7.BackColor = Color.Black;
         label7.Location = new Point(11, 617);
         label7.Name = "label7";
         label7.Size = new Size(1823, 1);
         label7.TabIndex = 27;
         label7.Text = "label7";
         // 
         // lblBufferRaw
         // 
         lblBufferRaw.BackColor = Color.Black;
         lblBufferRaw.BorderStyle = BorderStyle.Fixed3D;
         lblBufferRaw.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblBufferRaw.ForeColor = Color.Red;
         lblBufferRaw.Location = new Point(369, 640);
         lblBufferRaw.Name = "lblBufferRaw";
         lblBufferRaw.Size = new Size(1253, 35);
         lblBufferRaw.TabIndex = 28;
         lblBufferRaw.TextAlign = ContentAlignment.MiddleCenter;
         // 
         // label8
         // 
         label8.AutoSize = true;
         label8.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label8.Location = new Point(60, 649);
         label8.Name = "label8";
         label8.Size = new Size(201, 18);
         label8.TabIndex = 29;
         label8.Text = "Unprocessed data returned:";
         // 
         // lblConvertFromHex
         // 
         lblConvertFromHex.AutoSize = true;
         lblConvertFromHex.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         lblConvertFromHex.Location = new Point(114, 690);
         lblConvertFromHex.Name = "lblConvertFromHex";
         lblConvertFromHex.Size = new Size(147, 18);
         lblConvertFromHex.TabIndex = 31;
         lblConvertFromHex.Text = "Converted from hex:";
         // 
         // lblHexConversion
         // 
         lblHexConversion.BackColor = Color.Black;
         lblHexConversion.BorderStyle = BorderStyle.Fixed3D;
         lblHexConversion.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblHexConversion.ForeColor = Color.Red;
         lblHexConversion.Location = new Point(369, 681);
         lblHexConversion.Name = "lblHexConversion";
         lblHexConversion.Size = new Size(1253, 35);
         lblHexConversion.TabIndex = 30;
         lblHexConversion.TextAlign = ContentAlignment.MiddleCenter;
         // 
         // label9
         // 
         label9.AutoSize = true;
         label9.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         label9.Location = new Point(1495, 18);
         label9.Margin = new Padding(4, 0, 4, 0);
         label9.Name = "label9";
         label9.Size = new Size(103, 19);
         label9.TabIndex = 27;
         label9.Text = "Description:";
         // 
         // label10
         // 
         label10.BackColor = Color.Black;
         label10.Location = new Point(13, 736);
         label10.Name = "label10";
         label10.Size = new Size(1823, 1);
         label10.TabIndex = 33;
         label10.Text = "label10";
         // 
         // label11
         // 
         label11.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label11.Location = new Point(1297, 749);
         label11.Name = "label11";
         label11.Size = new Size(506, 89);
         label11.TabIndex = 34;
         label11.Text = resources.GetString("label11.Text");
         // 
         // textBox2
         // 
         textBox2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         textBox2.Location = new Point(1409, 844);
         textBox2.Name = "textBox2";
         textBox2.Size = new Size(105, 26);
         textBox2.TabIndex = 17;
         textBox2.Text = "21.446";
         textBox2.TextAlign = HorizontalAlignment.Center;
         textBox2.KeyPress += new KeyPressEventHandler(textBox2_KeyPress);
         // 
         // label12
         // 
         label12.AutoSize = true;
         label12.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label12.Location = new Point(1297, 847);
         label12.Name = "label12";
         label12.Size = new Size(85, 18);
         label12.TabIndex = 17;
         label12.Text = "Frequency:";
         // 
         // btnSend
         // 
         btnSend.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnSend.Location = new Point(1544, 841);
         btnSend.Name = "btnSend";
         btnSend.Size = new Size(95, 31);
         btnSend.TabIndex = 18;
         btnSend.Text = "&Send";
         btnSend.UseVisualStyleBackColor = true;
         btnSend.Click += new EventHandler(btnSend_Click);
         // 
         // lblPollingRig
         // 
         lblPollingRig.BackColor = Color.Blue;
         lblPollingRig.BorderStyle = BorderStyle.Fixed3D;
         lblPollingRig.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblPollingRig.ForeColor = Color.White;
         lblPollingRig.Location = new Point(848, 577);
         lblPollingRig.Name = "lblPollingRig";
         lblPollingRig.Size = new Size(166, 36);
         lblPollingRig.TabIndex = 38;
         lblPollingRig.Text = "Polling Rig!";
         lblPollingRig.TextAlign = ContentAlignment.MiddleCenter;
         lblPollingRig.Visible = false;
         lblPollingRig.Click += new EventHandler(lblPollingRig_Click);
         // 
         // lblIcomMessage
         // 
         lblIcomMessage.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         lblIcomMessage.Location = new Point(391, 353);
         lblIcomMessage.Name = "lblIcomMessage";
         lblIcomMessage.Size = new Size(427, 73);
         lblIcomMessage.TabIndex = 39;
         lblIcomMessage.Text = "Icom users change the 64 in the string to the ID of your rig.";
         lblIcomMessage.TextAlign = ContentAlignment.MiddleLeft;
         lblIcomMessage.Visible = false;
         // 
         // btnCW
         // 
         btnCW.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnCW.Location = new Point(1294, 879);
         btnCW.Name = "btnCW";
         btnCW.Size = new Size(55, 30);
         btnCW.TabIndex = 19;
         btnCW.Text = "CW";
         btnCW.UseVisualStyleBackColor = true;
         btnCW.Click += new EventHandler(btnCW_Click);
         // 
         // btnLSB
         // 
         btnLSB.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnLSB.Location = new Point(1406, 879);
         btnLSB.Name = "btnLSB";
         btnLSB.Size = new Size(55, 30);
         btnLSB.TabIndex = 21;
         btnLSB.Text = "LSB";
         btnLSB.UseVisualStyleBackColor = true;
         btnLSB.Click += new EventHandler(btnLSB_Click);
         // 
         // btnUSB
         // 
         btnUSB.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnUSB.Location = new Point(1350, 879);
         btnUSB.Name = "btnUSB";
         btnUSB.Size = new Size(55, 30);
         btnUSB.TabIndex = 20;
         btnUSB.Text = "USB";
         btnUSB.UseVisualStyleBackColor = true;
         btnUSB.Click += new EventHandler(btnUSB_Click);
         // 
         // brnAM
         // 
         brnAM.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         brnAM.Location = new Point(1462, 879);
         brnAM.Name = "brnAM";
         brnAM.Size = new Size(55, 30);
         brnAM.TabIndex = 22;
         brnAM.Text = "AM";
         brnAM.UseVisualStyleBackColor = true;
         brnAM.Click += new EventHandler(brnAM_Click);
         // 
         // btnFM
         // 
         btnFM.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnFM.Location = new Point(1518, 879);
         btnFM.Name = "btnFM";
         btnFM.Size = new Size(55, 30);
         btnFM.TabIndex = 23;
         btnFM.Text = "FM";
         btnFM.UseVisualStyleBackColor = true;
         btnFM.Click += new EventHandler(btnFM_Click);
         // 
         // btnRTTY
         // 
         btnRTTY.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnRTTY.Location = new Point(1574, 879);
         btnRTTY.Name = "btnRTTY";
         btnRTTY.Size = new Size(65, 30);
         btnRTTY.TabIndex = 24;
         btnRTTY.Text = "RTTY";
         btnRTTY.UseVisualStyleBackColor = true;
         btnRTTY.Click += new EventHandler(btnRTTY_Click);
         // 
         // chkChangeBandOnRigFromSoftwareMenu
         // 
         chkChangeBandOnRigFromSoftwareMenu.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkChangeBandOnRigFromSoftwareMenu.Location = new Point(1261, 539);
         chkChangeBandOnRigFromSoftwareMenu.Name = "chkChangeBandOnRigFromSoftwareMenu";
         chkChangeBandOnRigFromSoftwareMenu.Size = new Size(217, 75);
         chkChangeBandOnRigFromSoftwareMenu.TabIndex = 46;
         chkChangeBandOnRigFromSoftwareMenu.Text = "Change band on rig when changing bands with software";
         chkChangeBandOnRigFromSoftwareMenu.UseVisualStyleBackColor = true;
         chkChangeBandOnRigFromSoftwareMenu.Visible = false;
         chkChangeBandOnRigFromSoftwareMenu.CheckedChanged += new EventHandler(chkChangeBandOnRigFromSoftwareMenu_CheckedChanged);
         // 
         // chkReturnLSBorUSB
         // 
         chkReturnLSBorUSB.AutoSize = true;
         chkReturnLSBorUSB.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkReturnLSBorUSB.Location = new Point(887, 262);
         chkReturnLSBorUSB.Name = "chkReturnLSBorUSB";
         chkReturnLSBorUSB.Size = new Size(152, 22);
         chkReturnLSBorUSB.TabIndex = 30;
         chkReturnLSBorUSB.Text = "Return LSB / USB";
         chkReturnLSBorUSB.UseVisualStyleBackColor = true;
         chkReturnLSBorUSB.CheckedChanged += new EventHandler(chkReturnLSBorUSB_CheckedChanged);
         // 
         // linkLabel1
         // 
         linkLabel1.AutoSize = true;
         linkLabel1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         linkLabel1.Location = new Point(1526, 575);
         linkLabel1.Name = "linkLabel1";
         linkLabel1.Size = new Size(256, 18);
         linkLabel1.TabIndex = 25;
         linkLabel1.TabStop = true;
         linkLabel1.Text = "More rig interface help and settings!";
         linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
         // 
         // label13
         // 
         label13.BackColor = Color.Black;
         label13.Location = new Point(2, 2);
         label13.Name = "label13";
         label13.Size = new Size(1, 917);
         label13.TabIndex = 250;
         // 
         // label14
         // 
         label14.BackColor = Color.Black;
         label14.Location = new Point(1835, 2);
         label14.Name = "label14";
         label14.Size = new Size(1, 917);
         label14.TabIndex = 251;
         // 
         // label15
         // 
         label15.BackColor = Color.Black;
         label15.Location = new Point(2, 2);
         label15.Name = "label15";
         label15.Size = new Size(1834, 1);
         label15.TabIndex = 252;
         // 
         // label16
         // 
         label16.BackColor = Color.Black;
         label16.Location = new Point(2, 918);
         label16.Name = "label16";
         label16.Size = new Size(1834, 1);
         label16.TabIndex = 253;
         // 
         // chkImmediateFrequencyChangeCommands
         // 
         chkImmediateFrequencyChangeCommands.AutoSize = true;
         chkImmediateFrequencyChangeCommands.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkImmediateFrequencyChangeCommands.Location = new Point(1164, 262);
         chkImmediateFrequencyChangeCommands.Name = "chkImmediateFrequencyChangeCommands";
         chkImmediateFrequencyChangeCommands.Size = new Size(255, 22);
         chkImmediateFrequencyChangeCommands.TabIndex = 256;
         chkImmediateFrequencyChangeCommands.Text = "Immediately Execute Commands";
         chkImmediateFrequencyChangeCommands.UseVisualStyleBackColor = true;
         chkImmediateFrequencyChangeCommands.CheckedChanged += new EventHandler(chkImmediateFrequencyChangeCommands_CheckedChanged);
         // 
         // chkFrequencyFormOnStartup
         // 
         chkFrequencyFormOnStartup.AutoSize = true;
         chkFrequencyFormOnStartup.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkFrequencyFormOnStartup.Location = new Point(887, 290);
         chkFrequencyFormOnStartup.Name = "chkFrequencyFormOnStartup";
         chkFrequencyFormOnStartup.Size = new Size(318, 22);
         chkFrequencyFormOnStartup.TabIndex = 257;
         chkFrequencyFormOnStartup.Text = "Show Frequency Change Form on Startup";
         chkFrequencyFormOnStartup.UseVisualStyleBackColor = true;
         chkFrequencyFormOnStartup.CheckedChanged += new EventHandler(chkFrequencyFormOnStartup_CheckedChanged);
         // 
         // button5
         // 
         button5.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button5.Location = new Point(12, 568);
         button5.Name = "button5";
         button5.Size = new Size(169, 33);
         button5.TabIndex = 258;
         button5.Text = "Save Settings";
         button5.UseVisualStyleBackColor = true;
         button5.Click += new EventHandler(button5_Click);
         // 
         // button6
         // 
         button6.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         button6.Location = new Point(200, 568);
         button6.Name = "button6";
         button6.Size = new Size(169, 33);
         button6.TabIndex = 259;
         button6.Text = "Load Settings";
         button6.UseVisualStyleBackColor = true;
         button6.Click += new EventHandler(button6_Click);
         // 
         // chkDontSendCWMode
         // 
         chkDontSendCWMode.AutoSize = true;
         chkDontSendCWMode.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkDontSendCWMode.Location = new Point(887, 318);
         chkDontSendCWMode.Name = "chkDontSendCWMode";
         chkDontSendCWMode.Size = new Size(483, 22);
         chkDontSendCWMode.TabIndex = 260;
         chkDontSendCWMode.Text = "Don't Send CW Mode Change if on CW (so CW filters won't reset)";
         chkDontSendCWMode.UseVisualStyleBackColor = true;
         chkDontSendCWMode.CheckedChanged += new EventHandler(chkDontSendCWMode_CheckedChanged);
         // 
         // lblN3FJPAPI
         // 
         lblN3FJPAPI.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         lblN3FJPAPI.Location = new Point(391, 353);
         lblN3FJPAPI.Name = "lblN3FJPAPI";
         lblN3FJPAPI.Size = new Size(427, 73);
         lblN3FJPAPI.TabIndex = 261;
         lblN3FJPAPI.Text = "Another FENVIDEX Software program must be interfaced directly to your rig and that program's API must be enabled (Settings > API)";
         lblN3FJPAPI.TextAlign = ContentAlignment.MiddleLeft;
         lblN3FJPAPI.Visible = false;
         // 
         // btnTX
         // 
         btnTX.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnTX.Location = new Point(1652, 879);
         btnTX.Name = "btnTX";
         btnTX.Size = new Size(55, 30);
         btnTX.TabIndex = 262;
         btnTX.Text = "TX";
         btnTX.UseVisualStyleBackColor = true;
         btnTX.Click += new EventHandler(btnTX_Click);
         // 
         // btnRX
         // 
         btnRX.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnRX.Location = new Point(1711, 879);
         btnRX.Name = "btnRX";
         btnRX.Size = new Size(55, 30);
         btnRX.TabIndex = 263;
         btnRX.Text = "RX";
         btnRX.UseVisualStyleBackColor = true;
         btnRX.Click += new EventHandler(btnRX_Click);
         // 
         // txtRig1
         // 
         txtRig1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtRig1.Location = new Point(69, 786);
         txtRig1.Name = "txtRig1";
         txtRig1.Size = new Size(250, 21);
         txtRig1.TabIndex = 264;
         txtRig1.TextChanged += new EventHandler(txtRig1_TextChanged);
         txtRig1.Leave += new EventHandler(txtRig1_Leave);
         // 
         // txtRig2
         // 
         txtRig2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtRig2.Location = new Point(69, 817);
         txtRig2.Name = "txtRig2";
         txtRig2.Size = new Size(250, 21);
         txtRig2.TabIndex = 265;
         txtRig2.TextChanged += new EventHandler(txtRig2_TextChanged);
         txtRig2.Leave += new EventHandler(txtRig2_Leave);
         // 
         // label17
         // 
         label17.AutoSize = true;
         label17.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label17.Location = new Point(14, 786);
         label17.Name = "label17";
         label17.Size = new Size(49, 18);
         label17.TabIndex = 266;
         label17.Text = "Rig 1:";
         // 
         // label18
         // 
         label18.AutoSize = true;
         label18.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label18.Location = new Point(14, 817);
         label18.Name = "label18";
         label18.Size = new Size(49, 18);
         label18.TabIndex = 267;
         label18.Text = "Rig 2:";
         // 
         // btnBrowseR1
         // 
         btnBrowseR1.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnBrowseR1.Location = new Point(325, 781);
         btnBrowseR1.Name = "btnBrowseR1";
         btnBrowseR1.Size = new Size(89, 28);
         btnBrowseR1.TabIndex = 268;
         btnBrowseR1.Text = "Browse";
         btnBrowseR1.UseVisualStyleBackColor = true;
         btnBrowseR1.Click += new EventHandler(btnBrowseR1_Click);
         // 
         // btnBrowseR2
         // 
         btnBrowseR2.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnBrowseR2.Location = new Point(325, 815);
         btnBrowseR2.Name = "btnBrowseR2";
         btnBrowseR2.Size = new Size(89, 28);
         btnBrowseR2.TabIndex = 269;
         btnBrowseR2.Text = "Browse";
         btnBrowseR2.UseVisualStyleBackColor = true;
         btnBrowseR2.Click += new EventHandler(btnBrowseR2_Click);
         // 
         // label19
         // 
         label19.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         label19.Location = new Point(13, 749);
         label19.Name = "label19";
         label19.Size = new Size(418, 26);
         label19.TabIndex = 270;
         label19.Text = "Multi Radio Configuration: (Main Form Ctrl + X)";
         // 
         // brnMRHelp
         // 
         brnMRHelp.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         brnMRHelp.Location = new Point(68, 882);
         brnMRHelp.Name = "brnMRHelp";
         brnMRHelp.Size = new Size(118, 33);
         brnMRHelp.TabIndex = 271;
         brnMRHelp.Text = "Help";
         brnMRHelp.UseVisualStyleBackColor = true;
         brnMRHelp.Click += new EventHandler(brnMRHelp_Click);
         // 
         // btnMRTest
         // 
         btnMRTest.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnMRTest.Location = new Point(200, 882);
         btnMRTest.Name = "btnMRTest";
         btnMRTest.Size = new Size(213, 33);
         btnMRTest.TabIndex = 272;
         btnMRTest.Text = "Test Swap";
         btnMRTest.UseVisualStyleBackColor = true;
         btnMRTest.Click += new EventHandler(btnMRTest_Click);
         // 
         // label20
         // 
         label20.BackColor = Color.Black;
         label20.Location = new Point(480, 736);
         label20.Name = "label20";
         label20.Size = new Size(1, 182);
         label20.TabIndex = 273;
         // 
         // label21
         // 
         label21.BackColor = Color.Black;
         label21.Location = new Point(1258, 736);
         label21.Name = "label21";
         label21.Size = new Size(1, 182);
         label21.TabIndex = 274;
         // 
         // chkDontSendModeChange
         // 
         chkDontSendModeChange.AutoSize = true;
         chkDontSendModeChange.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkDontSendModeChange.Location = new Point(887, 345);
         chkDontSendModeChange.Name = "chkDontSendModeChange";
         chkDontSendModeChange.Size = new Size(485, 22);
         chkDontSendModeChange.TabIndex = 275;
         chkDontSendModeChange.Text = "Don't Send Mode Change with Freq (useful when operating digital)";
         chkDontSendModeChange.UseVisualStyleBackColor = true;
         chkDontSendModeChange.CheckedChanged += new EventHandler(chkDontSendModeChange_CheckedChanged);
         // 
         // txtOffset
         // 
         txtOffset.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtOffset.Location = new Point(1373, 373);
         txtOffset.Name = "txtOffset";
         txtOffset.Size = new Size(97, 22);
         txtOffset.TabIndex = 278;
         txtOffset.Text = "0";
         txtOffset.TextAlign = HorizontalAlignment.Center;
         txtOffset.Leave += new EventHandler(txtOffset_Leave);
         // 
         // chkAddOffset
         // 
         chkAddOffset.AutoSize = true;
         chkAddOffset.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkAddOffset.Location = new Point(887, 373);
         chkAddOffset.Name = "chkAddOffset";
         chkAddOffset.Size = new Size(426, 22);
         chkAddOffset.TabIndex = 278;
         chkAddOffset.Text = "Add Offset to Frequency Change (CW && DIG)  Offset (Hz):";
         chkAddOffset.UseVisualStyleBackColor = true;
         chkAddOffset.CheckedChanged += new EventHandler(chkAddOffset_CheckedChanged);
         // 
         // chkInvertKeyboardUpDown
         // 
         chkInvertKeyboardUpDown.AutoSize = true;
         chkInvertKeyboardUpDown.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkInvertKeyboardUpDown.Location = new Point(1164, 401);
         chkInvertKeyboardUpDown.Name = "chkInvertKeyboardUpDown";
         chkInvertKeyboardUpDown.Size = new Size(270, 22);
         chkInvertKeyboardUpDown.TabIndex = 280;
         chkInvertKeyboardUpDown.Text = "Invert Keyboard Tuning Up / Dn + / -";
         chkInvertKeyboardUpDown.UseVisualStyleBackColor = true;
         chkInvertKeyboardUpDown.CheckedChanged += new EventHandler(chkInvertKeyboardUpDown_CheckedChanged);
         // 
         // chkEnableKeyboardTuning
         // 
         chkEnableKeyboardTuning.AutoSize = true;
         chkEnableKeyboardTuning.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkEnableKeyboardTuning.Location = new Point(887, 401);
         chkEnableKeyboardTuning.Name = "chkEnableKeyboardTuning";
         chkEnableKeyboardTuning.Size = new Size(256, 22);
         chkEnableKeyboardTuning.TabIndex = 279;
         chkEnableKeyboardTuning.Text = "Enable Ctrl Key Keyboard Tuning";
         chkEnableKeyboardTuning.UseVisualStyleBackColor = true;
         chkEnableKeyboardTuning.CheckedChanged += new EventHandler(chkEnableKeyboardTuning_CheckedChanged);
         // 
         // btnBrowseR3
         // 
         btnBrowseR3.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         btnBrowseR3.Location = new Point(325, 847);
         btnBrowseR3.Name = "btnBrowseR3";
         btnBrowseR3.Size = new Size(89, 28);
         btnBrowseR3.TabIndex = 283;
         btnBrowseR3.Text = "Browse";
         btnBrowseR3.UseVisualStyleBackColor = true;
         btnBrowseR3.Click += new EventHandler(btnBrowseR3_Click);
         // 
         // label22
         // 
         label22.AutoSize = true;
         label22.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label22.Location = new Point(14, 847);
         label22.Name = "label22";
         label22.Size = new Size(49, 18);
         label22.TabIndex = 282;
         label22.Text = "Rig 3:";
         // 
         // txtRig3
         // 
         txtRig3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtRig3.Location = new Point(69, 849);
         txtRig3.Name = "txtRig3";
         txtRig3.Size = new Size(250, 21);
         txtRig3.TabIndex = 281;
         txtRig3.TextChanged += new EventHandler(textBox3_TextChanged);
         txtRig3.Leave += new EventHandler(txtRig3_Leave);
         // 
         // chkBlockBandOverlap
         // 
         chkBlockBandOverlap.AutoSize = true;
         chkBlockBandOverlap.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkBlockBandOverlap.Location = new Point(887, 429);
         chkBlockBandOverlap.Name = "chkBlockBandOverlap";
         chkBlockBandOverlap.Size = new Size(165, 22);
         chkBlockBandOverlap.TabIndex = 284;
         chkBlockBandOverlap.Text = "Block Band Overlap";
         chkBlockBandOverlap.UseVisualStyleBackColor = true;
         chkBlockBandOverlap.CheckedChanged += new EventHandler(chkBlockBandOverlap_CheckedChanged);
         // 
         // label23
         // 
         label23.AutoSize = true;
         label23.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         label23.Location = new Point(1161, 430);
         label23.Name = "label23";
         label23.Size = new Size(179, 18);
         label23.TabIndex = 285;
         label23.Text = "Transverter Offset (MHz):";
         // 
         // txtTransverterOffset
         // 
         txtTransverterOffset.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         txtTransverterOffset.Location = new Point(1373, 429);
         txtTransverterOffset.Name = "txtTransverterOffset";
         txtTransverterOffset.Size = new Size(97, 22);
         txtTransverterOffset.TabIndex = 285;
         txtTransverterOffset.Text = "0";
         txtTransverterOffset.TextAlign = HorizontalAlignment.Center;
         txtTransverterOffset.TextChanged += new EventHandler(txtTransverterOffset_TextChanged);
         txtTransverterOffset.KeyPress += new KeyPressEventHandler(txtTransverterOffset_KeyPress);
         txtTransverterOffset.Leave += new EventHandler(txtTransverterOffset_Leave);
         // 
         // chkClearOnTuneAway
         // 
         chkClearOnTuneAway.AutoSize = true;
         chkClearOnTuneAway.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         chkClearOnTuneAway.Location = new Point(1253, 290);
         chkClearOnTuneAway.Name = "chkClearOnTuneAway";
         chkClearOnTuneAway.Size = new Size(125, 22);
         chkClearOnTuneAway.TabIndex = 286;
         chkClearOnTuneAway.Text = "Clear On QSY";
         chkClearOnTuneAway.UseVisualStyleBackColor = true;
         chkClearOnTuneAway.CheckedChanged += new EventHandler(chkClearOnTuneAway_CheckedChanged);
         // 
         // frmRigInterface
         // 
         this.AutoScaleMode = AutoScaleMode.None;
         this.ClientSize = new Size(1838, 922);
         this.ControlBox = false;
         this.Controls.Add(chkClearOnTuneAway);
         this.Controls.Add(txtTransverterOffset);
         this.Controls.Add(label23);
         this.Controls.Add(chkBlockBandOverlap);
         this.Controls.Add(btnBrowseR3);
         this.Controls.Add(label22);
         this.Controls.Add(txtRig3);
         this.Controls.Add(chkEnableKeyboardTuning);
         this.Controls.Add(chkInvertKeyboardUpDown);
         this.Controls.Add(chkAddOffset);
         this.Controls.Add(txtOffset);
         this.Controls.Add(chkDontSendModeChange);
         this.Controls.Add(label21);
         this.Controls.Add(label20);
         this.Controls.Add(btnMRTest);
         this.Controls.Add(brnMRHelp);
         this.Controls.Add(label19);
         this.Controls.Add(btnBrowseR2);
         this.Controls.Add(linkLabel1);
         this.Controls.Add(btnBrowseR1);
         this.Controls.Add(label18);
         this.Controls.Add(label17);
         this.Controls.Add(txtRig2);
         this.Controls.Add(txtRig1);
         this.Controls.Add(btnRX);
         this.Controls.Add(btnTX);
         this.Controls.Add(lblN3FJPAPI);
         this.Controls.Add(chkDontSendCWMode);
         this.Controls.Add(button6);
         this.Controls.Add(button5);
         this.Controls.Add(chkFrequencyFormOnStartup);
         this.Controls.Add(chkImmediateFrequencyChangeCommands);
         this.Controls.Add(label16);
         this.Controls.Add(label15);
         this.Controls.Add(label14);
         this.Controls.Add(label13);
         this.Controls.Add(chkReturnLSBorUSB);
         this.Controls.Add(chkChangeBandOnRigFromSoftwareMenu);
         this.Controls.Add(btnRTTY);
         this.Controls.Add(btnFM);
         this.Controls.Add(brnAM);
         this.Controls.Add(btnUSB);
         this.Controls.Add(btnLSB);
         this.Controls.Add(btnCW);
         this.Controls.Add(lblIcomMessage);
         this.Controls.Add(lblPollingRig);
         this.Controls.Add(btnSend);
         this.Controls.Add(label12);
         this.Controls.Add(textBox2);
         this.Controls.Add(label11);
         this.Controls.Add(label10);
         this.Controls.Add(lblConvertFromHex);
         this.Controls.Add(lblHexConversion);
         this.Controls.Add(label8);
         this.Controls.Add(lblBufferRaw);
         this.Controls.Add(label7);
         this.Controls.Add(label6);
         this.Controls.Add(label5);
         this.Controls.Add(lblMode);
         this.Controls.Add(label9);
         this.Controls.Add(textBox1);
         this.Controls.Add(button3);
         this.Controls.Add(button2);
         this.Controls.Add(lblFrequency);
         this.Controls.Add(button1);
         this.Controls.Add(chkConvertToHex);
         this.Controls.Add(chkUseFrequency);
         this.Controls.Add(groupBox7);
         this.Controls.Add(groupBox6);
         this.Controls.Add(groupBox5);
         this.Controls.Add(groupBox4);
         this.Controls.Add(groupBox3);
         this.Controls.Add(groupBox2);
         this.Controls.Add(label3);
         this.Controls.Add(label2);
         this.Controls.Add(txtReadMode);
         this.Controls.Add(txtReadFrequency);
         this.Controls.Add(label1);
         this.Controls.Add(lstRigName);
         this.Controls.Add(groupBox1);
         this.Controls.Add(label4);
         this.Controls.Add(listBoxComPortList);
         this.Controls.Add(btnDone);
         this.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
         this.KeyPreview = true;
         this.Margin = new Padding(4);
         this.Name = "frmRigInterface";
         this.Text = "Rig Interface Setup 2.8    (Ctrl R)";
         this.FormClosing += new FormClosingEventHandler(frmRigInterface_FormClosing);
         this.FormClosed += new FormClosedEventHandler(frmRigInterface_FormClosed);
         this.Load += new EventHandler(frmRigInterface_Load);
         this.ResizeBegin += new EventHandler(frmRigInterface_ResizeBegin);
         this.ResizeEnd += new EventHandler(frmRigInterface_ResizeEnd);
         this.KeyPress += new KeyPressEventHandler(frmRigInterface_KeyPress);
         this.Resize += new EventHandler(frmRigInterface_Resize);
         groupBox1.ResumeLayout(false);
         groupBox1.PerformLayout();
         groupBox2.ResumeLayout(false);
         groupBox2.PerformLayout();
         groupBox3.ResumeLayout(false);
         groupBox3.PerformLayout();
         groupBox4.ResumeLayout(false);
         groupBox4.PerformLayout();
         groupBox5.ResumeLayout(false);
         groupBox5.PerformLayout();
         groupBox6.ResumeLayout(false);
         groupBox6.PerformLayout();
         groupBox7.ResumeLayout(false);
         groupBox7.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
