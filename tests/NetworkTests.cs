using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Xunit;
using static ZalleDor.Tests.AppFixture;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class NetworkTests
    {
        private readonly AppFixture app;

        public NetworkTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// A second instance is the TCP logging server: its own settings folder, and its own host name (LOCALHOST, in a UTS
        /// namespace) so that the program's server test passes there while the name localhost reaches it on 127.0.0.1.
        /// The test's instance is the client; a contact logged on it lands in the server's log and in the client's list.
        /// </summary>
        [Fact]
        public void ContactLoggedOnClientIsStoredByServerAndListedOnClient()
        {
            int port = 20000 + new Random().Next(10000);
            string home = Path.Combine(Path.GetTempPath(), "zalledor-server-" + Guid.NewGuid().ToString("N"));
            string settings = Path.Combine(home, "My Documents/Telvalin/FENVIDEX Software/ND-QSO-Party-OutOfState");
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "NetworkDisplaySettings.xml"), "<THISCLIENTNAME>localhost</THISCLIENTNAME>\n<SERVERNAME>localhost</SERVERNAME>\n" +
                "<NETWORKFUNCTIONSENABLED>True</NETWORKFUNCTIONSENABLED>\n<PORT>" + port + "</PORT>\n");
            File.WriteAllText(Path.Combine(settings, "Settings.xml"), "<TCPNETWORKLOGGING>True</TCPNETWORKLOGGING>\n<TCPNETWORKCLIENT>False</TCPNETWORKCLIENT>\n" +
                "<USERPATHFILE>" + Path.Combine(settings, "LogData.mdb") + "</USERPATHFILE>\n");
            // With its settings written beforehand the program makes no new log, so it gets a copy of this instance's.
            File.Copy(Path.Combine(app.SettingsFolder, "LogData.mdb"), Path.Combine(settings, "LogData.mdb"));
            // The program as built in src/ (the copy beside the tests holds other versions of its libraries).
            ProcessStartInfo psi = new ProcessStartInfo("unshare", "--uts sh -c '" +
                // The display's cookie is made good for any host name before the host name changes.
                "xauth nlist $DISPLAY | sed -e s/^..../ffff/ | xauth -f $HOME/.Xauthority nmerge -; export XAUTHORITY=$HOME/.Xauthority; " +
                "hostname LOCALHOST; exec mono \"" + Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/bin/Debug/net48/ZalleDor.exe")) + "\"'") { UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = home;
            Process server = Process.Start(psi);
            string mode = Variables.currentMode;
            Form network = null;
            try
            {
                Assert.True(WaitFor(() => { using (TcpClient t = new TcpClient()) { return t.ConnectAsync("127.0.0.1", port).Wait(500) && t.Connected; } }, 60));
                app.Run(() =>
                {
                    NetworkBandAndChat.port = port;
                    NetworkBandAndChat.ServerName = "localhost";
                    NetworkBandAndChat.thisClientName = "CLIENT1";
                    NetworkLogging.TCPNetworkLogging = true;
                    Variables.currentMode = "PH";
                    MenuStrip menu = app.Main.Controls.OfType<MenuStrip>().First();
                    ToolStripMenuItem settingsMenu = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "&Settings");
                    settingsMenu.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "&Network").PerformClick();
                    network = Application.OpenForms.OfType<frmNetworkDisplay>().First();
                    ((CheckBox)network.Controls.Find("chkFunctionsEnabled", true)[0]).Checked = true;
                });
                Assert.True(WaitFor(() => NetworkList.Networklist.Count == 2, 20));
                app.Run(() =>
                {
                    app.Main.Controls.Find("txtEntryCall", true)[0].Text = "K9NET";
                    app.Main.LogTheContact();
                });
                Assert.True(WaitFor(() => Count(Path.Combine(settings, "LogData.mdb"), "K9NET") == 1, 20));
                Assert.True(WaitFor(() =>
                {
                    bool listed = false;
                    app.Run(() => listed = ((ListView)app.Main.Controls.Find("listView1", true)[0]).Items.Cast<ListViewItem>().Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == "K9NET")));
                    return listed && QSOList.QSOlist.Exists(q => q.fldCall == "K9NET");
                }, 20));
            }
            finally
            {
                app.Run(() =>
                {
                    if (network != null)
                    {
                        ((CheckBox)network.Controls.Find("chkFunctionsEnabled", true)[0]).Checked = false;
                        network.Close();
                    }
                    NetworkLogging.TCPNetworkLogging = false;
                    NetworkLogging.TCPNetworkClient = false;
                    NetworkBandAndChat.NetworkFunctionsEnabled = false;
                    Variables.currentMode = mode;
                    MainWorker.OpenLogFile(MainWorker.userPathFile);
                    app.Main.ListCallsAPI(-1);
                });
                if (!server.HasExited)
                {
                    server.Kill();
                    server.WaitForExit(10000);
                }
                Directory.Delete(home, true);
            }
        }

        private static int Count(string log, string call)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + log + ";Mode=ReadOnly"))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                cmd.CommandText = "select count(*) from tblContacts where fldCall = $call";
                cmd.Parameters.AddWithValue("$call", call);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

    }
}
