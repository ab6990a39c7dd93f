/*
 * Converts amateur-radio contact details into lookup results. It maps a frequency string to a band
 * label, an ARRL/RAC section to its parent state or province, a call-sign prefix to a Canadian
 * section, and a section abbreviation to its full name. It also sorts codes into US state (1),
 * Canadian province (2) or neither (0), and rewrites keystrokes in a section text box so that
 * Ontario entries become ONE, ONN, ONS or GH. A shared static list of code-to-coordinate records
 * is filled on the first lookup and then used to place a map pin for the most recent logged
 * contact. Lookups compare exact, case-sensitive strings, and an unmatched code yields an empty
 * string or 0, except in StateFromSection, which passes it back unchanged.
 */
using System;
using System.Collections.Generic;

namespace ZalleDor
{
    /// <summary>
    /// Stateless helper methods, apart from the StateSectionLatLong list, which is filled once and
    /// then only read.
    /// </summary>
    internal class BandSectionStateLookup
    {
        /// <summary>
        /// Shared store of code-to-coordinate records. It stays empty until
        /// FindStateOrSectionInList first runs. The indexes that FindStateOrSectionInList returns
        /// point into this list, and UpdateWorldMapForStateorSection reads coordinates by those
        /// indexes, so anything that reorders or clears the list after a lookup changes what those
        /// indexes mean.
        /// </summary>
        public static List<StateSectionLatLongRecords> StateSectionLatLong = new List<StateSectionLatLongRecords>();

        /// <summary>
        /// Returns a band label for a frequency given as text. It first asks the shared privilege
        /// list, then falls back to a fixed table of ranges. It returns an empty string when the
        /// text does not parse, is not positive, falls between all known ranges, or when any
        /// exception is raised along the way.
        /// </summary>
        public static string BandFromFrequency(string qFrequency)
        {
            double dblfreq = 0;
            try
            {
                // The parse result is ignored. On failure TryParse sets dblfreq to 0, and the
                // check below turns that into an empty result. Parsing uses the current culture,
                // so a comma or a dot as the decimal separator is accepted only where that culture
                // expects it.
                double.TryParse(qFrequency, out dblfreq);

                // Zero and negative values, including text that failed to parse, skip both lookups
                // and reach the empty return.
                if (dblfreq > 0)
                {
                    VariablesFrequencyList iResult = null;
                    // Find returns the first entry in list order that has license class "O" and a
                    // frequency strictly inside its limits. A frequency exactly equal to a lower
                    // or upper limit is therefore not matched here and falls through to the fixed
                    // table, whose bounds are inclusive.
                    iResult = FrequencyPrivilegeList.FrequencyprivilegeList.Find(delegate (VariablesFrequencyList c)
                    {
                        return c.fldLicenseClass == "O" && c.fldLowerLimit < dblfreq && c.fldUpperLimit > dblfreq;
                    });
                    if (iResult != null)
                    {
                        return iResult.fldBand;
                    }
                    else
                    {


                        // Fixed fallback ranges, tested in ascending order with inclusive ends.
                        // For example, "14.2" parses to 14.2, fails every earlier test, and
                        // satisfies 14.0 <= 14.2 <= 14.35, so the method returns "20". A value
                        // such as 15.0 lies between two ranges and reaches the empty return.
                        if (dblfreq >= 0.1357 && dblfreq <= 0.1378)
                        {
                            return "2190";
                        }
                        if (dblfreq >= 0.472 && dblfreq <= 0.479)
                        {
                            return "630";
                        }
                        if (dblfreq >= 0.501 && dblfreq <= 0.504)
                        {
                            return "560";
                        }
                        if (dblfreq >= 1.8 && dblfreq <= 2.0)
                        {
                            return "160";
                        }
                        if (dblfreq >= 3.5 && dblfreq <= 4.0)
                        {
                            return "80";
                        }
                        if (dblfreq >= 5.1 && dblfreq <= 5.6)
                        {
                            return "60";
                        }
                        if (dblfreq >= 7.0 && dblfreq <= 7.3)
                        {
                            return "40";
                        }
                        if (dblfreq >= 10.0 && dblfreq <= 10.15)
                        {
                            return "30";
                        }
                        if (dblfreq >= 14.0 && dblfreq <= 14.35)
                        {
                            return "20";
                        }
                        if (dblfreq >= 18.068 && dblfreq <= 18.168)
                        {
                            return "17";
                        }
                        if (dblfreq >= 21.0 && dblfreq <= 21.45)
                        {
                            return "15";
                        }
                        if (dblfreq >= 24.89 && dblfreq <= 24.99)
                        {
                            return "12";
                        }
                        if (dblfreq >= 28.0 && dblfreq <= 29.7)
                        {
                            return "10";
                        }
                        if (dblfreq >= 50.00 && dblfreq <= 54.0)
                        {
                            return "6";
                        }

                        if (dblfreq >= 70.00 && dblfreq <= 71.0)
                        {
                            return "4";
                        }
                        if (dblfreq >= 144.0 && dblfreq <= 148)
                        {
                            return "2";
                        }
                        if (dblfreq >= 222.00 && dblfreq <= 225.0)
                        {
                            return "1.25";
                        }
                        if (dblfreq >= 420.000 && dblfreq <= 450.0)
                        {
                            return "70";
                        }
                        if (dblfreq >= 902.00 && dblfreq <= 928.0)
                        {
                            return "33";
                        }
                        if (dblfreq >= 1240.000 && dblfreq <= 1300.0)
                        {
                            return "23";
                        }
                        if (dblfreq >= 2300.000 && dblfreq <= 2450.0)
                        {
                            return "13";
                        }
                        if (dblfreq >= 3300.000 && dblfreq <= 3500.0)
                        {
                            return "9";
                        }
                        // Labels from here on carry a "cm" or "mm" suffix. This keeps them
                        // distinct from the plain "6" and "1.25" labels returned for lower ranges,
                        // so a caller comparing band strings can tell the two apart.
                        if (dblfreq >= 5650.000 && dblfreq <= 5925.0)
                        {
                            return "6cm";
                        }
                        if (dblfreq >= 10000.000 && dblfreq <= 10500.0)
                        {
                            return "3";
                        }
                        if (dblfreq >= 24000.000 && dblfreq <= 24250.0)
                        {
                            return "1.25cm";
                        }
                        if (dblfreq >= 47000.000 && dblfreq <= 47200.0)
                        {
                            return "6mm";
                        }
                        if (dblfreq >= 75500.000 && dblfreq <= 81000.0)
                        {
                            return "4mm";
                        }
                        if (dblfreq >= 119980.000 && dblfreq <= 123000.0)
                        {
                            return "2.5mm";
                        }
                        if (dblfreq >= 134000.000 && dblfreq <= 149000.0)
                        {
                            return "2mm";
                        }
                        if (dblfreq >= 241000.000 && dblfreq <= 250000.0)
                        {
                            return "1mm";
                        }
                    }
                }
                // Reached when the privilege list has no match and the value lies in a gap between
                // the fixed ranges, or when the value is not positive.
                return "";

            }
            catch { return ""; }
        }

