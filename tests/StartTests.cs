using System.IO;
using Xunit;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartCreatesTheLogAndARecordReadsBack()
        {
            Assert.True(File.Exists(Path.Combine(app.SettingsFolder, "LogData.mdb")));
            app.Run(() =>
            {
                VariablesQSORecord q = new VariablesQSORecord { fldCall = "K0TST", fldBand = "20", fldMode = "CW", fldModeContest = "CW", fldCountyR = "CASS", fldPoints = 1 };
                MainWorker.AddRecord(q, 0);
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                VariablesQSORecord back = QSOList.QSOlist.Find(r => r.fldCall == "K0TST");
                Assert.NotNull(back);
                Assert.Equal("CASS", back.fldCountyR);
                Assert.Equal(1.0, back.fldPoints);
            });
        }
    }
}
