using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    /// <summary>
    /// The log files of the File menu: ADIF, Cabrillo, backup, duplicates and the shared-file refresh, each on a new log of its own.
    /// </summary>
    [Collection("app")]
    public class FilesTests
    {
        private readonly AppFixture app;

        public FilesTests(AppFixture app)
        {
            this.app = app;
        }

        private static VariablesQSORecord Qso(string call, string county)
        {
            return new VariablesQSORecord { fldCall = call, fldCountyR = county, fldBand = "20", fldMode = "CW", fldModeContest = "CW", fldFrequency = "14.025",
                fldDateStr = "2025/10/18", fldTimeOnStr = "14:05:00", fldRstS = "599", fldRstR = "599", fldSPCNum = "ND", fldState = "ND", fldPoints = 1 };
        }

        /// <summary>
        /// Makes a new log as File > New Log does, with these "CALL COUNTY" contacts in it.
        /// </summary>
        private string UseNewLog(params string[] contacts)
        {
            string path = Path.Combine(app.Home, Guid.NewGuid().ToString("N") + ".mdb");
            app.Run(() =>
            {
                MainWorker.CreateNewAccessDatabase(path);
                app.Main.OpenLog(path);
                foreach (string c in contacts)
                {
                    MainWorker.AddRecord(Qso(c.Split(' ')[0], c.Split(' ')[1]), 0);
                }
                app.Main.OpenLog(path);
            });
            return path;
        }

        private string[] Calls()
        {
            return QSOList.QSOlist.Select(q => q.fldCall).ToArray();
        }

        private string[] ListedCalls()
        {
            ListView l = (ListView)typeof(Form1).GetField("listView1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Main);
            return l.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).OrderBy(c => c).ToArray();
        }

        private void ClickMenu(string handler)
        {
            app.Run(() => typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Main, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>
        /// Runs the step on the UI thread, closes the program's modal window of that type when it shows, as its Close/Continue
        /// button does, waits for the step to end and returns the text the window showed.
        /// </summary>
        private string RunClosing(Action step, string formType)
        {
            Exception failed = null;
            IAsyncResult done = app.Main.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    step();
                }
                catch (Exception e)
                {
                    failed = e;
                }
            });
            string text = null;
            DateTime until = DateTime.Now.AddSeconds(20);
            while (text == null && DateTime.Now < until)
            {
                Thread.Sleep(200);
                app.Run(() =>
                {
                    foreach (Form f in new ArrayList(Application.OpenForms))
                    {
                        if (f.GetType().Name == formType && f.Visible)
                        {
                            text = string.Join("\n", f.Controls.OfType<TextBox>().Select(t => t.Text));
                            f.Close();
                        }
                    }
                });
            }
            Assert.NotNull(text);
            app.Main.EndInvoke(done);
            Assert.Null(failed);
            return text;
        }

        [Fact]
        public void ExportedADIFImportsIntoANewLog()
        {
            UseNewLog("K0AAA CASS", "W1BBB BURLEIGH");
            app.Run(() => QSOList.QSOlist[1].fldNameR = "Zoë");
            string adi = Path.Combine(app.Home, "export.adi");
            File.WriteAllText(Path.Combine(MainWorker.userPathShared.Replace("\\", "/"), "SubModeList.txt"), "USB,SSB\r\n");
            RunClosing(() => app.Main.ExportADIF(adi), "frmADIFExportMapping");
            string text = File.ReadAllText(adi);
            Assert.Contains("<Call:5>K0AAA", text);
            Assert.Contains("<Call:5>W1BBB", text);

            string log = UseNewLog();
            app.Run(() =>
            {
                Assert.Empty(QSOList.QSOlist);
                app.Main.ImportADIF(adi);
                Assert.Equal(new[] { "K0AAA", "W1BBB" }, Calls());
                Assert.Equal(new[] { "K0AAA", "W1BBB" }, ListedCalls());
                Assert.Equal("BURLEIGH", QSOList.QSOlist[1].fldCountyR);
                Assert.Equal("Zoë", QSOList.QSOlist[1].fldNameR);
            });
            // The log in use opens at the next start.
            Assert.Contains("<USERPATHFILE>" + log + "<", File.ReadAllText(Path.Combine(app.SettingsFolder, "Settings.xml")));
        }

        [Fact]
        public void AnEmptyLogIsExportedWithItsHeader()
        {
            UseNewLog();
            string adi = Path.Combine(app.Home, "empty.adi");
            File.WriteAllText(Path.Combine(MainWorker.userPathShared.Replace("\\", "/"), "SubModeList.txt"), "USB,SSB\r\n");
            RunClosing(() => app.Main.ExportADIF(adi), "frmADIFExportMapping");
            Assert.Contains("<EOH>", File.ReadAllText(adi));
        }

        [Fact]
        public void CabrilloHasTheHeaderAndOneQSOLinePerContact()
        {
            UseNewLog("K0AAA CASS", "W1BBB BURLEIGH");
            string cab = Path.Combine(app.Home, "log.cbr");
            bool written = false;
            app.Run(() => written = app.Main.WriteCabrillo(cab));
            Assert.True(written);
            string[] lines = File.ReadAllLines(cab);
            Assert.Equal("START-OF-LOG: 3.0", lines[0]);
            Assert.Contains("CONTEST: ND-QSO-PARTY", lines);
            Assert.Contains("CALLSIGN: " + Variables.userCall, lines);
            Assert.Contains("LOCATION: " + Variables.userState, lines);
            string[] qsos = lines.Where(l => l.StartsWith("QSO:")).ToArray();
            Assert.Equal(2, qsos.Length);
            Assert.Equal(new[] { "QSO:", "14025", "CW", "2025-10-18", "1405" }, qsos[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Take(5));
            Assert.EndsWith("W1BBB         599 BURL", qsos[1].TrimEnd());
            Assert.Equal("END-OF-LOG:", lines.Last());
        }

        [Fact]
        public void AnInvalidCountyIsReportedAndNoCabrilloIsWritten()
        {
            UseNewLog("K0AAA CASS", "W1BBB XYZ");
            string cab = Path.Combine(app.Home, "bad.cbr");
            bool written = true;
            string shown = RunClosing(() => written = app.Main.WriteCabrillo(cab), "frmViewText");
            Assert.Contains("W1BBB  Invalid county received: XYZ", shown);
            Assert.DoesNotContain("K0AAA", shown);
            Assert.False(written);
            Assert.False(File.Exists(cab));
        }

        [Fact]
        public void BackupNowWritesTheLogUnderTheSettingsFolder()
        {
            UseNewLog("K0BAK CASS");
            ClickMenu("mnuBackupNow_Click");
            string folder = Path.Combine(app.SettingsFolder, "Backup", DateTime.Now.ToString("yyyy"));
            Assert.Contains(Directory.GetFiles(folder, "*.adi"), f => File.ReadAllText(f).Contains("<Call:5>K0BAK"));
        }

        [Fact]
        public void RemoveDuplicatesLeavesOneOfTwoIdenticalContacts()
        {
            UseNewLog("K0AAA CASS", "K0AAA CASS", "K0AAA WARD", "W1BBB BURLEIGH");
            ClickMenu("mnuRemoveDuplicates_Click");
            app.Run(() =>
            {
                Assert.Equal(new[] { "K0AAA", "K0AAA", "W1BBB" }, Calls());
                Assert.Equal(new[] { "K0AAA", "K0AAA", "W1BBB" }, ListedCalls());
                Assert.False(N3FJPTCP.SortingOrDeleting);
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                Assert.Equal(3, QSOList.QSOlist.Count);
            });
        }

        [Fact]
        public void AContactAnotherInstanceLoggedAppearsAtTheNextTick()
        {
            UseNewLog("K0AAA CASS");
            app.Run(() => app.Main.fileTimer_Tick(null, EventArgs.Empty));
            // The file's time is kept to the second, so the other instance writes in a later second.
            Thread.Sleep(1100);
            app.Run(() =>
            {
                // What the other instance's logging writes to the shared file.
                MainWorker.AddRecord(Qso("N0NEW", "WARD"), 0);
                Assert.Equal(new[] { "K0AAA" }, Calls());
                app.Main.fileTimer_Tick(null, EventArgs.Empty);
                Assert.Equal(new[] { "K0AAA", "N0NEW" }, Calls());
                Assert.Equal(new[] { "K0AAA", "N0NEW" }, ListedCalls());
                Assert.Equal(2, MainWorker.CCounter);
            });
        }

        [Fact]
        public void AContactAnotherInstanceDeletedGoesAtTheNextTick()
        {
            UseNewLog("K0AAA CASS", "W1BBB BURLEIGH");
            Thread.Sleep(1100);
            app.Run(() =>
            {
                // What the other instance's Delete does: the record goes from the shared file and the edit marker is written.
                AccessDatabaseManager.SendSQLCommand(MainWorker.userPathFile, "delete from tblContacts where fldPrimaryKey=" + QSOList.QSOlist[1].fldPrimaryKey);
                MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, true);
                app.Main.fileTimer_Tick(null, EventArgs.Empty);
                Assert.Equal(new[] { "K0AAA" }, Calls());
                Assert.Equal(new[] { "K0AAA" }, ListedCalls());
            });
        }
    }
}
