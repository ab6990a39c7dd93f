using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ZalleDor.Tests.AppFixture;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class ApiTests
    {
        private readonly AppFixture app;

        public ApiTests(AppFixture app)
        {
            this.app = app;
        }

        private ToolStripMenuItem MenuItem(string menu, string text)
        {
            foreach (ToolStripMenuItem top in app.Main.MainMenuStrip.Items)
            {
                if (top.Text.Replace("&", "") == menu)
                {
                    foreach (ToolStripItem item in top.DropDownItems)
                    {
                        if (item.Text == text)
                        {
                            return (ToolStripMenuItem)item;
                        }
                        if (item is ToolStripMenuItem sub)
                        {
                            foreach (ToolStripItem s in sub.DropDownItems)
                            {
                                if (s.Text == text)
                                {
                                    return (ToolStripMenuItem)s;
                                }
                            }
                        }
                    }
                }
            }
            throw new Exception(menu + " > " + text + " not found");
        }

        private static string Ask(NetworkStream s, StringBuilder received, string command, string expected)
        {
            byte[] b = Encoding.ASCII.GetBytes(command + "\r\n");
            s.Write(b, 0, b.Length);
            DateTime until = DateTime.Now.AddSeconds(10);
            byte[] buffer = new byte[65536];
            while (expected != null && !received.ToString().Contains(expected) && DateTime.Now < until)
            {
                if (s.DataAvailable)
                {
                    received.Append(Encoding.ASCII.GetString(buffer, 0, s.Read(buffer, 0, buffer.Length)));
                }
                else
                {
                    Thread.Sleep(50);
                }
            }
            return received.ToString();
        }

        [Fact]
        public void ServerChangesBandUpdatesTheCallEntersAndListsTheContact()
        {
            int port = FreePort();
            ToolStripMenuItem enable = MenuItem("Settings", "Enable TCP API Server");
            app.Run(() =>
            {
                Variables.N3FJPTCPPort = port;
                enable.PerformClick();
            });
            try
            {
                Assert.True(Variables.N3FJPTCPEnabled);
                using (TcpClient c = new TcpClient("127.0.0.1", port))
                {
                    NetworkStream s = c.GetStream();
                    StringBuilder r = new StringBuilder();
                    // A blank line on its own keeps the connection open.
                    Ask(s, r, "", null);
                    Thread.Sleep(500);
                    Assert.Contains("<PROGRAMRESPONSE><PGM>", Ask(s, r, "<CMD><PROGRAM></CMD>", "</APIVER>"));
                    Ask(s, r, "<CMD><CHANGEBM><BAND>40</BAND><MODE>CW</MODE></CMD>", "<BAND>40</BAND>");
                    app.Run(() => Assert.Equal("40", Variables.currentBand));
                    Ask(s, r, "<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>K0API</VALUE></CMD>", null);
                    Ask(s, r, "<CMD><UPDATE><CONTROL>TXTENTRYCOUNTYR</CONTROL><VALUE>CASS</VALUE></CMD>", null);
                    Assert.Contains("<ENTERRESPONSE><VALUE>1</VALUE>", Ask(s, r, "<CMD><ACTION><VALUE>ENTER</VALUE></CMD>", "<ENTERRESPONSE>"));
                    Assert.Contains("<CALL>K0API</CALL><DATE>", Ask(s, r, "<CMD><LIST></CMD>", "<LISTRESPONSE>"));
                }
                app.Run(() => Assert.Contains(QSOList.QSOlist, q => q.fldCall == "K0API" && q.fldBand == "40" && q.fldCountyR == "CASS"));
            }
            finally
            {
                app.CloseMessageBoxes();
                app.Run(() => enable.PerformClick());
            }
            Assert.False(N3FJPTCP.serverTCP.IsRunning);
        }

        [Fact]
        public void ClientGetsTheEntityAnswerFromAnotherInstanceOnCallTab()
        {
            int port = FreePort();
            string home = Path.Combine(Path.GetTempPath(), "zalledor-peer-" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(home, "My Documents/Telvalin/FENVIDEX Software/ND-QSO-Party-OutOfState");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(app.SettingsFolder, "LogData.mdb"), Path.Combine(folder, "LogData.mdb"));
            File.WriteAllText(Path.Combine(folder, "Settings.xml"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<USERPATHFILE>" + Path.Combine(folder, "LogData.mdb") +
                "</USERPATHFILE>\r\n<N3FJPTCPENABLED>True</N3FJPTCPENABLED>\r\n<N3FJPTCPPORT>" + port + "</N3FJPTCPPORT>\r\n<ASKEDPERMISSIONFORHAMDASH>True</ASKEDPERMISSIONFORHAMDASH>");
            // The second instance runs as the README starts it, from the program's own build folder.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src/bin/Debug/net48/ZalleDor.exe")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "src/bin/Debug/net48/ZalleDor.exe") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process peer = Process.Start(psi);
            ToolStripMenuItem entityCheck = MenuItem("Settings", "Check Entity Confirmation in the API Connected Log");
            try
            {
                DateTime until = DateTime.Now.AddSeconds(60);
                bool up = false;
                while (!up && DateTime.Now < until)
                {
                    try
                    {
                        new TcpClient("127.0.0.1", port).Close();
                        up = true;
                    }
                    catch (SocketException)
                    {
                        Thread.Sleep(500);
                    }
                }
                Assert.True(up, "the second instance's API server did not start");

                app.Run(() =>
                {
                    N3FJPAPIClient.Host = "127.0.0.1";
                    N3FJPAPIClient.Port = port;
                    entityCheck.PerformClick();
                    N3FJPTCP.FormAction("<CMD><UPDATE><CONTROL>TXTENTRYCALL</CONTROL><VALUE>DL1API</VALUE></CMD>");
                    app.Main.txtEntryCall_Leave(null, null);
                });
                string answer = "";
                until = DateTime.Now.AddSeconds(10);
                while (!answer.Contains("in your NDQP Contest Log (Out of State) file!") && DateTime.Now < until)
                {
                    Thread.Sleep(200);
                    app.Run(() => answer = N3FJPAPIClient.ControlToUpdate.Text);
                }
                Assert.StartsWith("Germany ", answer);
                Assert.Contains("in your NDQP Contest Log (Out of State) file!", answer);
            }
            finally
            {
                app.CloseMessageBoxes();
                app.Run(() =>
                {
                    if (N3FJPAPIClient.APIClientEntityLookupEnabled)
                    {
                        entityCheck.PerformClick();
                    }
                    N3FJPAPIClient.CloseClient();
                    app.Main.ClearLocalAllEntryTextBoxes();
                });
                if (!peer.HasExited)
                {
                    peer.Kill();
                }
                peer.WaitForExit(10000);
                Directory.Delete(home, true);
            }
        }
    }
}
