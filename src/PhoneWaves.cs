/*
 * Plays recorded audio files through NAudio and keys the transmitter for the length of each
 * playback. KeyWhilePlaying picks how it keys: RTS or DTR on a serial port this class opens
 * itself, or transmit and receive requests through RigInterface or the N3FJPAPIClient. The F1 to
 * F12 strings hold either a file path or an "RI:" rig command. ProcessPHFKeys tries SendRICommand
 * first and falls back to NAudioPlay, which calls KeyDown before starting the shared WaveOut
 * device. The PlaybackStopped handler calls KeyUp and, while RepeatOn is set, arms a timer whose
 * tick replays F1. All state is static and shared by every caller.
 */
using NAudio.Wave;
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

namespace ZalleDor
{
    internal class PhoneWaves
    {
        /// <summary>
        /// Keying mode: 1 raises RTS and 2 raises DTR on comPort, and 3 sends transmit and receive
        /// requests through the rig interface when RigName is not "None". Any other value leaves
        /// the transmitter alone. LoadPhoneSettings writes 0 here when the saved text is not a
        /// byte, because TryParse clears its out argument on failure.
        /// </summary>
        public static byte KeyWhilePlaying = 0;
        /// <summary>
        /// Serial port used only for RTS or DTR keying, separate from RigInterface.comPort. KeyDown
        /// opens it on first use, and it stays open between plays until ClosePort runs.
        /// </summary>
        public static System.IO.Ports.SerialPort comPort = new SerialPort();
        public static string comPortName = "";
        public static bool PlayingAudioNow = false;
        public static bool keyingNow = false;
        /// <summary>
        /// While true, the end of a playback or of an "RI:" command arms aTimer to replay F1 after
        /// RepeatDelay seconds. ProcessPHFKeys is the only setter here, and NAudioStop clears it,
        /// which is how a manual stop ends the cycle.
        /// </summary>
        public static bool RepeatOn = false;
        /// <summary>
        /// Repeat gap in seconds, multiplied by 1000 for the timer, so 2.3 gives 2300 ms. Zero or a
        /// negative value disables repeating, because every place that arms the timer requires it
        /// to be above 0.
        /// </summary>
        public static double RepeatDelay = 2.3;
        // NAudio Items
        static System.Timers.Timer aTimer;
        /// <summary>
        /// Each F-key string is either an audio file path or a rig command starting with "RI:". An
        /// empty string makes the key do nothing, and F1 is the only key that repeats.
        /// </summary>
        public static string F1String = "";
        public static string F2String = "";
        public static string F3String = "";
        public static string F4String = "";
        public static string F5String = "";
        public static string F6String = "";
        public static string F7String = "";
        public static string F8String = "";
        public static string F9String = "";
        public static string F10String = "";
        public static string F11String = "";
        public static string F12String = "";
        /// <summary>
        /// WaveOut device number, where -1 selects the default output. NAudioPlay compares it with
        /// the device's current number, so a change takes effect on the next play.
        /// </summary>
        public static int SoundCardSelection = -1;
        static bool Initialized = false;
        static NAudio.Wave.AudioFileReader afr;
        static WaveOut NAudioDevice = new WaveOut();
        public static string LastFilePlayed = "";
        /// <summary>
        /// The label and form from the latest NAudioPlay or ProcessPHFKeys call. The stop handler
        /// and the repeat timer reuse them later for status updates.
        /// </summary>
        static Label statusLabel = new Label();
        static bool statusLabelVisibleOnStop = false;
        static Form FormForThreading = new Form();
        /// <summary>
        /// PlayingAudioNow is set first, so it is true even when the port will not open. That
        /// failure only shows a message, and NAudioPlay still plays the file unkeyed. On the rig
        /// path, SetRigToTransmit runs on its own thread while this caller sleeps 150 ms, so the
        /// transmit request is under way before the audio starts. When RigName is "FENVIDEX API", a
        /// transmit command goes to N3FJPAPIClient instead.
        /// </summary>
        public static void KeyDown()
        {
            PlayingAudioNow = true;
            //PTT routine
            if (KeyWhilePlaying > 0 && KeyWhilePlaying < 3)
            {
                try
                {
                    if (!comPort.IsOpen) // Get the port open
                    {
                        // The CW keyer may hold the same port name. Closing the CW and Winkey
                        // ports first lets the Open below succeed.
                        if (comPortName == CW.comPortName) // In case CW was using the port, try to stop it
                        {
                            CW.ClosePort();
                            Winkey.CloseWinkey();
                        }
                        comPort.PortName = comPortName; // We need to open the port now, set key line and start playing
                        comPort.Open();
                    }
                    if (comPort.IsOpen) // Assume port is still open and send the key line up if rig interface is not running
                    {
                        keyingNow = true;
                        if (KeyWhilePlaying == 1) { comPort.RtsEnable = true; }
                        else if (KeyWhilePlaying == 2) { comPort.DtrEnable = true; }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to open " + comPortName + ".\r\n\r\nMake sure that you have selected a valid port and you are not attempting to share the port with any other function such as rig interface.\r\n\r\n" + ex.Message, "Error Opening Com Port for playing wave files", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            // Rig control routine
            else if (RigInterface.RigName != "None" && KeyWhilePlaying == 3)
            {
                keyingNow = true;
                if (RigInterface.RigName != "FENVIDEX API")
                {
                    Thread tSetRigTransmitThread = new Thread(SetRigTransmitThread);
                    tSetRigTransmitThread.Start();
                    Thread.Sleep(150);
                }
                else
                {
                    N3FJPAPIClient.Send("<CMD><RIGTX></CMD>");
                }
            }
        }
        /// <summary>
        /// Reverses KeyDown. It drops the RTS or DTR line, or asks the rig to receive on a
        /// background thread without the 150 ms wait used when keying. The PTT port stays open for
        /// the next play. keyingNow and PlayingAudioNow are cleared whatever the keying mode.
        /// </summary>
        public static void KeyUp()
        {
            //PTT PlayToContinue Routine
            if (KeyWhilePlaying > 0 && KeyWhilePlaying < 3)
            {
                if (KeyWhilePlaying == 1) { comPort.RtsEnable = false; }
                else if (KeyWhilePlaying == 2) { comPort.DtrEnable = false; }
            }
            // Rig Control Routine
            else if (RigInterface.RigName != "None" && KeyWhilePlaying == 3)
            {
                if (RigInterface.RigName != "FENVIDEX API")
                {
                    Thread tSetRigReceiveThread = new Thread(SetRigReceiveThread);
                    tSetRigReceiveThread.Start();
                }
                else
                {
                    N3FJPAPIClient.Send("<CMD><RIGRX></CMD>");
                }
            }
            keyingNow = false;
            PlayingAudioNow = false;
        }
        public static void ClosePort()
        {
            if (comPort.IsOpen == true) //close com port used for PTT if it is open
            {
                comPort.Close();
            }
        }
        public static void SavePhoneSettings(string path)
        {
            UserPreferencesGeneric p = new UserPreferencesGeneric();
            p.UpdateUserPreferences("Comportname", comPortName);
            p.UpdateUserPreferences("KeyWhilePlaying", KeyWhilePlaying.ToString());
            p.UpdateUserPreferences("RepeatDelay", RepeatDelay.ToString());
            p.UpdateUserPreferences("F1", F1String);
            p.UpdateUserPreferences("F2", F2String);
            p.UpdateUserPreferences("F3", F3String);
            p.UpdateUserPreferences("F4", F4String);
            p.UpdateUserPreferences("F5", F5String);
            p.UpdateUserPreferences("F6", F6String);
            p.UpdateUserPreferences("F7", F7String);
            p.UpdateUserPreferences("F8", F8String);
            p.UpdateUserPreferences("F9", F9String);
            p.UpdateUserPreferences("F10", F10String);
            p.UpdateUserPreferences("F11", F11String);
            p.UpdateUserPreferences("F12", F12String);
            p.UpdateUserPreferences("SoundCardSelection", SoundCardSelection.ToString());
            p.SaveSettingsFile(path);
        }
        /// <summary>
        /// A missing file, or one with at most one entry, leaves every field unchanged. Numbers
        /// that fail to parse become 0, which turns keying and repeating off and selects device 0.
        /// </summary>
        public static void LoadPhoneSettings(string path)
        {
            if (ApplicationPath.FileExists(path))
            {
                UserPreferencesGeneric p = new UserPreferencesGeneric();
                p.LoadSettingsFile(path);
                if (p.preferenceData.Length > 1)
                {
                    comPortName = p.GetUserPerferences("Comportname", "");
                    Byte.TryParse(p.GetUserPerferences("KeyWhilePlaying", ""), out KeyWhilePlaying);
                    double.TryParse(p.GetUserPerferences("RepeatDelay", ""), out RepeatDelay);
                    F1String = p.GetUserPerferences("F1", "");
                    F2String = p.GetUserPerferences("F2", "");
                    F3String = p.GetUserPerferences("F3", "");
                    F4String = p.GetUserPerferences("F4", "");
                    F5String = p.GetUserPerferences("F5", "");
                    F6String = p.GetUserPerferences("F6", "");
                    F7String = p.GetUserPerferences("F7", "");
                    F8String = p.GetUserPerferences("F8", "");
                    F9String = p.GetUserPerferences("F9", "");
                    F10String = p.GetUserPerferences("F10", "");
                    F11String = p.GetUserPerferences("F11", "");
                    F12String = p.GetUserPerferences("F12", "");
                    int.TryParse((p.GetUserPerferences("SoundCardSelection", "")), out SoundCardSelection);
                }
            }
        }
        /// <summary>
        /// Wires the stop handler and creates the repeat timer, once. The 2100 ms interval is
        /// overwritten from RepeatDelay each time the timer is enabled, and nothing here starts it.
        /// </summary>
        public static void InitializeNAudio()
        {
            try
            {
                if (!Initialized)
                {
                    NAudioDevice.PlaybackStopped += device_PlaybackStopped;
                    //timer for repeat if needed
                    aTimer = new System.Timers.Timer(2100);
                    aTimer.Elapsed += OnTimedEvent;
                    Initialized = true;
                }
            }
            catch (Exception e)
            {
                Initialized = false;
                MessageBox.Show(e.Message, "NAudio Initialization Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Returns true once playback has started. It returns false when NAudio cannot be set up,
        /// the file is empty or missing, or an exception occurs. A file already playing is stopped
        /// first, which also clears RepeatOn. The exception path calls KeyUp so the transmitter is
        /// not left keyed.
        /// </summary>
        public static bool NAudioPlay(string file, Form f, Label l, bool lblVisibleOnStop = false)
        {
            try
            {
                if (!Initialized) { InitializeNAudio(); }
                if (!Initialized) { return false; }
                if (file.Length > 0 && ApplicationPath.FileExists(file))
                {
                    if (NAudioDevice.PlaybackState == PlaybackState.Playing) { NAudioStop(); Application.DoEvents(); }
                    KeyDown();
                    statusLabel = l;
                    FormForThreading = f;
                    FormFunctions.SetControlVisibility(FormForThreading, statusLabel, true);
                    FormFunctions.SetTextToControl(FormForThreading, statusLabel, "Playing\r\n" + StringFunctions.GetFileNameFromFilePath(file), 0, true);
                    statusLabelVisibleOnStop = lblVisibleOnStop;
                    // The reader is rebuilt only when the file or the output device changed.
                    // Playing the same file twice on device 0 reuses one reader. Switching
                    // SoundCardSelection to 1 releases it, sets the new device and calls Init
                    // again.
                    if (LastFilePlayed != file || NAudioDevice.DeviceNumber != SoundCardSelection) { ReleaseNAudioResource(); NAudioDevice.DeviceNumber = SoundCardSelection; afr = new NAudio.Wave.AudioFileReader(file); NAudioDevice.Init(afr); LastFilePlayed = file; }
                    // Rewinds the reused reader, so a second play of the same file starts from the
                    // beginning instead of at the end.
                    afr.Position = 0;
                    NAudioDevice.Play();
                    return true;
                }
                else
                {
                    PlayingAudioNow = false;
                    MessageBox.Show("Unable to find:\r\n\r\n" + file, "Audio File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            catch (Exception e)
            {
                KeyUp();
                PlayingAudioNow = false;
                MessageBox.Show("Unable to play:\r\n\r\n" + file + "\r\n\r\n" + e.Message, "Unable to Play Audio File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
        /// <summary>
        /// Unkeys and clears RepeatOn before stopping the device, so no replay is scheduled.
        /// Stopping also raises PlaybackStopped, whose handler calls KeyUp again and updates the
        /// label.
        /// </summary>
        public static void NAudioStop()
        {
            try
            {
                KeyUp();
                RepeatOn = false;
                if (Initialized) { NAudioDevice.Stop(); }
                if (!statusLabelVisibleOnStop) { FormFunctions.SetControlVisibility(FormForThreading, statusLabel, false); }
                // Can't do much if the Threaded Calls throw exceptions
            }
            catch { }
        }
        /// <summary>
        /// Runs whether the file ended or NAudioStop was called. If RepeatOn is still set and
        /// RepeatDelay is positive, it schedules the next F1 play; a RepeatDelay of 2.3 waits 2300
        /// ms. NAudioStop clears RepeatOn before stopping, so a manual stop schedules nothing.
        /// </summary>
        private static void device_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            try
            {
                KeyUp();
                if (RepeatOn && RepeatDelay > 0)
                {
                    aTimer.Interval = RepeatDelay * 1000;
                    aTimer.Enabled = true;
                }
                if (!statusLabelVisibleOnStop) { FormFunctions.SetControlVisibility(FormForThreading, statusLabel, false); }
                else { FormFunctions.SetTextToControl(FormForThreading, statusLabel, "Player Status"); }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error on NAudio Device Playback Stopped Callback", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Disabling the timer first makes each arming fire once. RepeatOn is checked again because
        /// a stop during the wait clears it. F1 is then sent as a rig command or replayed as a file
        /// with the label settings of the last play.
        /// </summary>
        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            try
            {
                aTimer.Enabled = false;
                if (RepeatOn)
                {
                    if (!SendRICommand(F1String)) { NAudioPlay(F1String, FormForThreading, statusLabel, statusLabelVisibleOnStop); }
                }
            }
            catch { }
        }
        public static void ReleaseNAudioResource(bool showmessage = true)
        {
            try
            {
                if (afr != null) { afr.Close(); LastFilePlayed = ""; Application.DoEvents(); }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The form and label are stored before the lookup. Unknown key names and empty strings do
        /// nothing. A string that is not an "RI:" command is played as a file, and errors are
        /// swallowed.
        /// </summary>
        public static void ProcessPHFKeys(string FKey, Form f, Label l)
        {
            try
            {
                FormForThreading = f;
                statusLabel = l;
                string tString = "";
                if (FKey == "F1")
                {
                    tString = F1String;
                    // The stop must come before RepeatOn is set, because NAudioStop clears
                    // RepeatOn. In the other order, the new repeat cycle would be cancelled at
                    // once.
                    if (RepeatDelay > 0) { if (NAudioDevice.PlaybackState == PlaybackState.Playing) { NAudioStop(); Application.DoEvents(); } RepeatOn = true; }
                }
                else if (FKey == "F2") { tString = F2String; }
                else if (FKey == "F3") { tString = F3String; }
                else if (FKey == "F4") { tString = F4String; }
                else if (FKey == "F5") { tString = F5String; }
                else if (FKey == "F6") { tString = F6String; }
                else if (FKey == "F7") { tString = F7String; }
                else if (FKey == "F8") { tString = F8String; }
                else if (FKey == "F9") { tString = F9String; }
                else if (FKey == "F10") { tString = F10String; }
                else if (FKey == "F11") { tString = F11String; }
                else if (FKey == "F12") { tString = F12String; }
                if (tString.Length > 0)
                {
                    if (!SendRICommand(tString)) { NAudioPlay(tString, FormForThreading, statusLabel); }
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns true for an "RI:" command and sends the text after the prefix to the rig, so
        /// "RI:FA;" sends "FA;". The text is converted from hex pairs when
        /// RigInterface.ConvertCommandToHex is set. The length check keeps Substring from throwing
        /// on short strings. When repeating, it arms the same timer a played file would,
        /// initializing NAudio first because that is where the timer is created.
        /// </summary>
        public static bool SendRICommand(string s)
        {
            if (s.Length > 2 && s.Substring(0, 3) == "RI:")
            {
                RigInterface.SendRigAPICommand(s.Substring(3), RigInterface.ConvertCommandToHex);
                if (RepeatOn && RepeatDelay > 0)
                {
                    if (!Initialized) { InitializeNAudio(); }
                    aTimer.Interval = RepeatDelay * 1000;
                    aTimer.Enabled = true;
                }
                return true;
            }
            else { return false; }
        }
        /// <summary>
        /// Thread bodies for KeyDown and KeyUp. Passing false keeps the buffer clearing and 500 ms
        /// pause of the rig methods, which then block this worker thread instead of the caller.
        /// </summary>
        static void SetRigTransmitThread()
        {
            RigInterface.SetRigToTransmit(false);
        }
        static void SetRigReceiveThread()
        {
            RigInterface.SetRigToReceive(false);
        }
    }
}
