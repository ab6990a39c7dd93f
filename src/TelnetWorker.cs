/*
 * Forwards connection, login, write, settings and counter calls to one clsTelnet instance and runs
 * its read loop on a separate thread. OpenTelnet connects, starts that thread and then sends the
 * login lines. Incoming data reaches callers that registered through Subscribe. One frmDXSpotting
 * form is built with the worker and shares its clsTelnet. IncrementKeepAliveCounter triggers
 * SendKeepAliveString after three increments without a reset.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ZalleDor
{
    // Class TelnetWorker
    //      Implements Telnet Client by allowing the user to specify TelnetHost and TelnetPort 
    // 
    //      clsTelnet object is a class that implements the low level network interface.
    // 
    //      TelnetWorker implements the user interface and control methods.

    public class TelnetWorker
    {
        private clsTelnet cTelnet;
        /// <summary>
        /// Runs cTelnet.telnetRead. It is null until the first successful OpenTelnet, and
        /// CloseTelnet does not clear it.
        /// </summary>
        private Thread threadTelnet;
        /// <summary>
        /// Created once in the constructor, given this worker and the same cTelnet, and reused for
        /// every show and hide.
        /// </summary>
        private frmDXSpotting fdx;

        public TelnetWorker()
        {
            this.cTelnet = new clsTelnet();
            this.threadTelnet = null;
            fdx = new frmDXSpotting(this, cTelnet);
        }

        /// <summary>
        /// Connects only when not yet connected, enabled, and using data source 0. Short-circuit
        /// evaluation means telnetConnect runs only after those checks, and only a return of 1
        /// starts the reader and the login. On an exception the connection is closed and the host
        /// and port are reported.
        /// </summary>
        public void OpenTelnet()
        {
            try
            {
                if (cTelnet.Connected == false && cTelnet.TelnetEnabled && cTelnet.TelnetDatasource == 0 &&
                    cTelnet.telnetConnect(cTelnet.TelnetHost, cTelnet.TelnetPort) == 1)
                {
                    threadTelnet = new Thread(cTelnet.telnetRead);
                    GC.KeepAlive(threadTelnet);
                    threadTelnet.Start();
                    AutomaticLogin();
                }
            }

            catch (Exception ex)
            {
                CloseTelnet();
                MessageBox.Show("Unable to connect to " + cTelnet.TelnetHost + " on port " + cTelnet.TelnetPort.ToString() + ".\r\n\r\n" +
                                ex.Message, "Unable to Establish DX Spotting Connection");
            }
        }

        /// <summary>
        /// Each call adds another handler to newTCPdata and nothing here removes one, so
        /// subscribing twice delivers data twice.
        /// </summary>
        public void Subscribe(clsTelnet.UpdateLogCallback callback)
        {
            this.cTelnet.newTCPdata += callback;
        }

        /// <summary>
        /// With no reader thread started, this only closes the connection.
        /// </summary>
        public void CloseTelnet()
        {
            if (threadTelnet != null)
                threadTelnet.Abort();

            cTelnet.TelnetClose();
        }

        public void TelnetWrite(string text)
        {
            this.cTelnet.TelnetWrite(text);
        }

        public void LoadTelnetSettings(string path)
        {
            this.cTelnet.LoadTelnetSettings(path);
        }

        public void ShowDXSpottingForm()
        {
            this.fdx.Show();
            this.fdx.BringToFront();
        }

        private void AutomaticLogin()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            do
            {
            } while (this.threadTelnet.IsAlive == false && sw.ElapsedMilliseconds < 5000);
            sw.Stop();

            Thread.Sleep(200);
            if (this.cTelnet.TelnetLogin.Length > 1 && this.cTelnet.Connected)
            {
                Thread.Sleep(300);
                this.cTelnet.TelnetWrite(this.cTelnet.TelnetLogin + "\r\n");
                if (this.cTelnet.TelnetPassword.Length > 0)
                {
                    Thread.Sleep(300);
                    this.cTelnet.TelnetWrite(this.cTelnet.TelnetPassword + "\r\n");
                }
                if (this.cTelnet.LoginCommand.Length > 0)
                {
                    Thread.Sleep(300);
                    this.cTelnet.TelnetWrite(this.cTelnet.LoginCommand + "\r\n");
                }
            }
        }

        /// <summary>
        /// Shows the form once while it is transparent and out of the taskbar, then hides it.
        /// Taskbar display is switched back on before the hide.
        /// </summary>
        public void StartDXSpottingFormInvisibly()
        {
            fdx.ShowInTaskbar = false;
            fdx.Opacity = 0;
            fdx.Show();
            fdx.ShowInTaskbar = true;
            fdx.Hide();
            fdx.Opacity = 100;
        }

        public bool TelnetEnabled()
        {
            return this.cTelnet.TelnetEnabled;
        }
        public bool TelnetKeepAliveEnabled()
        {
            return this.cTelnet.KeepAliveEnabled;
        }
        public void ResetKeepAliveCounter()
        {
            this.cTelnet.KeepAliveMinuteCounter = 0;
        }
        /// <summary>
        /// Sends on the third call after a reset: the counter goes 1, 2, then 3, which exceeds 2,
        /// and SendKeepAliveString sets it back to 0.
        /// </summary>
        public void IncrementKeepAliveCounter()
        {
            this.cTelnet.KeepAliveMinuteCounter++;
            if (this.cTelnet.KeepAliveMinuteCounter > 2)
            {
                SendKeepAliveString();
            }
        }
        public void ResetTotalMinutesSinceLastSpot()
        {
            this.cTelnet.TotalMinutesSinceLastSpot = 0;
        }
        public void IncrementTotalMinutesSinceLastSpot()
        {
            this.cTelnet.TotalMinutesSinceLastSpot++;
        }
        public void SetIncrementTotalMinutes(int value)
        {
            this.cTelnet.TotalMinutesSinceLastSpot = value;
        }
        public int GetTotalMinutesSinceLastSpot()
        {
            return this.cTelnet.TotalMinutesSinceLastSpot;
        }

        /// <summary>
        /// Acts only for data source 0. If connected it writes an empty line; otherwise it closes
        /// without reopening. Both paths set TelnetEnabled true, which OpenTelnet requires. The
        /// counter is reset for every source.
        /// </summary>
        public void SendKeepAliveString()
        {
            if (this.cTelnet.TelnetDatasource == 0)
            {
                if (this.cTelnet.Connected)
                {
                    this.cTelnet.TelnetWrite("\r\n");
                    this.cTelnet.TelnetEnabled = true;
                }
                else
                {
                    this.CloseTelnet();
                    this.cTelnet.TelnetEnabled = true;
                }
            }
            this.cTelnet.KeepAliveMinuteCounter = 0;
        }
        public int TelnetDXDataSource()
        {
            return this.cTelnet.TelnetDatasource;
        }
        public bool PlayDXAudio()
        {
            return this.cTelnet.PlayDXAudio;
        }
        public bool PlayNeededSpotAudio()
        {
            return this.cTelnet.PlayNeededSpotAudio;
        }
        public bool PlayDXSpeak()
        {
            return this.cTelnet.PlayDXSpeak;
        }
        public bool PlayNeededSpotSpeak()
        {
            return this.cTelnet.PlayNeededSpotSpeak;
        }
        /// <summary>
        /// These continent switches live in cTelnet and are separate from the static ones in
        /// SuperCheckPartial.
        /// </summary>
        public bool DisplayAF()
        {
            return this.cTelnet.contAFDisplay;
        }
        public bool DisplayAS()
        {
            return this.cTelnet.contASDisplay;
        }
        public bool DisplayEU()
        {
            return this.cTelnet.contEUDisplay;
        }
        public bool DisplayNA()
        {
            return this.cTelnet.contNADisplay;
        }
        public bool DisplayOC()
        {
            return this.cTelnet.contOCDisplay;
        }
        public bool DisplaySA()
        {
            return this.cTelnet.contSADisplay;
        }
        /// <summary>
        /// Returns false before any thread has started and after the reader thread ends.
        /// </summary>
        public bool ConnectionThreadIsAlive()
        {
            if (this.threadTelnet != null && this.threadTelnet.IsAlive)
                return true;
            else
                return false;
        }
    }
}
