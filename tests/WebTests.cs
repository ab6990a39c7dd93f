using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ZalleDor.Tests.AppFixture;

namespace ZalleDor.Tests
{
    /// <summary>
    /// Uploads, downloads, the version check and clock sync against stand-ins on 127.0.0.1 (stubs/webserver.py,
    /// Debian's pyftpdlib, stubs/ntpserver.py). Addresses the code names as constants reach the web stand-in
    /// through WebRequest.DefaultWebProxy, which the test sets and restores.
    /// </summary>
    [Collection("app")]
    public class WebTests : IDisposable
    {
        private readonly AppFixture app;
        private readonly string root = Path.Combine(Path.GetTempPath(), "zalledor-web-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> servers = new List<Process>();

        public WebTests(AppFixture app)
        {
            this.app = app;
            Directory.CreateDirectory(root);
            // The start may still hold its own boxes (the scoreboard question, a missing file): answer them until Load
            // has set the score and Shown has asked its question.
            Assert.True(WaitFor(() =>
            {
                app.CloseMessageBoxes();
                bool ready = false;
                app.Run(() => ready = WebContestStatusUploader.Q20.Length > 0 && Variables.AskedPermissionForHamdash);
                return ready;
            }, 30));
            app.CloseMessageBoxes();
        }

        public void Dispose()
        {
            foreach (Process p in servers)
            {
                if (!p.HasExited)
                {
                    p.Kill();
                }
                p.WaitForExit(5000);
            }
            Directory.Delete(root, true);
        }

        private static string Stubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return Path.Combine(dir, "stubs");
        }

        private void StartServer(string file, string args, int tcpPort = 0)
        {
            servers.Add(Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }));
            Assert.True(WaitFor(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", tcpPort).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }, 10));
        }

        /// <summary>
        /// Starts the web stand-in on the files under root and gives its address.
        /// </summary>
        private string WebStandIn()
        {
            int port = FreePort();
            StartServer("/usr/bin/python3", Path.Combine(Stubs(), "webserver.py") + " " + root + " " + port, port);
            return "http://127.0.0.1:" + port;
        }

        private void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
            File.WriteAllText(Path.Combine(root, path), text);
        }

