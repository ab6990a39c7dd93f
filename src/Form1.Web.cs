using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The web jobs on the main form: Settings > Web Upload Contest (status page over FTP, score sites, HamDash),
    /// File > Download Country Files, PC clock sync, Help > Help Page and Check for New Version.
    /// </summary>
    public partial class Form1
    {
        private void SetupWeb()
        {
            DXFiltering.CheckForNewCallStateList();
            mnuFile.DropDownItems.Insert(mnuFile.DropDownItems.Count - 1, new ToolStripMenuItem("Download Country Files", null, mnuDownloadCountryFiles_Click));

            ToolStripMenuItem web = new ToolStripMenuItem("Web Upload Contest");
            Action saveStatus = WebContestStatusUploader.SavePreferences;
            Action saveOther = WebContestUploadOther.SavePrefernces;
            web.DropDownItems.Add(new ToolStripMenuItem("Upload Status Page Now", null, delegate { WebContestStatusUploader.Upload(lblDialogue); }));
            web.DropDownItems.Add(new ToolStripMenuItem("Status Page FTP Settings...", null, delegate
            {
                PromptWebSettings("Status Page FTP", typeof(WebContestStatusUploader), saveStatus, "URL", "UserName", "Password", "FileNameOnWebsite", "UploadFrequency");
            }));
            web.DropDownItems.Add(WebCheckItem(web, "Status Page Upload Enabled", typeof(WebContestStatusUploader), "UploadEnabled", saveStatus));
            web.DropDownItems.Add(WebCheckItem(web, "Automatic Status Page Upload", typeof(WebContestStatusUploader), "EnableAutomaticUpload", saveStatus));
            foreach (string site in new string[] { "CQ", "COL", "OTH" })
            {
                web.DropDownItems.Add(new ToolStripMenuItem(site + " Score Site Settings...", null, delegate
                {
                    PromptWebSettings(site + " Score Site", typeof(WebContestUploadOther), saveOther, site + "URL", site + "UserName", site + "Password");
                }));
                web.DropDownItems.Add(WebCheckItem(web, site + " Score Upload Enabled", typeof(WebContestUploadOther), site + "UploadEnabled", saveOther));
            }
            web.DropDownItems.Add(new ToolStripMenuItem("HamDash Scoreboard...", null, delegate { WebContestUploadOther.AskPermissionForHamDash(); }));
            web.DropDownItems.Add(new ToolStripMenuItem("HamDash Address...", null, delegate
            {
                PromptWebSettings("HamDash", typeof(WebContestUploadOther), saveOther, "HamDashURL");
            }));
            mnuSettings.DropDownItems.Add(web);
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Internet Time Server...", null, delegate
            {
                PromptWebSettings("Internet Time", typeof(NTP), MainWorker.SaveSettings, "Server");
            }));
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("Sync PC Clock to Internet Time", null, mnuSyncClock_Click));

            mnuHelp.DropDownItems.Add(new ToolStripMenuItem("Help Page", null, delegate
            {
                try { Process.Start(Constants.HelpLink); }
                catch { }
            }));
            mnuHelp.DropDownItems.Add(new ToolStripMenuItem("Check for New Version", null, delegate { MainWorker.CheckForNewVersion(); }));
        }

        private void mnuDownloadCountryFiles_Click(object sender, EventArgs e)
        {
            MainWorker.DownloadCountryFilesFromAD1C();
        }

        /// <summary>
        /// Asks for each named static field of owner in turn; Cancel stops without saving.
        /// </summary>
        private static void PromptWebSettings(string title, Type owner, Action save, params string[] fields)
        {
            foreach (string name in fields)
            {
                FieldInfo f = owner.GetField(name);
                string value = f.GetValue(null).ToString();
                if (InputBox.Display(title, name + ":", ref value) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    f.SetValue(null, Convert.ChangeType(value.Trim(), f.FieldType));
                }
                catch (FormatException)
                {
                    return;
                }
            }
            save();
        }

        /// <summary>
        /// A checked item that flips a static bool field of owner and saves; it shows the field each time the menu opens.
        /// </summary>
        private static ToolStripMenuItem WebCheckItem(ToolStripMenuItem menu, string text, Type owner, string field, Action save)
        {
            FieldInfo f = owner.GetField(field);
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, delegate
            {
                f.SetValue(null, !(bool)f.GetValue(null));
                save();
            });
            menu.DropDownOpening += delegate { item.Checked = (bool)f.GetValue(null); };
            return item;
        }

        public void mnuSyncClock_Click(object sender, EventArgs e)
        {
            string text = "";
            try
            {
                TimeSpan offset = NTP.GetNetworkTime(NTP.Server) - DateTime.Now;
                text = "The PC clock differs from " + NTP.Server + " by " + offset.TotalSeconds.ToString("0.0") + " seconds.";
                GetAndSetSystemTime.SetSystemTime(DateTime.Now + offset);
                text += "\r\nThe PC clock has been set.";
            }
            catch (Exception ex)
            {
                text += "\r\nUnable to sync the PC clock: " + ex.Message;
            }
            lblDialogue.Text = text.Trim();
        }
    }
}
