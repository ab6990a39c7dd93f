/*
 * Runs one TCP session to a configured host and port and loads the settings that govern it.
 * LoadTelnetSettings fills this instance's fields and several static fields of DXFiltering,
 * ResizeDXSpotting and Variables from a preferences file. telnetConnect must succeed first,
 * because it creates the client and stream that telnetReadTimer, telnetRead and TelnetWrite use.
 * telnetRead blocks, turning incoming characters into lines raised through newTCPdata, while
 * telnetReadTimer returns whatever bytes are waiting. TelnetClose ends the session and clears
 * TelnetEnabled.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalleDor
{
    public class clsTelnet
    {
        //https://www.codeproject.com/Articles/4001/Termination-of-telnet-sessions
        //https://www.youtube.com/watch?v=1-Ob5J6ev3A     how to telnet

        #region "public varibles"
        public string TelnetHost = "dxspots.com";
        /// <summary>
        /// LoadTelnetSettings overwrites this, setting it to 0 when the stored text is not a
        /// number.
        /// </summary>
        public int TelnetPort = 23;
        public string TelnetLogin = "";
        /// <summary>
        /// Replaced by the stored LogInCommand value when settings load.
        /// </summary>
        public string LoginCommand = "SHOW/DX";
        public string TelnetPassword = "";
        public bool TelnetEnabled = false;
        public int TelnetDatasource = 0;
        public bool AutoReconnect = true;
        public bool contAFDisplay = true;
        public bool contASDisplay = true;
        public bool contEUDisplay = true;
        public bool contNADisplay = true;
        public bool contOCDisplay = true;
        public bool contSADisplay = true;
        public bool KeepAliveEnabled = false;
        public int KeepAliveMinuteCounter = 0;
        /// <summary>
        /// telnetRead clears this on every received character, so it stays zero while text is
        /// arriving.
        /// </summary>
        public int TotalMinutesSinceLastSpot = 0;
        public bool PlayDXAudio = false;
        public bool PlayNeededSpotAudio = false;
        public bool PlayDXSpeak = false;
        public bool PlayNeededSpotSpeak = false;
#endregion

#region "Connectivity"
        private System.Net.Sockets.TcpClient tcpClient = null;
        private System.Net.Sockets.NetworkStream networkStream = null;
        private StreamReader srReceiver;

        /// <summary>
        /// Raised once per received line by telnetRead, which invokes it without a null check. A
        /// handler must be attached before reading starts; otherwise the exception ends the session
        /// through telnetRead's catch.
        /// </summary>
        public event UpdateLogCallback newTCPdata;
        public delegate void UpdateLogCallback(string strMessage);

        /// <summary>
        /// Reports TcpClient.Connected, which reflects the state as of the last socket operation
        /// rather than probing the peer. Any exception clears tcpClient so later calls return
        /// false.
        /// </summary>
        public bool Connected
        {
            get
            {
                try
                {
                    //https://stackoverflow.com/questions/2661764/how-to-check-if-a-socket-is-connected-disconnected-in-c                    
                    if (tcpClient == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (tcpClient.Client == null)
                        {
                            return false;
                        }
                        else
                        {
                            return (tcpClient.Connected);
                        }
                    }
                }
                catch
                {
                    tcpClient = null;
                    return false;
                }
            }
        }
#endregion

        #region "Load File"
        /// <summary>
        /// Settings apply only when the file yielded more than one preference entry; otherwise
        /// every field keeps its current value. Each TryParse that fails sets its target to false
        /// or 0, so an unreadable flag such as AutoReconnect becomes false instead of keeping its
        /// initializer.
        /// </summary>
        public void LoadTelnetSettings(string path)
        {
            try
            {
                //https://stackoverflow.com/questions/25990233/undo-serialized-inheritance-to-inherit-from-multiple-bases/25990344#25990344
                UserPreferencesGeneric upg = new UserPreferencesGeneric();
                upg.LoadSettingsFile(path);

                if (upg.preferenceData.Length > 1)
                {
                    bool.TryParse(upg.GetUserPerferences("TelnetEnabled", ""), out this.TelnetEnabled);
                    // String settings are assigned without checks; each lookup passes an empty
                    // fallback.
                    TelnetHost = upg.GetUserPerferences("TelnetHost", "");

                    Int32.TryParse(upg.GetUserPerferences("TelnetPort", ""),  out TelnetPort);

                    TelnetLogin = upg.GetUserPerferences("TelnetLogin", "");
                    TelnetPassword = upg.GetUserPerferences("TelnetPassword", "");
                    LoginCommand = upg.GetUserPerferences("LogInCommand", "");
                    Int32.TryParse(upg.GetUserPerferences("TelnetDataSource", ""), out this.TelnetDatasource);
                    // The out target is a static field elsewhere, so this load also changes the
                    // spot window sizing for every instance.
                    // A missing or unreadable size and negative sizes are replaced; a saved 0 is kept.
                    if (!float.TryParse(upg.GetUserPerferences("TelnetControlSize", ""), out ResizeDXSpotting.ControlSizeToForm) || ResizeDXSpotting.ControlSizeToForm < 0) { ResizeDXSpotting.ControlSizeToForm = .12F; }
                    bool.TryParse(upg.GetUserPerferences("TelnetKeepAliveEnabled", ""), out this.KeepAliveEnabled);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontAFDisplay", ""), out this.contAFDisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontASDisplay", ""), out this.contASDisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontEUDisplay", ""), out this.contEUDisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontNADisplay", ""), out this.contNADisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontOCDisplay", ""), out this.contOCDisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetcontSADisplay", ""), out this.contSADisplay);
                    bool.TryParse(upg.GetUserPerferences("TelnetPlayDXAudio", ""), out this.PlayDXAudio);
                    bool.TryParse(upg.GetUserPerferences("TelnetPlayNeededSpotAudio", ""), out this.PlayNeededSpotAudio);
                    bool.TryParse(upg.GetUserPerferences("TelnetPlayDXSpeak", ""), out this.PlayDXSpeak);
                    bool.TryParse(upg.GetUserPerferences("TelnetPlayNeededSpotSpeak", ""), out this.PlayNeededSpotSpeak);
                    // These out targets are static DXFiltering fields, so the filters loaded here
                    // apply program-wide rather than only to this instance.
                    byte.TryParse(upg.GetUserPerferences("AllCWorPhone", ""), out DXFiltering.AllCWorPhone);
                    bool.TryParse(upg.GetUserPerferences("BlockDigitalSegments", ""), out DXFiltering.BlockDigitalSegments);
                    bool.TryParse(upg.GetUserPerferences("BlockPhoneSegments", ""), out DXFiltering.BlockPhoneSegments);
                    bool.TryParse(upg.GetUserPerferences("BlockCWSegments", ""), out DXFiltering.BlockCWSegments);
                    // Key and field names differ here and below: SpottedByLocation feeds
                    // SpottedByAllYourContinentYourCountry, and OnlyShowSCP feeds
                    // OnlyShowSuperCheckPartials.
                    byte.TryParse(upg.GetUserPerferences("SpottedByLocation", ""), out DXFiltering.SpottedByAllYourContinentYourCountry);
                    DXFiltering.LimitingStrings = upg.GetUserPerferences("LimitingStrings", "");
                    DXFiltering.postingCallsToBlock = upg.GetUserPerferences("postingCallsToBlock", "");
                    bool.TryParse(upg.GetUserPerferences("GeneralClassOnly", ""), out DXFiltering.GeneralClassOnly);
                    bool.TryParse(upg.GetUserPerferences("AdvancedClassOnly", ""), out DXFiltering.AdvancedClassOnly);
                    bool.TryParse(upg.GetUserPerferences("TechnicianClassOnly", ""), out DXFiltering.TechnicianClassOnly);
                    bool.TryParse(upg.GetUserPerferences("Block160", ""), out DXFiltering.Block160);
                    bool.TryParse(upg.GetUserPerferences("Block80", ""), out DXFiltering.Block80);
                    bool.TryParse(upg.GetUserPerferences("Block60", ""), out DXFiltering.Block60);
                    bool.TryParse(upg.GetUserPerferences("Block40", ""), out DXFiltering.Block40);
                    bool.TryParse(upg.GetUserPerferences("Block30", ""), out DXFiltering.Block30);
                    bool.TryParse(upg.GetUserPerferences("Block20", ""), out DXFiltering.Block20);
                    bool.TryParse(upg.GetUserPerferences("Block17", ""), out DXFiltering.Block17);
                    bool.TryParse(upg.GetUserPerferences("Block15", ""), out DXFiltering.Block15);
                    bool.TryParse(upg.GetUserPerferences("Block12", ""), out DXFiltering.Block12);
                    bool.TryParse(upg.GetUserPerferences("Block10", ""), out DXFiltering.Block10);
                    bool.TryParse(upg.GetUserPerferences("Block08", ""), out DXFiltering.Block08);
                    bool.TryParse(upg.GetUserPerferences("Block6", ""), out DXFiltering.Block6);
                    bool.TryParse(upg.GetUserPerferences("Block2", ""), out DXFiltering.Block2);
                    bool.TryParse(upg.GetUserPerferences("BlockDuplicates", ""), out DXFiltering.BlockDuplicates);
                    bool.TryParse(upg.GetUserPerferences("OnlyShowSCP", ""), out DXFiltering.OnlyShowSuperCheckPartials);
                    bool.TryParse(upg.GetUserPerferences("OnlyOutsideHomeCountry", ""), out DXFiltering.OnlyOutsideHomeCountry);
                    bool.TryParse(upg.GetUserPerferences("ReturnSubSegmentModesOnDXSpots", ""), out DXFiltering.ReturnSubSegmentModesOnDXSpots);
                    bool.TryParse(upg.GetUserPerferences("AutoReconnect", ""), out this.AutoReconnect);
                    // The current value is passed as the fallback, so when GetUserPerferences
                    // returns that fallback the flag is kept rather than reset to false.
                    bool.TryParse(upg.GetUserPerferences("PlayAudioAlertWhenMyCallSpotted", Variables.PlayAudioAlertWhenMyCallSpotted.ToString()), out Variables.PlayAudioAlertWhenMyCallSpotted);

                }
            }
            catch { }
        }
#endregion

        #region "Connections"
        /// <summary>
        /// The stream must allow both reading and writing. If either is missing, a message is
        /// shown, the client is closed and 0 is returned. Connect blocks until the host answers or
        /// fails, and a failure is caught and also returns 0.
        /// </summary>
        public byte telnetConnect(string qHost, int qPort)
        {
            //Returns 0 = Connection Failed, 1 = Success
            try
            {
                // A new client replaces any earlier one, and the networkStream saved here is the
                // stream TelnetWrite writes to.
                tcpClient = new System.Net.Sockets.TcpClient();
                tcpClient.Connect(qHost, qPort);
                networkStream = tcpClient.GetStream();
                if (networkStream.CanWrite && networkStream.CanRead)
                {
                    //all is well continue    
                    return (1);
                }
                else
                {
                    if (networkStream.CanRead == false)
                    {
                        System.Windows.Forms.MessageBox.Show("Can't read data from this stream");
                        tcpClient.Close();
                        return (0);
                    }
                    else
                    {
                        if (networkStream.CanWrite == false)
                        {
                            System.Windows.Forms.MessageBox.Show("Can't write data to this stream");
                            tcpClient.Close();
                            return (0);
                        }
                        return (0);
                    }
                }
            }
            catch
            {
                if (tcpClient != null) { tcpClient.Close(); }
                return (0);
            }
        }
#endregion

        #region "ReadFromTelnet"



        /// <summary>
        /// Returns "" when nothing is waiting. Otherwise it decodes one read of up to
        /// ReceiveBufferSize bytes and returns it at once, so a line may be split across calls. It
        /// dereferences tcpClient directly, so telnetConnect must have run first.
        /// </summary>
        public string telnetReadTimer()
        {
            if (tcpClient.Connected)
            {
                networkStream = tcpClient.GetStream();
                if (networkStream.CanRead)
                {
                    if (networkStream.DataAvailable)
                    { 
                    // The buffer is one byte larger than a read can fill; only the bytes actually
                    // received are decoded.
                    byte[] myReadBuffer = new byte[tcpClient.ReceiveBufferSize + 1];
                    while (networkStream.DataAvailable)
                    {
                        int bytesRead = networkStream.Read(myReadBuffer, 0, Convert.ToInt32(tcpClient.ReceiveBufferSize));
                            // ASCII decoding turns any byte above 127 into '?'.
                            return System.Text.Encoding.ASCII.GetString(myReadBuffer, 0, bytesRead);
                    }
                    }
                    else
                    {
                        return "";
                    }
                }
                return "";
            }
            return "";
        }
        

        /// <summary>
        /// Blocks in Read between characters, so the calling thread is held until the connection
        /// drops, the application closes or an exception ends the session.
        /// </summary>
        public void telnetRead()
        {
            //https://stackoverflow.com/questions/1068243/cannot-read-data-from-telnet-stream
            //https://stackoverflow.com/questions/11156437/try-catch-not-working-with-task

            try
            {
                //https://stackoverflow.com/questions/1269348/how-to-read-stream-without-polling-in-c-sharp
                this.srReceiver = new StreamReader(tcpClient.GetStream());

                string myCompleteMessage = "";
                while (tcpClient.Connected && !Variables.ApplicationClosing)
                {
                    // Read returns -1 at end of stream, which the cast turns into U+FFFF. The next
                    // test catches it when it is the only character gathered, as after a completed
                    // line.
                    myCompleteMessage += (char)srReceiver.Read();

                    if (myCompleteMessage == "\xFFFF") // Check for EOF
                    {
                        TelnetClose();
                        return;
                    }

                    if (myCompleteMessage != null && myCompleteMessage.Length > 0)
                    {
                        // Environment.NewLine is CRLF on Windows, so "HELLO\r\n" is raised as
                        // "HELLO". Text with no line ending is raised as soon as Peek reports no
                        // further character, so a prompt can be raised on its own.
                        if (myCompleteMessage.Contains(System.Environment.NewLine) || srReceiver.Peek() == -1)
                        {
                            // The extra Replace removes a lone "\r", as when the Peek test flushes
                            // a line right after its carriage return.
                            myCompleteMessage = myCompleteMessage.Replace(System.Environment.NewLine, "").Replace("\r", "");

                            this.newTCPdata(myCompleteMessage);

                            myCompleteMessage = "";

                        }
                        TotalMinutesSinceLastSpot = 0;
                    }

                }
            }
            catch
            {
                // Any read or handler exception closes the session, which also clears
                // TelnetEnabled.
                TelnetClose();
            }

        }

        /// <summary>
        /// Sends the text as ASCII with no line ending added, so callers supply their own. Nothing
        /// is sent while the client is missing or not connected, and a write error closes the
        /// session.
        /// </summary>
        public void TelnetWrite(string q)
        {
            try
            {
                if (tcpClient != null)
                {
                    if (tcpClient.Connected)
                    {
                        Byte[] writeBuffer = System.Text.Encoding.ASCII.GetBytes(q);
                        this.networkStream.Write(writeBuffer, 0, writeBuffer.Length);
                        this.networkStream.Flush();
                    }
                }
            }
            catch
            {
                TelnetClose();
                return;
            }
        }

        /// <summary>
        /// Leaves tcpClient assigned after closing. TelnetEnabled is cleared on every close,
        /// including those caused by read or write errors.
        /// </summary>
        public void TelnetClose()
        {
            if (tcpClient != null)
            {
                TelnetEnabled = false;
                this.tcpClient.Close();
            }
        }
        #endregion
    }
}