        /// <summary>
        /// Collapses a section abbreviation to the two-letter state or province it belongs to. For
        /// example, "WNY" gives "NY" and "GH" gives "ON". Any code without a case is returned as
        /// given, so a plain state such as "OH" comes back as "OH".
        /// </summary>
        public static string StateFromSection(string qSection)
        {
            string qSize = "";
            switch (qSection)
            {
                case "EMA":
                    qSize = "MA";
                    break;
                case "NNY":
                    qSize = "NY";
                    break;
                case "ENY":
                    qSize = "NY";
                    break;
                case "WNY":
                    qSize = "NY";
                    break;
                case "NLI":
                    qSize = "NY";
                    break;
                case "WMA":
                    qSize = "MA";
                    break;
                case "NNJ":
                    qSize = "NJ";
                    break;
                case "SNJ":
                    qSize = "NJ";
                    break;
                case "EPA":
                    qSize = "PA";
                    break;
                case "WPA":
                    qSize = "PA";
                    break;
                case "NFL":
                    qSize = "FL";
                    break;
                case "WCF":
                    qSize = "FL";
                    break;
                case "MDC":
                    qSize = "MD";
                    break;
                case "SFL":
                    qSize = "FL";
                    break;
                case "NTX":
                    qSize = "TX";
                    break;
                case "STX":
                    qSize = "TX";
                    break;
                case "WTX":
                    qSize = "TX";
                    break;
                // "PR" and "VI" map to an empty string rather than passing through, so callers get
                // no state for them. The same rule applies to "VI" below.
                case "PR":
                    qSize = "";
                    break;
                case "EB":
                    qSize = "CA";
                    break;
                case "LAX":
                    qSize = "CA";
                    break;
                case "ORG":
                    qSize = "CA";
                    break;
                case "SB":
                    qSize = "CA";
                    break;
                case "SCV":
                    qSize = "CA";
                    break;
                case "SDG":
                    qSize = "CA";
                    break;
                case "SJV":
                    qSize = "CA";
                    break;
                case "SF":
                    qSize = "CA";
                    break;
                case "SV":
                    qSize = "CA";
                    break;
                case "PAC":
                    qSize = "HI";
                    break;
                case "EWA":
                    qSize = "WA";
                    break;
                case "WWA":
                    qSize = "WA";
                    break;
                case "VI":
                    qSize = "";
                    break;
                case "ONE":
                    qSize = "ON";
                    break;
                case "ONN":
                    qSize = "ON";
                    break;
                case "ONS":
                    qSize = "ON";
                    break;
                case "GH":
                    qSize = "ON";
                    break;
                // Unknown codes, and codes that are already states, are returned unchanged. A null
                // input also reaches this default in a C# string switch, so the method returns
                // null.
                default:
                    qSize = qSection;
                    break;
            }
            return qSize;
        }

