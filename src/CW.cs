/*
 * Turns text into timed on/off keying of a serial port's RTS or DTR line, or hands it to an
 * external keyer or an API client, for sending Morse code from function-key messages and keyboard
 * input. SendBuffer is the entry point. It routes "RI:" strings to the rig and forwards text
 * elsewhere for KeyingOption 3 or 4. Otherwise it appends to the shared CWBuffer and runs
 * LoopThroughBuffer, which feeds one character at a time through sendCharacter and
 * TransmitCharacterArray, timing each unit with Delay. All state is static, and
 * Application.DoEvents calls inside the send loop let UI handlers re-enter SendBuffer or
 * StopSendingNow mid-message to append to, trim or abort the queue. Settings persist through
 * LoadCWSettings and SaveCWSettings, and two events report a finished message and saved settings.
 */
namespace ZalleDor
{
    using System;
    using System.IO.Ports;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Threading;
    using System.Timers;
    using System.Runtime.Remoting.Lifetime;



    class CW
    {
        /// <summary>
        /// The one port is shared by keying in KeyDown and KeyUp and by the linear line in
        /// LinearKeydownUpdate. OpenPort sets its name from comPortName before opening it.
        /// </summary>
        public static SerialPort comPort = new SerialPort();
        public delegate void SendingComplete();
        public delegate void SettingsUpdated();
        /// <summary>
        /// Raised through OnCompletedSending when LoopThroughBuffer finishes a message normally.
        /// </summary>
        public static event SendingComplete CompletedSending;
        /// <summary>
        /// Raised through OnSettingsUpdated after SaveCWSettings has written the file.
        /// </summary>
        public static event SettingsUpdated UpdatedSettings;


        public static string comPortName = "";
        /// <summary>
        /// Selects the output path: 1 keys with RTS, 2 keys with DTR, 3 hands text to the Winkey
        /// class and 4 hands it to the API client. With any other value KeyDown does nothing.
        /// </summary>
        public static byte KeyingOption = 0;
        public static bool keyingNow = false;
        /// <summary>
        /// Holds the upper-case text still to be sent. While LoopThroughBuffer runs, its first
        /// character is the one being keyed and is removed only after it is sent, so macro
        /// characters can rewrite the buffer from its front.
        /// </summary>
        public static string CWBuffer = "";
        /// <summary>
        /// Compared against letters echoed back by the keyer in DisplayWinkeyText. It is trimmed
        /// there but nothing in this class fills it.
        /// </summary>
        public static string WKDisplayBuffer = "";
        /// <summary>
        /// True while LoopThroughBuffer runs. StopSendingNow clears it, which ends the loop and
        /// cuts short the Stopwatch wait in Delay. It also stops a re-entrant SendBuffer call from
        /// starting a second loop.
        /// </summary>
        public static bool processingCWBuffer = false;
        /// <summary>
        /// 1 busy-waits on a Stopwatch, 2 runs a calibrated empty loop and 3 sleeps the thread; see
        /// Delay.
        /// </summary>
        public static byte timerOption = 1;
        public static double WordsPerMinute = 18.0;
        /// <summary>
        /// Calibrated count of empty loop iterations per millisecond, used by timerOption 2. 0.0
        /// means not yet measured, which makes Delay call CalculateLoopDelay first.
        /// </summary>
        public static double LoopOptionDelayNumberOfLoopsPerMillisecond = 0.0;
        public static bool keyboardSending = false;
        /// <summary>
        /// Extra silent units added to a space, or units removed when negative; see the space case
        /// in sendCharacter.
        /// </summary>
        public static int WordSpace = 0;
        /// <summary>
        /// Extra silent units that TransmitCharacterArray appends after every character pattern.
        /// </summary>
        public static int CharacterSpace = 0;
        public static bool RepeatOn = false;
        /// <summary>
        /// Seconds before F1 repeats; CWFKeyRigMessages turns it into a timer interval in
        /// milliseconds.
        /// </summary>
        public static double RepeatDelay = 2.3;
        /// <summary>
        /// Inserted for the $ macro and the &lt;CALL&gt; token; RSTSentField serves the * macro and
        /// the &lt;RST&gt; token.
        /// </summary>
        public static string CallField = "";
        public static string RSTSentField = "";
        public static bool FasterEsc = true;
        /// <summary>
        /// Set by the ! macro, or when the Winkey path removes a '!'. Nothing in this class clears
        /// it.
        /// </summary>
        public static bool NeedToEnterContact = false;
        public static bool ShowMiniOnStartup = false;
        public static bool GoAuto = false;
        public static bool LinearKeydownEnabled = false;
        /// <summary>
        /// Tracks whether the linear line is asserted, so the lead and tail delays run only when
        /// that state changes.
        /// </summary>
        public static bool LinearKeyedNow = false;
        public static bool UseCutNumbers = false;
        public static bool useRICommandforKeyboard = false;
        /// <summary>
        /// Milliseconds slept after raising the linear line before the first element; LinearTail is
        /// slept before dropping it.
        /// </summary>
        public static int LinearLead = 10;
        public static int LinearTail = 5;

