/*
 * Keeps an in-memory table that maps country names to master prefixes, read from
 * CountryToMasterPrefix.txt in the shared user folder. LoadList downloads the file over HTTP when
 * it is absent, then parses it into the shared CountrytoMasterPrefixList.
 * ConvertCountryToMasterPrefix loads the table on first use and answers lookups from it.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    class CountryToMasterPrefix
    {
        #region "Initialize and Closeout"
        public static void LoadList()
        {
            // Clearing first makes a reload replace the table instead of appending duplicate rows.
            CountrytoMasterPrefixList.CountryToMasterPrefixlist.Clear();
            string path = MainWorker.userPathShared + @"\CountryToMasterPrefix.txt";

            if (!ApplicationPath.FileExists(path))
            {
                //download from internet
                try
                {
                    // Download failures are swallowed; the existence check below then decides
                    // between parsing and a message.
                    using (System.Net.WebClient client = new System.Net.WebClient())
                        client.DownloadFile("HTTP://www.downloads.example/downloads/CountryToMasterPrefix.txt", MainWorker.userPathShared + @"\CountryToMasterPrefix.txt");
                }
                catch { }
            }

            if (ApplicationPath.FileExists(path))
            {
                try
                {
                    foreach (string fileRead in FileFunctions.ReadAsciiFile(path, true))
                    {
                        var dataRead = StringFunctions.ParseCommaDelimitedData(fileRead);

                        VariablesCountryToMasterPrefix entry = new VariablesCountryToMasterPrefix();
                        // Field 0 is uppercased here and ConvertCountryToMasterPrefix uppercases
                        // its argument, so lookups ignore case; field 1 is kept as written.
                        entry.Country = dataRead[0].ToUpper();
                        entry.PrefixMaster = dataRead[1];

                        CountrytoMasterPrefixList.CountryToMasterPrefixlist.Add(entry);
                    }
                }
                catch (System.Exception e)
                {
                    // A bad line stops parsing here, leaving the rows already added in the list.
                    MessageBox.Show(e.Message, "Error Processing Country to Prefix Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show("Unable to find \r\n" + path + "\r\n\r\nFrom the main form please click File > Download Country Files from ZZ9ZZ.", "Unabable to find the Country to Master Prefix file", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        #endregion


        #region "Convert Country To Master Prefix"

        /// <summary>
        /// Returns the first matching master prefix, or defaultvalue on a miss or on any exception
        /// such as a null name. While the table is empty, each call runs LoadList again, including
        /// its download attempt and message box.
        /// </summary>
        public static string ConvertCountryToMasterPrefix(string countryname, string defaultvalue = "")
        {
            try
            {
                countryname = countryname.ToUpper();

                if (CountrytoMasterPrefixList.CountryToMasterPrefixlist.Count < 1)
                {
                    LoadList();
                }

                for (int i = 0; i < CountrytoMasterPrefixList.CountryToMasterPrefixlist.Count; i++)
                {
                    if (countryname == CountrytoMasterPrefixList.CountryToMasterPrefixlist[i].Country)
                    {
                        return CountrytoMasterPrefixList.CountryToMasterPrefixlist[i].PrefixMaster;
                    }
                }
                return defaultvalue;
            }
            catch
            {
                return defaultvalue;
            }
        }

        #endregion
    }
}