        /// <summary>
        /// Classifies a code, returning 1 for a listed US state, 2 for a listed Canadian province
        /// or territory, and 0 for anything else. Multi-section codes such as "EMA" and "LAX"
        /// return 0. A caller that wants their state should pass them through StateFromSection
        /// first.
        /// </summary>
        public static byte CheckIfStateOrProvince(string qSection, bool IncludeDC = false)
        {
            if (qSection == "AL")
            {
                return 1;
            }
            if (qSection == "AK")
            {
                return 1;
            }
            if (qSection == "AZ")
            {
                return 1;
            }
            if (qSection == "AR")
            {
                return 1;
            }
            if (qSection == "CA")
            {
                return 1;
            }
            if (qSection == "CO")
            {
                return 1;
            }
            if (qSection == "CT")
            {
                return 1;
            }
            // "DC" returns 1 only when IncludeDC is true. Otherwise no later test matches it, and
            // it reaches the final return of 0.
            if (qSection == "DC")
            {
                if (IncludeDC)
                {
                    return 1;
                }
            }
            if (qSection == "DE")
            {
                return 1;
            }
            if (qSection == "FL")
            {
                return 1;
            }
            if (qSection == "GA")
            {
                return 1;
            }
            if (qSection == "HI")
            {
                return 1;
            }
            if (qSection == "ID")
            {
                return 1;
            }
            if (qSection == "IL")
            {
                return 1;
            }
            if (qSection == "IN")
            {
                return 1;
            }
            if (qSection == "IA")
            {
                return 1;
            }
            if (qSection == "KS")
            {
                return 1;
            }
            if (qSection == "KY")
            {
                return 1;
            }
            if (qSection == "LA")
            {
                return 1;
            }
            if (qSection == "ME")
            {
                return 1;
            }
            if (qSection == "MD")
            {
                return 1;
            }
            if (qSection == "MA")
            {
                return 1;
            }
            if (qSection == "MI")
            {
                return 1;
            }
            if (qSection == "MN")
            {
                return 1;
            }
            if (qSection == "MS")
            {
                return 1;
            }
            if (qSection == "MO")
            {
                return 1;
            }
            if (qSection == "MT")
            {
                return 1;
            }
            if (qSection == "NE")
            {
                return 1;
            }
            if (qSection == "NV")
            {
                return 1;
            }
            if (qSection == "NH")
            {
                return 1;
            }
            if (qSection == "NJ")
            {
                return 1;
            }
            if (qSection == "NM")
            {
                return 1;
            }
            if (qSection == "NY")
            {
                return 1;
            }
            if (qSection == "NC")
            {
                return 1;
            }
            if (qSection == "ND")
            {
                return 1;
            }
            if (qSection == "OH")
            {
                return 1;
            }
            if (qSection == "OK")
            {
                return 1;
            }
            if (qSection == "OR")
            {
                return 1;
            }
            if (qSection == "PA")
            {
                return 1;
            }
            if (qSection == "RI")
            {
                return 1;
            }
            if (qSection == "SC")
            {
                return 1;
            }
            if (qSection == "SD")
            {
                return 1;
            }
            if (qSection == "TN")
            {
                return 1;
            }
            if (qSection == "TX")
            {
                return 1;
            }
            if (qSection == "UT")
            {
                return 1;
            }
            if (qSection == "VT")
            {
                return 1;
            }
            if (qSection == "VA")
            {
                return 1;
            }
            if (qSection == "WA")
            {
                return 1;
            }
            if (qSection == "WV")
            {
                return 1;
            }
            if (qSection == "WI")
            {
                return 1;
            }
            if (qSection == "WY")
            {
                return 1;
            }
            // Canadian codes include both the combined and the split spellings: "NL" alongside
            // "NF" and "LB", "NT" alongside "NWT", and "PE" alongside "PEI". This lets either
            // output style of CanadianSectionFromCall classify as 2. "TER" is not listed, so it
            // returns 0.
            if (qSection == "AB")
            {
                return 2;
            }
            if (qSection == "BC")
            {
                return 2;
            }
            if (qSection == "LB")
            {
                return 2;
            }
            if (qSection == "MB")
            {
                return 2;
            }
            if (qSection == "NB")
            {
                return 2;
            }
            if (qSection == "NF")
            {
                return 2;
            }
            if (qSection == "NL")
            {
                return 2;
            }
            if (qSection == "NT")
            {
                return 2;
            }
            if (qSection == "NWT")
            {
                return 2;
            }
            if (qSection == "NS")
            {
                return 2;
            }
            if (qSection == "NU")
            {
                return 2;
            }
            if (qSection == "ON")
            {
                return 2;
            }
            if (qSection == "PE")
            {
                return 2;
            }
            if (qSection == "PEI")
            {
                return 2;
            }
            if (qSection == "QC")
            {
                return 2;
            }
            if (qSection == "SK")
            {
                return 2;
            }
            if (qSection == "YT")
            {
                return 2;
            }
            // Reached by every unlisted code, by a lowercase code such as "oh", and by null.
            return 0;
        }

