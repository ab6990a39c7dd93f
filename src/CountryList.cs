/*
 * Loads a comma-separated country table into parallel static arrays indexed by row, and maps calls
 * onto those rows. OpenCountryListFile fills the arrays and a sorted list of names flagged for the
 * unique list, and the list view methods read the arrays back by row. DeterminePrefix and
 * CountryLookup both strip one trailing designator through RemoveOtherSlashDesignations. For any
 * remaining slash they keep the shorter side. CountryLookup then searches the prefix array with
 * ever shorter leading parts of the call, honoring the exact-match flags set by the loader.
 * FindPrefixArrayIndexNumber turns that outcome into a row index or -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    class CountryList
    {
        /// <summary>
        /// Number of rows loaded. Every per-row array below is valid only below this index, and
        /// each new load reuses the arrays from row 0.
        /// </summary>
        static public int countryCounter = 0;
        /// <summary>
        /// Count of names copied into countryNameUnique, which are the rows whose sixth field is
        /// "*".
        /// </summary>
        static public int countryCounterUnique = 0;
        /// <summary>
        /// All per-row arrays share this fixed capacity of 30000 rows; OpenCountryListFile stops
        /// loading once the last slot is filled.
        /// </summary>
        static public string[] countryPrefix = new string[30000];
        static public string[] countryName = new string[30000];
        /// <summary>
        /// Reallocated at each load to the row capacity, then cut to countryCounterUnique and
        /// sorted, so after a normal load its length equals the unique count.
        /// </summary>
        static public string[] countryNameUnique = new string[30000];
        static public string[] countryContinent = new string[30000];
        static public double[] countryLongitude = new double[30000];
        static public double[] countryLatitude = new double[30000];
        static public string[] countryNew = new string[30000];
        static public string[] countryITUZone = new string[30000];
        static public string[] countryCQZone = new string[30000];
        /// <summary>
        /// True when the file prefix began with "=". CountryLookup then accepts that row only for
        /// the whole reduced call, not for a shortened part of it.
        /// </summary>
        static public bool[] countryExactMatchRequired = new bool[30000];

      
        /// <summary>
        /// Shared by DeterminePrefix, CountryLookup and CheckIfPrefixFormatIsValid. Each holds it
        /// only around its opening check or rewrite of the input.
        /// </summary>
        static private object lockThis = new object();

        static public void OpenCountryListFile(string filePath)
        {
            // The unique list is reallocated because a previous load shrank it; exact-match flags
            // are set for each row as it is written.
            countryCounter = 0;
            countryCounterUnique = 0;
            countryNameUnique = new string[countryName.Length];
            try
            {
                foreach (string fileRead in FileFunctions.ReadAsciiFile(filePath,true))
                {
                    try
                    {
                        // Fields by position: 0 prefix, 1 country name, 2 continent, 3 longitude,
                        // 4 latitude, 5 "*" to add the name to the unique list, 6 countryITUZone,
                        // 7 countryCQZone. A line with fewer than eight fields throws inside this
                        // try after earlier fields of the row are written. That row is not
                        // counted, so the next line overwrites it.
                        List<string> dataRead = StringFunctions.ParseCommaDelimitedData(fileRead);
                        // Cleared first because the arrays keep values from a previous load; a
                        // leftover true would make this row exact-match-only.
                        countryExactMatchRequired[countryCounter] = false;

                        if (dataRead[0].Length > 0)
                        {
                            // The "=" is dropped so the stored prefix holds only the bare text:
                            // "=K1ABC" is stored as "K1ABC" with its flag set.
                            if (dataRead[0].Substring(0, 1) == "=")
                            {
                                dataRead[0] = dataRead[0].Substring(1);
                                countryExactMatchRequired[countryCounter] = true;
                            }
                        }

                        countryPrefix[countryCounter] = dataRead[0];
                        countryName[countryCounter] = dataRead[1];
                        countryContinent[countryCounter] = dataRead[2];
                        countryLongitude[countryCounter] = StringFunctions.TryParseStringToDouble(dataRead[3]);
                        countryLatitude[countryCounter] = StringFunctions.TryParseStringToDouble(dataRead[4]);

                        // Only rows marked "*" add their name, so a country listed under several
                        // prefixes appears once when just one of its rows carries the mark.
                        if (dataRead[5] == "*")
                        {
                            countryNameUnique[countryCounterUnique] = dataRead[1];
                            countryCounterUnique++;
                        }

                        countryITUZone[countryCounter] = dataRead[6];
                        countryCQZone[countryCounter] = dataRead[7];


                        countryCounter++;

                        // After the increment, countryCounter equals 30000 exactly when slot
                        // 29999, the last one, has just been filled. Loading stops there rather
                        // than writing past the arrays.
                        if (countryCounter - 1 == countryName.GetUpperBound(0))
                        {
                            MessageBox.Show("The current country list size exceeds this version's array capacity and can not be fully loaded.  Please upgrade to the latest version of this software so that you can load the entire country list.  Upgrades are free to registered users.",
                                           "Country List Capacity Exceeded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Asking per failed row lets loading skip bad lines. Answering No ends the
                        // loop, but the rows read so far stay loaded and the trim and sort below
                        // still run.
                        if (MessageBox.Show(e.Message + "\r\n\r\nError processing country file on prefix: " + countryPrefix[countryCounter] + " Record: " + countryCounter + "\r\n\r\nLine Read: " + fileRead + "\r\n\r\n" + filePath + "\r\n\r\nDo you want to continue loading country data?",
                           "Error Reading Country File", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        { break; }
                    }
                 
                }
              
                // Resize drops the unused tail so Array.Sort sees only loaded names. This runs
                // after a normal end, a capacity stop or a No answer.
                System.Array.Resize(ref countryNameUnique, countryCounterUnique);
                System.Array.Sort(countryNameUnique);
            }
            catch (System.Exception e)
            {
                // Reached when opening or enumerating the file itself fails; the trim and sort
                // above do not run in that case.
                MessageBox.Show(e.Message + "\r\n\r\nError processing country file on prefix: " + countryPrefix[countryCounter] + " Record: " + countryCounter + "\r\n\r\n" + filePath);
            }
        }

        /// <summary>
        /// Defines ten columns in display order. The header and width lists grow in step, so the
        /// nth width sits at the same index as the nth header. PopulateListview's record number
        /// plus its nine dataOut values must line up with these columns when a column is added.
        /// </summary>
        static public void CreateListviewHeaders(ListView l)
        {
            List<string> Headers = new List<string>();
            List<int> HeaderWidths = new List<int>();

            Headers.Add("Rec");
            HeaderWidths.Add(75);

            Headers.Add("Prefix");
            HeaderWidths.Add(75);

            Headers.Add("Country");
            HeaderWidths.Add(200);

            Headers.Add("Cnt");
            HeaderWidths.Add(75);

            Headers.Add("Hdg");
            HeaderWidths.Add(100);

            Headers.Add("Miles");
            HeaderWidths.Add(100);

            Headers.Add("Long");
            HeaderWidths.Add(100);

            Headers.Add("Lat");
            HeaderWidths.Add(100);

            Headers.Add("ITUz");
            HeaderWidths.Add(75);

            Headers.Add("CQz");
            HeaderWidths.Add(75);
            ListviewManager.SetHeaders(l, Headers.ToArray(),true);
            ListviewManager.SetHeaderWidths(l, HeaderWidths.ToArray());
        }

        /// <summary>
        /// The Hdg and Miles headers have no data here and are left empty; the values fill the
        /// columns from Prefix onward, with the record number in the first column.
        /// </summary>
        static public void PopulateListview(ListView l)
        {
            l.Items.Clear();
            // The same nine-slot array is refilled for every row and holds the columns after Rec.
            string[] dataOut = new string[9];

            for (int i = 0; i < countryCounter; i++)
            {
                dataOut[0] = countryPrefix[i];
                dataOut[1] = countryName[i];
                dataOut[2] = countryContinent[i];
                dataOut[3] = "";
                dataOut[4] = "";
                // ToString uses the current culture, so the decimal separator shown follows the
                // system settings.
                dataOut[5] = countryLongitude[i].ToString();
                dataOut[6] = countryLatitude[i].ToString();
                dataOut[7] = countryITUZone[i];
                dataOut[8] = countryCQZone[i];

                // Rec shows a 1-based row number, so row 0 displays as 1.
                ListviewManager.AddItem(l, Convert.ToString(i + 1), dataOut);
            }
        }

        /// <summary>
        /// Removes at most one trailing designator and leaves text without any "/" untouched.
        /// Checks run in order, so "/MM" is tested before "/M". For example, "K1ABC/MM" becomes
        /// "K1ABC", "N2AB/QRP" becomes "N2AB", and a bare trailing "/" is dropped.
        /// </summary>
        static private string RemoveOtherSlashDesignations(string q)
        {
            if (q.IndexOf("/")>-1)
            {
                Int32 slashPref = 0;

                if (q.Length > 3 && q.Substring(q.Length - 3) == "/MM")
                { q = q.Substring(0, q.Length - 3); }
                else if (q.Length > 2 && q.Substring(q.Length - 2) == "/M")
                { q = q.Substring(0, q.Length - 2); }
                else if (q.Length > 2 && q.Substring(q.Length - 2) == "/P")
                { q = q.Substring(0, q.Length - 2); }
                else if (q.Length > 2 && q.Substring(q.Length - 2) == "/R")
                { q = q.Substring(0, q.Length - 2); }
                else if (q.Length > 2 && q.Substring(q.Length - 2) == "/B")
                { q = q.Substring(0, q.Length - 2); }
                else if (q.Length > 4 && q.Substring(q.Length - 4) == "/QRP")
                { q = q.Substring(0, q.Length - 4); }
                else if (q.Length > 1 && q.Substring(q.Length - 1) == "/")
                { q = q.Substring(0, q.Length - 1); } 
                else if (q.Length > 2 && Int32.TryParse(q.Substring(q.Length - 1),out slashPref))
                {
                    // A final digit is removed with its slash only when the call starts with A, K,
                    // N or W and the slash sits directly before that digit. So "W4XYZ/2" becomes
                    // "W4XYZ", while "G4ABC/2" and "W4XYZ/12" come back unchanged.
                    if (q.Substring(0,1)=="A" || q.Substring(0, 1) == "K" || q.Substring(0, 1) == "N" || q.Substring(0, 1) == "W")
                    {
                        if (q.Substring(q.Length - 2, 1) == "/")
                        { q = q.Substring(0, q.Length - 2); }
                    }
                }

            }
            return q;
        }

        /// <summary>
        /// Reduces a call to a short prefix. After suffix removal, a remaining slash splits the
        /// call and the shorter side is kept, with ties keeping the left side. The result is then
        /// cut after the first digit that is followed by a character above '9', such as a letter,
        /// or else after the last digit. Any exception, including one from a null call, yields an
        /// empty string.
        /// </summary>
        static public string DeterminePrefix(string qCall)
        {
            try
            {

                lock (lockThis)
                {
                    if (qCall.Length == 0)
                    { return (""); };
                }
                //Check for misc slash designatos above first.  If you find one, then do not consider it for the shorter prefix
                qCall = RemoveOtherSlashDesignations(qCall);

                string qCallOriginal = qCall;

                Int32 qSlashPosition = qCall.IndexOf("/");

                if (qSlashPosition > -1)  //Slash designation
                {
                    //use the smaller version of the callsign
                    Int32 qRylen = qCall.Length - 1 - qSlashPosition;

                    Int32 qSlen;
                    Int32 qSuffixLength;

                    qSlen = qSlashPosition;
                    qSuffixLength = qRylen;
                    // Example "DL/G4ABC": the slash is at 2 and the right side has 5 characters,
                    // so "DL" is kept. "G4ABC/2" keeps the right side "2" because 5 > 1.
                    if (qSlen <= qSuffixLength)
                    {
                        qCall = qCall.Substring(0, qSlen);
                    }
                    else
                    {
                        qCall = qCall.Substring(qSlashPosition + 1, qCall.Length - (qSlashPosition + 1));
                    }
                }

                Int32 qPosition = -1;
                for (Int32 i = 1; i < qCall.Length; i++)
                {
                    // 48 to 57 are the character codes of '0' to '9'. The scan starts at index 1,
                    // so a leading digit, as in "3DA0XX", never ends the prefix, and that call
                    // gives "3DA0".
                    if (System.Convert.ToChar(qCall.Substring(i, 1)) > 47 && System.Convert.ToChar(qCall.Substring(i, 1)) < 58)
                    {
                        qPosition = i;
                        // Example "VE3ABC": the digit at 2 is followed by "A", so the loop stops
                        // and "VE3" is returned. In "K12" no letter follows, the last digit wins
                        // and "K12" is returned.
                        if (i < qCall.Length - 1 && System.Convert.ToChar(qCall.Substring(i + 1, 1)) > 57)
                        {
                            break; //  //this is to cath, W4XYZ/2 should be W2 not W4/2  if you have a number followed by a letter, then the number changes
                        }
                    }
                }

                if (qPosition == -1) //No couunty prefix found
                {
                    // A one-character right side that is a digit is joined to the first character
                    // of the call: "G4ABC/2" reduces to "2" and returns "G2".
                    if (qSlashPosition > -1 && qCall.Length == 1 //this is for callsign like W4XYZ/1;
                        && System.Convert.ToChar(qCall.Substring(0, 1)) > 47 && System.Convert.ToChar(qCall.Substring(0, 1)) < 58)
                    {
                        qCall = qCallOriginal.Substring(0, 1) + qCall;
                    }
                    else if (qCall.Length < 3)
                    {
                        // With no digit, the text is padded or cut to two characters plus "0": "G"
                        // gives "G0", "DL" gives "DL0" and "ABCDE" gives "AB0".
                        qCall = qCall + "0";
                    }

                    if (qCall.Length > 2)
                    {
                        qCall = qCall.Substring(0, 2) + "0";
                    }

                    return qCall;
                }


                // qPosition is an index, so one is added to keep the digit itself.
                return qCall.Substring(0, qPosition + 1);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// qArray must be countryPrefix in its loaded row order, because qBegin is also used to
        /// read countryExactMatchRequired. This code treats SearchComplete 1 as a hit at qBegin. It
        /// treats 2 as the result that starts slash handling and trimming. Exceptions are swallowed
        /// and leave the ref values as last set.
        /// </summary>
        static public void CountryLookup
            (string q, string[] qArray, int qArrayCounter, ref int qBegin,
            ref int qEnd, ref byte SearchComplete)
        {
            

            try
            {
                lock (lockThis)
                {
                    // A call longer than three characters that starts with "KG4" is searched as
                    // "K4" unless it has exactly five characters: "KG4ABC" becomes "K4", while
                    // "KG4AB" is kept.
                    if (q.Length > 3 && q.Substring(0, 3) == "KG4" && q.Length != 5)
                        q = "K4";
                }


                if (q.Length > 3)
                {
                    // This return skips every search, so SearchComplete and the range keep the
                    // values the caller passed in; FindPrefixArrayIndexNumber then returns -1.
                    if (q.Substring(q.Length - 3, 3) == "/MM")
                    { return; } //do nothing on maritime mobile callsigns or files will be created.

                }

                //check base callsign first
                StringFunctions.FindSortedArray(q, qArray, qArrayCounter, ref qBegin, ref qEnd, ref SearchComplete,false);
                // The raw call is tried before any suffix is removed, so an entry equal to the
                // whole call is found first.
                if (SearchComplete == 1)
                { return; }

                //check slashes
                q = RemoveOtherSlashDesignations(q); //This function removes /P, /M, /R, ect that might be a substring and would prevent from finding a better prefix

                if (SearchComplete == 2)
                {

                    if (q.IndexOf("/") > -1)  //Slash designation
                    {
                        //use the smaller version of the callsign
                        Int32 qRylen = q.Length - 1 - q.IndexOf("/");
                        Int32 qSlen;
                        Int32 qSuffixLength;

                        qSlen = q.IndexOf("/");
                        qSuffixLength = qRylen;
                        // This is the same split as in DeterminePrefix: the shorter side is kept
                        // and ties keep the left side, so "DL/G4ABC" is searched as "DL".
                        if (qSlen <= qSuffixLength)
                        {
                            q = q.Substring(0, qSlen);
                        }
                        else
                        {
                            q = q.Substring(q.IndexOf("/") + 1, q.Length - (q.IndexOf("/") + 1));
                        }
                    }
                }


                if (SearchComplete == 2)
                {
                    var qSubstring = q;

                    // Each pass trims one character from the end until there is a hit or the text
                    // is empty, so "VE3ABC" is tried as "VE3ABC", "VE3AB", "VE3A", "VE3" and so
                    // on.
                    while (SearchComplete != 1 && qSubstring.Length > 0)
                    {
                        // Reset before each search so the test below sees only this attempt's
                        // result.
                        SearchComplete = 0;
                        StringFunctions.FindSortedArray(qSubstring, qArray, qArrayCounter, ref qBegin, ref qEnd, ref SearchComplete,false);
                        if (SearchComplete == 1)
                        {
                            // A hit on an exact-match row counts only when nothing was trimmed;
                            // otherwise SearchComplete returns to 0 and shorter text is tried.
                            // Within this loop, a row stored as "=K1ABC" is accepted for "K1ABC"
                            // but skipped when reached by trimming "K1ABCD".
                            if (countryExactMatchRequired[qBegin])
                            {
                                if (qSubstring.Length == q.Length)
                                { return; }
                                else
                                { SearchComplete = 0; }
                            }
                            else
                            { return; }
                        }
                        qSubstring = qSubstring.Substring(0, qSubstring.Length - 1);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Empty text is false and any one- or two-character text is true. Longer text passes only
        /// when its first digit, counting from index 1, is the last character or is followed by one
        /// more digit that ends the text. "VE3", "3DA0" and "W10" pass, while "W1A", "W123" and
        /// "ABC" fail. An exception, such as from null, gives false.
        /// </summary>
        static public bool CheckIfPrefixFormatIsValid(string q)
        {
         
            try
            {
                lock (lockThis)
                {
                    if (q.Length == 0)
                    { return (false); };
                }

                if (q.Length < 3)
                {
                    return (true);
                }

                Int32 qPosition = 0;
                for (Int32 i = 1; i < q.Length; i++)
                {
                    if (System.Convert.ToChar(q.Substring(i, 1)) > 47 && System.Convert.ToChar(q.Substring(i, 1)) < 58)
                    {
                        qPosition = i;
                        if (q.Length == qPosition + 1)
                        { return (true); } //right amount of characters at the end

                        if (System.Convert.ToChar(q.Substring(qPosition + 1, 1)) > 47 && System.Convert.ToChar(q.Substring(qPosition + 1, 1)) < 58)
                        { if (q.Length == qPosition + 2) { return (true); } }//two numbers at the end and the rest of the stuff
                        else
                        { return (false); } //not a valid country

                        return (false); //not a valid country

                    }
                }

                return (false); //not a valid country
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Case-insensitive linear search over loaded rows in which the first match wins. A country
        /// listed under several prefixes therefore returns its earliest row, and -1 means no match.
        /// ToUpper runs on the argument outside any try, so callers must pass a non-null name.
        /// </summary>
        static public int FindCountryArrayIndexNumber(string countryname)
        {
            countryname = countryname.ToUpper();
            for (int i = 0; i < countryCounter; i++)
            {
                if (countryName[i].ToUpper() == countryname)
                { return i; }
            }
            return -1;
        }

        /// <summary>
        /// Runs CountryLookup on the call against countryPrefix with fresh state. It returns the
        /// matching row index, or -1 for no hit, a call ending in "/MM" or an error.
        /// </summary>
        static public int FindPrefixArrayIndexNumber(string callsign)
        {
            Int32 qBegin = 0;
            Int32 qEnd = 0;
            byte SearchComplete = 0;

            CountryLookup(callsign, CountryList.countryPrefix, CountryList.countryCounter,
                          ref qBegin, ref qEnd, ref SearchComplete);
            if (SearchComplete == 1)
            { return qBegin; }
            else
            { return -1; }
        }
    }
}
