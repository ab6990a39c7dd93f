/*
 * Exchanges text messages over TCP, framed by a terminator string. WriteLine sends the encoded
 * value followed by TerminalSignal, and a reader thread started by StartService decodes the
 * stream, splits it on TerminalSignal and raises DataProcess once per message. A Client either
 * dials out through Connect or wraps an already-connected TcpClient, as Server does for accepted
 * sockets. Handlers whose target is a Windows Forms Control run through Control.Invoke on that
 * control's thread; the others run on the reader thread. WriteLineWait builds a blocking request
 * and reply on top of DataProcess by waiting for a message with a given prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Net;
using System.Security.Cryptography;

namespace AuroraEngine
{
    public class Client
    {
        public EndPoint IP;
        public System.Text.Encoding Encoding { get; set; }
        public string TerminalSignal { get; set; }
        public bool SkipSendCheck { get; set; }

        public event EventHandler DisconnectProcess;
        public event EventHandler<DataProcessEventArgs> DataProcess;

        public bool Connected
        {
            get { return client != null && client.Connected; }
        }

        public object Tag { get; set; }


        TcpClient client;
        Thread service;

        private Stream stream;
        private const int buffersize = 8192;
        private string catchData;

        public Client()
        {
            this.Encoding = System.Text.Encoding.Unicode;
            // Both ends must use the same TerminalSignal and Encoding, because messages are split
            // on the decoded text.
            TerminalSignal = new string(new char[] { '\x03', '\x04', '\x07' });
            this.SkipSendCheck = false;
        }
        
        /// <summary>
        /// Wraps an accepted socket. Handlers and framing are set before StartService, so the
        /// reader thread starts with the caller's settings rather than the defaults. A non-null
        /// socket that is not connected throws. A null socket leaves the Client idle with its
        /// handlers attached.
        /// </summary>
        public Client(TcpClient client, EventHandler disconnectProcess, EventHandler<DataProcessEventArgs> dataProcess, string terminalSignal, System.Text.Encoding encoding):this()
        {
            this.DisconnectProcess += disconnectProcess;
            this.DataProcess += dataProcess;
            this.Encoding = encoding;
            this.TerminalSignal = terminalSignal;

            if (client != null)
            {

                this.client = client;
                if (this.Connected)
                    StartService();
                else
                    throw new Exception("Expects already connected TcpClient");

            }
        }

        /// <summary>
        /// Does nothing when already connected. Connection errors close and drop the TcpClient and
        /// are only written to the console, so callers must check Connected afterwards.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (!Connected)
            {
                try
                {
                    client = new TcpClient();
                    client.Connect(host, port);
                    if (Connected)
                    {
                        StartService();
                        Console.WriteLine("Connected to " + IP?.ToString());
                    }
                }
                catch (Exception e)
                {
                    client.Close();
                    client = null;
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Closing the socket ends the reader thread's blocked Read. Join waits only 10 ms, so
        /// DisconnectProcess may still be running after Close returns.
        /// </summary>
        public void Close()
        {
            if (this.Connected)
            {
                client.Close();
                service.Join(10);
            }
        }

        /// <summary>
        /// Stores the stream and remote endpoint before starting the reader thread, which uses
        /// both. Writes time out after 10 s; reads have no timeout.
        /// </summary>
        private void StartService()
        {
            this.stream = this.client.GetStream();
            this.stream.WriteTimeout = 10000;
            this.IP = this.client.Client.RemoteEndPoint;
            this.service = new System.Threading.Thread(new ThreadStart(ListenForIncomingData));
            this.service.Start();
        }
        /// <summary>
        /// Each read of up to 8192 bytes is decoded by a single Decoder kept across reads. A
        /// multi-byte character split between two reads is therefore completed on the next read. A
        /// read of 0 bytes means the peer closed the connection and ends the loop.
        /// </summary>
        private void ListenForIncomingData()
        {
            try
            {
                StringBuilder readBuffer = new StringBuilder();
                Decoder decoder = this.Encoding.GetDecoder();
                
                bool disconnect = false;
                while (this.Connected && !disconnect)
                {
                    byte[] buffer = new byte[buffersize];
                    int count = this.stream.Read(buffer, 0, buffersize);
                    char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
                    decoder.GetChars(buffer, 0, count, chars, 0);
                    string localString = new string(chars);
                    if (count == 0)
                        disconnect = true;
                    else
                        readBuffer.Append(localString);

                    string test;
                    // Only the last buffersize + TerminalSignal.Length characters are scanned,
                    // 8195 with the default signal. Earlier terminators were removed on previous
                    // passes, and this tail still covers a terminator split between the old data
                    // and the new read.
                    int len = buffersize + this.TerminalSignal.Length;
                    if (readBuffer.Length > buffersize + this.TerminalSignal.Length)
                    {
                        test = readBuffer.ToString(readBuffer.Length - len, len);
                    }
                    else
                        test = readBuffer.ToString();
                    if (test.Contains(this.TerminalSignal))
                    {
                        string text = readBuffer.ToString();
                        // Removes complete messages in order and leaves any trailing partial
                        // message buffered. With "|" as the terminator, "a|b|c" raises "a" and
                        // then "b" and keeps "c".
                        while (true)
                        {
                            if (!text.Contains(this.TerminalSignal))
                            {
                                break;
                            }
                            int pos = text.IndexOf(this.TerminalSignal);
                            string data = text.Substring(0, pos);
                            readBuffer.Remove(0, pos + this.TerminalSignal.Length);
                            text = readBuffer.ToString();
                            // Each handler gets its own DataProcessEventArgs, so TrimPrefix in one
                            // handler does not change what the next sees. Invoke blocks this
                            // thread until the control's thread has run the handler.
                            if (this.DataProcess != null)
                                foreach (EventHandler<DataProcessEventArgs> Handler in this.DataProcess.GetInvocationList())
                                    if (Handler.Target is System.Windows.Forms.Control)
                                        ((System.Windows.Forms.Control)Handler.Target).Invoke(Handler, new object[] { this, new DataProcessEventArgs(data) });
                                    else
                                        Handler(this, new DataProcessEventArgs(data));
                            if (text.Contains(this.TerminalSignal))
                                continue;
                            else
                                break;
                        }
                    }
                }
                Console.WriteLine(this.IP?.ToString() + " disconnected");

                this.client.Close();

            }
            catch (Exception e)
            {
                Console.WriteLine("Disconnected from " + IP?.ToString());
                // Exceptions whose TargetSite is named Read, as when Close shuts the socket, end
                // reading quietly and go on to the disconnect event. Any other exception is
                // rethrown, and the disconnect event is then skipped.
                if (e.TargetSite.Name != "Read")
                    throw e;
            }

            // Raised with null EventArgs; Server uses it to remove this Client from its list.
            if (this.DisconnectProcess != null)
                foreach (EventHandler Handler in this.DisconnectProcess.GetInvocationList())
                    if (Handler.Target is System.Windows.Forms.Control)
                        ((System.Windows.Forms.Control)Handler.Target).Invoke(Handler, new object[] { this, null });
                    else
                        Handler(this, null);
        }

        /// <summary>
        /// Does nothing when not connected. Write errors, including the 10 s timeout, are only
        /// logged.
        /// </summary>
        public void WriteLine(string value)
        {
            if (this.Connected)
            {
                byte[] array = this.Encoding.GetBytes(value + this.TerminalSignal);

                try
                {
                    this.stream.Write(array, 0, array.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Problem sending message to: " + this.IP?.ToString() + "\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends value, then pumps the Windows Forms message loop until a reply starting with
        /// expectedPrefix arrives, the connection drops, or 60 s pass, which throws. While waiting,
        /// catchData holds expectedPrefix, and Client_DataProcessWait replaces it with the full
        /// reply. The result is null when not connected and expectedPrefix itself if the connection
        /// drops first. A reply exactly equal to expectedPrefix does not end the wait.
        /// </summary>
        public string WriteLineWait(string value, string expectedPrefix)
        {
            catchData = null;

            if (this.Connected)
            {
                catchData = expectedPrefix;
                EventHandler<DataProcessEventArgs> Handler = new EventHandler<DataProcessEventArgs>(this.Client_DataProcessWait);
                this.DataProcess += Handler;
                this.WriteLine(value);
                DateTime start = DateTime.Now;
                while (catchData == expectedPrefix && this.Connected)
                {
                    System.Windows.Forms.Application.DoEvents();

                    if ((DateTime.Now - start).TotalSeconds > 60)
                    {
                        this.DataProcess -= Handler;
                        throw new Exception("Expected response from server not received within a reasonable timeframe");
                    }
                }
                this.DataProcess -= Handler;
            }

            return catchData;

        }

        private void Client_DataProcessWait(object sender, DataProcessEventArgs e)
        {
            if (e.IncomingData.StartsWith(this.catchData))
                catchData = e.IncomingData;
        }

        /// <summary>
        /// Dump dataprocesslist to the output window (debug technique)
        /// </summary>
        public void DisplayDataProcessList()
        {
            // There must be at least one handler, because the invocation list is read without a
            // null check.
            foreach (Delegate Handler in this.DataProcess.GetInvocationList())
                Console.WriteLine(Handler.Target.ToString());
        }

        /// <summary>
        /// Dump disconnectlist to the output window (debug technique)
        /// </summary>
        public void DisplayDisconnectProcessList()
        {
            foreach (Delegate Handler in this.DisconnectProcess.GetInvocationList())
                Console.WriteLine(Handler.Target.ToString());
        }

    }

}