        /// <summary>
        /// Maps an exact three-character call-sign prefix to a Canadian section code. The prefix is
        /// case-sensitive, so "ve3" matches nothing. Any ProvOption other than 0 or 1 matches no
        /// block and returns an empty string.
        /// </summary>
        public static string CanadianSectionFromCall(string prefix, int ProvOption = 0)
        {
            try
            {
                // Option 0 uses the combined codes. VO1 and VO2 both give "NL", and VE8, VY1 and
                // VY0 all give "TER", which matches the RAC names accepted by
                // CheckIfValidArrlRACSectionAndReturnName.
                if (ProvOption == 0)
                {
                    if (prefix == "VE1" || prefix == "VA1")
                    {
                        return "NS";
                    }
                    if (prefix == "VE9")
                    {
                        return "NB";
                    }
                    if (prefix == "VY2")
                    {
                        return "PE";
                    }
                    if (prefix == "VO1" || prefix == "VO2")
                    {
                        return "NL";
                    }
                    if (prefix == "VE2" || prefix == "VA2")
                    {
                        return "QC";
                    }
                    if (prefix == "VE3" || prefix == "VA3")
                    {
                        return "ON";
                    }
                    if (prefix == "VE4" || prefix == "VA4")
                    {
                        return "MB";
                    }
                    if (prefix == "VE5" || prefix == "VA5")
                    {
                        return "SK";
                    }
                    if (prefix == "VE6" || prefix == "VA6")
                    {
                        return "AB";
                    }
                    if (prefix == "VE7" || prefix == "VA7")
                    {
                        return "BC";
                    }
                    if (prefix == "VE8" || prefix == "VY1" || prefix == "VY0")
                    {
                        return "TER";
                    }
                }
                // Option 1 splits the combined codes. VO1 gives "NF" and VO2 gives "LB". VE8, VY1
                // and VY0 give "NT", "YT" and "NU" separately. These are the codes
                // CheckIfStateOrProvince accepts as provinces.
                if (ProvOption == 1)
                {
                    if (prefix == "VE1" || prefix == "VA1")
                    {
                        return "NS";
                    }
                    if (prefix == "VE9")
                    {
                        return "NB";
                    }
                    if (prefix == "VY2")
                    {
                        return "PE";
                    }
                    if (prefix == "VO1")
                    {
                        return "NF";
                    }
                    if (prefix == "VO2")
                    {
                        return "LB";
                    }
                    if (prefix == "VE2" || prefix == "VA2")
                    {
                        return "QC";
                    }
                    if (prefix == "VE3" || prefix == "VA3")
                    {
                        return "ON";
                    }
                    if (prefix == "VE4" || prefix == "VA4")
                    {
                        return "MB";
                    }
                    if (prefix == "VE5" || prefix == "VA5")
                    {
                        return "SK";
                    }
                    if (prefix == "VE6" || prefix == "VA6")
                    {
                        return "AB";
                    }
                    if (prefix == "VE7" || prefix == "VA7")
                    {
                        return "BC";
                    }
                    if (prefix == "VE8")
                    {
                        return "NT";
                    }
                    if (prefix == "VY1")
                    {
                        return "YT";
                    }
                    if (prefix == "VY0")
                    {
                        return "NU";
                    }
                }
                // A prefix not covered by the selected option, for example "VE0", ends here with
                // an empty string.
                return "";
            }
            catch { return ""; }
        }
        /// <summary>
        /// Returns the full display name of an ARRL/RAC section abbreviation, or an empty string
        /// when the abbreviation is not listed. Only split sections are named for states that have
        /// them. For example, "CA" and "NY" return an empty string, while "LAX" and "WNY" return
        /// names. When a text box is passed, a failed lookup can also warn the user and move focus
        /// back to that box.
        /// </summary>
        public static string CheckIfValidArrlRACSectionAndReturnName(string s, bool RequireValue = false, bool includeDX = true, System.Windows.Forms.TextBox t = null)
        {
            // "DX" is accepted only when includeDX is true. Otherwise it falls through every other
            // test and is treated as invalid.
            if (s == "DX")
            {
                if (includeDX)
                {
                    return "DX";
                }
            }
            if (s == "AB")
            {
                return "Alberta";
            }
            if (s == "BC")
            {
                return "British Columbia";
            }
            if (s == "GH")
            {
                return "Golden Horseshoe";
            }
            if (s == "MB")
            {
                return "Manitoba";
            }
            if (s == "NB")
            {
                return "New Brunswick";
            }
            if (s == "NS")
            {
                return "Nova Scotia";
            }
            if (s == "NL")
            {
                return "Newfoundland and Labrador";
            }
            if (s == "ONE")
            {
                return "Ontario East";
            }
            if (s == "ONN")
            {
                return "Ontario North";
            }
            if (s == "ONS")
            {
                return "Ontario South";
            }
            if (s == "PE")
            {
                return "Prince Edward Island";
            }
            if (s == "QC")
            {
                return "Quebec";
            }
            if (s == "SK")
            {
                return "Saskatchewan";
            }
            if (s == "TER")
            {
                return "Territories";
            }
            if (s == "AK")
            {
                return "Alaska";
            }
            if (s == "AL")
            {
                return "Alabama";
            }
            if (s == "AR")
            {
                return "Arkansas";
            }
            if (s == "AZ")
            {
                return "Arizona";
            }
            if (s == "CO")
            {
                return "Colorado";
            }
            if (s == "CT")
            {
                return "Connecticut";
            }
            if (s == "DE")
            {
                return "Delaware";
            }
            if (s == "EB")
            {
                return "East Bay";
            }
            if (s == "EMA")
            {
                return "Eastern Massachusetts";
            }
            if (s == "ENY")
            {
                return "Eastern New York";
            }
            if (s == "EPA")
            {
                return "Eastern Pennsylvania";
            }
            if (s == "EWA")
            {
                return "Eastern Washington";
            }
            if (s == "GA")
            {
                return "Georgia";
            }
            if (s == "IA")
            {
                return "Iowa";
            }
            if (s == "ID")
            {
                return "Idaho";
            }
            if (s == "IL")
            {
                return "Illinois";
            }
            if (s == "IN")
            {
                return "Indiana";
            }
            if (s == "KS")
            {
                return "Kansas";
            }
            if (s == "KY")
            {
                return "Kentucky";
            }
            if (s == "LA")
            {
                return "Louisiana";
            }
            if (s == "LAX")
            {
                return "Los Angeles";
            }
            if (s == "MDC")
            {
                return "Maryland - DC";
            }
            if (s == "ME")
            {
                return "Maine";
            }
            if (s == "MI")
            {
                return "Michigan";
            }
            if (s == "MN")
            {
                return "Minnesota";
            }
            if (s == "MO")
            {
                return "Missouri";
            }
            if (s == "MS")
            {
                return "Mississippi";
            }
            if (s == "MT")
            {
                return "Montana";
            }
            if (s == "NC")
            {
                return "North Carolina";
            }
            if (s == "ND")
            {
                return "North Dakota";
            }
            if (s == "NE")
            {
                return "Nebraska";
            }
            if (s == "NFL")
            {
                return "Northern Florida";
            }
            if (s == "NH")
            {
                return "New Hampshire";
            }
            if (s == "NLI")
            {
                return "New York City-Long Island";
            }
            if (s == "NM")
            {
                return "New Mexico";
            }
            if (s == "NNJ")
            {
                return "Northern New Jersey";
            }
            if (s == "NNY")
            {
                return "Northern New York";
            }
            if (s == "NTX")
            {
                return "North Texas";
            }
            if (s == "NV")
            {
                return "Nevada";
            }
            if (s == "OH")
            {
                return "Ohio";
            }
            if (s == "OK")
            {
                return "Oklahoma";
            }
            if (s == "OR")
            {
                return "Oregon";
            }
            if (s == "ORG")
            {
                return "Orange";
            }
            if (s == "PAC")
            {
                return "Pacific";
            }
            if (s == "PR")
            {
                return "Puerto Rico";
            }
            if (s == "RI")
            {
                return "Rhode Island";
            }
            if (s == "SB")
            {
                return "Santa Barbara";
            }
            if (s == "SC")
            {
                return "South Carolina";
            }
            if (s == "SCV")
            {
                return "Santa Clara Valley";
            }
            if (s == "SD")
            {
                return "South Dakota";
            }
            if (s == "SDG")
            {
                return "San Diego";
            }
            if (s == "SF")
            {
                return "San Francisco";
            }
            if (s == "SFL")
            {
                return "Southern Florida";
            }
            if (s == "SJV")
            {
                return "San Joaquin Valley";
            }
            if (s == "SNJ")
            {
                return "Southern New Jersey";
            }
            if (s == "STX")
            {
                return "South Texas";
            }
            if (s == "SV")
            {
                return "Sacramento Valley";
            }
            if (s == "TN")
            {
                return "Tennessee";
            }
            if (s == "UT")
            {
                return "Utah";
            }
            if (s == "VA")
            {
                return "Virginia";
            }
            if (s == "VI")
            {
                return "US Virgin Islands";
            }
            if (s == "VT")
            {
                return "Vermont";
            }
            if (s == "WCF")
            {
                return "West Central Florida";
            }
            if (s == "WI")
            {
                return "Wisconsin";
            }
            if (s == "WMA")
            {
                return "Western Massachusetts";
            }
            if (s == "WNY")
            {
                return "Western New York";
            }
            if (s == "WPA")
            {
                return "Western Pennsylvania";
            }
            if (s == "WTX")
            {
                return "West Texas";
            }
            if (s == "WV")
            {
                return "West Virginia";
            }
            if (s == "WWA")
            {
                return "Western Washington";
            }
            if (s == "WY")
            {
                return "Wyoming";
            }
            // The warning appears only when there is a text box and either the box holds some text
            // or a value is required. An empty box with RequireValue false returns an empty string
            // silently, so the field can be left blank.
            if (t != null)
            {
                if (t.Text.Length > 0 || RequireValue)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid ARRL / RAC section abbreviation, or DX for DX stations.", "Invalid ARRL / RAC Section", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    // Focus returns to the offending box so that the user can correct it. The
                    // method still returns an empty string, and the caller decides whether to
                    // cancel the action.
                    t.Focus();
                }
            }
            return "";
        }

