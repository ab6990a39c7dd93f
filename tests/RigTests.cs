using System;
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
    public class RigTests
    {
        private readonly AppFixture app;

        public RigTests(AppFixture app)
        {
            this.app = app;
            // Steps run once Form1_Load has built the menus.
            for (DateTime until = DateTime.Now.AddSeconds(30); Field<ToolStripMenuItem>("mnuMode").DropDownItems.Count == 0 && DateTime.Now < until; Thread.Sleep(100))
            {
            }
        }

        private T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Main);
        }

        /// <summary>
        /// Waits (up to 10 s) until the condition, read on the UI thread, holds.
        /// </summary>
        private void WaitFor(Func<bool> condition, string what)
        {
            bool ok = false;
            for (DateTime until = DateTime.Now.AddSeconds(10); !ok && DateTime.Now < until; Thread.Sleep(100))
            {
                app.Run(() => ok = condition());
            }
            Assert.True(ok, what);
        }

        private string Shown()
        {
            return Field<Label>("lblBand").Text + " " + Field<Label>("lblMode").Text + " " + Field<Label>("lblFrequency").Text;
        }

        [Fact]
        public void BandAndModeMenusChangeBandModeAndCheckedItem()
        {
            app.Run(() =>
            {
                ToolStripMenuItem band40 = (ToolStripMenuItem)Field<ToolStripMenuItem>("mnuBand").DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == "40");
                band40.PerformClick();
                Assert.Equal("40", Variables.currentBand);
                Assert.Equal("40m", Field<Label>("lblBand").Text);
                Assert.True(band40.Checked);
                ToolStripMenuItem ph = (ToolStripMenuItem)Field<ToolStripMenuItem>("mnuMode").DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == "PH");
                ph.PerformClick();
                Assert.Equal("PH", Variables.currentMode);
                Assert.True(ph.Checked);
                Assert.Equal("59", Field<TextBox>("txtEntryRSTS").Text);
            });
        }

        [Fact]
        public void RigOnAPtyIsPolledAndTuned()
        {
            string dir = Path.Combine(app.Home, "rig");
            Directory.CreateDirectory(dir);
            string link = Path.Combine(dir, "ttyRig");
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/rigsim.py") + "\" \"" + link + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process rig = Process.Start(psi))
            {
                try
                {
                    string received = "";
                    rig.OutputDataReceived += (s, e) => { lock (psi) { received += e.Data; } };
                    rig.BeginOutputReadLine();
                    WaitFor(() => received.StartsWith("ready"), "the rig stand-in starts");
                    app.Run(() =>
                    {
                        RigInterface.RigName = "Kenwood";
                        RigInterface.comPortName = link;
                        RigInterface.pollingRate = 200;
                        RigInterface.readFrequencyCommand = "FA;";
                        RigInterface.readModeCommand = "MD;";
                        Assert.True(Field<RigInterface>("rfi").OpenPort());
                    });
                    WaitFor(() => Shown() == "20m CW 14.02500", "first poll shows 20m CW 14.02500, not " + Shown());
                    rig.StandardInput.WriteLine("FA00007030000;MD2;");
                    rig.StandardInput.Flush();
                    WaitFor(() => Shown() == "40m SSB 7.03000" && Variables.currentBand == "40", "the rig's own tuning shows, not " + Shown());
                    app.Run(() => RigInterface.ChangeFrequency(21.025));
                    WaitFor(() => Shown() == "15m CW 21.02500", "a frequency change tunes the rig, not " + Shown());
                    lock (psi)
                    {
                        Assert.Contains("MD3;FA00021025000;", received);
                    }
                }
                finally
                {
                    app.Run(() =>
                    {
                        Field<RigInterface>("rfi").ClosePort();
                        RigInterface.RigName = "None";
                    });
                    rig.Kill();
                    rig.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void FlexRadioIsPolledTunedKeyedAndSpotted()
        {
            try
            {
                app.Run(() =>
                {
                    RigInterface.RigName = "Flex API";
                    RigInterface.pollingRate = 200;
                    Assert.True(Field<RigInterface>("rfi").OpenPort());
                });
                WaitFor(() => Shown() == "20m CW 14.02500", "the Flex slice shows, not " + Shown());
                app.Run(() =>
                {
                    RigInterface.ChangeFrequency(3.8);
                    RigInterface.SetRigToTransmit(false);
                    Flex.PostSpotToFlex("K0TST", "K", "3.8", DateTime.UtcNow);
                });
                WaitFor(() => Shown() == "80m SSB 3.80000", "a frequency change tunes the Flex slice, not " + Shown());
                Assert.True(Flex.radioList[0].Mox);
                Assert.Equal("K0TST", Flex.radioList[0].Spots[0].Callsign);
            }
            finally
            {
                app.Run(() =>
                {
                    Field<RigInterface>("rfi").ClosePort();
                    RigInterface.RigName = "None";
                });
            }
        }
    }
}
