/*
 * Loads a comma-separated band plan file into the shared static list FrequencyprivilegeList. The
 * first line that parses supplies LastUpdatedDate. Each later line becomes one record holding
 * band, license class, mode and lower and upper limits. Lines that throw while being parsed are
 * skipped.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class VariablesFrequencyList
    {
        public string fldBand;
        public string fldLicenseClass;
        public string fldModePhCwAll;
        public double fldLowerLimit;
        public double fldUpperLimit;
    }

    public class FrequencyPrivilegeList
    {
        /// <summary>
        /// A single static list shared by all callers; OpenBandPlanFile clears it and fills it
        /// again.
        /// </summary>
        public static List<VariablesFrequencyList> FrequencyprivilegeList = new List<VariablesFrequencyList>();
    }


    class FrequencyPrivileges
    {
        public static string LastUpdatedDate = "";

        public static void OpenBandPlanFile(string filePath)
        {
            if (ApplicationPath.FileExists(filePath))
            {
                // The list is cleared only once the file is found, so a missing path leaves the
                // previous list and date as they were.
                FrequencyPrivilegeList.FrequencyprivilegeList.Clear();

                List<string> frequencyPrivilegeList = FileFunctions.ReadAsciiFile(filePath, true);
                int i = 0;
                foreach (string f in frequencyPrivilegeList)
                {
                    try
                    {
                        List<string> commaDelimitedValues = StringFunctions.ParseCommaDelimitedData(f);

                        if (i == 0)
                        {
                            LastUpdatedDate = commaDelimitedValues[0];
                        }
                        else
                        {
                            // Rows with fewer than five fields throw when indexed and are dropped;
                            // fields after the fifth are ignored.
                            VariablesFrequencyList vfl = new VariablesFrequencyList();
                            vfl.fldBand = commaDelimitedValues[0];
                            vfl.fldLicenseClass = commaDelimitedValues[1];
                            vfl.fldModePhCwAll = commaDelimitedValues[2];
                            vfl.fldLowerLimit = StringFunctions.TryParseStringToDouble(commaDelimitedValues[3]);
                            vfl.fldUpperLimit = StringFunctions.TryParseStringToDouble(commaDelimitedValues[4]);

                            FrequencyPrivilegeList.FrequencyprivilegeList.Add(vfl);
                        }
                        // i is incremented only after a line is handled without an exception. If
                        // the first line fails, i stays 0 and the next line is read as the date
                        // line.
                        i++;
                    }
                    catch { }
                }
            }
        }
    }
}