        /// <summary>
        /// Message strings for F1 to F11. A string starting with "RI:" goes to the rig as a command
        /// instead of being sent as CW.
        /// </summary>
        public static string F1String = "TEST";
        public static string F2String = "";
        public static string F3String = "";
        public static string F4String = "";
        public static string F5String = "";
        public static string F6String = "";
        public static string F7String = "";
        public static string F8String = "";
        public static string F9String = "VVV DE";
        public static string F10String = "";
        public static string F11String = "";
        /// <summary>
        /// Flipped between 0 and 1 by each TuningKeyDown call; 1 means a tuning key-down is in
        /// progress.
        /// </summary>
        public static byte TuningKeydownState = 0;



        /// <summary>
        /// Invokes subscribers only when at least one is attached, because invoking a null event
        /// throws.
        /// </summary>
        public static void OnCompletedSending()
        {
            if (CompletedSending != null)
            {
                CompletedSending();
            }
        }
        public static void OnSettingsUpdated()
        {
            if (UpdatedSettings != null)
            {
                UpdatedSettings();
            }
        }

        public static void OnStart()
        {
        }
        /// <summary>
        /// Reads settings only when the file exists and holds more than one preference entry;
        /// otherwise the current values stay. TryParse sets its target to 0 or false whenever the
        /// stored text does not parse, so an unreadable or empty value replaces a field's current
        /// value instead of keeping it. The keys must match those written by SaveCWSettings.
        /// </summary>
        public static void LoadCWSettings(string path)
        {
            if (ApplicationPath.FileExists(path))
            {
                UserPreferencesGeneric cwPreference = new UserPreferencesGeneric();
                cwPreference.LoadSettingsFile(path);
                if (cwPreference.preferenceData.Length > 1)
                {
                    comPortName = cwPreference.GetUserPerferences("Comportname", "");
                    byte.TryParse(cwPreference.GetUserPerferences("KeyingOption", ""), out KeyingOption);
                    byte.TryParse(cwPreference.GetUserPerferences("TimerOption", ""), out timerOption);
                    double.TryParse(cwPreference.GetUserPerferences("WordsPerMinute", ""), out WordsPerMinute);
                    int.TryParse(cwPreference.GetUserPerferences("WordSpace", ""), out WordSpace);
                    int.TryParse(cwPreference.GetUserPerferences("CharacterSpace", ""), out CharacterSpace);
                    double.TryParse(cwPreference.GetUserPerferences("RepeatDelay", ""), out RepeatDelay);

                    F1String = cwPreference.GetUserPerferences("F1", "");
                    F2String = cwPreference.GetUserPerferences("F2", "");
                    F3String = cwPreference.GetUserPerferences("F3", "");
                    F4String = cwPreference.GetUserPerferences("F4", "");
                    F5String = cwPreference.GetUserPerferences("F5", "");
                    F6String = cwPreference.GetUserPerferences("F6", "");
                    F7String = cwPreference.GetUserPerferences("F7", "");
                    F8String = cwPreference.GetUserPerferences("F8", "");
                    F9String = cwPreference.GetUserPerferences("F9", "");
                    F10String = cwPreference.GetUserPerferences("F10", "");
                    F11String = cwPreference.GetUserPerferences("F11", "");
                    // Stored under "LoopDelay". A saved nonzero value lets Delay skip
                    // recalibration.
                    double.TryParse(cwPreference.GetUserPerferences("LoopDelay", ""), out LoopOptionDelayNumberOfLoopsPerMillisecond);
                    bool.TryParse(cwPreference.GetUserPerferences("FasterEsc", ""), out FasterEsc);
                    bool.TryParse(cwPreference.GetUserPerferences("ShowMiniOnStartup", ""), out ShowMiniOnStartup);
                    bool.TryParse(cwPreference.GetUserPerferences("LinearKeyDown", ""), out LinearKeydownEnabled);
                    int.TryParse(cwPreference.GetUserPerferences("LinearLead", ""), out LinearLead);
                    int.TryParse(cwPreference.GetUserPerferences("LinearTail", ""), out LinearTail);
                    bool.TryParse(cwPreference.GetUserPerferences("UseCutNumbers", "false"), out UseCutNumbers);
                    bool.TryParse(cwPreference.GetUserPerferences("useRICommandforKeyboard", "false"), out useRICommandforKeyboard);
                }
            }
        }
        /// <summary>
        /// Writes every field under the same keys LoadCWSettings reads, then raises UpdatedSettings
        /// so listeners can refresh.
        /// </summary>
        public static void SaveCWSettings(string path)
        {
            UserPreferencesGeneric cwPreference = new UserPreferencesGeneric();

            cwPreference.UpdateUserPreferences("Comportname", comPortName);
            cwPreference.UpdateUserPreferences("KeyingOption", KeyingOption.ToString());
            cwPreference.UpdateUserPreferences("TimerOption", timerOption.ToString());
            cwPreference.UpdateUserPreferences("WordsPerMinute", WordsPerMinute.ToString());
            cwPreference.UpdateUserPreferences("WordSpace", WordSpace.ToString());
            cwPreference.UpdateUserPreferences("CharacterSpace", CharacterSpace.ToString());
            cwPreference.UpdateUserPreferences("RepeatDelay", RepeatDelay.ToString());

            cwPreference.UpdateUserPreferences("F1", CW.F1String);
            cwPreference.UpdateUserPreferences("F2", CW.F2String);
            cwPreference.UpdateUserPreferences("F3", CW.F3String);
            cwPreference.UpdateUserPreferences("F4", CW.F4String);
            cwPreference.UpdateUserPreferences("F5", CW.F5String);
            cwPreference.UpdateUserPreferences("F6", CW.F6String);
            cwPreference.UpdateUserPreferences("F7", CW.F7String);
            cwPreference.UpdateUserPreferences("F8", CW.F8String);
            cwPreference.UpdateUserPreferences("F9", CW.F9String);
            cwPreference.UpdateUserPreferences("F10", CW.F10String);
            cwPreference.UpdateUserPreferences("F11", CW.F11String);

            cwPreference.UpdateUserPreferences("LoopDelay", LoopOptionDelayNumberOfLoopsPerMillisecond.ToString());
            cwPreference.UpdateUserPreferences("FasterEsc", FasterEsc.ToString());
            cwPreference.UpdateUserPreferences("ShowMiniOnStartup", ShowMiniOnStartup.ToString());
            cwPreference.UpdateUserPreferences("LinearKeyDown", LinearKeydownEnabled.ToString());
            cwPreference.UpdateUserPreferences("LinearLead", LinearLead.ToString());
            cwPreference.UpdateUserPreferences("LinearTail", LinearTail.ToString());
            cwPreference.UpdateUserPreferences("UseCutNumbers", UseCutNumbers.ToString());
            cwPreference.UpdateUserPreferences("useRICommandforKeyboard", useRICommandforKeyboard.ToString());
            cwPreference.SaveSettingsFile(path);
            OnSettingsUpdated();
        }
        /// <summary>
        /// Before opening, frees the port from other users in this program: an open keyer session
        /// is closed, and so is another feature's port if it has the same name. On failure the
        /// error is shown in a message box and the exception does not reach the caller.
        /// </summary>
        public static void OpenPort()
        {
            if (Winkey.WinkeyOpen)
            {
                Winkey.CloseWinkey();
            }
            if (PhoneWaves.comPortName == comPortName)
            {
                PhoneWaves.ClosePort();
            }
            try
            {
                comPort.PortName = comPortName;
                comPort.Open();
            }
            catch (System.Exception ex)
            {

                MessageBox.Show("Unable to open " + comPortName + ".\r\n\r\nMake sure that you have selected a valid port and you are not attempting to share the port with any other function such as rig interface or another application.\r\n\r\n" + ex.Message, "Error Opening Com Port for Sending CW", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        public static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {

        }
        /// <summary>
        /// Closes the keying port if it is open. For KeyingOption 3 it also ends the keyer session.
        /// </summary>
        public static void ClosePort()
        {
            if (comPort.IsOpen)
            {
                comPort.Close();
            }
            if (KeyingOption == 3 && Winkey.WinkeyOpen)
            {
                Winkey.CloseWinkey();
            }
        }
        /// <summary>
        /// For KeyingOption 4 the request goes to the API client with a fixed "1" step and i is not
        /// used. Otherwise i is added to WordsPerMinute, and option 3 also pushes the new speed to
        /// the keyer. Delay rereads WordsPerMinute for every unit, so serial keying changes speed
        /// from the next unit.
        /// </summary>
        public static void CWSpeedFaster(int i)
        {
            if (KeyingOption == 4)
            {
                N3FJPAPIClient.CWFaster("1");
            }
            else
            {
                WordsPerMinute = WordsPerMinute + i;
                if (KeyingOption == 3)
                {
                    Winkey.SetWinkeySpeed();
                }
            }
        }
        /// <summary>
        /// Mirrors CWSpeedFaster but floors WordsPerMinute at 1; for example 2 minus 2 gives 0,
        /// which is raised to 1.
        /// </summary>
        public static void CWSpeedSlower(int i)
        {
            if (KeyingOption == 4)
            {
                N3FJPAPIClient.CWSlower("1");
            }
            else
            {
                WordsPerMinute = WordsPerMinute - i;
                if (WordsPerMinute < 1)
                {
                    WordsPerMinute = 1;
                }
                if (KeyingOption == 3)
                {
                    Winkey.SetWinkeySpeed();
                }
            }
        }
        /// <summary>
        /// Acts only for KeyingOption 1 or 2. The port is opened on first use, and
        /// LinearKeydownUpdate runs before the keying line is asserted, so any lead delay passes
        /// before the first element goes out. Exceptions are swallowed.
        /// </summary>
        public static void KeyDown()
        {
            try
            {
                if (KeyingOption > 0 && KeyingOption < 3)
                {
                    if (!comPort.IsOpen)
                    {
                        OpenPort();
                    }
                    LinearKeydownUpdate(true);
                    if (KeyingOption == 1)
                    {
                        comPort.RtsEnable = true;
                    }
                    if (KeyingOption == 2)
                    {
                        comPort.DtrEnable = true;
                    }
                    keyingNow = true;
                }
            }
            catch { }
        }
        /// <summary>
        /// Releases the keying line for option 1 or 2. The linear line is dropped only once
        /// CWBuffer is empty, so it stays up across the gaps inside a message. For other options
        /// only keyingNow is cleared.
        /// </summary>
        public static void KeyUp()
        {
            try
            {
                if (KeyingOption == 1)
                {
                    comPort.RtsEnable = false;
                }
                if (KeyingOption == 2)
                {
                    comPort.DtrEnable = false;
                }
                if (CWBuffer.Length == 0)
                {
                    LinearKeydownUpdate(false);
                }
                keyingNow = false;
            }
            catch { }
        }
        /// <summary>
        /// Each pattern is a string of equal time units, '1' for key down and '0' for key up, which
        /// TransmitCharacterArray walks one unit per Delay. A character with no pattern, including
        /// the speed macros after their speed change, sends an empty pattern, leaving only the
        /// CharacterSpace padding. The macros $, *, # and % rewrite CWBuffer instead of keying, and
        /// ! only sets a flag.
        /// </summary>
        private static void sendCharacter(string CWCharacter)
        {
            string characterArray = "";
            // Upper-casing lets lowercase input match the cases; text appended by SendBuffer is
            // already upper-case.
            CWCharacter = CWCharacter.ToUpper();
            switch (CWCharacter)
            {
                case " ":
                    // Eight silent units, lengthened by a positive WordSpace or shortened by a
                    // WordSpace from -1 to -8. WordSpace 3 gives 11 zeros, -3 gives Substring(0,
                    // 5) or 5 zeros, and -9 or lower leaves 8.
                    characterArray = "00000000";
                    if (WordSpace > 0)
                    {
                        for (int i = 0; i < WordSpace; i++)
                        {
                            characterArray = characterArray + "0";
                        }
                    }
                    else
                    {
                        if (WordSpace < 0 && WordSpace > -9)
                        {
                            characterArray = characterArray.Substring(0, 8 + WordSpace);
                        }
                    }
                    break;
                case "A":
                    characterArray = "10111000";
                    break;
                case "B":
                    characterArray = "111010101000";
                    break;
                case "C":
                    characterArray = "11101011101000";
                    break;
                case "D":
                    characterArray = "1110101000";
                    break;
                case "E":
                    characterArray = "1000";
                    break;
                case "F":
                    characterArray = "101011101000";
                    break;
                case "G":
                    characterArray = "111011101000";
                    break;
                case "H":
                    characterArray = "1010101000";
                    break;
                case "I":
                    characterArray = "101000";
                    break;
                case "J":
                    characterArray = "1011101110111000";
                    break;
                case "K":
                    characterArray = "111010111000";
                    break;
                case "L":
                    characterArray = "101110101000";
                    break;
                case "M":
                    characterArray = "1110111000";
                    break;
                case "N":
                    characterArray = "11101000";
                    break;
                case "O":
                    characterArray = "11101110111000";
                    break;
                case "P":
                    characterArray = "10111011101000";
                    break;
                case "Q":
                    characterArray = "1110111010111000";
                    break;
                case "R":
                    characterArray = "1011101000";
                    break;
                case "S":
                    characterArray = "10101000";
                    break;
                case "T":
                    characterArray = "111000";
                    break;
                case "U":
                    characterArray = "1010111000";
                    break;
                case "V":
                    characterArray = "101010111000";
                    break;
                case "W":
                    characterArray = "101110111000";
                    break;
                case "X":
                    characterArray = "11101010111000";
                    break;
                case "Y":
                    characterArray = "1110101110111000";
                    break;
                case "Z":
                    characterArray = "11101110101000";
                    break;
                case "0":
                    characterArray = "1110111011101110111000";
                    break;
                case "1":
                    characterArray = "10111011101110111000";
                    break;
                case "2":
                    characterArray = "101011101110111000";
                    break;
                case "3":
                    characterArray = "1010101110111000";
                    break;
                case "4":
                    characterArray = "10101010111000";
                    break;
                case "5":
                    characterArray = "101010101000";
                    break;
                case "6":
                    characterArray = "11101010101000";
                    break;
                case "7":
                    characterArray = "1110111010101000";
                    break;
                case "8":
                    characterArray = "111011101110101000";
                    break;
                case "9":
                    characterArray = "11101110111011101000";
                    break;
                case ".":
                    characterArray = "10111010111010111000";
                    break;
                case ",":
                    characterArray = "1110111010101110111000";
                    break;
                case "?":
                    characterArray = "101011101110101000";
                    break;
                case "/":
                    characterArray = "1110101011101000";
                    break;
                case "\\":
                    characterArray = "111010101000111010111000";
                    break;
                case "-":
                    characterArray = "1110101010111000";
                    break;
                case ":":
                    characterArray = "111010111011101000";
                    break;
                case "<":
                    characterArray = "1011101011101000";
                    break;
                case "=":
                    characterArray = "1110101010111000";
                    break;
                case ">":
                    characterArray = "101010111010111000";
                    break;
                case "@":
                    characterArray = "10111010101000";
                    break;
                case "[":
                    characterArray = "11101110101110001011101000111011101010000";
                    break;
                case "]":
                    characterArray = "1110111010111000101010001011101010000";
                    break;
                case "^":
                    characterArray = "1001001001001001001001000";
                    break;
                case "(":
                    // Takes effect from the next unit because Delay rereads WordsPerMinute. The
                    // break then sends an empty pattern.
                    CWSpeedFaster(2);
                    break;
                case ")":
                    CWSpeedSlower(2);
                    break;
                case "!":
                    // Returns before TransmitCharacterArray, so this marker takes no sending time.
                    NeedToEnterContact = true;
                    return;
                case "$":
                    // Replaces its own character with a space plus the call. LoopThroughBuffer
                    // then strips the first character, which is that space, so the call itself is
                    // sent next. For example, buffer "$ TU" with call "XYZ" becomes " XYZ TU" and
                    // then "XYZ TU".
                    CWBuffer = " " + CallField + CWBuffer.Substring(1);
                    return;
                case "*":
                    // An empty or "599" report is sent as "5NN"; any other value is inserted as
                    // typed, using the same leading-space step as $.
                    if (RSTSentField.Length == 0 || RSTSentField == "599")
                    {
                        CWBuffer = " 5NN" + CWBuffer.Substring(1);
                    }
                    else
                    {
                        CWBuffer = " " + RSTSentField + CWBuffer.Substring(1);
                    }
                    return;
                case "#":
                    {
                        // The serial number is passed through ConvertCutNumbers before insertion.
                        string serial = MainWorker.DetermineSerialNumberSent(false);
                        serial = ConvertCutNumbers(serial);
                        CWBuffer = " " + serial + CWBuffer.Substring(1);
                        return;
                    }
                case "%":
                    // Inserts the user's county abbreviation, upper-cased, in the same way.
                    CWBuffer = " " + CountyClass.ConvertCountyToABBR(Variables.userCounty, false).ToUpper() + CWBuffer.Substring(1);
                    return;

            }
            TransmitCharacterArray(characterArray);
        }
        /// <summary>
        /// When UseCutNumbers is on, replaces 0 with T, 9 with N and 1 with A, so "109" becomes
        /// "ATN". With the option off the input is returned unchanged, and any exception also
        /// returns the input as given.
        /// </summary>
        public static string ConvertCutNumbers(string qstring)
        {
            try
            {
                if (UseCutNumbers)
                {
                    qstring = qstring.Replace('0', 'T');
                    qstring = qstring.Replace('9', 'N');
                    qstring = qstring.Replace('1', 'A');
                }
                return qstring;
            }
            catch
            {
                return qstring;
            }
        }
        /// <summary>
        /// Pads the pattern with CharacterSpace zeros, then for each unit sets the key state and
        /// waits one Delay. For example, "1000" with CharacterSpace 1 becomes "10000": one unit
        /// keyed, then four silent. The DoEvents calls let UI handlers run between units, which is
        /// how a stop or appended text reaches the loop; with FasterEsc off they run once per
        /// character.
        /// </summary>
        private static void TransmitCharacterArray(string characterArray)
        {
            Application.DoEvents();
            for (int i = 0; i < CharacterSpace; i++)
            {
                characterArray = characterArray + "0";
            }
            for (int i = 0; i < characterArray.Length; i++)
            {
                if (characterArray.Substring(i, 1) == "1")
                {
                    KeyDown();
                }
                else
                {
                    KeyUp();
                }
                Delay();
                if (FasterEsc)
                {
                    Application.DoEvents();
                }
            }

        }

        /// <summary>
        /// The order of checks matters. Keyboard text may first be wrapped as an RI: command, and
        /// any "RI:" string goes to the rig. A lone backspace trims the queue, and empty input
        /// stops sending below option 4. Option 4 forwards or stops at the API client, and
        /// everything else is upper-cased onto CWBuffer. A call made while LoopThroughBuffer is
        /// running only appends, and the running loop sends the new text. Exceptions are swallowed.
        /// </summary>
        public static void SendBuffer(string q, Control c)
        {
            //For FENVIDEX keying.
            try
            {
                if (useRICommandforKeyboard && keyboardSending)
                {
                   q = BuildRICommandForKeyboardCW(q);
                }
                // Checking the length first keeps Substring(0, 3) from throwing on short input.
                if (q.Length > 2 && q.Substring(0, 3) == "RI:")
                {
                    APIProcessCWCommands(q);
                    return;
                }
                else
                {
                    // A lone backspace removes the last queued character instead of being sent,
                    // and the rest of the queue keeps sending.
                    if (CWBuffer.Length > 0 && q == "\b")
                    {
                        CWBuffer = CWBuffer.Substring(0, CWBuffer.Length - 1);
                        return;
                    }

                    // Empty input is the stop request: it clears the queue and releases the key.
                    if (KeyingOption < 4 && q.Length == 0)
                    {
                        StopSendingNow();
                        return;
                    }

                    if (KeyingOption == 4)
                    {
                        if (q.Length == 0)
                        {
                            N3FJPAPIClient.CWStop();
                        }
                        else
                        {
                            N3FJPAPIClient.CWSend(q);
                        }
                        return;
                    }
                    else
                    {
                        CWBuffer = CWBuffer + q.ToUpper();

                    }

                    // Winkey has no use for the '!' log-contact marker, so only the first '!' is
                    // removed before the buffer is handed to the device; the contact is logged
                    // when the keyer reports it is done.
                    if (KeyingOption == 3)
                    {
                        int caretPosition = CWBuffer.IndexOf("!");
                        if (caretPosition > -1)
                        {
                            CWBuffer = CWBuffer.Substring(0, caretPosition) + CWBuffer.Substring(caretPosition + 1);
                            NeedToEnterContact = true;
                        }
                        Winkey.WKTransmit();
                        Winkey.StartTimerForCompleteNotification();
                        return;
                    }

                    // Because of this guard, a call arriving through DoEvents during a running
                    // loop only appends to the queue.
                    if (!processingCWBuffer)
                    {
                        if (CWBuffer.Length > 0)
                        {
                            LoopThroughBuffer(c);
                        }
                    }
                }
            }
            catch { }

        }
        /// <summary>
        /// Shows the remaining text in control c while sending. Each pass sends the buffer's first
        /// character and drops it only afterwards, so macros can expand in place. If a character
        /// leaves the buffer empty, as when a stop arrives during its DoEvents, the method stops
        /// and returns at once without raising CompletedSending. When the loop ends otherwise, c
        /// shows the keyboard hint or is hidden, the linear line is released and CompletedSending
        /// is raised.
        /// </summary>
        private static void LoopThroughBuffer(Control c)
        {
            processingCWBuffer = true;
            c.Text = CWBuffer;
            c.Visible = true;
            while (CWBuffer.Length > 0 && processingCWBuffer)
            {
                sendCharacter(CWBuffer.Substring(0, 1));
                if (CWBuffer.Length == 0)
                {
                    StopSendingNow();
                    if (!keyboardSending)
                    {
                        c.Visible = false;
                    }
                    return;

                }
                CWBuffer = CWBuffer.Substring(1);
                c.Text = CWBuffer;
            }

            processingCWBuffer = false;

            if (keyboardSending)
            {
                c.Text = "Press F12 to exit keyboard CW.";
            }
            else
            {
                c.Visible = false;
            }
            LinearKeydownUpdate(false);
            OnCompletedSending();
        }
        /// <summary>
        /// One unit lasts 60 / (WordsPerMinute * 50) seconds, computed here in milliseconds: 18 WPM
        /// gives 60 / 900 * 1000 ≈ 66.7 ms, and 20 WPM gives 60 ms. timerOption picks how the wait
        /// is made, and any other value makes no wait. Only option 1 can be cut short by clearing
        /// processingCWBuffer.
        /// </summary>
        private static void Delay()
        {
            // This routine slows down the code being sent per the CWSpeed variables.

            double delay = 60.0 / (WordsPerMinute * 50.0) * 1000.0;
            if (timerOption == 1)
            {

                Stopwatch sw = new Stopwatch();
                sw.Start();
                do
                {
                } while (sw.ElapsedMilliseconds < delay && processingCWBuffer);
                sw.Stop();
            }
            if (timerOption == 2)
            {
                // Calibrates the first time option 2 is used without a saved value.
                if (LoopOptionDelayNumberOfLoopsPerMillisecond == 0.0)
                {
                    CalculateLoopDelay();
                }
                for (int i = 0; i < delay * LoopOptionDelayNumberOfLoopsPerMillisecond; i++)
                {
                }
            }
            if (timerOption == 3)
            {
                // Convert.ToInt16 rounds to the nearest whole millisecond, so 66.7 becomes 67.
                Thread.Sleep(Convert.ToInt16(delay));
            }
        }
        /// <summary>
        /// Times 10,000,000 empty iterations and stores iterations per millisecond; 20 ms elapsed
        /// gives 500,000. The division is done in integers before the result is stored in the
        /// double, so any fraction is dropped.
        /// </summary>
        public static void CalculateLoopDelay()
        {

            Stopwatch sw = new Stopwatch();
            sw.Start();
            for (int i = 0; i < 10000000; i++)
            {
            }
            sw.Stop();
            LoopOptionDelayNumberOfLoopsPerMillisecond = 10000000 / sw.ElapsedMilliseconds;


        }
        /// <summary>
        /// Clears the queue and processingCWBuffer so LoopThroughBuffer and Delay stop, and
        /// releases the key for the serial options. It also tells the API client to stop for option
        /// 4, or the keyer for option 3 if it is open.
        /// </summary>
        public static void StopSendingNow()
        {
            if (KeyingOption == 4)
            //FENVIDEX
            {
                N3FJPAPIClient.CWStop();
            }
            keyingNow = false;
            CWBuffer = "";
            if (KeyingOption < 4)
            {
                KeyUp();
            }
            processingCWBuffer = false;
            if (KeyingOption == 3 && Winkey.WinkeyOpen)
            {
                Winkey.WKStopSending();
            }
        }
        /// <summary>
        /// Drives the line not used for keying: option 1 keys CW on RTS and the linear on DTR, and
        /// option 2 the reverse. Does nothing unless LinearKeydownEnabled is set and the port is
        /// open. The lead delay runs only on the change to keyed, and the tail only on the change
        /// to unkeyed, before the line drops. With LinearLead 10, the first element starts about 10
        /// ms after the linear line rises.
        /// </summary>
        public static void LinearKeydownUpdate(bool key)
        {
            try
            {
                if (LinearKeydownEnabled && comPort.IsOpen)
                {
                    if (key)
                    {
                        if (KeyingOption == 2)
                        {
                            comPort.RtsEnable = true;
                        }
                        if (KeyingOption == 1)
                        {
                            comPort.DtrEnable = true;
                        }
                        if (!LinearKeyedNow)
                        {
                            LinearDelay(LinearLead);
                        }
                        LinearKeyedNow = true;
                    }
                    else
                    {
                        if (LinearKeyedNow)
                        {
                            LinearDelay(LinearTail);
                        }
                        LinearKeyedNow = false;
                        if (KeyingOption == 2)
                        {
                            comPort.RtsEnable = false;
                        }
                        if (KeyingOption == 1)
                        {
                            comPort.DtrEnable = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// DoEvents runs first so pending UI events are handled; the sleep then blocks the calling
        /// thread for duration milliseconds.
        /// </summary>
        private static void LinearDelay(int duration)
        {
            Application.DoEvents();
            Thread.Sleep(duration);
        }
        /// <summary>
        /// Acts only when the mode is CW, a rig is set and it is being polled, and only for F1 to
        /// F11 strings starting "RI:", which go to the rig. It returns true only then and false
        /// otherwise, leaving the key to the caller. KeyData includes modifiers, so a shifted F-key
        /// does not match. For F1 with RepeatDelay above 0 the repeat timer starts; 2.3 s gives
        /// 2300 ms.
        /// </summary>
        public static bool CWFKeyRigMessages(KeyEventArgs e, Label lblSmallDialogue, System.Windows.Forms.Timer t, Form f)
        {
            try
            {
                bool foundF = false;
                if (Variables.currentMode == "CW" && RigInterface.RigName != "None" && RigInterface.PollingRig)
                {
                    if (e.KeyData == Keys.F1 || e.KeyData == Keys.F2 || e.KeyData == Keys.F3 || e.KeyData == Keys.F4 || e.KeyData == Keys.F5 || e.KeyData == Keys.F6 || e.KeyData == Keys.F7 || e.KeyData == Keys.F8 || e.KeyData == Keys.F9 || e.KeyData == Keys.F10 || e.KeyData == Keys.F11)
                    {
                        string q = "";
                        if (e.KeyData == Keys.F1)
                        {
                            q = F1String;
                        }
                        if (e.KeyData == Keys.F2)
                        {
                            q = F2String;
                        }
                        if (e.KeyData == Keys.F3)
                        {
                            q = F3String;
                        }
                        if (e.KeyData == Keys.F4)
                        {
                            q = F4String;
                        }
                        if (e.KeyData == Keys.F5)
                        {
                            q = F5String;
                        }
                        if (e.KeyData == Keys.F6)
                        {
                            q = F6String;
                        }
                        if (e.KeyData == Keys.F7)
                        {
                            q = F7String;
                        }
                        if (e.KeyData == Keys.F8)
                        {
                            q = F8String;
                        }
                        if (e.KeyData == Keys.F9)
                        {
                            q = F9String;
                        }
                        if (e.KeyData == Keys.F10)
                        {
                            q = F10String;
                        }
                        if (e.KeyData == Keys.F11)
                        {
                            q = F11String;
                        }
                        if (q.Length > 2 && q.Substring(0, 3) == "RI:")
                        {
                            APIProcessCWCommands(q);
                            foundF = true;

                        }
                        if (foundF && e.KeyData == Keys.F1 && RepeatDelay > 0)
                        {
                            t.Interval = Convert.ToInt32(RepeatDelay * 1000);
                            FormFunctions.SetTimerEnableSafe(f, t, true);                          
                        }

                        return foundF;
                    }
                }
                return false;

            }
            catch
            {
                return false;
            }
        }

/// <summary>
/// Strips "RI:" and fills in &lt;CALL&gt;, &lt;SERIAL&gt; (with cut-number rules applied) and
/// &lt;RST&gt; (empty or 599 becomes 5NN). It then hex-encodes the text between the first { and the
/// first } and drops both braces before passing the command to the rig interface. For example,
/// "RI:AB{XY}CD" becomes "AB{XY}CD", with beginNumber 3 and endNumber 5, giving "AB" + the hex of
/// "XY" + "CD". A bare "RI:" fails the length check and sends nothing; exceptions are swallowed.
/// </summary>
public static void APIProcessCWCommands(string command)
{
    try
    {
        if (command.Length > 3 && command.Substring(0, 3) == "RI:")
        {
            command = command.Substring(3);
            command = command.Replace("<CALL>", CallField);
            command = command.Replace("<SERIAL>", ConvertCutNumbers(MainWorker.DetermineSerialNumberSent(false)));
            if (command.Contains("<RST>"))
            {
                string rst = RSTSentField;
                if (RSTSentField.Length == 0 || RSTSentField == "599")
                {
                    rst = "5NN";
                }
                command = command.Replace("<RST>", rst);
            }
            if (command.Contains("{") && command.Contains("}"))
            {
                int beginNumber = command.IndexOf("{") + 1;
                int endNumber = command.IndexOf("}");
                string braceText = command.Substring(beginNumber, endNumber - beginNumber);
                command = command.Substring(0, beginNumber - 1) + StringFunctions.ConvertASCIItoHex(braceText)
                    + command.Substring(endNumber + 1);
            }
            RigInterface.SendRigAPICommand(command, RigInterface.ConvertCommandToHex);
        }
    }
    catch { }
}

/// <summary>
/// Runs only when the keyer's status is above 0. Each echoed letter is looked up in
/// WKDisplayBuffer; if found, everything up to and including its first occurrence is removed and
/// the rest is shown. For example, buffer "CQ TEST" with letter 'Q' leaves " TEST". A letter not
/// found clears the buffer and shows only that letter.
/// </summary>
public static void DisplayWinkeyText(byte letter, Form f, Control c)
{
    try
    {
        if (Winkey.WKStatus > 0)
        {
            string display = System.Convert.ToChar(letter).ToString();
            if (WKDisplayBuffer.Length > 0 && WKDisplayBuffer.Contains(display))
            {
                WKDisplayBuffer = WKDisplayBuffer.Substring(WKDisplayBuffer.IndexOf(display) + 1);
                display = WKDisplayBuffer;

            }
            else
            {
                WKDisplayBuffer = "";
            }
            FormFunctions.SetControlVisibility(f, c, true);
            FormFunctions.SetTextToControl(f, c, display, 0, true);
        }
    }
    catch { }

}
/// <summary>
/// Each call flips TuningKeydownState, so one call starts a continuous key-down and the next ends
/// it. For option 3 the keyer is opened if needed and checked again, since opening can fail;
/// options 1 and 2 use KeyDown and KeyUp. Each start posts a dialogue note on how to stop, with an
/// extra hint when RigInterface.ModeFromFrequency is set, and each end posts a blank note.
/// </summary>
public static void TuningKeyDown()
{
    try
    {
        if(TuningKeydownState == 1)
        {
            TuningKeydownState = 0;
        }
        else
        {
            TuningKeydownState = 1;
        }
        if (KeyingOption == 3)
        {
            if (!Winkey.WinkeyOpen)
            {
                Winkey.OpenWinkey();
                Application.DoEvents();
            }
            if (Winkey.WinkeyOpen)
            {
                if (TuningKeydownState == 1)
                {
                    Winkey.wk_keydown(1);
                    string abortDialogueNote = "";
                    if (RigInterface.ModeFromFrequency)
                    {
                        abortDialogueNote = "  Use mode by rig if turning VFO.";
                    }
                    N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Sending Winkeyer CW Keydown.  Ctrl + Shift + A to stop." + abortDialogueNote + "</VALUE></CMD>");
                }
                else
                {
                    Winkey.wk_keydown(0);
                    N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE> </VALUE></CMD>");
                }

            }

        }
        if (KeyingOption > 0 && KeyingOption < 3)
        {
            if (TuningKeydownState == 1)
            {
                KeyDown();
                string abortDialogueNote = "";
                if (RigInterface.ModeFromFrequency)
                {
                    abortDialogueNote = "  Use mode by rig if turning VFO.";
                }
                N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE>Sending CW Keydown.  Ctrl + Shift + A to stop." + abortDialogueNote + "</VALUE></CMD>");

            }
            else
            {
                KeyUp();
                N3FJPTCP.FormAction("<CMD><UPDATEDIALOGUE><VALUE> </VALUE></CMD>");
            }
        }
    }
    catch { }
}
        /// <summary>
        /// Wraps plain keyboard text in the command shape taken from F1: the part up to and
        /// including the first {, and the part from the first } to the end. F1 "RI:AA{TEST}BB" with
        /// q "HELLO" gives "RI:AA{HELLO}BB", which SendBuffer then sends through
        /// APIProcessCWCommands. Text already starting "RI:" is returned as is. If F1 lacks that
        /// shape, a message box explains it and "" is returned.
        /// </summary>
        public static string BuildRICommandForKeyboardCW(string q)
        {
            try
            {
                if (q.Length < 3 || q.Substring(0, 3) != "RI:")
                {
                    if (F1String.Length < 3 || F1String.Substring(0, 3) != "RI:" || !F1String.Contains("{") || !F1String.Contains("}"))
                    {
                        MessageBox.Show("To send F12 keyboard CW with the RI: command option enabled, your F1 string must be an RI: command that sends a CW string, so that the proper command formatting can be obtained." +
                            "\r\n\r\nYour F1 string is:\r\n\r\n" + F1String + "\r\n\r\nA correctly formatted command looks like this:\r\n\r\nRI:YourRig'sCWSendCommand{TextToSend}EndOfCommand" +
                            "\r\n\r\nPlease either correct your F1 string or deselect the option to use RI: for F12 keyboard CW.","Incorrect F1 String Formatting for RI: F12 Keyboard CW.",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                        return "";
                    }
                    else
                    {
                        string c1 = F1String.Substring(0, F1String.IndexOf("{") + 1);
                        string c2 = F1String.Substring(F1String.IndexOf("}"), F1String.Length - F1String.IndexOf("}"));
                        q = c1 + q + c2;
                    }                    
                }
                return q;
            }
            catch
            {
                return q;
            }
        }
    }
}
