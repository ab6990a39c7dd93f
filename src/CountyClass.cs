/*
 * Helps fill county and SPC text boxes and keeps a saved list of county names. County names and
 * their abbreviations are looked up case-insensitively in the CountyList arrays, up to
 * CountyList.countyCounter. An SPC entry that is a county abbreviation or a long non-country name
 * moves to the county box. A two-character county entry moves to the SPC box. Both moves act only
 * for USA, Canada, Alaska and Hawaii.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


namespace ZalleDor
{
    class CountyClass
    {
        public static bool AutofillByAbbreviation = false;
        #region "County Line List Items"
        public static List<string> CountyLineList = new List<string>();
        /// <summary>
        /// Writes each entry on its own line wrapped in double quotes and ended by CRLF; an empty
        /// list writes an empty file.
        /// </summary>
        public static void SaveCountyLineListItems()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(""); // needed for header

            for (int i = 0; i < CountyLineList.Count; i++)
            {
                sb.Append("\"" + CountyLineList[i] +
                "\"\r\n");
            }
            string path = MainWorker.userPathSettings + @"\CountyLineList.txt";
            FileFunctions.WriteAsciiFile(sb.ToString(), path, true);
        }

        public static void OpenCountyLineListFile()
        {
            string path = MainWorker.userPathSettings + @"\CountyLineList.txt";

            try
            {
                // Cleared before the existence check, so a missing file leaves an empty list and
                // shows no message.
                CountyLineList.Clear();
                if (ApplicationPath.FileExists(path))
                {
                    foreach (string LineRead in FileFunctions.ReadAsciiFile(path, true))
                    {
                        var dataRead = StringFunctions.ParseCommaDelimitedData(LineRead);

                        // Only the first comma-delimited field is kept, matching the one quoted
                        // value per line that SaveCountyLineListItems writes.
                        CountyLineList.Add(dataRead[0]);
                    }
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, "Error County Line List", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        /// <summary>
        /// Returns the spelling held in CCounty for a case-insensitive match, so "cook" yields the
        /// stored form. Empty or unmatched input returns an empty string.
        /// </summary>
        public static string CheckIfValidCounty(string county)
        {
            if (county.Length > 0)
            {
                for (int i = 0; i < CountyList.countyCounter; i++)
                {
                    if (CountyList.CCounty[i].ToUpper() == county.ToUpper())
                    {
                        return CountyList.CCounty[i];
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// On a miss, BlankIfNotFound chooses between an empty string and the input, which by then
        /// is uppercased: an unmatched "essex" returns "ESSEX". Empty input returns an empty string
        /// either way.
        /// </summary>
        public static string ConvertCountyToABBR(string value, bool BlankIfNotFound)
        {
            if (value.Length > 0)
            {
                value = value.ToUpper();

                for (int i = 0; i < CountyList.countyCounter; i++)
                {
                    if (CountyList.CCounty[i].ToUpper() == value)
                    {
                        return CountyList.CCountyAbbr[i];
                    }
                }
            }
            if (BlankIfNotFound)
            {
                return "";
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Matches the abbreviation case-insensitively and returns the county name, handling a miss
        /// the same way as ConvertCountyToABBR.
        /// </summary>
        public static string ConvertABBRToCounty(string value, bool BlankIfNotFound)
        {
            if (value.Length > 0)
            {
                value = value.ToUpper();

                for (int i = 0; i < CountyList.countyCounter; i++)
                {
                    if (CountyList.CCountyAbbr[i].ToUpper() == value)
                    {
                        return CountyList.CCounty[i];
                    }
                }
            }
            if (BlankIfNotFound)
            {
                return "";
            }
            else
            {
                return value;
            }
        }

        public static void CheckIfCountyInSPCField(TextBox txtSPCnum, TextBox txtCounty, string defaultSPCvalue, string country)
        {
            try
            {
                //this is just for check logs being imported
                if (txtSPCnum.Text == country)
                { return; }

                if (country != "USA" && country != "Canada" && country != "Alaska" && country != "Hawaii")
                { return; }


                if (txtCounty.TextLength > 0)
                { return; }

                // These guards return early, so conversion is tried only with an empty county box
                // and at least three characters of SPC text.
                if (txtSPCnum.TextLength < 3)
                { return; }

                // With BlankIfNotFound false, an unknown abbreviation comes back as the uppercased
                // SPC text, so County is never empty here.
                string County = ConvertABBRToCounty(txtSPCnum.Text, false);



                if (County.Length > 0)
                {
                    string ValidCounty = CheckIfValidCounty(County);
                    if (ValidCounty.Length > 0)
                    {
                        txtCounty.Text = ValidCounty;
                        txtSPCnum.Text = defaultSPCvalue;
                        return;
                    }
                    else
                    {
                        // Text that is not a known county still moves when it is longer than three
                        // characters and is not a country name. So "ABC" stays in the SPC box,
                        // while "LAKESIDE" would move.
                        if (County.Length > 3)
                        {
                            if (CountryList.FindCountryArrayIndexNumber(County) == -1)
                            {//not a country
                                txtCounty.Text = County;
                                txtSPCnum.Text = defaultSPCvalue;
                                txtCounty.Focus();
                                // Putting the caret at the end lets typing continue after the
                                // moved text.
                                txtCounty.SelectionStart = txtCounty.TextLength;
                                return;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        public static void CheckIfSPInCountyField(TextBox txtSPCnum, TextBox txtCounty, string defaultSPCvalue, string country)
        {
            try
            {

                if (country != "USA" && country != "Canada" && country != "Alaska" && country != "Hawaii")
                { return; }

                if (txtSPCnum.TextLength > 0)
                { return; }

                // Exactly two characters in the county box are taken as an SPC entry and moved,
                // but only while the SPC box is empty.
                if (txtCounty.TextLength == 2)
                {
                    string tempstring = txtCounty.Text;
                    txtCounty.Text = "";
                    txtSPCnum.Text = tempstring;
                    txtSPCnum.Focus();
                    txtSPCnum.SelectionStart = txtSPCnum.TextLength;
                    return;
                }
            }
            catch { }
        }
    }
}
