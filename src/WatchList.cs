/*
 * Loads a comma-separated watch list of callsigns and descriptions from a text file into a shared
 * static list, then answers lookups against that list. OpenWatchListFile builds the folder path
 * from the user settings path, empties the shared list and refills it one line at a time. Both
 * search methods scan the same list, so they find nothing until the file has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class WatchList
    {
        public static void OpenWatchListFile()
        {
            string watchlist;
            watchlist = MainWorker.userPathSettings;
            // Rewrites that folder name in the settings path, so the file is read from the ACLog
            // folder instead.
            watchlist = watchlist.Replace("ND-QSO-Party-OutOfState", "ACLog");
            // A missing folder returns before the list is cleared, so any entries loaded earlier
            // stay in place.
            if (!ApplicationPath.DirectoryExists(watchlist)) return;
            watchlist = watchlist + "\\WatchList.txt";
            List<string> values;

            try
            {
                // Cleared before the file check, so a missing file leaves the list empty.
                WatchListRecords.WatchlistRecords.Clear();
                if (ApplicationPath.FileExists(watchlist))
                {
                    string[] lines = FileFunctions.ReadAsciiFile(watchlist, true).ToArray();
                    foreach (string line in lines)
                    {
                        VariablesWatchListRecords entries = new VariablesWatchListRecords();
                        values = StringFunctions.ParseCommaDelimitedData(line);
                        // If a line yields fewer than two values, the index throws; the catch
                        // shows the message and loading stops, keeping the lines already added.
                        entries.Call = values[0];
                        entries.Description = values[1];
                        WatchListRecords.WatchlistRecords.Add(entries);



                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Opening Watch List", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Looks up a supplied callsign in the DxSpot Watch List and returns its description or empty string
        /// </summary>

        public static string SearchWatchList(string Callsign)
        {

            // Matching is exact and case-sensitive; with duplicate callsigns, the first entry in
            // file order wins.
            VariablesWatchListRecords result = WatchListRecords.WatchlistRecords.Find(delegate (VariablesWatchListRecords find) { return find.Call == Callsign; });
            if (result != null)
            {
                return (result.Description);
            }
            else
            {
                return "";
            }
        }

        public static bool SearchWatchListBool(string Callsign)
        {
            try
            {
                VariablesWatchListRecords result = WatchListRecords.WatchlistRecords.Find(delegate (VariablesWatchListRecords find) { return find.Call == Callsign; });
                if (result == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
    public class WatchListRecords
    {
        /// <summary>
        /// Shared by OpenWatchListFile, which fills it, and both search methods, which read it.
        /// </summary>
        public static List<VariablesWatchListRecords> WatchlistRecords = new List<VariablesWatchListRecords>();

    }
    public class VariablesWatchListRecords
    {
        public string Call;
        public string Description;
    }
    public class DXSpotsListACLog
    {
        public static List<VariablesWatchListRecords> DXSpotslist = new List<VariablesWatchListRecords>();
    }
}