        /// <summary>
        /// Key-press helper for a section text box. When the country is Canada and the box already
        /// holds "ON", it steers the next letter toward GH or one of the ONE/ONN/ONS subsections.
        /// Any exception is swallowed, so a failure here leaves typing unaffected.
        /// </summary>
        public static void ONtoGTAKeypressConversion(System.Windows.Forms.TextBox tsec, System.Windows.Forms.TextBox tcountry, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Acts only when the country text, compared case-insensitively, is "CANADA" and
                // the section box holds exactly "ON". All other states of the boxes pass the key
                // through untouched.
                if (tcountry.Text.ToUpper() != "CANADA" || tsec.Text != "ON") { return; }
                // A capital 'G' replaces "ON" with "GH". The key is suppressed by clearing KeyChar
                // and setting Handled, so no extra 'G' is inserted. The selection then starts at
                // the second character.
                if (e.KeyChar == 'G')
                {
                    tsec.Text = "GH";
                    e.KeyChar = '\0';
                    e.Handled = true;
                    tsec.SelectionStart = 1;
                    tsec.SelectionLength = 2;
                }
                // After the 'G' branch the text is "GH", so this test fails and the two branches
                // never both apply to one key. Only key codes above 64 are considered, so digits,
                // backspace and other control keys reach the box unchanged.
                if (tsec.Text == "ON" && e.KeyChar > 64)
                {
                    // Any other letter, including lowercase 'e', 'n' or 's', clears the box. The
                    // key is not marked handled, so the text box still processes it and the key
                    // starts a fresh entry. For example, typing 'Q' after "ON" leaves just "Q".
                    if (e.KeyChar != 'E' && e.KeyChar != 'N' && e.KeyChar != 'S')
                    {
                        tsec.Text = "";
                    }
                    else
                    {
                        // For 'E', 'N' or 'S', the caret moves past "ON" so the typed letter is
                        // appended. This produces "ONE", "ONN" or "ONS".
                        tsec.SelectionStart = 2;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills StateSectionLatLong with a latitude and longitude per code: states first, then US
        /// sections, then Canadian provinces and sections. The list is built in one pass. FindIndex
        /// returns the first record whose code matches, so if a code appears more than once, only
        /// its earliest entry is ever used.
        /// </summary>
        private static void PopulateStateSectionLatLongRecords()
        {
            // Returns early if the list already holds records, so a second call cannot append a
            // duplicate set.
            if (StateSectionLatLong.Count > 0) { return; }
            // Longitudes are stored as positive numbers. UpdateWorldMapForStateorSection negates
            // them when placing a marker, so 86.3 here becomes -86.3 on the map.
            AddStateSectionQSORecord("AK", 58.3019444444444, 134.419722222222);
            AddStateSectionQSORecord("AL", 32.3666666666667, 86.3);
            AddStateSectionQSORecord("AR", 34.7463888888889, 92.2894444444444);
            AddStateSectionQSORecord("AZ", 33.4483333333333, 112.073333333333);
            AddStateSectionQSORecord("CA", 38.5816666666667, 121.493333333333);
            AddStateSectionQSORecord("CO", 39.7391666666667, 104.984166666667);
            AddStateSectionQSORecord("CT", 41.7636111111111, 72.6855555555556);
            AddStateSectionQSORecord("DE", 39.1580555555556, 75.5247222222222);
            AddStateSectionQSORecord("FL", 30.4380555555556, 84.2808333333333);
            AddStateSectionQSORecord("GA", 33.7488888888889, 84.3880555555556);
            AddStateSectionQSORecord("HI", 21.3069444444444, 157.858333333333);
            AddStateSectionQSORecord("IA", 41.6005555555556, 93.6088888888889);
            AddStateSectionQSORecord("ID", 43.6136111111111, 116.2025);
            AddStateSectionQSORecord("IL", 39.8016666666667, 89.6436111111111);
            AddStateSectionQSORecord("IN", 39.7683333333333, 86.1580555555556);
            AddStateSectionQSORecord("KS", 39.0483333333333, 95.6777777777778);
            AddStateSectionQSORecord("KY", 38.2008333333333, 84.8733333333333);
            AddStateSectionQSORecord("LA", 30.4505555555556, 91.1544444444445);
            AddStateSectionQSORecord("MA", 42.3583333333333, 71.0602777777778);
            AddStateSectionQSORecord("MD", 38.9783333333333, 76.4925);
            AddStateSectionQSORecord("ME", 44.3105555555556, 69.78);
            AddStateSectionQSORecord("MI", 42.7325, 84.5555555555556);
            AddStateSectionQSORecord("MN", 44.9444444444444, 93.0930555555556);
            AddStateSectionQSORecord("MO", 38.5766666666667, 92.1733333333333);
            AddStateSectionQSORecord("MS", 32.2986111111111, 90.1847222222222);
            AddStateSectionQSORecord("MT", 46.5927777777778, 112.035277777778);
            AddStateSectionQSORecord("NC", 35.7719444444444, 78.6388888888889);
            AddStateSectionQSORecord("ND", 46.8083333333333, 100.783333333333);
            AddStateSectionQSORecord("NE", 40.8, 96.6666666666667);
            AddStateSectionQSORecord("NH", 43.2080555555556, 71.5380555555556);
            AddStateSectionQSORecord("NJ", 40.2169444444444, 74.7433333333333);
            AddStateSectionQSORecord("NM", 35.6869444444444, 105.937222222222);
            AddStateSectionQSORecord("NV", 39.1638888888889, 119.766388888889);
            AddStateSectionQSORecord("NY", 42.6525, 73.7566666666667);
            AddStateSectionQSORecord("OH", 40.125866, 82.713715);
            AddStateSectionQSORecord("OK", 35.4675, 97.5161111111111);
            AddStateSectionQSORecord("OR", 44.9430555555556, 123.033888888889);
            AddStateSectionQSORecord("PA", 40.2736111111111, 76.8847222222222);
            AddStateSectionQSORecord("RI", 41.8238888888889, 71.4133333333333);
            AddStateSectionQSORecord("SC", 34.0005555555556, 81.035);
            AddStateSectionQSORecord("SD", 44.3683333333333, 100.350555555556);
            AddStateSectionQSORecord("TN", 36.1658333333333, 86.7844444444444);
            AddStateSectionQSORecord("TX", 30.2669444444444, 97.7427777777778);
            AddStateSectionQSORecord("UT", 40.7608333333333, 111.890277777778);
            AddStateSectionQSORecord("VA", 37.5536111111111, 77.4605555555556);
            AddStateSectionQSORecord("VT", 44.26, 72.5758333333333);
            AddStateSectionQSORecord("WA", 47.0380555555556, 122.899444444444);
            AddStateSectionQSORecord("WI", 43.0730555555556, 89.4011111111111);
            AddStateSectionQSORecord("WV", 38.3497222222222, 81.6327777777778);
            AddStateSectionQSORecord("WY", 42.953910, 107.855158);

            // Section codes share the list with state codes. A lookup for "EMA" finds this entry
            // directly, without going through StateFromSection.
            AddStateSectionQSORecord("EMA", 42.296993, 71.380986);
            AddStateSectionQSORecord("NNY", 44.424708, 74.823223);
            AddStateSectionQSORecord("ENY", 42.144569, 74.015565);
            AddStateSectionQSORecord("WNY", 42.685842, 76.788262);
            AddStateSectionQSORecord("NLI", 40.750768, 73.248302);
            AddStateSectionQSORecord("WMA", 42.345731, 72.810162);
            AddStateSectionQSORecord("NNJ", 40.123635, 74.446883);
            AddStateSectionQSORecord("SNJ", 39.507617, 74.655763);
            AddStateSectionQSORecord("EPA", 40.800686, 75.403332);
            AddStateSectionQSORecord("WPA", 40.925316, 78.833355);
            AddStateSectionQSORecord("NFL", 29.863721, 82.036756);
            AddStateSectionQSORecord("WCF", 27.983184, 82.203761);
            AddStateSectionQSORecord("MDC", 39.086104, 76.623381);
            AddStateSectionQSORecord("DC", 38.879107, 77.039537);
            AddStateSectionQSORecord("NFL", 29.283404, 82.147384);
            AddStateSectionQSORecord("SFL", 25.816581, 80.608272);
            AddStateSectionQSORecord("NTX", 32.562440, 96.167230);
            AddStateSectionQSORecord("STX", 28.552560, 97.882242);
            AddStateSectionQSORecord("WTX", 32.488334, 101.576113);
            AddStateSectionQSORecord("EB", 38.235686, 122.318611);
            AddStateSectionQSORecord("LAX", 33.846895, 118.259971);
            AddStateSectionQSORecord("ORG", 34.844240, 116.316229);
            AddStateSectionQSORecord("SB", 34.648461, 120.173196);
            AddStateSectionQSORecord("SCV", 36.927253, 121.669650);
            AddStateSectionQSORecord("SDG", 32.710683, 116.329173);
            AddStateSectionQSORecord("SJV", 35.843143, 118.172178);
            AddStateSectionQSORecord("SF", 40.132035, 123.973382);
            AddStateSectionQSORecord("SV", 41.086338, 121.073992);
            AddStateSectionQSORecord("EWA", 47.172445, 118.357266);
            AddStateSectionQSORecord("WWA", 47.082748, 122.402934);

            // Alternate spellings of the same area get identical coordinates: "NT", "NWT" and
            // "TER" share one pair, and "PE" and "PEI" share another. Whichever code a caller
            // produces therefore lands in the same place.
            AddStateSectionQSORecord("AB", 53.525207, 113.743331);
            AddStateSectionQSORecord("BC", 53.926177, 124.753847);
            AddStateSectionQSORecord("LB", 53.733685, 60.828391);
            AddStateSectionQSORecord("MB", 53.629575, 97.752724);
            AddStateSectionQSORecord("NB", 45.957594, 66.322093);
            AddStateSectionQSORecord("NF", 48.769541, 56.079065);
            AddStateSectionQSORecord("NL", 52.840521, 57.272518);
            AddStateSectionQSORecord("NT", 64.233553, 117.962433);
            AddStateSectionQSORecord("NWT", 64.233553, 117.962433);
            AddStateSectionQSORecord("TER", 64.233553, 117.962433);
            AddStateSectionQSORecord("NS", 44.659618, 64.167482);
            AddStateSectionQSORecord("NU", 65.198588, 97.226652);
            AddStateSectionQSORecord("ON", 51.053049, 87.245804);
            AddStateSectionQSORecord("ONE", 44.977914, 76.264112);
            AddStateSectionQSORecord("ONN", 51.422333, 87.059508);
            AddStateSectionQSORecord("ONS", 42.927646, 81.557957);
            AddStateSectionQSORecord("GH", 43.649678, 79.516592);
            AddStateSectionQSORecord("PE", 46.236259, 62.976628);
            AddStateSectionQSORecord("PEI", 46.236259, 62.976628);
            AddStateSectionQSORecord("QC", 50.636833, 73.266852);
            AddStateSectionQSORecord("SK", 53.915259, 106.189432);
            AddStateSectionQSORecord("YT", 63.953658, 137.221287);

        }

        /// <summary>
        /// Appends one record to the shared list. If latitude or longitude is omitted, it keeps
        /// -999, the same starting value the record class uses.
        /// </summary>
        private static void AddStateSectionQSORecord(string s, double lat = -999, double lng = -999)
        {
            StateSectionLatLongRecords qrec = new StateSectionLatLongRecords();
            qrec.StateorSection = s;
            qrec.lat = lat;
            qrec.lng = lng;
            StateSectionLatLong.Add(qrec);
        }

        /// <summary>
        /// Returns the index of the first record whose code equals the argument exactly, or -1 when
        /// none matches or an exception is raised. The list is filled on the first call, so callers
        /// need no separate setup step.
        /// </summary>
        public static int FindStateOrSectionInList(string stateOrSection)
        {
            try
            {
                // Lazy population happens on the first lookup. Because the populate method also
                // checks the count, calling it here again later would add nothing.
                if (StateSectionLatLong.Count == 0)
                {
                    PopulateStateSectionLatLongRecords();
                }

                // The comparison is exact and case-sensitive, so "oh" or an empty string returns
                // -1. A null argument also returns -1, since no record's code is null.
                return StateSectionLatLong.FindIndex(delegate (StateSectionLatLongRecords c)
                {
                    return c.StateorSection == stateOrSection;
                });

            }
            catch { return -1; }
        }

        /// <summary>
        /// Adds a blue pin on the world map for the most recently logged contact. The pin is placed
        /// at the stored coordinates of that contact's section or state. The method returns true
        /// only when a marker was added, and false for an empty log, a country other than "USA" or
        /// "Canada", an unknown code, or any exception.
        /// </summary>
        public static bool UpdateWorldMapForStateorSection()
        {
            try
            {
                // Only the last entry in the QSO list is examined, so this is meant to run right
                // after a contact is appended.
                if (QSOList.QSOlist.Count > 0)
                {

                    string country = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCountryWorked;
                    // The country comparison is exact, so "usa" or "CANADA" in this field returns
                    // false here. This differs from the case-insensitive check in the key-press
                    // helper.
                    if (country != "USA" && country != "Canada")
                    {
                        return false;
                    }
                    string state = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldState;
                    // A non-empty section takes precedence over the state. For example, a contact
                    // with state "NY" and section "WNY" is placed at the WNY coordinates.
                    if (QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection.Length > 0)
                    {
                        state = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSection;
                    }
                    double dblSPC = 0;
                    // When there is neither a section nor a state, the SPC field is tried. It is
                    // used only if it is non-empty and does not parse as a number, so a text code
                    // such as "OH" is used, while a numeric value such as "5" is ignored.
                    if (state == "" & QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum.Length > 0 && !double.TryParse(QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum, out dblSPC))
                    {
                        state = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldSPCNum;
                    }
                    // This call also populates the coordinate list on first use, so the indexing
                    // below refers to a filled list.
                    int i = FindStateOrSectionInList(state);
                    if (i > -1)
                    {
                        // Latitude is passed as stored, and the stored positive longitude is
                        // negated to place it west of Greenwich. The call sign labels the pin. Its
                        // display time comes from WorldMapBluePinMinutesDuration, converted by
                        // CalcMilliseconds. The contact's frequency and the current band and mode
                        // are passed along with the marker.
                        TelvalinExtensions.worldMap.AddMarker(StateSectionLatLong[i].lat, StateSectionLatLong[i].lng * -1, QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldCall, true, MiscellaneousFunctions.CalcMilliseconds(Variables.WorldMapBluePinMinutesDuration), false, false, false, "blue-pin.png", null, null, QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldFrequency, Variables.currentBand, Variables.currentMode, null);
                        return true;
                    }
                }
            }
            catch { }
            // Reached on an empty log, an unmatched code or a swallowed exception, so callers
            // cannot tell these cases apart from the return value.
            return false;
        }
    }

    /// <summary>
    /// One coordinate entry for a state, province or section code. Latitude is in degrees north,
    /// and longitude is in degrees with west stored as positive, as the map code expects.
    /// </summary>
    public class StateSectionLatLongRecords
    {
        public string StateorSection;
        /// <summary>
        /// Starts at -999, the same value AddStateSectionQSORecord uses when no coordinate is
        /// given, so an unset record can be recognised.
        /// </summary>
        public double lat = -999;
        public double lng = -999;
    }
}
