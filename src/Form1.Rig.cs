using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Rig control on the main form: the rig's frequency and mode reports, the rig menu items and their keys.
    /// </summary>
    public partial class Form1
    {
        private ToolStripMenuItem mnuDisableRigUpdates;

        private void SetupRig()
        {
            rfi.FrequencyData += new RigInterface.FrequencyUpdate(rfi_FrequencyData);
            foreach (ToolStripItem item in mnuBand.DropDownItems)
            {
                item.Click += new EventHandler(mnuBandItemTuneRig_Click);
            }
            mnuDisableRigUpdates = new ToolStripMenuItem("Disable Rig Band and Mode Updates", null, mnuDisableRigUpdates_Click) { ShortcutKeys = Keys.Control | Keys.Shift | Keys.R };
            mnuSettings.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem("&Rig Interface", null, delegate { new frmRigInterface(rfi).Show(); }) { ShortcutKeys = Keys.Control | Keys.R },
                new ToolStripMenuItem("Toggle Rig 1 / 2 / 3", null, delegate { RigInterface.SwapRigs(rfi, txtEntryBand, txtEntryMode, txtEntryFrequency, lblBand, lblMode, lblFrequency, lblDialogue); }) { ShortcutKeys = Keys.Control | Keys.X },
                new ToolStripMenuItem("&Frequency Change", null, delegate { MainWorker.DisplayFreqChangeForm(this, txtEntryCall); }) { ShortcutKeys = Keys.Control | Keys.F },
                mnuDisableRigUpdates
            });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("Frequency &Privileges", null, delegate { new frmFrequencyPrivileges().Show(); }) { ShortcutKeys = Keys.Control | Keys.I });
        }

        /// <summary>
        /// Called on the rig's polling thread: the data is shown on the form's own thread.
        /// </summary>
        private void rfi_FrequencyData(string frequency, string mode)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke((MethodInvoker)delegate { ShowRigData(frequency, mode); });
            }
        }

        private void ShowRigData(string frequency, string mode)
        {
            if (RigInterface.TemporarilyDisableRigInterface || frequency.Length == 0)
            {
                return;
            }
            lblFrequency.Text = frequency;
            if (txtEntryFrequency.Text != frequency)
            {
                txtEntryFrequency.Text = frequency;
            }
            string band = BandSectionStateLookup.BandFromFrequency(frequency);
            if (band.Length > 0 && band != Variables.currentBand)
            {
                Variables.currentBand = band;
                mnuBandChangeActions();
                mnuBandCheckOnStartup();
            }
            if (RigInterface.ReturnMode && mode.Length > 0 && mode != Variables.currentMode)
            {
                Variables.currentMode = mode;
                mnuModeChangeActions();
                mnuModeCheckOnStartup();
            }
        }

        /// <summary>
        /// A band chosen from the menu tunes the rig to the middle of that band when the rig settings ask for it.
        /// </summary>
        private void mnuBandItemTuneRig_Click(object sender, EventArgs e)
        {
            if (RigInterface.ChangeRigWhenChangingBandFromSoftware && RigInterface.PollingRig)
            {
                RigInterface.ChangeFrequency(frmFrequencyChange.FrequencyCenterFromBand(Variables.currentBand));
            }
        }

        private void mnuDisableRigUpdates_Click(object sender, EventArgs e)
        {
            RigInterface.TemporarilyDisableRigInterface = !RigInterface.TemporarilyDisableRigInterface;
            mnuDisableRigUpdates.Checked = RigInterface.TemporarilyDisableRigInterface;
        }
    }
}
