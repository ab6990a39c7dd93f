using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    [Collection("app")]
    public class LoggingTests
    {
        private readonly AppFixture app;

        public LoggingTests(AppFixture app)
        {
            this.app = app;
        }

        private void Enter(string call, string county)
        {
            app.Main.ClearLocalAllEntryTextBoxes();
            app.Control<TextBox>("txtEntryCall").Text = call;
            app.Main.txtEntryCall_Leave(null, null);
            app.Control<TextBox>("txtEntryCountyR").Text = county;
            app.Main.LogTheContact();
        }

        private VariablesQSORecord Logged(string call)
        {
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            return QSOList.QSOlist.Find(q => q.fldCall == call);
        }

        [Fact]
        public void EnterLogsTheContactInTheLogAndTheList()
        {
            app.Run(() =>
            {
                Enter("W0LOG", "BARN");
                VariablesQSORecord q = Logged("W0LOG");
                Assert.NotNull(q);
                Assert.Equal("BARNES", q.fldCountyR);
                Assert.Equal(Variables.currentBand, q.fldBand);
                Assert.Equal("CW", q.fldModeContest);
                Assert.Equal("599", q.fldRstS);
                Assert.Equal("ND", q.fldSPCNum);
                Assert.Equal("USA", q.fldCountryWorked);
                Assert.Equal("", app.Control<TextBox>("txtEntryCall").Text);
                Assert.Equal("W0LOG", app.Control<ListView>("listView1").Items[0].SubItems[4].Text);
            });
        }

        [Fact]
        public void SameCallBandAndModeIsADuplicateAndNotLogged()
        {
            app.Run(() =>
            {
                Enter("W0DUP", "CASS");
                int count = QSOList.QSOlist.Count;
                Enter("W0DUP", "CASS");
                Assert.Equal(count, QSOList.QSOlist.Count);
                Assert.StartsWith("Duplicate", app.Control<Label>("lblDialogue").Text);
            });
        }

        [Fact]
        public void InvalidCountyIsNotLogged()
        {
            app.Run(() =>
            {
                int count = QSOList.QSOlist.Count;
                Enter("W0BAD", "NOWHERE");
                Assert.Equal(count, QSOList.QSOlist.Count);
                Assert.Contains("invalid county", app.Control<Label>("lblDialogue").Text);
            });
        }

        [Fact]
        public void ANewCountyRaisesMultipliersAndScore()
        {
            app.Run(() =>
            {
                Enter("W0MUA", "SLOPE");
                int multipliers = OtherMultiplierLists.TotalMultipliers();
                double points = MainWorker.TotalQSOPoints;
                Enter("W0MUB", "SLOPE");
                Assert.Equal(multipliers, OtherMultiplierLists.TotalMultipliers());
                Enter("W0MUC", "SIOUX");
                Assert.Equal(multipliers + 1, OtherMultiplierLists.TotalMultipliers());
                Assert.Equal(points + 2, MainWorker.TotalQSOPoints);
                Assert.Equal(MainWorker.TotalQSOPoints * (multipliers + 1), MainWorker.TotalScore);
                Assert.Contains("SIOUX", app.Control<ListBox>("lstCountiesWorked").Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal(-1, app.Control<ListBox>("lstCountiesRemaining").FindStringExact("SIOUX"));
            });
        }

        [Fact]
        public void ARowEditedAndOneDeletedChangeTheLog()
        {
            app.Run(() =>
            {
                Enter("W0EDT", "DUNN");
                Enter("W0DEL", "EDDY");
                ListView list = app.Control<ListView>("listView1");
                list.Items[1].Selected = true;
                app.Handler("listView1_Click");
                app.Handler("btnEdit_Click");
                app.Control<TextBox>("txtEntryCountyR").Text = "WARD";
                app.Main.LogTheContact();
                Assert.Equal("WARD", Logged("W0EDT").fldCountyR);
                list.Items[0].Selected = true;
                app.Handler("listView1_Click");
            });
            System.Threading.Tasks.Task.Run(() => app.AnswerMessageBox("Yes"));
            app.Run(() =>
            {
                app.Handler("btnDelete_Click");
                Assert.Null(Logged("W0DEL"));
                Assert.NotNull(Logged("W0EDT"));
            });
        }
    }
}
