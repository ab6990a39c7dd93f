using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class DXSpotTests
    {
        private readonly AppFixture app;

        public DXSpotTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void ClusterSpotsConnectAndBecomeListedSpots()
        {
            // The hidden DX spotting form writes each line through its own Invoke; in this test host Mono leaves its
            // creating thread unset (as for the main form), so it is given the UI thread while the cluster is read.
            System.Reflection.FieldInfo creator = typeof(Control).GetField("creator_thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            object fdx = typeof(TelnetWorker).GetField("fdx", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MainWorker.telnetWorker);
            creator.SetValue(fdx, creator.GetValue(app.Main));
            using (Cluster cluster = new Cluster())
            {
                try
                {
                    cluster.Feed("W1AW 7025.0 K1ABC early");
                    cluster.WaitFor("SPOT DX de W1AW:");
                    app.Run(() =>
                    {
                        LoadDXSettings("TelnetEnabled", "True", "TelnetPort", cluster.Port.ToString(), "TelnetLogin", "N0TEST", "LogInCommand", "SH/DX");
                        MainWorker.telnetWorker.OpenTelnet();
                    });
                    cluster.WaitFor("RECV N0TEST: SH/DX");
                    cluster.Feed("W1AW 14025.0 DL1ABC live");
                    // K1ABC comes from the SH/DX listing, DL1ABC as a "DX de" line.
                    ListViewItem sh = WaitForSpot("K1ABC");
                    ListViewItem dx = WaitForSpot("DL1ABC");
                    app.Run(() =>
                    {
                        Assert.Equal("7.025", sh.SubItems[2].Text);
                        Assert.Equal("USA", sh.SubItems[3].Text);
                        Assert.Equal("14.025", dx.SubItems[2].Text);
                        Assert.Equal("Germany", dx.SubItems[3].Text);
                        Assert.Equal("Needed", dx.SubItems[4].Text);
                        Assert.Equal("de: W1AW live", dx.SubItems[5].Text);
                        Assert.Equal("EU", dx.SubItems[8].Text);
                        Assert.Equal("DL1ABC", DXFiltering.Call[DXFiltering.counterSpot]);
                    });
                }
                finally
                {
                    app.Run(() =>
                    {
                        MainWorker.telnetWorker.CloseTelnet();
                        LoadDXSettings();
                    });
                    creator.SetValue(fdx, null);
                }
            }
        }

        [Fact]
        public void SpotsFromBlockedPostersAreNotListed()
        {
            try
            {
                app.Run(() =>
                {
                    LoadDXSettings("TelnetDataSource", "1", "postingCallsToBlock", "W9BLK");
                    app.Main.ProcessClusterLine("DX de W9BLK:     21025.0  K2BLK        blocked                        1200Z\r");
                    app.Main.ProcessClusterLine("DX de W9OK:      21025.0  K2OK         kept                           1200Z\r");
                });
                WaitForSpot("K2OK");
                Assert.Null(FindSpot("K2BLK"));
            }
            finally
            {
                app.Run(() => LoadDXSettings());
            }
        }

        [Fact]
        public void ClickingASpotFillsTheEntryLine()
        {
            string band = Variables.currentBand, mode = Variables.currentMode;
            try
            {
                app.Run(() =>
                {
                    LoadDXSettings("TelnetDataSource", "1");
                    app.Main.ProcessClusterLine("DX de W1AW:       3525.0  K0CLK        cq                             1300Z\r");
                });
                ListViewItem item = WaitForSpot("K0CLK");
                app.Run(() =>
                {
                    // The list shows while DX spotting is on.
                    ((Control)item.ListView).Visible = true;
                    item.Selected = true;
                    typeof(Form1).GetMethod("lvDXSpots_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Main, new object[] { null, EventArgs.Empty });
                    Assert.Equal("K0CLK", Field("txtEntryCall").Text);
                    Assert.Equal("3.525", Field("txtEntryFrequency").Text);
                    Assert.Equal("80", Variables.currentBand);
                    Assert.Equal("CW", Variables.currentMode);
                    Assert.Equal("80", Field("txtEntryBand").Text);
                });
            }
            finally
            {
                app.Run(() =>
                {
                    LoadDXSettings();
                    ((Control)FindSpot("K0CLK").ListView).Visible = false;
                    Variables.currentBand = band;
                    Variables.currentMode = mode;
                    app.Main.mnuBandCheckOnStartup();
                    app.Main.mnuModeCheckOnStartup();
                    app.Main.ClearLocalAllEntryTextBoxes();
                });
            }
        }

        [Fact]
        public void ASpotInsideTheBandShowsOnThatBandsBandMap()
        {
            string band = Variables.currentBand;
            frmBandMap map = null;
            try
            {
                app.Run(() =>
                {
                    LoadDXSettings("TelnetDataSource", "1");
                    app.Main.ProcessClusterLine("DX de W1AW:      14033.0  K0BMP        cq                             1300Z\r");
                    Variables.currentBand = "20";
                });
                WaitForSpot("K0BMP");
                app.Run(() =>
                {
                    ToolStripMenuItem view = app.Main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&View");
                    view.DropDownItems.OfType<ToolStripMenuItem>().First(m => m.Text == "Band Map").PerformClick();
                    map = Application.OpenForms.OfType<frmBandMap>().Last();
                });
                // The band's limits come from the shipped band plan: without them no spot is placed.
                Assert.True(AppFixture.WaitFor(() =>
                {
                    bool shown = false;
                    app.Run(() => shown = map.Controls.Cast<Control>().Any(c => c.Visible && c.AccessibleDefaultActionDescription == "K0BMP 14.033"));
                    return shown;
                }, 10));
            }
            finally
            {
                app.Run(() =>
                {
                    map?.Close();
                    LoadDXSettings();
                    Variables.currentBand = band;
                });
            }
        }

        /// <summary>
        /// Loads the DX spotting settings as a settings file holds them: the given tag/value pairs over
        /// spotting off, telnet source, all continents shown and no filters. With no pairs it restores that.
        /// </summary>
        private void LoadDXSettings(params string[] pairs)
        {
            Dictionary<string, string> values = new Dictionary<string, string> { { "TelnetEnabled", "False" }, { "TelnetHost", "127.0.0.1" }, { "TelnetPort", "23" },
                { "TelnetDataSource", "0" }, { "TelnetControlSize", "0.12" } };
            foreach (string c in new string[] { "AF", "AS", "EU", "NA", "OC", "SA" })
            {
                values["Telnetcont" + c + "Display"] = "True";
            }
            for (int i = 0; i < pairs.Length; i += 2)
            {
                values[pairs[i]] = pairs[i + 1];
            }
            UserPreferencesGeneric upg = new UserPreferencesGeneric();
            foreach (KeyValuePair<string, string> v in values)
            {
                upg.UpdateUserPreferences(v.Key, v.Value);
            }
            string path = Path.Combine(app.Home, "DXSpottingTest.xml");
            upg.SaveSettingsFile(path);
            MainWorker.telnetWorker.LoadTelnetSettings(path);
        }

        private TextBox Field(string name)
        {
            return (TextBox)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Main);
        }

        private ListViewItem FindSpot(string call)
        {
            ListViewItem found = null;
            app.Run(() =>
            {
                ListView spots = (ListView)typeof(Form1).GetField("lvDXSpots", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Main);
                foreach (ListViewItem item in spots.Items)
                {
                    if (item.SubItems[1].Text == call)
                    {
                        found = item;
                    }
                }
            });
            return found;
        }

        private ListViewItem WaitForSpot(string call)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            ListViewItem item = FindSpot(call);
            while (item == null && DateTime.Now < until)
            {
                Thread.Sleep(100);
                item = FindSpot(call);
            }
            Assert.NotNull(item);
            return item;
        }

        /// <summary>
        /// The DX cluster stand-in (stubs/dxcluster.py) on 127.0.0.1: spots are fed on its input, what
        /// it receives and posts is read from its output.
        /// </summary>
        private sealed class Cluster : IDisposable
        {
            private readonly Process p;
            private readonly List<string> lines = new List<string>();
            public readonly int Port;

            public Cluster()
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs", "dxcluster.py")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                p = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "dxcluster.py") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
                p.OutputDataReceived += (s, e) =>
                {
                    lock (lines)
                    {
                        lines.Add(e.Data ?? "");
                    }
                };
                p.BeginOutputReadLine();
                Port = int.Parse(WaitFor("PORT ").Substring(5));
            }

            public void Feed(string spot)
            {
                p.StandardInput.WriteLine(spot);
                p.StandardInput.Flush();
            }

            public string WaitFor(string start)
            {
                DateTime until = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < until)
                {
                    lock (lines)
                    {
                        string line = lines.Find(l => l.StartsWith(start));
                        if (line != null)
                        {
                            return line;
                        }
                    }
                    Thread.Sleep(50);
                }
                throw new Exception("The cluster stand-in did not print " + start);
            }

            public void Dispose()
            {
                p.StandardInput.Close();
                if (!p.WaitForExit(3000))
                {
                    p.Kill();
                }
                p.Dispose();
            }
        }
    }
}
