using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class WsjtTests
    {
        private readonly AppFixture app;

        public WsjtTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void QsoLoggedFromWsjtxBecomesALoggedContact()
        {
            UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            ToolStripMenuItem enable = null;
            app.Run(() =>
            {
                foreach (ToolStripMenuItem top in app.Main.MainMenuStrip.Items)
                {
                    foreach (ToolStripItem item in top.DropDownItems)
                    {
                        if (top.Text == "&Settings" && item.Text == "WSJT-X")
                        {
                            enable = (ToolStripMenuItem)((ToolStripMenuItem)item).DropDownItems[0];
                        }
                    }
                }
                WSJTWorker.WSJTip = "127.0.0.1";
                WSJTWorker.WSJTport = port;
            });
            // Clicked as a user would: an error box would keep the click open.
            app.Main.BeginInvoke((MethodInvoker)delegate { enable.PerformClick(); });
            app.Run(() => { });
            try
            {
                Assert.True(WSJTWorker.WSJTEnabled);
                string peer = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(peer, "stubs", "wsjtx_peer.py")))
                {
                    peer = Path.GetDirectoryName(peer.TrimEnd('/'));
                }
                ProcessStartInfo psi = new ProcessStartInfo("python3", Path.Combine(peer, "stubs", "wsjtx_peer.py") + " 127.0.0.1 " + port + " hb logged:K7WSJ:DN31:7074500:FT8:-08:-14 wait:3")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                Process p = Process.Start(psi);
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(10000));
                Assert.Contains("<< HEARTBEAT", output);
                app.Run(() =>
                {
                    VariablesQSORecord q = QSOList.QSOlist.Find(r => r.fldCall == "K7WSJ");
                    Assert.NotNull(q);
                    Assert.Equal("40", q.fldBand);
                    Assert.Equal("FT8", q.fldMode);
                    Assert.Equal("DIG", q.fldModeContest);
                    Assert.Equal("7.0745", q.fldFrequency);
                    Assert.Equal("DN31", q.fldGridR);
                    Assert.Equal("-14", q.fldRstR);
                });
            }
            finally
            {
                app.CloseMessageBoxes();
                app.Run(() => enable.PerformClick());
            }
        }
    }
}
