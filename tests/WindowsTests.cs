using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Microsoft.Win32;
using Xunit;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class WindowsTests
    {
        private const string AddOnKey = @"SOFTWARE\Telvalin\Telvalin Extensions";
        private readonly AppFixture app;

        public WindowsTests(AppFixture app)
        {
            this.app = app;
        }

        private ToolStripMenuItem MenuItem(string menu, string text)
        {
            ToolStripMenuItem top = app.Main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == menu);
            return top.DropDownItems.OfType<ToolStripMenuItem>().First(m => m.Text.Replace("&", "") == text);
        }

        private T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private void AddQSO(string call, string band, string mode)
        {
            MainWorker.AddRecord(new VariablesQSORecord { fldCall = call, fldBand = band, fldMode = mode, fldModeContest = mode, fldCountyR = "CASS", fldPoints = 1, fldDateStr = "2026/06/20", fldTimeOnStr = "18:00:00" }, 0);
        }

        private void DeleteQSOs(string calls)
        {
            AccessDatabaseManager.SendSQLCommand(MainWorker.userPathFile, "delete from tblContacts where fldCall in (" + calls + ")");
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            app.Main.ListCallsAPI(-1);
        }

        [Fact]
        public void LoggedContactReachesTheWorldMapAsABluePin()
        {
            // The add-on is found through its registry key, which Mono keeps in a folder.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(app.Home, "registry"));
            }
            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            using (RegistryKey key = hklm.CreateSubKey(AddOnKey))
            {
                key.SetValue("InstallPath", app.Home);
                key.SetValue("Version", "1.0.11");
            }
            try
            {
                // The View menu gets its map items once the start-up questions are answered.
                for (int i = 0; i < 50 && app.Main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().All(m => m.DropDownItems.Cast<ToolStripItem>().All(t => t.Text != "World Map...")); i++)
                {
                    app.CloseMessageBoxes();
                    Thread.Sleep(200);
                }
                app.Run(() =>
                {
                    MenuItem("View", "World Map...").PerformClick();
                    Assert.True(TelvalinExtensions.IsWorldMapActive);
                    Field<TextBox>(app.Main, "txtEntryCall").Text = "K0MAP";
                    Field<TextBox>(app.Main, "txtEntrySPCNum").Text = "MN";
                    // Without a station setup the log takes phone contacts only.
                    Field<TextBox>(app.Main, "txtEntryMode").Text = "PH";
                    app.Main.txtEntryCall_Leave(null, EventArgs.Empty);
                    app.Main.LogTheContact();
                });
                Thread.Sleep(500);
                app.Run(() =>
                {
                    ChromiumWebBrowser browser = Field<ChromiumWebBrowser>(TelvalinExtensions.worldMap, "browser");
                    Assert.Equal("localfolder://telvalin-extensions/", browser.Address);
                    Assert.Contains(browser.Scripts, s => s.Contains("addMarker(") && s.Contains("\"K0MAP\",true,") && s.Contains("\"red-pin.png\""));
                    Assert.Contains(browser.Scripts, s => s.Contains("\"K0MAP\"") && s.Contains("\"blue-pin.png\""));
                    TelvalinExtensions.worldMap.Close();
                    DeleteQSOs("'K0MAP'");
                });
            }
            finally
            {
                hklm.DeleteSubKeyTree(@"SOFTWARE\Telvalin", false);
            }
        }

        [Fact]
        public void GrayLineShadesTheNightSideAtAKnownTime()
        {
            app.Run(() =>
            {
                MenuItem("View", "Gray Line Map...").PerformClick();
                SolarTerminatorForm f = Application.OpenForms.OfType<SolarTerminatorForm>().Last();
                Assert.True(SolarTerminatorForm.IsActive);
                // June solstice, 12:00 UTC: the sun stands over the Tropic of Cancer near Greenwich.
                object[] args = { new DateTime(2026, 6, 21, 12, 0, 0, DateTimeKind.Utc), 0.0, 0.0 };
                typeof(SolarTerminatorForm).GetMethod("SunPosition", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
                Assert.InRange((double)args[1], 23.3, 23.5);
                Assert.InRange((double)args[2], -1.0, 1.5);
                typeof(SolarTerminatorForm).GetField("sunDeclination", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, args[1]);
                typeof(SolarTerminatorForm).GetField("sunLongitude", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, args[2]);
                using (Bitmap map = (Bitmap)typeof(SolarTerminatorForm).GetMethod("DrawMap", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { 360, 180 }))
                {
                    Color day = Color.FromArgb(150, 196, 232);
                    Color night = Color.FromArgb(14, 26, 60);
                    // x = longitude + 180, y = 90 - latitude (one pixel a degree).
                    Assert.Equal(day.ToArgb(), map.GetPixel(190, 70).ToArgb());    // 10E 20N, near the sun
                    Assert.Equal(night.ToArgb(), map.GetPixel(40, 125).ToArgb());  // 140W 35S, night
                    Assert.Equal(day.ToArgb(), map.GetPixel(0, 5).ToArgb());       // the Arctic in midnight sun
                    Assert.Equal(night.ToArgb(), map.GetPixel(200, 179).ToArgb()); // the Antarctic in polar night
                    Color dusk = map.GetPixel(277, 95);                            // 97E 5S: twilight
                    Assert.True(dusk.B < day.B && dusk.B > night.B);
                }
                f.Close();
            });
        }

        [Fact]
        public void StatisticsShowTheLogByBandAndMode()
        {
            app.Run(() =>
            {
                AddQSO("W1ST", "1.25", "CW");
                AddQSO("W2ST", "1.25", "CW");
                AddQSO("W3ST", "1.25", "PH");
                AddQSO("W4ST", "1.25", "DIG");
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                app.Main.ListCallsAPI(-1);
                MenuItem("View", "Statistics").PerformClick();
                frmStatistics f = Application.OpenForms.OfType<frmStatistics>().Last();
                string report = Field<TextBox>(f, "txtStatData").Text;
                f.Close();
                DeleteQSOs("'W1ST','W2ST','W3ST','W4ST'");
                Assert.Contains("Total Contacts = ", report);
                Assert.Matches(new Regex(@"^\s+1\.25\s+2\s+1\s+1\s+4\s+\d+\r?$", RegexOptions.Multiline), report);
            });
        }

        [Fact]
        public void ActivityGraphOfContactsInTheSameMinuteIsDrawn()
        {
            string log = MainWorker.userPathFile;
            string path = Path.Combine(app.Home, Guid.NewGuid().ToString("N") + ".mdb");
            frmGraph f = null;
            app.Run(() =>
            {
                MainWorker.CreateNewAccessDatabase(path);
                app.Main.OpenLog(path);
                AddQSO("W1GR", "20", "CW");
                AddQSO("W2GR", "20", "CW");
                app.Main.OpenLog(path);
                MenuItem("View", "Activity Graph").PerformClick();
                f = Application.OpenForms.OfType<frmGraph>().Last();
            });
            bool drawn = AppFixture.WaitFor(() =>
            {
                bool rearmed = false;
                app.Run(() => rearmed = Field<System.Windows.Forms.Timer>(f, "timer1").Interval == 60000);
                return rearmed;
            }, 5);
            app.CloseMessageBoxes();
            app.Run(() =>
            {
                f.Close();
                app.Main.OpenLog(log);
            });
            Assert.True(drawn);
        }

        [Fact]
        public void DXSpotsLargeListOpensWithTheColumnWidthItClosedWith()
        {
            int width = 0;
            app.Run(() =>
            {
                MenuItem("View", "DX Spots Large List").PerformClick();
                Field<ListView>(DXFiltering.SeparateDXForm, "lvDXSpotLarge").Columns[0].Width = 150;
                DXFiltering.SeparateDXForm.Close();
                MenuItem("View", "DX Spots Large List").PerformClick();
                width = Field<ListView>(DXFiltering.SeparateDXForm, "lvDXSpotLarge").Columns[0].Width;
                DXFiltering.SeparateDXForm.Close();
            });
            // The width is saved scaled to a 1920-wide screen, in whole pixels.
            Assert.InRange(width, 140, 160);
        }

        [Fact]
        public void DarkThemeIsSavedAndLoadedAgain()
        {
            app.Main.BeginInvoke((MethodInvoker)delegate { MenuItem("View", "Dark Theme").PerformClick(); });
            Thread.Sleep(1000);
            // Answer the "Are you sure?" box with Yes, as the user would.
            app.Run(() => Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "MessageBoxForm").DialogResult = DialogResult.Yes);
            Thread.Sleep(500);
            app.Run(() =>
            {
                Assert.Equal(Color.Black.ToArgb(), app.Main.BackColor.ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Field<TextBox>(app.Main, "txtEntryCall").BackColor.ToArgb());
                Variables.FormColor = Color.Red;
                MainWorker.LoadColorsAndFonts();
                Assert.Equal(Color.Black.ToArgb(), Variables.FormColor.ToArgb());
                Assert.Equal(Color.LightGreen.ToArgb(), Variables.MainListForecolor.ToArgb());
                DarkMode.ResetLightThemeColors();
                DarkMode.ColorContestConfigurable(app.Main, null, null);
            });
        }

        [Fact]
        public void OperatorSetInTheDialogGoesIntoTheNextContact()
        {
            app.Main.BeginInvoke((MethodInvoker)delegate { MenuItem("Settings", "Operator...").PerformClick(); });
            frmOperator f = null;
            Assert.True(AppFixture.WaitFor(() => (f = Application.OpenForms.OfType<frmOperator>().FirstOrDefault()) != null && f.Visible));
            app.Run(() =>
            {
                Field<TextBox>(f, "txtOperator").Text = "K0OPR";
                Field<Button>(f, "button1").PerformClick();
            });
            // The main window takes typing again once the dialog is done.
            Assert.True(AppFixture.WaitFor(() =>
            {
                bool back = false;
                app.Run(() => back = !f.Visible && app.Main.Enabled);
                return back;
            }, 5));
            app.Run(() =>
            {
                Field<TextBox>(app.Main, "txtEntryCall").Text = "K0OPQ";
                Field<TextBox>(app.Main, "txtEntrySPCNum").Text = "MN";
                Field<TextBox>(app.Main, "txtEntryMode").Text = "PH";
                app.Main.txtEntryCall_Leave(null, EventArgs.Empty);
                app.Main.LogTheContact();
                string op = QSOList.QSOlist.Last(q => q.fldCall == "K0OPQ").fldOperator;
                DeleteQSOs("'K0OPQ'");
                Assert.Equal("K0OPR", op);
            });
        }

        [Fact]
        public void AWindowComesBackAtItsSavedPlaceAndSize()
        {
            app.Run(() =>
            {
                SolarTerminatorForm f = new SolarTerminatorForm(app.Main);
                f.Location = new Point(123, 234);
                f.Size = new Size(640, 360);
                f.Close();
                f = new SolarTerminatorForm(app.Main);
                Point place = f.Location;
                Size size = f.Size;
                f.Close();
                Assert.Equal(new Point(123, 234), place);
                Assert.Equal(new Size(640, 360), size);
            });
        }
    }
}