        private ToolStripMenuItem MenuItem(string text)
        {
            MenuStrip menu = app.Main.Controls.OfType<MenuStrip>().First();
            return menu.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).FirstOrDefault(i => i.Text == text);
        }

        private Form OpenForm(string name, string title = null)
        {
            Form found = null;
            WaitFor(() =>
            {
                app.Run(() => found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == name && (title == null || f.Text == title)));
                return found != null;
            });
            Assert.NotNull(found);
            return found;
        }

        [Fact]
        public void MinuteTickUploadsTheStatusPageOverFtp()
        {
            int port = FreePort();
            string ftp = Path.Combine(root, "ftp");
            Directory.CreateDirectory(ftp);
            StartServer("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + ftp + " -u zd -P pw", port);
            string page = Path.Combine(ftp, "status.html");
            try
            {
                app.Run(() =>
                {
                    WebContestStatusUploader.URL = "ftp://127.0.0.1:" + port + "/";
                    WebContestStatusUploader.UserName = "zd";
                    WebContestStatusUploader.Password = "pw";
                    WebContestStatusUploader.FileNameOnWebsite = "status.html";
                    WebContestStatusUploader.UploadEnabled = true;
                    WebContestStatusUploader.UploadFrequency = 1;
                    WebContestStatusUploader.EnableAutomaticUpload = true;
                    WebContestStatusUploader.MinuteTick();
                });
                Assert.True(WaitFor(() => File.Exists(page) && File.ReadAllText(page).Contains("</html>")));
                Assert.Contains("Total Score", File.ReadAllText(page));
            }
            finally
            {
                app.Run(() => WebContestStatusUploader.EnableAutomaticUpload = false);
            }
        }

        [Fact]
        public void ScoreGoesToTheScoreSiteAndHamDashWithinThreeMinuteTicks()
        {
            string web = WebStandIn();
            string posts = Path.Combine(root, "posts.log");
            try
            {
                app.Run(() =>
                {
                    WebContestUploadOther.call = "K0TST";
                    WebContestUploadOther.OTHURL = web + "/score";
                    WebContestUploadOther.OTHUploadEnabled = true;
                    WebContestUploadOther.HamDashURL = web + "/api/standing";
                    WebContestUploadOther.HamDashEnable = true;
                    WebContestUploadOther.LastUploadHamDashQSOs = -1;
                    for (int i = 0; i < 3; i++)
                    {
                        WebContestStatusUploader.MinuteTick();
                    }
                });
                Assert.True(WaitFor(() => File.Exists(posts) && File.ReadAllText(posts).Contains("</dynamicresults>") && File.ReadAllText(posts).Contains("POST /api/standing")),
                    File.Exists(posts) ? File.ReadAllText(posts) : "nothing posted");
                string log = File.ReadAllText(posts);
                Assert.Contains("POST /score text/xml", log);
                Assert.Contains("<call>K0TST</call>", log);
                Assert.Contains("\"callsign\":\"K0TST\"", log);
            }
            finally
            {
                app.Run(() =>
                {
                    WebContestUploadOther.OTHUploadEnabled = false;
                    WebContestUploadOther.HamDashEnable = false;
                });
            }
        }

        [Fact]
        public void DownloadCountryFilesReplacesTheCountryFile()
        {
            Write("fenvidex/arrlpre3.txt", "ZZ,Stand-in Land,NA,98.0,38.0,,8,5\r\n");
            Write("fenvidex/ADIFCnt.txt", "1,Stand-in Land\r\n");
            Write("fenvidex/cqwwpre3.txt", "ZZ,Stand-in Land,NA,98.0,38.0,,8,5\r\n");
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(WebStandIn());
            try
            {
                app.Main.BeginInvoke((MethodInvoker)delegate { MenuItem("Download Country Files").PerformClick(); });
                OpenForm("MessageBoxForm", "Country and Band Plan Files Successfully Downloaded!");
                Assert.Equal("ZZ,Stand-in Land,NA,98.0,38.0,,8,5\r\n", File.ReadAllText(Path.Combine(MainWorker.userPathShared.Replace("\\", "/"), "arrlpre3.txt")));
            }
            finally
            {
                app.CloseMessageBoxes();
                WebRequest.DefaultWebProxy = before;
            }
        }

        [Fact]
        public void VersionCheckOffersTheNewerVersionAndDownloadsTheInstaller()
        {
            string version = "";
            app.Run(() => version = Constants.ProgramVersion);
            Write("ver.cs", "[assembly: System.Reflection.AssemblyInformationalVersion(\"" + version + "\")]");
            Directory.CreateDirectory(Path.Combine(root, "programs"));
            Process mcs = Process.Start(new ProcessStartInfo("mcs", "-out:" + Path.Combine(root, "programs", "ZalleDorSetup.exe") + " " +
                Path.Combine(Stubs(), "installer", "Setup.cs") + " " + Path.Combine(root, "ver.cs")) { UseShellExecute = false });
            mcs.WaitForExit();
            Write("downloads/ProgramList.txt", "FENVIDEX's NDQP Contest Log (Out of State)|999.0|1.0|FENVIDEX's NDQP Contest Log (Out of State)|" +
                "http://www.contestlog.example/programs/ZalleDorSetup.exe\r\n");
            string downloaded = Path.Combine(Path.GetTempPath(), "ZalleDorSetup.exe");
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(WebStandIn());
            try
            {
                app.Main.BeginInvoke((MethodInvoker)delegate { MenuItem("Check for New Version").PerformClick(); });
                Form offer = OpenForm("frmSetupDownloader");
                string message = "";
                app.Run(() =>
                {
                    message = offer.Controls["lblMessage"].Text;
                    ((Button)offer.Controls["btnDownload"]).PerformClick();
                });
                Assert.Contains("version 999.0 is available", message);
                string status = "";
                Assert.True(WaitFor(() =>
                {
                    app.Run(() => status = offer.Controls["lblStatus"].Text);
                    return status.StartsWith("Already at version");
                }), status);
                Assert.True(File.Exists(downloaded));
            }
            finally
            {
                app.Run(() =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "frmSetupDownloader").ToList())
                    {
                        f.Close();
                    }
                });
                WebRequest.DefaultWebProxy = before;
                File.Delete(downloaded);
            }
        }

        [Fact]
        public void ClockSyncReportsTheTimeServersOffset()
        {
            servers.Add(Process.Start(new ProcessStartInfo("/usr/bin/python3", Path.Combine(Stubs(), "ntpserver.py") + " 3600") { UseShellExecute = false }));
            Thread.Sleep(1000);
            string text = "";
            app.Run(() =>
            {
                NTP.Server = "127.0.0.1";
                MenuItem("Sync PC Clock to Internet Time").PerformClick();
                text = app.Main.Controls["lblDialogue"].Text;
            });
            Match m = Regex.Match(text, "by (-?[0-9.]+) seconds");
            Assert.True(m.Success, text);
            Assert.InRange(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 3595, 3605);
        }
    }
}
