using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net;

namespace ZalleDor
{
    /// <summary>
    /// Holds the county table in parallel static arrays. Entry i of CState, CCounty and CCountyAbbr
    /// describe the same county.
    /// </summary>
    class CountyList
    {
        static public int countyCounter = 0;
        /// <summary>
        /// There is room for 350 counties; when a file has more, the next write throws and the
        /// catch below ends loading.
        /// </summary>
        static public string[] CStateCountyCombind = new string[350];
        static public string[] CState = new string[350];
        static public string[] CCounty = new string[350];
        static public string[] CCountyAbbr = new string[350];

        static public int CStateTrackCount = -1;
        static public string[] CStateTrackAbbr = new string[60];    //60 is just above the Section Count in the system
        static public int[] CStateStart = new int[60];
        static public int[] CStateCount = new int[60];
        static private bool countyListDownloaded = false;


        /// <summary>
        /// Only lines whose first field starts with StateParty are kept, and that field is split
        /// into a 2-letter state and the county.
        /// </summary>
        static public void OpenCountyListFile(string filePath)
        {
            // This runs before reading so a newly downloaded file is the one that gets loaded.
            CheckIfLatestCountyList();    //Auto update the county list if it has been updated since last downloaded

            // CStateTrackCount is reset here, so loading a second time replaces the old state
            // groups.
            countyCounter = 0;  //Set as global
            CStateTrackCount = -1;

            try
            {
                List<string> lines = FileFunctions.ReadAsciiFile(filePath, true);
                

                int DC = 0;
                foreach (string line in lines)
                {
                    List<string> delimitedString = StringFunctions.ParseCommaDelimitedData(line);

                    // An empty or one-character first field is skipped.
                    if (delimitedString[0].Length >= 2 && delimitedString[0].Substring(0, 2) == Constants.StateParty)
                    {
                        CStateCountyCombind[countyCounter] = delimitedString[0];
                        CState[countyCounter] = delimitedString[0].Substring(0, 2);
                        CCounty[countyCounter] = delimitedString[0].Substring(2);
                        CCountyAbbr[countyCounter] = delimitedString[1];
                        // Rows for one state are assumed to be next to each other; CStateStart and
                        // CStateCount give the start and size of each group.
                        if (countyCounter == 0 || CState[countyCounter] != CState[countyCounter - 1])
                        {
                            DC = 0;
                            CStateTrackCount++;
                            CStateTrackAbbr[CStateTrackCount] = CState[countyCounter];
                            CStateStart[CStateTrackCount] = countyCounter;
                        }
                        DC = DC + 1;
                        CStateCount[CStateTrackCount] = DC;

                        countyCounter = countyCounter + 1;
                    }
                }


            }
            catch (System.Exception ExceptionObj)
            {
                MessageBox.Show(ExceptionObj.Message, "Error Loading County List", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


        }//OpenCountyListFile


        static void CheckIfLatestCountyList()
        {
            //This will check the website to see if the county list has been updated since the last time we downloaded it
            try
            {
                string webListUpdated = ZalleDor.WebData.DetermineWhenLastUpdated("http://www.fenvidex.example/downloads/" + Constants.CountyFileName, "ISO-8859-1", false, "");
                // An empty result means the date could not be found, so nothing is downloaded; a
                // date that differs from the stored one starts a download.
                if (webListUpdated.Length > 0 && Variables.LastStateQSOCountyListDownloadDate != webListUpdated)
                {
                    countyListDownloaded = false;
                    DownloadLatestCountyList();
                    // The stored date is updated only when the download succeeded; a failure is
                    // shown in a message box.
                    if (countyListDownloaded)
                        Variables.LastStateQSOCountyListDownloadDate = webListUpdated;  //This is passed in the Udpater.exe to be saved in the userDirectory
                }
            }
            catch { }

        }//CheckIfLatestCountyList


        static void DownloadLatestCountyList()
        {
            try
            {
                WebClient myWebClient = new WebClient();

                // The download goes to the user settings folder, which may not be the filePath
                // that OpenCountyListFile reads.
                string localFileName = MainWorker.userPathSettings + "\\" + Constants.CountyFileName;
                string download = "http://www.fenvidex.example/downloads/" + Constants.CountyFileName;    


                myWebClient.DownloadFile(download, localFileName);
                countyListDownloaded = true;
            }
            catch (System.Exception ExceptionObj)
            {
                MessageBox.Show(ExceptionObj.Message, "Error Downloading County List", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }//DownloadLatestCountyList


    }
}
