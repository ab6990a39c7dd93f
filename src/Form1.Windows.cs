using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Menu items for the windows nothing else opens (statistics, activity graph, notes, country
    /// list, gray-line map, operator, shortcut list, about), the colour themes and the operating-time reset.
    /// Ctrl+H and Ctrl+O are handled by MainWorker.KeyDownMainFormAdditionalCommands, so those
    /// items only show the key.
    /// </summary>
    public partial class Form1
    {
        private void SetupWindows()
        {
            mnuView.DropDownItems.Add(new ToolStripMenuItem("&Statistics", null, delegate { new frmStatistics().Show(); }) { ShortcutKeys = Keys.Control | Keys.T });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("Activity &Graph", null, delegate { new frmGraph().Show(); }) { ShortcutKeys = Keys.Control | Keys.G });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("&Notes List", null, mnuNotesList_Click) { ShortcutKeyDisplayString = "Ctrl+H" });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("&Country List", null, delegate { ShowCountryList(); }) { ShortcutKeys = Keys.Control | Keys.L });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("Gray &Line Map...", null, delegate { new SolarTerminatorForm(this); }));
            mnuView.DropDownItems.Add(new ToolStripSeparator());
            mnuView.DropDownItems.Add(new ToolStripMenuItem("&Dark Theme", null, delegate { ApplyTheme(true); }));
            mnuView.DropDownItems.Add(new ToolStripMenuItem("Li&ght Theme", null, delegate { ApplyTheme(false); }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&Operator...", null, delegate { new frmOperator().ShowDialog(this); }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&Reset Operating Time...", null, delegate { MainWorker.UpdateOpTimeClockToRobotQuestion(); }));
            mnuHelp.DropDownItems.Add(new ToolStripMenuItem("&Shortcut List", null, delegate { MainWorker.DisplayShortcutListForm(this); }) { ShortcutKeyDisplayString = "Ctrl+O" });
            mnuHelp.DropDownItems.Add(new ToolStripMenuItem("&About", null, delegate { MiscellaneousFunctions.DisplayHelpAbout(); }));
            // Mono doesn't close owned windows with their owner, so they would not save their place and size.
            FormClosed += delegate
            {
                foreach (Form f in OwnedForms)
                {
                    f.Close();
                }
            };
        }

        private void mnuNotesList_Click(object sender, EventArgs e)
        {
            MainWorker.AddNotesListItem();
            if (!MainWorker.NotesListFormDisplaying)
            {
                new frmNotesList { Owner = this }.Show();
            }
        }

        private void ShowCountryList()
        {
            Form f = new Form { Name = "CountryList", Text = "Country List  (Ctrl + L)", Width = 900, Height = 600, StartPosition = FormStartPosition.CenterParent };
            ListView l = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            f.Controls.Add(l);
            CountryList.CreateListviewHeaders(l);
            CountryList.PopulateListview(l);
            f.Show(this);
        }

        private void ApplyTheme(bool dark)
        {
            if (!DarkMode.VerifyResetMessage(lblDialogue))
            {
                return;
            }
            if (dark)
            {
                DarkMode.ResetDarkThemeColors();
            }
            else
            {
                DarkMode.ResetLightThemeColors();
            }
            DarkMode.ColorContestConfigurable(this, listView1, lvDXSpots);
        }
    }
}
