/*
 * Loads a master list of call signs from MASTER.SCP in the shared user folder, sorts it, drops
 * blank and '#' lines, then matches a partly typed call against it. ListPartials scans the list
 * and keeps entries whose continent passes the display switches. It writes them after any
 * possible-duplicate text into a RichTextBox and raises UpdateFormSCP while a separate form is
 * showing. If the feature is on but no list is loaded, it offers a download, which reloads the
 * list on success. Settings persist to an XML file through SaveSettings and LoadSettings.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Drawing;

namespace ZalleDor
{
    class SuperCheckPartial
    {
        /// <summary>
        /// Master switch. ListPartials does nothing while it is false, and the download prompt also
        /// depends on it. It is saved under the key Enabled.
        /// </summary>
        public static bool SCPEnabled = false;
        /// <summary>
        /// Continent switches read by PassedFilter. An entry is shown only if its continent's
        /// switch is true, so with all six false nothing is listed.
        /// </summary>
        public static bool contAFDisplay = true;
        public static bool contASDisplay = true;
        public static bool contEUDisplay = true;
        public static bool contNADisplay = true;
        public static bool contOCDisplay = true;
        public static bool contSADisplay = true;

        /// <summary>
        /// Placement of the separate results form. Each is -1 until LoadSettings reads a value, and
        /// they are stored as plain integers.
        /// </summary>
        public static int frmLeft = -1;
        public static int frmTop = -1;
        public static int frmWidth = -1;
        public static int frmHeight = -1;

        public static bool currentlyShowingForm = false;

        /// <summary>
        /// Null until OpenSCPFile finds the file. Null and empty behave differently, since only
        /// null makes ListPartials offer the download.
        /// </summary>
        public static List<string> SCPList;
        /// <summary>
        /// When true, ListPartials neither clears nor writes the RichTextBox and leaves it hidden.
        /// Results then reach the caller only through UpdateFormSCP.
        /// </summary>
        public static bool showResultsOnSeperateForm = false;

        /// <summary>
        /// Arguments in the order ListPartials passes them: the possible-duplicate text, the joined
        /// matches, the typed call, and the offset of an exact match in the displayed text or -1.
        /// </summary>
        public delegate void SCPUpdate(string s1, string s2, string s3, int i1);
        public static event SCPUpdate UpdateFormSCP;

        
        public static string LastSCPUploadDate = "";

        /// <summary>
        /// Reads the file into a fresh list, sorts it, then removes blank lines and lines starting
        /// with '#'. If the file is missing, a message is shown and SCPList keeps whatever it held
        /// before, null included.
        /// </summary>
        public static void OpenSCPFile()
        {
            string path = MainWorker.userPathShared + @"\MASTER.SCP";
            if(ApplicationPath.FileExists(path))
            {
                if(SCPList != null)
                    SCPList.Clear();

                SCPList = FileFunctions.ReadAsciiFile(path, true);
                SCPList.Sort();

                // Iterates a copy because removing items from SCPList while enumerating it
                // directly would throw. Each entry in the copy removes one matching string, so
                // repeated blank lines are all dropped.
                foreach (string s in SCPList.ToArray())
                {
                    if (s.Length == 0 || s.Substring(0, 1) == "#")
                    {
                        SCPList.Remove(s);
                    }
                }
            }
            else
            {
                MessageBox.Show("Unable to locate " + path + ".", "Super Check Partial File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        public static bool CheckIfFileExists()
        {
            return ApplicationPath.FileExists(MainWorker.userPathShared + @"\MASTER.SCP");
        }

        
        /// <summary>
        /// pd holds possible-duplicate text, which is shown first in white on dark red. anyportion
        /// lets the call match anywhere in an entry instead of only at its start.
        /// </summary>
        public static void ListPartials(string call, RichTextBox rtb, Label pd, bool anyportion, Label ldesc, Color color)
        {
            try
            {
                string tempstr = pd.Text;

                if (SCPEnabled && SCPList != null && SCPList.Count > 0)
                {
                    ldesc.Text = "Possible Duplicates";

                    // The box stays hidden unless matches are found and written below. An empty
                    // result, or separate-form mode, leaves it invisible.
                    rtb.Visible = false;
                    
                    if (!showResultsOnSeperateForm)
                    {
                        rtb.Text = "";
                        rtb.BackColor = color;
                    }
                    string strTemp = "";

                    int loc = -1;

                    // A call of one character or none yields no matches, but the event is still
                    // raised.
                    if (call.Length > 1)
                    {
                        for (int i = 0; i < SCPList.Count; i++)
                        {
                            int match = CheckForMatch(call, i);

                            if (match > -1)
                            {
                                if (anyportion || (!anyportion && match == 0))
                                {
                                    if (PassedFilter(SCPList[i]) == true)
                                    {
                                        if (call == SCPList[i])
                                        {
                                            // This is the offset of the exact match as displayed;
                                            // when pd text comes first, two spaces follow it.
                                            // Example: with strTemp 'AK1AB  ' (7 chars) and pd
                                            // 'K1AB 20' (7 chars), 7 + 7 + 2 = 16, which is where
                                            // K1AB starts.
                                            loc = strTemp.Length;
                                            if (pd.Text.Length > 0)
                                                loc = loc + pd.Text.Length + 2;
                                        }

                                        strTemp += SCPList[i] + "  ";

                                        // Collecting stops once the text passes 9000 characters.
                                        // The entry that crossed the limit is kept.
                                        if (strTemp.Length > 9000)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (strTemp.Length > 0 && !showResultsOnSeperateForm)
                    {
                        if (pd.Text.Length > 0)
                            ldesc.Text = "Pos Dupes / Partials";
                        else
                            ldesc.Text = "Super Check Partials";

                        if (pd.Text.Length > 0)
                        {
                            rtb.SelectionColor = Color.WhiteSmoke;
                            rtb.SelectionBackColor = Color.DarkRed;
                            rtb.AppendText(pd.Text);
                        }

                        rtb.SelectionColor = Color.Black;
                        rtb.SelectionBackColor = Color.Gainsboro;

                        if (pd.Text.Length > 0)
                            rtb.AppendText("  ");
                        rtb.AppendText(strTemp);

                        if (pd.Text.Length > 0 && strTemp.Length == 0)
                            rtb.BackColor = pd.BackColor;
                        else
                            rtb.BackColor = Color.Gainsboro;

                        if (strTemp.Length > 0)
                        {
                            if (loc > -1)
                            {
                                rtb.SelectionStart = loc;
                                rtb.SelectionLength = call.Length;
                                // The exact match is highlighted yellow if the possible-duplicate
                                // text contains the call followed by a space, and green otherwise.
                                if (pd.Text.IndexOf(call + " ") > -1)
                                    rtb.SelectionBackColor = Color.LightYellow;
                                else
                                    rtb.SelectionBackColor = Color.LightGreen;
                            }
                        }
                        rtb.Visible = true;
                    }

                    if (SCPEnabled && currentlyShowingForm)
                        UpdateFormSCP(tempstr, strTemp, call, loc);

                }

                // Declining leaves SCPList null, so the question returns on the next call of two
                // or more characters.
                if (SCPEnabled && SCPList == null && call.Length > 1)
                {
                    if (MessageBox.Show("To implement this feature, you will need the Super Check Partial master file.  Would you like to download the file now?", "Download Super Check Partial File?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DownloadSPCFile();
                    }
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the match position in entry i. Without '?' or '.' this is IndexOf: 0 means a
        /// prefix match, a higher value an inner match, and -1 none. With wildcards only a prefix
        /// is tested, and the result is 0 or -1.
        /// </summary>
        private static int CheckForMatch(string call, int i)
        {
            try
            {
                if (!call.Contains("?") && !call.Contains("."))
                {
                    return SCPList[i].IndexOf(call);
                }
                else
                {
                    // An entry shorter than the pattern can't match, and this check also keeps the
                    // Substring calls below in range.
                    if (call.Length > SCPList[i].Length)
                        return -1;

                    string call2 = "";
                    // '.' and '?' both stand for any single character. Example: 'K.AB' becomes
                    // 'K?AB'; against 'K1ABC' the built string is 'K?AB', equal to the call, so 0
                    // is returned.
                    call = call.Replace(".", "?");
                    for (int j = 0; j < call.Length; j++)
                    {
                        if (call.Substring(j, 1) == "?")
                            call2 = call2 + "?";
                        else
                            call2 = call2 + SCPList[i].Substring(j, 1);
                    }

                    if (call2.Contains(call))
                        return 0;
                    else
                        return -1;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Asks the stored website settings for SUPERCHECKPARTIALLINK, passing the built-in address
        /// as the default. It writes MASTER.SCP to the path OpenSCPFile reads, then reloads the
        /// list. Any failure is shown as a message.
        /// </summary>
        public static void DownloadSPCFile()
        {
            try
            {
                MainWorker.RetrieveWebsiteStoredSettings();
                string strTemp = "http://www.supercheckpartial.com/MASTER.SCP";
                strTemp = MainWorker.RetrieveWebsiteSettingsFunction("SUPERCHECKPARTIALLINK", strTemp);

                using (WebClient client = new WebClient())
                    client.DownloadFile(strTemp, MainWorker.userPathShared + @"\MASTER.SCP");

                MessageBox.Show("Success!  The Super Check Partial file MASTER.SCP has been successfully downloaded.", "Super Check Partial File Successfully Downloaded!");
                OpenSCPFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Downloading Super Check Partial Master File");
            }
        }

        /// <summary>
        /// Writes 13 keys. bool.ToString yields 'True' or 'False', which LoadSettings reads back
        /// with bool.TryParse.
        /// </summary>
        public static void SaveSettings()
        {
            UserPreferencesGeneric upg = new UserPreferencesGeneric();

            upg.UpdateUserPreferences("Enabled", SCPEnabled.ToString());
            upg.UpdateUserPreferences("AF", contAFDisplay.ToString());
            upg.UpdateUserPreferences("AS", contASDisplay.ToString());
            upg.UpdateUserPreferences("EU", contEUDisplay.ToString());
            upg.UpdateUserPreferences("NA", contNADisplay.ToString());
            upg.UpdateUserPreferences("OC", contOCDisplay.ToString());
            upg.UpdateUserPreferences("SA", contSADisplay.ToString());
            upg.UpdateUserPreferences("Form", showResultsOnSeperateForm.ToString());
            upg.UpdateUserPreferences("Left", frmLeft.ToString());
            upg.UpdateUserPreferences("Top", frmTop.ToString());
            upg.UpdateUserPreferences("Width", frmWidth.ToString());
            upg.UpdateUserPreferences("Height", frmHeight.ToString());
            upg.UpdateUserPreferences("LastSCPUploadDate", LastSCPUploadDate);

            upg.SaveSettingsFile(MainWorker.userPathSettings + @"\SuperCheckPartialSettings.xml");
        }

        /// <summary>
        /// Does nothing if the XML file is absent, so the defaults stay. A value that fails to
        /// parse, such as the empty default, does not keep the current setting. TryParse sets bools
        /// to false and ints to 0, so a missing 'AF' turns that switch off and a missing 'Left'
        /// gives 0 rather than -1.
        /// </summary>
        public static void LoadSettings()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\SuperCheckPartialSettings.xml"))
            {
                UserPreferencesGeneric upg = new UserPreferencesGeneric();

                upg.LoadSettingsFile(MainWorker.userPathSettings + @"\SuperCheckPartialSettings.xml");

                bool.TryParse(upg.GetUserPerferences("Enabled", ""), out SCPEnabled);
                bool.TryParse(upg.GetUserPerferences("AF", ""), out contAFDisplay);
                bool.TryParse(upg.GetUserPerferences("AS", ""), out contASDisplay);
                bool.TryParse(upg.GetUserPerferences("EU", ""), out contEUDisplay);
                bool.TryParse(upg.GetUserPerferences("NA", ""), out contNADisplay);
                bool.TryParse(upg.GetUserPerferences("OC", ""), out contOCDisplay);
                bool.TryParse(upg.GetUserPerferences("SA", ""), out contSADisplay);
                bool.TryParse(upg.GetUserPerferences("Form", ""), out showResultsOnSeperateForm);

                int.TryParse(upg.GetUserPerferences("Left", ""), out frmLeft);
                int.TryParse(upg.GetUserPerferences("Top", ""), out frmTop);
                int.TryParse(upg.GetUserPerferences("Width", ""), out frmWidth);
                int.TryParse(upg.GetUserPerferences("Height", ""), out frmHeight);

                LastSCPUploadDate = upg.GetUserPerferences("LastSCPUploadDate", "");
            }
        }

        /// <summary>
        /// Looks up the call's country and passes it only if that continent's switch is on. A
        /// lookup whose matchtype is not 1 leaves the continent empty, which no switch accepts, so
        /// the call is hidden. An exception lets it through.
        /// </summary>
        private static bool PassedFilter(string callsign)
        {
            try
            {
                string continent = "";
                int count = 0;
                int countryID = 0;
                byte matchtype = 0;

                CountryList.CountryLookup(callsign, CountryList.countryPrefix, CountryList.countryCounter,
                    ref countryID, ref count, ref matchtype);

                if (matchtype == 1)
                {
                    continent = CountryList.countryContinent[countryID];
                }

                if (contAFDisplay && continent == "AF")
                    return true;
                if (contASDisplay && continent == "AS")
                    return true;
                if (contEUDisplay && continent == "EU")
                    return true;
                if (contNADisplay && continent == "NA")
                    return true;
                if (contOCDisplay && continent == "OC")
                    return true;
                if (contSADisplay && continent == "SA")
                    return true;

                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// A missing list, or one with fewer than 10 entries, counts every call as present.
        /// Otherwise the test is an exact, case-sensitive List.Contains. An exception returns
        /// false.
        /// </summary>
        public static bool SeeIfCallIsInSPCList(string call)
        {
            try
            {
                if (SCPList == null || SCPList.Count < 10)
                    return true;

                if(SCPList.Contains(call))
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }

    }
}
