/*
 * Drives a serial-attached CW keyer: it opens the port, checks the link with an echo byte, reads
 * the version and sends a full block of defaults, then passes all incoming bytes to a background
 * reader thread. Settings live in public static WK_ fields. The wk_ setters update them as they
 * send each command, wk_loaddefaults sends them together, and SaveWinkeySettings and
 * LoadWinkeySettings keep them in a preferences file. WKTransmit expands macro characters in
 * CW.CWBuffer and feeds the text one byte at a time, pausing while WKStatus, stored by the reader,
 * is above 4. The reader also reports speed-pot and echo bytes through static events, and sets
 * gotEcho and echo, which WKTransmit uses to trim the text still to be shown.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace ZalleDor
{
    /// <summary>
    /// All members are static, so the class acts as one shared keyer connection for the whole
    /// program.
    /// </summary>
    class Winkey
    {
        /// <summary>
        /// Command codes written as the first byte of each frame sent to the keyer; ADMIN_CMD
        /// frames carry a second byte from the ADMIN_ group below, as in the echo test {0,
        /// ADMIN_ECHO, 0x55}.
        /// </summary>
        private const byte ADMIN_CMD = 0x00;
        private const byte FREQ_CMD = 0x01;
        private const byte SPEED_CMD = 0x02;
        private const byte WEIGHT_CMD = 0x03;
        private const byte LEADTAIL_CMD = 0x04;
        private const byte WPMRANGE_CMD = 0x05;
        private const byte PAUSE_CMD = 0x06;
        private const byte GETPOT_CMD = 0x07;
        private const byte BACKSP_CMD = 0x08;
        private const byte PINCFG_CMD = 0x09;
        private const byte CLRBUF_CMD = 0x0A;
        private const byte KEYIMM_CMD = 0x0B;
        private const byte HSCW_CMD = 0x0C;
        private const byte SETFARNS_CMD = 0x0D;
        private const byte MODE_CMD = 0x0E;
        private const byte DFLTS_CMD = 0x0F;
        private const byte XTND_CMD = 0x10;
        private const byte KCOMP_CMD = 0x11;
        private const byte SAMPADJ_CMD = 0x12;
        private const byte NULLIMM_CMD = 0x13;
        private const byte DIRECTKEY_CMD = 0x14;
        private const byte GETSTAT_CMD = 0x15;
        private const byte POINTER_CMD = 0x16;
        private const byte DUTY_CMD = 0x17;

        /// <summary>
        /// Sub-command bytes that follow ADMIN_CMD (0x00); of these, only ECHO, OPEN, CLOSE, RESET,
        /// SETWK1, SETWK2, SETWK3 and LOADX1MODE are sent by the methods here.
        /// </summary>
        private const byte ADMIN_CAL = 0;
        private const byte ADMIN_RESET = 1;
        private const byte ADMIN_OPEN = 2;
        private const byte ADMIN_CLOSE = 3;
        private const byte ADMIN_ECHO = 4;
        private const byte ADMIN_A2DPDL = 5;
        private const byte ADMIN_A2DPOT = 6;
        private const byte ADMIN_STATE = 7;
        private const byte ADMIN_DEBUG = 8;
        private const byte ADMIN_GETVERS = 9;
        private const byte ADMIN_SETWK1 = 10;
        private const byte ADMIN_SETWK2 = 11;
        private const byte ADMIN_DUMPEEP = 12;
        private const byte ADMIN_LOADEEP = 13;
        private const byte ADMIN_SENDMSG = 14;
        private const byte ADMIN_LOADX1MODE = 15;
        private const byte ADMIN_UPDATE = 16;
        private const byte ADMIN_SETLOBAUD = 17;
        private const byte ADMIN_SETHIBAUD = 18;
        private const byte ADMIN_ANTSWITCH = 19;
        private const byte ADMIN_SETWK3 = 20;
        private const byte ADMIN_READVOLTS = 21;
        private const byte ADMIN_LOADX2MODE = 22;

        // STATUS register bits
        private const byte LOCALXOFF = 0x80;
        private const byte KWAIT = 0x10;
        private const byte KTUNE = 0x08;
        private const byte KBUSY = 0x04;
        private const byte BREAKIN = 0x02;
        private const byte XOFF = 0x01;

        // PINCFG register bits
        private const byte DITPRI = 0x80;
        private const byte DAHPRI = 0x40;
        private const byte HANG1 = 0x20;
        private const byte HANG0 = 0x10;
        private const byte KEYPORT1 = 0x08;
        private const byte KEYPORT0 = 0x04;
        private const byte USESTONE = 0x02;
        private const byte USEPTT = 0x01;

        // MODE register bits
        private const byte NONSTICK = 0x80;
        private const byte PDL_ECHO = 0x40;
        private const byte NIAMBIC = 0x20;
        private const byte KEYERMODE = 0x10;
        private const byte PDL_SWAP = 0x08;
        private const byte SER_ECHO = 0x04;
        private const byte ASPACE = 0x02;
        private const byte CT_SPACE = 0x01;

        // WinkeyStatus bits
        public static bool WinkeyOpen = false;
        public static byte WKVersion = 0;
        /// <summary>
        /// Low six bits of the last status byte seen by Read, e.g. 0xC4 stores 0x04; WKTransmit
        /// waits while it is above 4, and OnTimedEvent reports completion when it is 0.
        /// </summary>
        public static byte WKStatus = 0;
        /// <summary>
        /// Speed in wpm computed by Read from a pot byte, offset by WK_WpmMin, and passed on
        /// through WKNewSpeedPot.
        /// </summary>
        public static byte WKSpeedPot = 0;

        // Admin:LoadDefaults parameters
        public static byte WK_ModeReg = 0x04;
        public static byte WK_Speed = 0;
        public static byte WK_Sidetone = 5;
        public static byte WK_Weight = 50;
        public static byte WK_LeadIn = 0;
        public static byte WK_Tail = 1;
        public static byte WK_WpmMin = 5;
        public static byte WK_WpmRange = 25;
        public static byte WK_1stExtent = 0;
        public static byte WK_Kcomp = 0;
        public static byte WK_Farns = 0;
        public static byte WK_SampAdj = 50;
        public static byte WK_DitDahRatio = 50;
        public static byte WK_PinCfg = 6;
        public static byte WK_X1mode = 0;
        public static byte WK_X2mode = 0;

        /// <summary>
        /// Raised by OnTimedEvent on a timer thread once WKStatus reads 0 after
        /// StartTimerForCompleteNotification.
        /// </summary>
        public delegate void SendingWKComplete();
        public static event SendingWKComplete CompletedWKSending;
        public static void OnCompletedWKSending()
        {
            if( CompletedWKSending != null )
                CompletedWKSending();
        }

        /// <summary>
        /// Raised from the Read thread for every byte with the top bit clear, so handlers run off
        /// the UI thread.
        /// </summary>
        public delegate void WKCharSent( byte letter );
        public static event WKCharSent WKEcho;
        public static void OnWKEcho( byte letter )
        {
            if( WKEcho != null )
                WKEcho( letter );
        }

        /// <summary>
        /// Raised from the Read thread with the speed already offset by WK_WpmMin.
        /// </summary>
        public delegate void SendSpeedPot( byte wpm );
        public static event SendSpeedPot WKNewSpeedPot;
        public static void OnSpeedPot( byte wpm )
        {
            if( WKNewSpeedPot != null )
                WKNewSpeedPot( wpm );
        }

        /// <summary>
        /// Raised from WKTransmit on the caller's thread, both with the text still queued and,
        /// after an echo, with the text not yet echoed; both strings go to the same handlers.
        /// </summary>
        public delegate void SendProgress( string msg );
        public static event SendProgress WKMsgProgress;
        public static void OnMsgProgress(string msg)
        {
            if (WKMsgProgress != null)
                WKMsgProgress(msg);
        }

        /// <summary>
        /// Writes each WK_ field as a decimal string under a key named after the field, then saves
        /// everything to path in one call.
        /// </summary>
        public static void SaveWinkeySettings(string path)
        {
            //Save the raw data to an ini file..
            UserPreferencesGeneric preference = new UserPreferencesGeneric();
            preference.UpdateUserPreferences("WK_Weight", WK_Weight.ToString());
            preference.UpdateUserPreferences("WK_LeadIn", WK_LeadIn.ToString());
            preference.UpdateUserPreferences("WK_Tail", WK_Tail.ToString());
            preference.UpdateUserPreferences("WK_DitDahRatio", WK_DitDahRatio.ToString());
            preference.UpdateUserPreferences("WK_PinCfg", WK_PinCfg.ToString());
            preference.UpdateUserPreferences("WK_ModeReg", WK_ModeReg.ToString());
            preference.UpdateUserPreferences("WK_Sidetone", WK_Sidetone.ToString());
            preference.UpdateUserPreferences("WK_WpmMin", WK_WpmMin.ToString());
            preference.UpdateUserPreferences("WK_WpmRange", WK_WpmRange.ToString());
            preference.UpdateUserPreferences("WK_1stExtent", WK_1stExtent.ToString());
            preference.UpdateUserPreferences("WK_Kcomp", WK_Kcomp.ToString());
            preference.UpdateUserPreferences("WK_Farns", WK_Farns.ToString());
            preference.UpdateUserPreferences("WK_SampAdj", WK_SampAdj.ToString());
            preference.UpdateUserPreferences("WK_X1mode", WK_X1mode.ToString());
            preference.UpdateUserPreferences("WK_ModeReg", WK_ModeReg.ToString());
            preference.UpdateUserPreferences("WK_X2mode", WK_X2mode.ToString());

            preference.SaveSettingsFile(path);
        }

        /// <summary>
        /// Reads the WK_ fields back from path. The values are only updated in memory and nothing
        /// is sent, so wk_loaddefaults is needed to apply them to an open keyer.
        /// </summary>
        public static void LoadWinkeySettings(string path)
        {
            try
            {
                // A missing file leaves every field at its current value.
                if (ApplicationPath.FileExists(path))
                {
                    UserPreferencesGeneric preference = new UserPreferencesGeneric();
                    preference.LoadSettingsFile(path);
                    // Fields are parsed only when preferenceData has a Length above 1.
                    if (preference.preferenceData.Length > 1)
                    {
                        // byte.TryParse sets its out field to 0 when the text is empty, not a
                        // number or outside 0..255, so a key that yields the empty default sets
                        // the field to 0, e.g. WK_Sidetone goes from 5 to 0.
                        byte.TryParse(preference.GetUserPerferences("WK_Weight", ""), out WK_Weight);
                        byte.TryParse(preference.GetUserPerferences("WK_LeadIn", ""), out WK_LeadIn);
                        byte.TryParse(preference.GetUserPerferences("WK_Tail", ""), out WK_Tail);
                        byte.TryParse(preference.GetUserPerferences("WK_DitDahRatio", ""), out WK_DitDahRatio);
                        byte.TryParse(preference.GetUserPerferences("WK_PinCfg", ""), out WK_PinCfg);
                        byte.TryParse(preference.GetUserPerferences("WK_ModeReg", ""), out WK_ModeReg);
                        byte.TryParse(preference.GetUserPerferences("WK_Sidetone", ""), out WK_Sidetone);
                        byte.TryParse(preference.GetUserPerferences("WK_WpmMin", ""), out WK_WpmMin);
                        byte.TryParse(preference.GetUserPerferences("WK_WpmRange", ""), out WK_WpmRange);
                        byte.TryParse(preference.GetUserPerferences("WK_1stExtent", ""), out WK_1stExtent);
                        byte.TryParse(preference.GetUserPerferences("WK_Kcomp", ""), out WK_Kcomp);
                        byte.TryParse(preference.GetUserPerferences("WK_Farns", ""), out WK_Farns);
                        byte.TryParse(preference.GetUserPerferences("WK_SampAdj", ""), out WK_SampAdj);
                        byte.TryParse(preference.GetUserPerferences("WK_X1mode", ""), out WK_X1mode);
                        byte.TryParse(preference.GetUserPerferences("WK_ModeReg", ""), out WK_ModeReg);
                        byte.TryParse(preference.GetUserPerferences("WK_X2mode", ""), out WK_X2mode);
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields parsed before the exception keep their new values; the rest are
                // unchanged.
                MessageBox.Show(ex.Message, "Error Loading Winkeyer Data", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The single port shared by OpenWinkey, the Read thread and every wk_ sender; each sender
        /// checks that it is non-null and open before writing.
        /// </summary>
        private static SerialPort _serialPort;
        /// <summary>
        /// Allocated with 256 slots on each open and read by wk_getEcho.
        /// </summary>
        private static CircularBuffer _echoBuf;
        /// <summary>
        /// Loop flag for Read, cleared by CloseWinkey; the 500 ms ReadTimeout makes a blocked
        /// ReadByte throw, so the loop gets to test the flag again.
        /// </summary>
        private static bool _readThreadContinue;

        /// <summary>
        /// Returns "WK Success!" or a failure text; on an exception it closes the port, shows a
        /// message box and returns the exception message.
        /// </summary>
        public static string OpenWinkey()
        {
            try
            {
                // The CW and PhoneWaves ports are closed first; the keyer then opens on
                // CW.comPortName.
                CW.ClosePort();

                PhoneWaves.ClosePort();

                // A port left from an earlier open is closed before a new SerialPort replaces it.
                if (_serialPort != null)
                {
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Close();
                        WinkeyOpen = false;
                    }
                }

                _echoBuf = new CircularBuffer(256);

                _serialPort = new SerialPort();
                _serialPort.BaudRate = 1200;
                _serialPort.DataBits = 8;
                _serialPort.Handshake = Handshake.None;
                _serialPort.Parity = Parity.None;
                _serialPort.PortName = CW.comPortName;
                _serialPort.StopBits = StopBits.One;
                _serialPort.RtsEnable = false;
                _serialPort.DtrEnable = true;
                // The 500 ms limits make the echo and version ReadByte calls throw
                // TimeoutException into the catch rather than block when the device stays silent.
                _serialPort.ReadTimeout = 500;
                _serialPort.WriteTimeout = 500;
                _serialPort.Open();

                Thread.Sleep(400);      // time for winkey to finish its reset

                wk_nullcmd();
                wk_nullcmd();   //really make sure WK is cleared...

                // do an echo test
                byte[] commands = new byte[3] { 0, Winkey.ADMIN_ECHO, 0x55 };
                // The device has to return 0x55; any other byte closes the port and returns the
                // failure text with WinkeyOpen still false. No Read thread is running yet, so this
                // ReadByte is the only reader.
                _serialPort.Write(commands, 0, 3);
                // The 250 ms pause comes before the read, and ReadTimeout still bounds the wait if
                // nothing arrives.
                Thread.Sleep(250);
                if ((byte)_serialPort.ReadByte() != 0x55)
                {
                    _serialPort.Close();
                    return "WK Echo test failed !";
                }

                // open the host session and read the version number
                byte[] commands1 = new byte[2] { 0, Winkey.ADMIN_OPEN };
                _serialPort.Write(commands1, 0, 2);
                // The admin open command returns one byte, the version. WKVersion is given this
                // value before SetWinkeyDefaults, whose version check in wk_loaddefaults needs it.
                byte version = (byte)_serialPort.ReadByte();

                WKVersion = version;
                SetWinkeyDefaults();
                WinkeyOpen = true;

                // The reader starts only after the synchronous echo and version reads, so it
                // cannot take those bytes; from here on, every incoming byte goes through Read.
                _readThreadContinue = true;
                Thread thread = new Thread(Read);
                thread.Start();

                return "WK Success!";
            }
            catch (Exception ex) 
            {
                _serialPort.Close();
                WinkeyOpen = false;
                MessageBox.Show(ex.Message, "Unable to Open Winkeyer", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return ex.Message;
            }
        }

        /// <summary>
        /// Does nothing unless WinkeyOpen is set. The flag is cleared first so Read leaves its loop
        /// once its current ReadByte returns or times out; WKVersion is reset to 0 so the next open
        /// starts from the freshly read version.
        /// </summary>
        public static void CloseWinkey()
        {

            if (WinkeyOpen)
            {
                _readThreadContinue = false;
                wk_close();
                WinkeyOpen = false;
                WKVersion = 0;
                _serialPort.Close();
            }
        }

        /// <summary>
        /// Runs on its own thread and sorts each byte by its top two bits: 11xxxxxx is status,
        /// 10xxxxxx is a speed-pot reading and 0xxxxxxx is an echoed character. Every exception,
        /// including the read timeout, is swallowed and the loop goes on.
        /// </summary>
        public static void Read()
        {
            while (_readThreadContinue)
            {
                try
                {
                    byte by = (byte)_serialPort.ReadByte();
                    if ((by & 0xc0) == 0xc0)
                    {
                        // Only the low six bits are kept, e.g. 0xC6 stores 0x06, which is KBUSY
                        // plus BREAKIN.
                        WKStatus = (byte)(by & 0x3f);
                        // BREAKIN is tested on the raw byte; when it is set while
                        // CW.processingCWBuffer is true, CW sending is stopped and the keyer's
                        // buffer is cleared.
                        if ((by & BREAKIN) != 0)
                        {
                            if (CW.processingCWBuffer)
                            {
                                CW.StopSendingNow();
                                wk_clearbuf();
                            }
                        }
                    }
                    else if ((by & 0x80) != 0)   // else check whether msb is set
                    {                           // This is the WK2 pot indicator
                        // Low seven bits plus WK_WpmMin, e.g. 0x8A with WK_WpmMin 5 gives 10 + 5 =
                        // 15.
                        WKSpeedPot = (byte)((by & 127) + WK_WpmMin);
                        OnSpeedPot(WKSpeedPot);
                    }
                    else
                    {
                        // The event fires before gotEcho and echo are set; WKTransmit reads those
                        // two fields from its own thread.
                        OnWKEcho(by);
                        gotEcho = true;
                        echo = by;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Written by the Read thread, then consumed and reset by WKTransmit; echo holds only the
        /// last echoed byte, so two echoes between checks leave just the second.
        /// </summary>
        static bool gotEcho = false;
        static byte echo = 0;

        /// <summary>
        /// Sends the whole WK_ block through wk_loaddefaults; nothing is sent unless the port is
        /// open.
        /// </summary>
        public static void SetWinkeyDefaults()
        {
            wk_loaddefaults();
        }

        public static void SetWinkeySpeed()
        {
            // Convert.ToByte throws OverflowException when CW.WordsPerMinute is outside the byte
            // range.
            wk_setwpm(Convert.ToByte(CW.WordsPerMinute));
        }

        /// <summary>
        /// Sends CW.CWBuffer to the keyer, opening the port first if needed; if that open fails the
        /// buffer is emptied and nothing is sent. Blocks the caller until every character is
        /// written, pumping UI messages while it waits.
        /// </summary>
        public static void WKTransmit()
        {
            int pos;

            if (!WinkeyOpen)
                OpenWinkey();
            if( !WinkeyOpen )
            {
                CW.CWBuffer = "" ;
                return ;
            }

            // Kept from before macro expansion, so echoed characters are matched against the
            // unexpanded text.
            String undisplayed = CW.CWBuffer;   // Initially hold all the data

            // Each loop replaces the first remaining marker and searches again until IndexOf
            // returns -1, so every occurrence is replaced; here "$" becomes CW.CallField.
            do
            {
                pos = CW.CWBuffer.IndexOf("$");
                if (pos > -1)
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + CW.CallField + CW.CWBuffer.Substring(pos + 1);
            } while (pos > -1);

            do
            {
                pos = CW.CWBuffer.IndexOf("*");
                if (pos > -1)
                {
                    String tempString = CW.RSTSentField;
                    // An RST of "599" or an empty one is sent as "5NN"; any other value is sent
                    // unchanged.
                    if (tempString == "599" || tempString.Length == 0)
                        tempString = "5NN";

                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + tempString + CW.CWBuffer.Substring(pos + 1);
                }
            } while (pos > -1);

            // "[" expands to QRZ, "]" to QSL and "^" to "|HH", each loop working like the "$" loop
            // above.
            do
            {
                pos = CW.CWBuffer.IndexOf("[");
                if (pos > -1)
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + "QRZ" + CW.CWBuffer.Substring(pos + 1);
            } while (pos > -1);

            do
            {
                pos = CW.CWBuffer.IndexOf("]");
                if (pos > -1)
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + "QSL" + CW.CWBuffer.Substring(pos + 1);
            } while (pos > -1);

            do
            {
                pos = CW.CWBuffer.IndexOf("^");
                if (pos > -1)
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + "|HH" + CW.CWBuffer.Substring(pos + 1);
            } while (pos > -1);

            // Substitute the serial number
            do
            {
                pos = CW.CWBuffer.IndexOf("#");
                if (pos > -1)
                {
                    // A fresh serial number text is fetched for each "#" and passed through
                    // CW.ConvertCutNumbers before it is inserted.
                    String nrMessage = MainWorker.DetermineSerialNumberSent(false);
                    nrMessage = CW.ConvertCutNumbers(nrMessage);
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + nrMessage + CW.CWBuffer.Substring(pos + 1);
                }
            } while (pos > -1);

            // substitute the station county for sent
            do
            {
                pos = CW.CWBuffer.IndexOf("%");
                if (pos > -1)
                    CW.CWBuffer = CW.CWBuffer.Substring(0, pos) + CountyClass.ConvertCountyToABBR(Variables.userCounty, false).ToUpper() + CW.CWBuffer.Substring(pos + 1);
            } while (pos > -1);

            // The fully expanded text is copied to CW.WKDisplayBuffer before sending starts
            // consuming CW.CWBuffer.
            CW.WKDisplayBuffer = CW.CWBuffer;

            while (CW.CWBuffer.Length > 0)
            {
                // Waits while WKStatus is above 4, e.g. 0x04 (KBUSY alone) lets sending go on, but
                // 0x05 (KBUSY with XOFF) or 0x08 (KTUNE) holds it; DoEvents keeps the UI message
                // loop running meanwhile.
                while (WKStatus > 4)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }

                // Checked again after the wait, since code run by DoEvents can change CW.CWBuffer,
                // and Substring(0, 1) throws on an empty string.
                if (CW.CWBuffer.Length > 0)
                {
                    int C = Asc(Convert.ToChar(CW.CWBuffer.Substring(0, 1)));

                    // now handle special characters _ @ ( )
                    if (C > 0)
                    {
                        // "_" is sent as 27 and "@" as 91. "(" and ")" send 0x1C followed by a
                        // speed 2 wpm higher or lower, and that change stays in CW.WordsPerMinute,
                        // e.g. 20 becomes 22 for later messages too. Any other code is cast to one
                        // byte.
                        switch (C)
                        {
                            case 95:   // _ representing a BK
                                wk_char(27);
                                break;
                            case 64:   // @ representing KN
                                wk_char(91);
                                break;
                            case 40:   // '(' - wait for wk_char to get processed and than specify increased speed for remaining wk chars
                                wk_char(0x1C);
                                wk_char((byte)(CW.WordsPerMinute += 2.0));
                                break;
                            case 41:   // ')' - wait for wk_char to get processed and than specify decreased speed for remaining wk chars
                                wk_char(0x1C);
                                wk_char((byte)(CW.WordsPerMinute -= 2.0));
                                break;
                            default:
                                wk_char((byte)C);
                                break;
                        }
                    }
                    // The head character is dropped whether or not anything was sent for it, as
                    // with a code of 0 from Asc.
                    CW.CWBuffer = CW.CWBuffer.Substring(1);
                    OnMsgProgress(CW.CWBuffer);

                    if (gotEcho)
                    {
                        // The echoed byte is searched for as its character. When it is not found,
                        // IndexOf returns -1 and the Substring keeps the whole string.
                        int pos1 = undisplayed.IndexOf(((char)echo).ToString());
                        // Everything up to and including the first match is dropped, e.g.
                        // undisplayed "CQ TEST" with echo 'Q' leaves " TEST".
                        undisplayed = undisplayed.Substring(pos1 + 1);
                        gotEcho = false;
                        OnMsgProgress(undisplayed);
                    }

                }
            }                                                  // Otherwise loop back to the start
        }
        /// <summary>
        /// Codes below 128 are returned as their UTF-16 value. Otherwise the character is encoded
        /// with Encoding.Default: a one-byte result returns that byte, and a two-byte result
        /// returns the first byte shifted left 16 plus the second, e.g. 0x81 and 0x40 give
        /// 0x810040.
        /// </summary>
        private static int Asc(Char c)
        {
            int t;

            t = (int)Convert.ToChar(c);
            if (t >= 128)
            { // handle special case where the current culture can't handle certain characters, such as the "delta" char where t = 56384
                Byte[] temp = new Byte[2];
                if (Encoding.Default.GetBytes(new char[] { c }, 0, 1, temp, 0) == 1)
                    t = (int)temp[0];
                else
                    t = ((int)temp[0] << 16) + (int)temp[1];
            }
            return t;
        }

        /// <summary>
        /// Sends only the clear-buffer command; CW.CWBuffer and any running WKTransmit loop are
        /// left as they are.
        /// </summary>
        public static void WKStopSending()
        {
            wk_clearbuf();
        }

        /// <summary>
        /// The most recent completion timer, replaced by each StartTimerForCompleteNotification
        /// call.
        /// </summary>
        static System.Timers.Timer aTimer;
        /// <summary>
        /// Each call creates a new timer; an earlier one that is still waiting is stopped, so only
        /// the newest reports the end of sending.
        /// </summary>
        public static void StartTimerForCompleteNotification()
        {
            if (aTimer != null)
                aTimer.Dispose();

            // Create a timer and set a 50 ms interval.
            aTimer = new System.Timers.Timer();
            // The timer repeats every 50 ms, as AutoReset keeps its default of true, until
            // OnTimedEvent sees status 0 and disables it.
            aTimer.Interval = 50;
            aTimer.Enabled = true;

            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += OnTimedEvent;
        }

        /// <summary>
        /// Runs on a thread-pool thread; while WKStatus is non-zero it does nothing and waits for
        /// the next tick. The timer is disabled before the event is raised.
        /// </summary>
        public static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (WKStatus == 0)
            {
                aTimer.Enabled = false;
                OnCompletedWKSending();
            }
        }

        // ------------ Winkeyer functions -------------

        // 1.
        public static void wk_close()
        {
            // Clears the keyer buffer, sends ADMIN_CLOSE and waits 100 ms before closing the port.
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    wk_clearbuf();
                    byte[] cmds = new byte[] { 0, ADMIN_CLOSE };
                    _serialPort.Write(cmds, 0, 2);
                    Thread.Sleep(100);
                    _serialPort.Close();
                }
            }
        }

        // 2.
        public static void wk_sidetone(byte value)
        {
            // Like the setters below, this does nothing when the port is null or closed, and then
            // the WK_ field is not updated either.
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_Sidetone = value;
                    byte[] cmds = new byte[] { FREQ_CMD, WK_Sidetone };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 3.
        public static void wk_setwpm(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_Speed = value;
                    byte[] cmds = new byte[] { SPEED_CMD, WK_Speed };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 4.
        public static void wk_weight(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_Weight = value;
                    byte[] cmds = new byte[] { WEIGHT_CMD, WK_Weight };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 5.
        public static void wk_ptt_leadtail(byte value1, byte value2)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_LeadIn = value1;
                    WK_Tail = value2;
                    byte[] cmds = new byte[] { LEADTAIL_CMD, WK_LeadIn, WK_Tail };
                    _serialPort.Write(cmds, 0, 3);
                }
            }
        }

        // 6.
        public static void wk_wpm_range(byte minval, byte maxval)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_WpmMin = minval;
                    // Stored as a range, e.g. minval 10 and maxval 35 give 25; the byte
                    // subtraction wraps if maxval is below minval. The fourth byte is always 0.
                    WK_WpmRange = (byte)(maxval - minval);
                    byte[] cmds = new byte[] { WPMRANGE_CMD, WK_WpmMin, WK_WpmRange, 0 };
                    _serialPort.Write(cmds, 0, 4);
                }
            }
        }

        // 7.
        public static void wk_pause()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { PAUSE_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 8.
        public static void wk_getspeedpot()
        {
            // Only writes the request; any reply is taken by Read as a 10xxxxxx byte and raised
            // through WKNewSpeedPot.
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { GETPOT_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 9.
        public static void wk_backspace()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { BACKSP_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 10.
        public static void wk_pincfg(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_PinCfg = value;
                    byte[] cmds = new byte[] { PINCFG_CMD, WK_PinCfg };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 11.
        public static void wk_clearbuf()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { CLRBUF_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 12.
        public static void wk_keydown(byte keyDown)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    // keyDown is passed through unchanged as the command's argument byte.
                    byte[] cmds = new byte[] { KEYIMM_CMD, keyDown };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 13.
        public static void wk_setfarns(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_Farns = value;
                    byte[] cmds = new byte[] { SETFARNS_CMD, WK_Farns };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 14.
        public static void wk_setmode(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_ModeReg = value;
                    byte[] cmds = new byte[] { MODE_CMD, WK_ModeReg };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 15.
        public static void wk_loaddefaults()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    // For WKVersion below 20 the X1 mode byte is forced to 0xff; the field keeps
                    // that value afterwards, so a later SaveWinkeySettings stores 255.
                    if (WKVersion < 20)
                        WK_X1mode = 0xff;

                    // 18 bytes: DFLTS_CMD, the fifteen WK_ fields in this fixed order, then the
                    // constants 7 and 21; WK_X2mode is not part of the block.
                    byte[] cmds = new byte[] { DFLTS_CMD, WK_ModeReg, WK_Speed, WK_Sidetone,
                        WK_Weight, WK_LeadIn, WK_Tail, WK_WpmMin, WK_WpmRange, WK_1stExtent, 
                        WK_Kcomp, WK_Farns, WK_SampAdj, WK_DitDahRatio, WK_PinCfg, WK_X1mode, 7, 21 };
                    _serialPort.Write(cmds, 0, 18);
                }
            }
        }


        // 16.
        public static void wk_kcomp(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_Kcomp = value;
                    byte[] cmds = new byte[] { KCOMP_CMD, WK_Kcomp };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 17.
        public static void wk_sampadj(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_SampAdj = value;
                    byte[] cmds = new byte[] { SAMPADJ_CMD, WK_SampAdj };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 18.
        public static void wk_nullcmd()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { NULLIMM_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 19.
        public static void wk_directpaddle(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { DIRECTKEY_CMD, value };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 20.
        public static void wk_getstatus()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    // Only writes the request; any status reply is handled by Read, which updates
                    // WKStatus.
                    byte[] cmds = new byte[] { GETSTAT_CMD };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }

        // 21.
        public static void wk_ditdah_ratio(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_DitDahRatio = value;
                    byte[] cmds = new byte[] { DUTY_CMD, WK_DitDahRatio };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        // 22.
        public static void wk_setX1mode(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_X1mode = value;
                    // Sent as an admin frame, whereas the other setters use a single command byte.
                    byte[] cmds = new byte[] { ADMIN_CMD, ADMIN_LOADX1MODE, WK_X1mode };
                    _serialPort.Write(cmds, 0, 3);
                }
            }
        }

        public static void wk_set1stExtent(byte value)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    WK_1stExtent = value;
                    byte[] cmds = new byte[] { XTND_CMD, WK_1stExtent };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }


        /// <summary>
        /// These admin frames write only when the port is open and read no reply here.
        /// </summary>
        public static void wk_setWK1mode()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { ADMIN_CMD, ADMIN_SETWK1 };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        public static void wk_setWK2mode()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { ADMIN_CMD, ADMIN_SETWK2 };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        public static void wk_setWK3mode()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { ADMIN_CMD, ADMIN_SETWK3 };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        public static void wk_reset()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { ADMIN_CMD, ADMIN_RESET };
                    _serialPort.Write(cmds, 0, 2);
                }
            }
        }

        /// <summary>
        /// Writes one raw byte; WKTransmit uses it both for text characters and for the 0x1C speed
        /// pairs.
        /// </summary>
        public static void wk_char(byte q)
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    byte[] cmds = new byte[] { q };
                    _serialPort.Write(cmds, 0, 1);
                }
            }
        }


        public static byte wk_getEcho()
        {
            // Returns 0 when _echoBuf is empty, so a 0 result cannot be told apart from a stored 0
            // byte.
            if (_echoBuf.IsEmpty())
                return 0;
            else
                return _echoBuf.Get();
        }
    }
}
