using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        public Form1() { }
        public void ClearLocalAllEntryTextBoxes() { }
        public void LogTheContact() { }
        public void DupeCheckForm1TabFromCall() { }
        public void txtEntryCall_Leave(object sender, EventArgs e) { }
        public void mnuBandChangeActions() { }
        public void mnuBandCheckOnStartup() { }
        public void mnuModeChangeActions() { }
        public void mnuModeCheckOnStartup() { }
        public void ListCallsAPI(int row) { }
        public void SetFileTimerAPI(bool enabled) { }
        public void fileTimer_Tick(object sender, EventArgs e) { }
    }
}
