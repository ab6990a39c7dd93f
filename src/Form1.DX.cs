using System;
using System.Media;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// DX cluster spots on the main form: cluster lines become spots in lvDXSpots, the band map,
    /// the large list and the graph; spot menus and keys; clicking a spot fills the entry line.
    /// </summary>
    public partial class Form1
    {
        private ToolStripMenuItem mnuSpotStationsOnEntry, mnuJumpToNextDXSpot;

        /// <summary>
        /// Called from Shown after the DX spotting window is built: subscribes to the cluster,
        /// connects when DX spotting is enabled and opens the spot windows set to open at start.
        /// </summary>
        private void SetupDXSpotting()
        {
            mnuSpotStationsOnEntry = new ToolStripMenuItem("Spot Stations on Entry", null, delegate { MainWorker.ToggleSpotStationsOnEntry(this, lblDialogue, mnuSpotStationsOnEntry); }) { ShortcutKeys = Keys.Control | Keys.Shift | Keys.T, Checked = Variables.SpotStationsOnEntry };
            mnuJumpToNextDXSpot = new ToolStripMenuItem("Jump to Next Spot on Entry", null, delegate { MainWorker.ToggleJumpToNextDXSpotOnEntry(this, lblDialogue, mnuJumpToNextDXSpot); }) { ShortcutKeys = Keys.Control | Keys.Shift | Keys.E, Checked = DXFiltering.JumpToNextDXSpotOnEntry };
            mnuSettings.DropDownItems.Add(new ToolStripMenuItem("&DX Spotting", null,
                new ToolStripMenuItem("DX Spotting Window", null, delegate { MainWorker.telnetWorker.ShowDXSpottingForm(); }) { ShortcutKeys = Keys.Control | Keys.D },
                new ToolStripMenuItem("Spot Last", null, delegate { MainWorker.SpotLast(lblDialogue); }) { ShortcutKeys = Keys.Alt | Keys.P },
                mnuSpotStationsOnEntry,
                mnuJumpToNextDXSpot,
                new ToolStripMenuItem("Jump to Next Spot Now", null, delegate { DXFiltering.JumpToNextSpot(this, txtEntryCall, txtEntryFrequency); }) { ShortcutKeys = Keys.Control | Keys.Shift | Keys.Z }));
            mnuView.DropDownItems.Add(new ToolStripMenuItem("Band Map", null, delegate { ShowBandMap(); }) { ShortcutKeys = Keys.Control | Keys.E });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("DX Spots Large List", null, delegate { ShowDXSpotsLarge(); }) { ShortcutKeys = Keys.Control | Keys.Shift | Keys.D });
            mnuView.DropDownItems.Add(new ToolStripMenuItem("DX Spots Activity Graph", null, delegate { new frmDXSpottingGraph2().Show(); }));
            lvDXSpots.Click += new EventHandler(lvDXSpots_Click);
            tmrMinute.Tick += delegate
            {
                if (MainWorker.telnetWorker.TelnetKeepAliveEnabled())
                {
                    MainWorker.telnetWorker.IncrementKeepAliveCounter();
                }
            };

            // Telnet lines come on the reader thread; each also goes on to the LAN clients, who list the spot lines.
            MainWorker.telnetWorker.Subscribe(delegate (string t)
            {
                AddClusterSpot(t);
                NBaC.DistributeDXToOtherClients(t);
            });
            if (MainWorker.telnetWorker.TelnetEnabled())
            {
                MainWorker.telnetWorker.OpenTelnet();
                ResizeDXSpotting.ResizeForDXSpotting();
                if (Variables.ShowBandMapOnStart)
                {
                    ShowBandMap();
                }
                if (Variables.ShowSeparateDXFormOnStart)
                {
                    ShowDXSpotsLarge();
                }
                if (Variables.DisplayDXSpotsSumGraphOnStartUp)
                {
                    new frmDXSpottingGraph2().Show();
                }
            }
        }

        private void ShowBandMap()
        {
            new frmBandMap(txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryName, txtEntryComments, txtEntrySPCNum, txtEntryCountyR, txtEntryRSTR, txtEntryRSTS).Show();
        }

        private void ShowDXSpotsLarge()
        {
            if (DXFiltering.SeparateDXForm == null)
            {
                DXFiltering.SeparateDXForm = new frmDXSpotsLarge(lvDXSpots, txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryName, txtEntryComments, txtEntrySPCNum, txtEntryCountyR, txtEntryRSTR, txtEntryRSTS);
            }
            DXFiltering.SeparateDXForm.Show();
            DXFiltering.SeparateDXForm.BringToFront();
        }

        /// <summary>
        /// A cluster line relayed from the LAN server (NetworkBandAndChat.NewDXSpot). It is taken only
        /// when the DX spotting window's data source is LAN Relay, so the PC connected to the cluster
        /// does not list its own spots twice.
        /// </summary>
        public void ProcessClusterLine(string line)
        {
            if (MainWorker.telnetWorker.TelnetDXDataSource() == 1)
            {
                AddClusterSpot(line);
            }
        }

        /// <summary>
        /// Turns a "DX de" line (or a SHOW/DX listing line) into a spot: country, status, filters,
        /// then the spot list, the band map array, lvDXSpots and the alerts. Other lines are ignored.
        /// </summary>
        private void AddClusterSpot(string line)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<string>(AddClusterSpot), line);
                    return;
                }
                string s = line.TrimEnd('\r', '\n');
                if (!s.StartsWith("DX de "))
                {
                    s = DXFiltering.ConvertShowDXToDX(s);
                }
                int colon = s.IndexOf(':');
                if (!s.StartsWith("DX de ") || colon < 0)
                {
                    return;
                }
                string[] words = s.Substring(colon + 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2 || !double.TryParse(words[0], out double kHz))
                {
                    return;
                }
                VariablesDXSpotRecord r = new VariablesDXSpotRecord { dxDateTimeUTC = DateTime.UtcNow, dxCall = words[1].ToUpper(), dxFrequency = (kHz / 1000.0).ToString(),
                    dxFrom = s.Substring(6, colon - 6).Trim(), dxQTH = "", dxContinent = "", dxBearing = "", dxDistance = "", dxCQZone = "", dxITUZone = "", dxDateTime2 = "" };
                int last = words.Length;
                if (last > 2 && words[last - 1].Length == 5 && words[last - 1].EndsWith("Z"))
                {
                    r.dxDateTime2 = words[--last];
                }
                r.dxComments = string.Join(" ", words, 2, last - 2);
                r.dxPrefix = CountryList.DeterminePrefix(r.dxCall);
                int i = 0, n = 0;
                byte found = 0;
                CountryList.CountryLookup(r.dxCall, CountryList.countryPrefix, CountryList.countryCounter, ref i, ref n, ref found);
                if (found == 1)
                {
                    r.dxQTH = CountryList.countryName[i];
                    r.dxContinent = CountryList.countryContinent[i];
                    r.dxCQZone = CountryList.countryCQZone[i];
                    r.dxITUZone = CountryList.countryITUZone[i];
                    r.dxBearing = MainWorker.CalculateBearing(CountryList.countryLatitude[i], CountryList.countryLongitude[i], Variables.userLatitude, Variables.userLongitude).ToString("N0");
                    r.dxDistance = MainWorker.CalculateDistance(CountryList.countryLatitude[i], CountryList.countryLongitude[i], Variables.userLatitude, Variables.userLongitude).ToString("N0");
                }
                string band = BandSectionStateLookup.BandFromFrequency(r.dxFrequency);
                string mode = RigInterface.DetermineMode(kHz / 1000.0, "SSB", false);
                r.dxStatus = WSJTWorker.CallStatus(r.dxCall, band, mode) == 0 ? "Needed" : "Dupe";

                TelnetWorker tw = MainWorker.telnetWorker;
                if ((r.dxContinent == "AF" && !tw.DisplayAF()) || (r.dxContinent == "AS" && !tw.DisplayAS()) || (r.dxContinent == "EU" && !tw.DisplayEU()) ||
                    (r.dxContinent == "NA" && !tw.DisplayNA()) || (r.dxContinent == "OC" && !tw.DisplayOC()) || (r.dxContinent == "SA" && !tw.DisplaySA()) ||
                    !DXFiltering.PassFilter(r.dxDateTimeUTC, r.dxCall, r.dxFrequency, r.dxQTH, r.dxStatus, r.dxComments, r.dxFrom, r.dxPrefix, r.dxDateTime2,
                        r.dxContinent, r.dxBearing, r.dxDistance, r.dxCQZone, r.dxITUZone, "", ""))
                {
                    return;
                }
                lock (DXSpotsList.DXSpotslist)
                {
                    DXSpotsList.DXSpotslist.Add(r);
                }
                DXFiltering.AddDXSpotToArray(r.dxCall, r.dxPrefix, r.dxFrequency, r.dxDateTimeUTC, "", "", r.dxQTH, band, mode);
                MainWorker.InsertCallInDXList(this, lvDXSpots, 0);

                bool needed = r.dxStatus == "Needed";
                if (needed && tw.PlayNeededSpotAudio())
                {
                    MainWorker.PlayNeededSpotSound();
                }
                else if (tw.PlayDXAudio())
                {
                    MainWorker.PlayDXSound();
                }
                if (tw.PlayDXSpeak() || (needed && tw.PlayNeededSpotSpeak()))
                {
                    new SpeakText().SpeakASynchronously(r.dxCall + " " + r.dxFrequency);
                }
                if (Variables.PlayAudioAlertWhenMyCallSpotted && r.dxCall == Variables.userCall)
                {
                    SystemSounds.Exclamation.Play();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking a spot tunes the rig to it, sets band and mode from its frequency and fills the
        /// call, frequency, band and mode boxes, then raises DXFiltering.CompletedClicking (band and mode display, the call tab).
        /// </summary>
        private void lvDXSpots_Click(object sender, EventArgs e)
        {
            if (lvDXSpots.SelectedItems.Count == 0 || !double.TryParse(lvDXSpots.SelectedItems[0].SubItems[2].Text, out double freq))
            {
                return;
            }
            string call = lvDXSpots.SelectedItems[0].SubItems[1].Text;
            if (RigInterface.PollingRig && freq > 0.0)
            {
                RigInterface.ChangeFrequency(freq, true, false);
            }
            Variables.currentBand = BandSectionStateLookup.BandFromFrequency(freq.ToString());
            // Any mode other than CW is phone; on 160 m the current mode stays.
            if (Variables.currentBand != "160")
            {
                Variables.currentMode = RigInterface.DetermineMode(freq, "SSB") == "CW" ? "CW" : "PH";
            }
            // Cleared after the mode is set, so the signal reports take the spot's mode defaults.
            ClearLocalAllEntryTextBoxes();
            txtEntryBand.Text = Variables.currentBand;
            txtEntryMode.Text = Variables.currentMode;
            txtEntryFrequency.Text = lvDXSpots.SelectedItems[0].SubItems[2].Text;
            txtEntryCall.Text = call;
            txtEntryCall.Focus();
            txtEntryCall.SelectionStart = txtEntryCall.TextLength;
            DXFiltering.OnCompletedClicking();
        }
    }
}
