/*
 * Keeps a rolling list of recent DX spots in parallel static arrays, decides whether an incoming
 * spot passes the user's filter flags, and supports tuning to the next spot and looking up US
 * states for calls. AddDXSpotToArray first calls RemoveSpotFromList to drop any earlier spot of
 * the same call on the same band and mode group. It then appends the spot and forwards it to the
 * TCP relay and to the Flex class when those are active. PassFilter reads the public static flags,
 * which are set elsewhere, and runs its checks in sequence, returning false at the first
 * rejection. State status is worked out from the QSO list, and the call-to-state table is loaded
 * from a downloaded pipe-delimited file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ZalleDor
{
    public static class DXFiltering
    {
        #region This and that

        public delegate void ClickComplete();

        public static event ClickComplete CompletedClicking;

        /// <summary>
        /// Raises CompletedClicking only when at least one handler is attached, because invoking a
        /// null event delegate would throw a NullReferenceException.
        /// </summary>
        public static void OnCompletedClicking()
        {
            if (CompletedClicking != null)
            {
                CompletedClicking();
            }
        }



        #endregion




        public static byte AllCWorPhone = 0;
        public static bool BlockDigitalSegments = false;
        public static bool BlockPhoneSegments = false;
        public static bool BlockCWSegments = false;
        /// <summary>
        /// PassFilter treats 0 as no restriction, 1 as requiring the spotter's continent to equal
        /// Variables.userContinent, and 2 as requiring the spotter's country to equal
        /// Variables.userCountry; other values above 0 filter nothing.
        /// </summary>
        public static byte SpottedByAllYourContinentYourCountry = 0;
        /// <summary>
        /// Comma- or space-separated fragments. When this is not blank, PassFilter rejects any spot
        /// whose spotter call contains none of them.
        /// </summary>
        public static string LimitingStrings = "";
        /// <summary>
        /// Comma- or space-separated spotter calls. A spot is rejected when its spotter call, with
        /// colons removed, equals one of them exactly.
        /// </summary>
        public static string postingCallsToBlock = "";
        /// <summary>
        /// When more than one of these is set, PassFilter gives Advanced priority over Technician,
        /// and Technician over General.
        /// </summary>
        public static bool GeneralClassOnly = false, AdvancedClassOnly = false, TechnicianClassOnly = false;
        public static bool OnlyShowSuperCheckPartials = false;
        public static bool OnlyOutsideHomeCountry = false;
        /// <summary>
        /// Each flag rejects spots whose band text equals the number in its name. Block08 and
        /// Block2 instead test the parsed frequency.
        /// </summary>
        public static bool Block160 = false, Block80 = false, Block60 = false, Block40 = false, Block30 = false, Block20 = false, Block17 = false, Block15 = false, Block12 = false, Block10 = false, Block08 = false, Block6 = false, Block2 = false;
        public static bool BlockDuplicates = false;
        public static bool ItalicForNewMult = true;
        public static Form SeparateDXForm = null;
        public static bool HideHVButton = false;
        public static bool HideLoTWUsers = false;
        public static bool JumpToNextDXSpotOnEntry = false;
        public static bool ReturnSubSegmentModesOnDXSpots = false;
        public static bool DisplayUSAStatesDXSpots = false;
        /// <summary>
        /// List size which will hold up to 200 DX Spots, 200 DX Spots should be more than enough 
        /// to hold a DX Spots from the past 30 minutes.
        /// </summary>
        public const int DXSpottingListArraySize = 200;


        /// <summary>
        /// Index i in all six arrays describes the same spot. Slots 0..counterSpot are live, and
        /// counterSpot is -1 when the list is empty. The extra slot gives 201 entries (0 to 200).
        /// Every insert or removal must shift all six arrays together, or the fields of different
        /// spots get mixed.
        /// </summary>
        public static string[] Call = new string[DXSpottingListArraySize + 1];
        public static string[] Prefix = new string[DXSpottingListArraySize + 1];
        public static string[] Frequency = new string[DXSpottingListArraySize + 1];
        public static DateTime[] datetime = new DateTime[DXSpottingListArraySize + 1];
        public static bool[] NewMult = new bool[DXSpottingListArraySize + 1];
        public static bool[] LoTWUser = new bool[DXSpottingListArraySize + 1];
        /// <summary>
        /// current number of spots in the running list
        /// </summary>
        public static int counterSpot = -1;
        public static bool PauseDXSpotsScrolling = false;

        /// <summary>
        /// Maps alert text to a new-multiplier flag. The exact text "UNCONFIRMED!" counts as new,
        /// and any text containing "CONFIRMED" or "SECTION WORKED" does not. Any other text of two
        /// or more characters counts as new; shorter text does not, and null input reaches the
        /// catch and returns false.
        /// </summary>
        private static bool DetermineIfNewMult(string newMultiplier)
        {

            try
            {
                if (newMultiplier.Length > 1)
                {
                    string newMultUP = newMultiplier.ToUpper();
                    // This exact match must come first, because "UNCONFIRMED!" also contains
                    // "CONFIRMED" and would otherwise return false. Examples: "Unconfirmed!" gives
                    // true, "Confirmed" gives false, and "New!" gives true through the fallback.
                    if (newMultUP == "UNCONFIRMED!")
                    {
                        return true;
                    }

                    if (newMultUP.IndexOf("CONFIRMED") > -1 || newMultUP.IndexOf("SECTION WORKED") > -1)
                    {
                        return false;
                    }
                    return true; //somethingelse
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a new DX spot to the list.
        /// </summary>
        /// <param name="call">call</param>
        /// <param name="prefix">prefix</param>
        /// <param name="freq">frequency</param>
        /// <param name="d">datetime</param>
        public static void AddDXSpotToArray(string call, string prefix, string freq, DateTime d,
            string newMultiplier = "", string LoTW = "", string country = "", string band = "", string mode = "")
        {
            try
            {
                // If freq does not parse, numFreq stays 0, and RemoveSpotFromList then compares
                // against the current band and mode instead of the spot's own.
                double numFreq = 0.0;
                Double.TryParse(freq, out numFreq);

                //Remove the existing spot, whether the same or different frequency, so it doesn't appear twice in area and band filtered views
                RemoveSpotFromList(call, numFreq);

                // The list is full when counterSpot is 200. Slots 1..200 slide down to 0..199,
                // dropping the oldest spot at slot 0. counterSpot stays 200, so the new spot
                // overwrites slot 200.
                if (counterSpot == DXSpottingListArraySize)  // if its at the end of the array, move everything down one spot and use the last spot in the array.
                {
                    for (int i = 0; i < DXSpottingListArraySize; i++)
                    {
                        Call[i] = Call[i + 1];
                        Prefix[i] = Prefix[i + 1];
                        Frequency[i] = Frequency[i + 1];
                        datetime[i] = datetime[i + 1];
                        NewMult[i] = NewMult[i + 1];
                        LoTWUser[i] = LoTWUser[i + 1];
                    }
                }

                // Below capacity the counter advances before writing, so the first spot after
                // empty (-1) lands in slot 0.
                if (counterSpot < DXSpottingListArraySize)
                    counterSpot++;

                Call[counterSpot] = call;
                Prefix[counterSpot] = prefix;
                Frequency[counterSpot] = freq;
                datetime[counterSpot] = d;
                NewMult[counterSpot] = DetermineIfNewMult(newMultiplier);
                bool lotwBool = false;
                // Only the exact string "L" marks a LoTW user; any other value, lowercase
                // included, stores false.
                if (LoTW == "L")
                {
                    lotwBool = true;
                }
                LoTWUser[counterSpot] = lotwBool;


                #region FENVIDEX TCP API DX Spots Relay

                // The relay runs only when both the global TCP switch and the relay flag are on.
                // Optional fields are left out of the record when their text is empty. FREQ and
                // TIME are always included, with the time formatted as 24-hour hours and minutes.
                if (Variables.N3FJPTCPEnabled == true)
                {
                    if (N3FJPTCP.DXSpotsRelayEnabled == true)
                    {
                        string fieldsPerRecord = "";
                        if (call.Length > 0)
                        {
                            fieldsPerRecord = StringFunctions.CreateFieldForXMLRecord("CALL", call, true);
                        }
                        if (prefix.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("PFX", prefix, true);
                        }   
                        fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("FREQ", freq, true); // always supplied by logging software
                        fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("TIME", d.ToString("HH:mm"), true); // always supplied by logging software
                        if (country.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("COUNTRY", country, true);
                        }
                        if (band.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("BAND", band, true);
                        }
                        if (mode.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("MODE", mode, true);
                        }
                        if (newMultiplier.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("MULT", newMultiplier, true);
                        }
                        if (LoTW.Length > 0)
                        {
                            fieldsPerRecord = fieldsPerRecord + StringFunctions.CreateFieldForXMLRecord("LOTW", LoTW, true);
                        }

                        N3FJPTCP.RelayDXSpots(fieldsPerRecord);
                    }
                }

                #endregion

                #region Flex Spots API

                // This is an exact string comparison with the configured rig name. The spot is
                // forwarded with the raw arguments, not with the NewMult flag stored above.
                if (RigInterface.RigName == "Flex API")
                {
                    Flex.PostSpotToFlex(call, prefix, freq, d, newMultiplier, LoTW, country, band, mode);
                }



                #endregion

            }
            catch
            {

            }
        }

        #region Filter

        /// <summary>
        /// Returns false at the first active filter that rejects the spot, and true when all of
        /// them pass. Any exception also returns true, so a spot that makes a check throw is still
        /// shown.
        /// </summary>
        public static bool PassFilter(DateTime dxDateTimeUTC, string dxCall, string dxFrequency,
            string dxQTH, string dxStatus, string dxComments, string dxFrom, string dxPrefix,
            string dxDateTime2, string dxContinent, string dxBearing, string dxDistance,
            string dxCQZone, string dxITUZone, string dxBand, string dxMode)
        {
            try
            {
                // Colons are stripped so that both the limiting-fragment test and the posting-call
                // block compare against the bare spotter call.
                dxFrom = dxFrom.Replace(":", "");
                string dxEntityCont = "";
                string dxEntityCountry = "";

                // A spot whose spotter contains none of the fragments is rejected here. A matching
                // spot still goes through every later check. The test is a substring match, so a
                // one-letter fragment matches any spotter containing that letter.
                if (LimitingStrings.Trim().Length > 0) // limiting filter overrides any other filters
                {
                    bool limitTest = false;
                    // Splitting on both separators leaves empty entries for sequences such as ",
                    // ". The length check below skips them.
                    string[] strEntityToFilter = LimitingStrings.Split(',', ' ');
                    foreach (string s in strEntityToFilter)
                    {
                        string trimmedString = s.Trim();
                        if (trimmedString.Length > 0)
                        {
                            if (dxFrom.IndexOf(trimmedString) > -1)
                            {
                                limitTest = true;
                                break;
                            }
                        }
                    }
                    if (limitTest == false)
                    {
                        return false; //not passed
                    }
                }

                #region Determine Missing Band and Mode (if not provide by source)

                // If either band or mode is missing, both are replaced from the frequency.
                // DetermineMode's result is collapsed to "CW" or "SSB", and the band comes from
                // BandFromFrequency. An unparseable frequency leaves both unchanged, possibly
                // empty.
                if (dxBand.Length == 0 || dxMode.Length == 0)
                {
                    double freqOfSpot = 0.0; // Select Band and Mode based on frequency if Band and Mode are not sent by the spotting source
                    if (Double.TryParse(dxFrequency, out freqOfSpot) == true)
                    {
                        string modeBase = "SSB";
                        modeBase = RigInterface.DetermineMode(freqOfSpot, modeBase, false);
                        if (modeBase != "CW")
                        {
                            modeBase = "SSB";
                        }
                        dxMode = modeBase;
                        dxBand = BandSectionStateLookup.BandFromFrequency(freqOfSpot.ToString());
                    }
                }

                #endregion

                #region No Licence This or That
                double spotFreq = 0.0;
                // These checks use the band-plan segment of the frequency (DetermineMode with
                // true, then PH_CWorDig), not the spot's reported mode. The 160 band is exempt
                // from the CW and phone blocks but not from the digital block.
                if (Double.TryParse(dxFrequency, out spotFreq) == true)
                {


                    string modeBase = "SSB";
                    modeBase = RigInterface.PH_CWorDig(RigInterface.DetermineMode(spotFreq, modeBase, true));

                    if (dxBand != "160" && BlockCWSegments == true && modeBase == "CW")
                    {
                        return false;
                    }

                    if (dxBand != "160" && BlockPhoneSegments == true && modeBase == "PH")
                    {
                        return false;
                    }

                    if (BlockDigitalSegments == true && modeBase == "DIG")
                    {
                        return false;
                    }
                }
                #endregion

                // qmode is "CW" only when dxMode is exactly "CW"; everything else counts as phone.
                // The spot passes only if FrequencyprivilegeList holds a row for that class, band
                // and qmode whose limits strictly enclose the frequency, so a frequency exactly on
                // an edge fails. An unparseable frequency skips this check.
                if(GeneralClassOnly == true || AdvancedClassOnly == true || TechnicianClassOnly == true)
                {
                    string qmode = "CW";
                    if (dxMode != "CW")
                    {
                        qmode = "PH";
                    }

                    double freq = 0.0;
                    if (Double.TryParse(dxFrequency, out freq) == true)
                    {
                        string LicenseClass = "G";
                        if(TechnicianClassOnly == true)
                        {
                            LicenseClass = "T";
                        }

                        // Advanced is assigned last, so it wins when several class flags are set.
                        if(AdvancedClassOnly == true)
                        {
                            LicenseClass = "A";
                        }

                        VariablesFrequencyList psc = FrequencyPrivilegeList.FrequencyprivilegeList.Find(c => c.fldLicenseClass == LicenseClass && c.fldBand == dxBand && c.fldModePhCwAll == qmode && c.fldLowerLimit < freq && c.fldUpperLimit > freq);
                        if (psc == null)
                        {
                            return false;
                        }
                    }
                }


                #region Continent and "My Country Only' Filter
                int result1 = 0;
                int result2 = 0;
                byte entityFoundStatus = 0;
                // Only entityFoundStatus 1 fills the country and continent. Otherwise both stay
                // "", so filter modes 1 and 2 reject the spot unless the user's own value is also
                // empty.
                CountryList.CountryLookup(dxFrom, CountryList.countryPrefix, CountryList.countryCounter, ref result1, ref result2, ref entityFoundStatus);
                if (entityFoundStatus == 1)
                {
                    dxEntityCountry = CountryList.countryName[result1];
                    dxEntityCont = CountryList.countryContinent[result1];
                } // else entityfoundstatus = 2, special call sign
                // Both comparisons ignore case. The spotter's location is compared, not the DX
                // station's.
                if (SpottedByAllYourContinentYourCountry > 0)
                {
                    if (SpottedByAllYourContinentYourCountry == 1 && dxEntityCont.ToUpper() != Variables.userContinent.ToUpper())
                    {
                        return false;
                    }
                    else if (SpottedByAllYourContinentYourCountry == 2 && dxEntityCountry.ToUpper() != Variables.userCountry.ToUpper())
                    {
                        return false;
                    }
                }

                #endregion


                #region Band and Duplicate Filtering

                // The band blocks compare dxBand, which may have been derived from the frequency
                // above, against the band number as text exactly.
                if (Block160 == true && dxBand == "160")
                {
                    return false;
                }
                if (Block80 == true && dxBand == "80")
                {
                    return false;
                }
                if (Block60 == true && dxBand == "60")
                {
                    return false;
                }
                if (Block40 == true && dxBand == "40")
                {
                    return false;
                }
                if (Block30 == true && dxBand == "30")
                {
                    return false;
                }
                if (Block20 == true && dxBand == "20")
                {
                    return false;
                }
                if (Block17 == true && dxBand == "17")
                {
                    return false;
                }
                if (Block15 == true && dxBand == "15")
                {
                    return false;
                }
                if (Block12 == true && dxBand == "12")
                {
                    return false;
                }
                if (Block10 == true && dxBand == "10")
                {
                    return false;
                }
                if (Block6 == true && dxBand == "6")
                {
                    return false;
                }
                // Rejects frequencies strictly between 29.70 and 50.0. A failed parse gives 0, so
                // such a spot passes.
                if (Block08)
                {
                    double numFreq = 0.0;
                    Double.TryParse(dxFrequency, out numFreq);
                    if (numFreq > 29.70 && numFreq < 50.0)
                    {
                        return false;
                    }
                }

                // Rejects any frequency above 54.0. TryParse writes 0 on failure, overwriting the
                // starting value of 54.1, so an unparseable frequency is never blocked here.
                if (Block2)
                {
                    double numFreq = 54.1;
                    Double.TryParse(dxFrequency, out numFreq);
                    if (numFreq > 54.0)
                    {
                        return false;
                    }
                }

                // Compares against logged QSOs by exact call, band and mode group; on 160 the
                // check is by call and band only (see OtherCriteriaForDupesFromList).
                if (BlockDuplicates == true)
                {
                    if (DupeCheckFromListForDXSpotsFilter(dxCall, dxBand, RigInterface.PH_CWorDig(dxMode), dxQTH) == true)
                    {
                        return false;
                    }
                }

                if (OnlyShowSuperCheckPartials == true)
                {
                    if (SuperCheckPartial.SeeIfCallIsInSPCList(dxCall) == false)
                    {
                        return false;
                    }
                }
                // Compares the user's country name with dxQTH, ignoring case. The spot is dropped
                // only when dxQTH holds the same country text as Variables.userCountry.
                if (OnlyOutsideHomeCountry == true)
                {
                    if (Variables.userCountry.ToUpper() == dxQTH.ToUpper())
                    {
                        return false;
                    }
                }

                #endregion

                #region Filter posters by block

                // Matches whole calls only, case-sensitively, unlike the substring match used for
                // the limiting fragments.
                if (postingCallsToBlock.Trim().Length > 0) // block spots from the listed posting calls
                {
                    string[] CallToBlock = postingCallsToBlock.Split(',', ' ');
                    foreach (string s in CallToBlock)
                    {
                        string trimmedString = s.Trim();
                        if (trimmedString.Length > 0)
                        {
                            if (trimmedString == dxFrom)
                            {
                                return false;
                            }
                        }
                    }
                }

                #endregion

                return true; // all filters passed
            }
            catch (Exception)
            {
                return true;
            }
        }

        #endregion


        #region Convert analog spot

        /// <summary>
        /// Turns a fixed-column spot line into the "DX de" layout. The input must be at least 70
        /// characters long and start with a numeric frequency in columns 0–7. The call is read from
        /// columns 10–21, the time from 34–38 and the comments from 41–65. The spotter is the text
        /// between the first "&lt;" at or after index 67 and the first "&gt;" at or after 68.
        /// Unqualified input, or input that throws, returns "".
        /// </summary>
        public static string ConvertShowDXToDX(string s)
        {
            try
            {
                if (s.Length > 69) // analog FENVIDEX DX spotting from spotting network via client, convert to new format.
                {
                    string d = (s.Substring(0, 8)).Trim();
                    double freqTest = 0.0;
                    if (Double.TryParse(d, out freqTest) == true)
                    {
                        string comments = s.Substring(41, 25).Trim();
                        string call = s.Substring(10, 12).Trim();
                        string time = s.Substring(34, 5).Trim();
                        string spotter = "";

                        int from = s.IndexOf("<", 67);
                        int to = s.IndexOf(">", 68);
                        // Requiring both positions above 8 also excludes -1 (not found). Requiring
                        // a gap above 1 rejects "<>" with nothing between the brackets, which
                        // leaves the spotter empty.
                        if (from > 8 && to > 8 && (to - from) > 1)
                        {
                            spotter = s.Substring(from + 1, to - from - 1);
                        }

                        // A blank call returns "" even when the frequency parsed.
                        if (call.Length > 0)
                        {
                            string dxText1 = "DX de " + spotter + ":";
                            // Each step pads relative to the whole string built so far. The
                            // frequency is right-aligned to end at index 23; the call starts at
                            // 26, the comments at 39 and the time at 70. Example: a 12-character
                            // prefix and the 7-character frequency "14025.0" give 24−7−12 = 5
                            // spaces.
                            string DXText2 = dxText1 + TabRightJustify(dxText1, d, 24);
                            string DXText3 = DXText2 + TabLeftJustify(DXText2, call, 27);
                            string DXText4 = DXText3 + TabLeftJustify(DXText3, comments, 40);
                            return DXText4 + TabLeftJustify(DXText4, time, 71);
                        }
                    }
                }
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Pads until the string is tab−1 long, so the ending starts at index tab−1. Example: a
        /// length of 24 and tab 27 gives 2 spaces, so the text starts at index 26. If the string is
        /// already that long, the text is appended without a gap.
        /// </summary>
        private static string TabLeftJustify(string StartingString, string EndingString, int tab)
        {
            string pad = "";
            for (int i = StartingString.Length; i < tab - 1; i++) // -1 land on space, 0 on SP/DX, 1 on D
            {
                pad = pad + " ";
            }
            return pad + EndingString;
        }

        /// <summary>
        /// Pads so the ending finishes at index tab−1. Example: a length of 12, an ending of 7
        /// characters and tab 24 give 5 spaces. If the string and ending together already reach
        /// tab, no padding is added.
        /// </summary>
        private static string TabRightJustify(string StartingString, string EndingString, int tab)
        {
            string pad = "";
            for (int i = StartingString.Length; i < (tab - EndingString.Length); i++) // -1 land on space, 0 on SP/DX, 1 on D
            {
                pad = pad + " ";
            }
            return pad + EndingString;
        }

        #endregion


        #region Dupe detect logic for filtering

        /// <summary>
        /// Reports a dupe when any logged QSO has exactly the same call and also meets
        /// OtherCriteriaForDupesFromList. An empty call or an exception gives false. ToArray
        /// iterates over a copy of the QSO list.
        /// </summary>
        private static bool DupeCheckFromListForDXSpotsFilter(string CallToCheck, string band, string mode, string DXEntity)
        {
            try
            {
                if (CallToCheck.Length > 0)
                {
                    VariablesQSORecord[] QSORecs = QSOList.QSOlist.ToArray();
                    foreach (VariablesQSORecord qso in QSORecs)
                    {
                        // The mode is passed through PH_CWorDig again here; PassFilter has already
                        // reduced it the same way.
                        bool behaviorCheck = OtherCriteriaForDupesFromList(qso, CallToCheck, band, RigInterface.PH_CWorDig(mode));
                        if (behaviorCheck == true && qso.fldCall == CallToCheck)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// behaviorRule is 2 (call and band) for band "160" and 3 (call, band and mode) for every
        /// other band. Under rule 3, fldModeContest must equal the mode group text, such as "CW" or
        /// "PH".
        /// </summary>
        private static bool OtherCriteriaForDupesFromList(VariablesQSORecord qso, string CallToCheck, string band, string mode)
        {

            bool returnValue = false;

            int behaviorRule = 3;
            if (band == "160")
            {
                behaviorRule = 2; // by default, 160m is by band only, per CQ WW.
            }


            switch (behaviorRule)
            {
                case 1: // "Just By Call":
                    returnValue = true;
                    break;
                case 2: // "Call and Band":
                    if (qso.fldBand == band)
                    {
                        returnValue = true;
                    }
                    break;

                case 3: // "Call, Band and Mode":
                    if (qso.fldBand == band && (qso.fldModeContest) == mode)
                    {
                        returnValue = true;
                    }
                    break;
                case 4: // "Call and Mode":
                    if ((qso.fldModeContest) == mode)
                    {
                        returnValue = true;
                    }
                    break;
                case 5: // "Needed":
                    if (band != "160" && qso.fldBand == band && RigInterface.PH_CWorDig(qso.fldMode) == mode && qso.fldQSLR == "Y")
                    {
                        returnValue = true;
                    }
                    break;
            }
            return returnValue;
        }

        #endregion


        #region Remove

        /// <summary>
        /// Removes every spot of Call whose frequency falls on the same band and the same
        /// PH_CWorDig group as qfreq; the exact frequency does not matter. Example: a re-spot of a
        /// call on a new frequency in the same band and segment removes the earlier entry, while an
        /// entry for that call on another band stays.
        /// </summary>
        public static void RemoveSpotFromList(string Call, double qfreq)
        {
            try
            {
                string bandDeFreq = BandSectionStateLookup.BandFromFrequency(qfreq.ToString());
                string modeDeFreq = RigInterface.PH_CWorDig(RigInterface.DetermineMode(qfreq, "", false));

                // With qfreq 0 the band and mode come from the current application settings
                // instead of from the frequency.
                if(qfreq == 0.0) // workedlist
                {
                    bandDeFreq = Variables.currentBand;
                    modeDeFreq = RigInterface.PH_CWorDig(Variables.currentMode);
                }

                for (int i = 0; i < counterSpot + 1; i++)
                {
                    if (DXFiltering.Call[i] == Call)
                    {
                        double deFreqTemp = 0.0;
                        Double.TryParse(Frequency[i], out deFreqTemp);
                        string bandDeFreqOfSpot = BandSectionStateLookup.BandFromFrequency(deFreqTemp.ToString());
                        string mode = RigInterface.PH_CWorDig(RigInterface.DetermineMode(deFreqTemp, "", false));

                        // On a match, slots i+1..200 shift down by one over slot i. Slot 200 keeps
                        // its old contents, but it now lies beyond counterSpot.
                        if (bandDeFreqOfSpot == bandDeFreq && mode == modeDeFreq)
                        {
                            // Remove and shift down       
                            for (int j = i; j < DXSpottingListArraySize; j++)
                            {
                                DXFiltering.Call[j] = DXFiltering.Call[j + 1];
                                Prefix[j] = Prefix[j + 1];
                                Frequency[j] = Frequency[j + 1];
                                datetime[j] = datetime[j + 1];
                                NewMult[j] = NewMult[j + 1];
                                LoTWUser[j] = LoTWUser[j + 1];
                            }
                            if (counterSpot > -1)
                                counterSpot--;
                            // Stepping back re-examines slot i, which now holds the next spot.
                            // Without this, two adjacent matches would leave the second one in
                            // place. The loop bound reads counterSpot on each pass, so it shrinks
                            // with the list.
                            i--;

                        }
                    }
                }
            }
            catch
            {

            }
        }

        #endregion


        #region Jump to Next Spot

        /// <summary>
        /// Tunes to a recent spot on the current band. Only spots less than 41 whole minutes old
        /// count; days and hours are folded in and seconds are ignored. It picks the lowest spot
        /// above the rig frequency, or, if there is none, the lowest spot on the band. Example:
        /// with the rig at 14.025 and spots at 14.010, 14.030 and 14.070, it tunes to 14.030. At
        /// 14.080 there is nothing above, so it wraps to 14.010.
        /// </summary>
        public static void JumpToNextSpot(Form frm, TextBox call, TextBox frequency)
        {
            try
            {
                if (RigInterface.PollingRig == true)
                {


                    // 1e12 is the "nothing found" sentinel for both searches; any real spot
                    // frequency is lower.
                    double upFreq = 1000000000000;
                    double dnFreq = 1000000000000;
                    double currentFreq = 0.0;
                    Double.TryParse(RigInterface.strFrequency, out currentFreq);
                    string callDn = "";
                    string freqDn = "";
                    string callUp = "";
                    string freqUp = "";

                    DateTime dateTime = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted();

                    for (int i = 0; i < counterSpot + 1; i++)
                    {
                        TimeSpan diff = dateTime - datetime[i];
                        if (diff.Minutes + (diff.Hours * 60) + (diff.Days * 24 * 60) < 41)
                        {
                            double freqOfSpot = 0.0;
                            Double.TryParse(Frequency[i], out freqOfSpot);
                            // Spots with a zero or unparseable frequency are skipped. The band
                            // text from BandFromFrequency must equal Variables.currentBand
                            // exactly.
                            if (freqOfSpot > 0.0 && BandSectionStateLookup.BandFromFrequency(freqOfSpot.ToString()) == Variables.currentBand)
                            {
                                if (freqOfSpot < dnFreq)
                                {
                                    dnFreq = freqOfSpot;
                                    callDn = Call[i];
                                    freqDn = Frequency[i];
                                }

                                if (freqOfSpot > currentFreq && freqOfSpot < upFreq) // CurrentFreq
                                {
                                    upFreq = freqOfSpot;
                                    callUp = Call[i];
                                    freqUp = Frequency[i];
                                }
                            }
                        }
                    }

                    if (upFreq < 1000000000000) // 1 Trillion, ofcourse not a hardcoded limit obviously, but seems like a reasonable "No spot found" stupid value.
                    {
                        RigInterface.ChangeFrequency(upFreq, true, false);
                        FormFunctions.SetTextToControl(frm, call, callUp, 0, true);
                        FormFunctions.SetTextToControl(frm, frequency, freqUp, 0, true);

                    }
                    else if (dnFreq < 1000000000000)
                    {
                        RigInterface.ChangeFrequency(dnFreq, true, false);
                        FormFunctions.SetTextToControl(frm, call, callDn, 0, true);
                        FormFunctions.SetTextToControl(frm, frequency, freqDn, 0, true);
                    }

                    // Moves the cursor to the end of the call box. This also runs when no spot was
                    // found, as long as the box already holds text.
                    if (call.Text.Length > 0)
                    {
                        FormFunctions.SetNewSelectionStart(frm, call, call.Text.Length);
                    }
                }
                else
                {
                    MessageBox.Show("Please first enable rig interface to use the automated jump to next spot feature (Settings > Rig Interface).\r\n\r\nIf you do not wish to enable rig interface, press Ctrl + Shift + E to disable the jump to next spot on entry feature.", "Rig Interface Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {

            }
        }

        #endregion

        #region USA Call Sign to State from CallState.lst CallStateList

        /// <summary>
        /// Checks when the online call state list was last updated.  If new, calls the download method to download the file.
        /// </summary>
        public static void CheckForNewCallStateList()
        {
            try
            {
                // Any difference from the stored value triggers a download; the values are
                // compared as strings, not as dates in order. An empty result changes nothing. The
                // stored value is updated only after DownloadCallStateListFile returns.
                string lastUpdated = WebData.DetermineWhenLastUpdated("HTTP://fenvidex.com/aclogcalldata/CallState.txt", "ISO-8859-1", false, "");

                if (lastUpdated.Length > 0)
                {
                    if (Variables.LastCallStateListDownloadDate != lastUpdated)
                    {
                        // is new
                        DownloadCallStateListFile();
                        Variables.LastCallStateListDownloadDate = lastUpdated;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Represents a collection of CallStatelistVariables, CallStateList.
        /// </summary>
        public static List<CallStatelistVariables> CallStateList = new List<CallStatelistVariables>();

        /// <summary>
        /// Loads the CallState.lst file into the CallStateList
        /// </summary>
        public static void LoadCallStateListFile()
        {
            try
            {
                // The list is cleared first, so a missing file leaves it empty. Each non-empty
                // line is "call|state", and fields beyond the second are ignored. A line without
                // "|" throws, which stops loading, shows the message and keeps the records read so
                // far.
                CallStateList.Clear();
                string callFilePath = MainWorker.userPathShared + @"\CallState.lst";

                if (ApplicationPath.FileExists(callFilePath) == true)
                {
                    string FileToParse = FileFunctions.ReadAsciiFileEntirely(callFilePath);
                    string[] Records = FileToParse.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in Records)
                    {
                        string[] fieldsForRecord = s.Split('|');
                        CallStatelistVariables CallState = new CallStatelistVariables();
                        CallState.call = fieldsForRecord[0];
                        CallState.state = fieldsForRecord[1];
                        CallStateList.Add(CallState); // add record to database
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error loading CallState.lst file.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gets the state that is associated with the supplied call sign.
        /// </summary>
        /// <param name="call">A call sign.</param>
        /// <returns>The state that the call sign is location in.</returns>
        public static string GetStateFromCall(string call)
        {
            string state = "";
            try
            {
                CallStatelistVariables psc = null;

                // The match is exact and case-sensitive, and the first record wins for duplicate
                // calls. The result is "" when the call is not found.
                psc = CallStateList.Find(c => c.call == call);

                if (psc != null)
                {
                    state = psc.state;
                }
            }
            catch
            {

            }

            return state;
        }


        /// <summary>
        /// With true the mode is kept as given, and with false it is reduced by PH_CWorDig.
        /// StateStatus applies this to both sides of every mode comparison so they use the same
        /// form.
        /// </summary>
        public static string ModeToCheck(string mode, bool ReturnSubSegmentModes)
        {
            if (ReturnSubSegmentModes == true)
            {
                return mode;
            }
            return RigInterface.PH_CWorDig(mode);
        }


        /// <summary>
        /// Returns a value 0 - 2 by testing the supplied state, band and mode.
        /// </summary>
        /// <param name="state">A state value to test.</param>
        /// <param name="AlertSetting">1. Any band and mode, 2. By band, 3. By mode, 4. By band and mode</param>
        /// <param name="band">(optional) A band to check against.  If not supplied, the current band in 
        /// the application will be used. Considered with the AlertSetting.</param>
        /// <param name="mode">(optional) A mode to check against.  If not supplied, the current mode in 
        /// the application will be used. Considered with the AlertSetting.</param>
        /// <returns>An integer representing the status of the state: 0 = New, 1 = Unconfirmed, 2 = Confirmed.</returns>
        public static byte StateStatus(string state, byte AlertSetting = 4, bool ReturnSubSegmentModes = true, string band = "", string mode = "")
        {
            // An empty band or mode is replaced by the current application value before the mode
            // is normalised.
            if (band == "")
            {
                band = Variables.currentBand;
            }

            if (mode == "")
            {
                mode = Variables.currentMode;
            }

            mode = ModeToCheck(mode, ReturnSubSegmentModes);

            //Default assumption, worked but unconfirmed
            byte status = 1;

            try
            {
                VariablesQSORecord psc = null;

                // All four settings use the same pattern on fewer fields: 4 matches state, band
                // and mode; 3 matches state and mode; 2 matches state and band; 1 matches state
                // only. Values outside 1–4 skip every search and return 1. The state argument must
                // be uppercase, because only the record side is upper-cased.
                if (AlertSetting == 4) ////4	By Band and Mode
                {
                    psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && c.fldBand == band && ModeToCheck(c.fldMode, ReturnSubSegmentModes) == mode);
                    if (psc == null)
                    {
                        return 0; //(RED) Not worked the State, state has not been worked on this band and mode.
                    }
                    else
                    {
                        if (psc.fldQSLR == "Y")
                        {
                            return 2; //(PURPLE) Confirmed, QSL
                        }
                        else
                        {
                            // The first match may be unconfirmed while a later record is
                            // confirmed, so a second search looks for any confirmed record. If
                            // none exists, control falls through to return 1. Example for MD on 20
                            // CW: no QSO gives 0, a first match with "N" and a later one with "Y"
                            // gives 2, and only "N" records give 1.
                            psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && c.fldBand == band && ModeToCheck(c.fldMode, ReturnSubSegmentModes) == mode && c.fldQSLR == "Y");
                            if (psc != null)
                            {
                                return 2; //(PURPLE) Confirmed
                            }
                        }
                    }
                }

                if (AlertSetting == 3) ////3	By Mode
                {
                    psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && ModeToCheck(c.fldMode, ReturnSubSegmentModes) == mode);
                    if (psc == null)
                    {
                        return 0; //(RED) Not worked the State, state has not been worked on this mode.
                    }
                    else
                    {
                        if (psc.fldQSLR == "Y")
                        {
                            return 2; //(PURPLE) Confirmed, QSL
                        }
                        else
                        {
                            psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && ModeToCheck(c.fldMode, ReturnSubSegmentModes) == mode && c.fldQSLR == "Y");
                            if (psc != null)
                            {
                                return 2; //(PURPLE) Confirmed
                            }
                        }
                    }
                }

                if (AlertSetting == 2) ////2	By Band
                {
                    psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && c.fldBand == band);
                    if (psc == null)
                    {
                        return 0; //(RED) Not worked the State, state has not been worked on this band.
                    }
                    else
                    {
                        if (psc.fldQSLR == "Y")
                        {
                            return 2; //(PURPLE) Confirmed, QSL
                        }
                        else
                        {
                            psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && c.fldBand == band && c.fldQSLR == "Y");
                            if (psc != null)
                            {
                                return 2; //(PURPLE) Confirmed
                            }
                        }
                    }
                }

                if (AlertSetting == 1) ////1	Any Band and Mode
                {



                    psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state);
                    if (psc == null)
                    {
                        return 0; //(RED) Not worked the State.
                    }
                    else
                    {
                        if (psc.fldQSLR == "Y")
                        {
                            return 2; //(PURPLE) Confirmed, QSL
                        }
                        else
                        {
                            psc = QSOList.QSOlist.Find(c => c.fldState.ToUpper() == state && c.fldQSLR == "Y");
                            if (psc != null)
                            {
                                return 2; //(PURPLE) Confirmed
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            // Also reached after an exception, which therefore reports 1 (worked, unconfirmed).
            return status;
        }

        /// <summary>
        /// 0 gives "New!", 2 gives "Confirmed" and anything else gives "Unconfirmed!".
        /// DetermineIfNewMult classifies "New!" and "Unconfirmed!" as new and "Confirmed" as not
        /// new.
        /// </summary>
        public static string StateStringStatus(byte status)
        {
            string stateConfirmationStatus = "Unconfirmed!";
            if (status == 0)
            {
                stateConfirmationStatus = "New!";
            }
            if (status == 2)
            {
                stateConfirmationStatus = "Confirmed";
            }

            return stateConfirmationStatus;
        }


        /// <summary>
        /// Displays the turn on and download of CallState.lst message box
        /// </summary>
        public static void DisplayUSAStatesDXSpotsMenuClick()
        {
            try
            {
                // When the file is missing, the flag is switched off before asking, so answering
                // No leaves the feature disabled. Answering Yes downloads the file and enables the
                // feature. The confirmation message then appears whenever the flag ends up on.
                if(DisplayUSAStatesDXSpots == true)
                {
                    // there isnt a file
                    if(ApplicationPath.FileExists(MainWorker.userPathShared + @"\CallState.lst") == false)
                    {
                        DisplayUSAStatesDXSpots = false;
                        if (MessageBox.Show("Enabling the identification of states from call signs requires a download of the CallState.lst database file.  Would you like to download the file now?", "Download CallState.lst file?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                        DXFiltering.DownloadCallStateListFile();
                        DisplayUSAStatesDXSpots = true;
                    }
                }

                if (DisplayUSAStatesDXSpots == true)
                {
                    MessageBox.Show("DX spots of USA stations will now display the state of the call sign according to the FCC database, such as USA - MD.\r\n\r\nConfirmation status is based on the state, assuming you have already worked USA according to your preferences in Settings > New Contact & QSL Alert Options.", "DX Spotting Call - State Lookup Enabled!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }

            }
            catch(Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }


        public static void DownloadCallStateListFile()
        {
            try
            {
                // Overwrites CallState.lst in the shared user path, then reloads the list from it.
                // Errors are shown in a message box and do not reach the caller.
                System.Net.WebClient Client = new System.Net.WebClient();
                string WriteFilePath = MainWorker.userPathShared + @"\CallState.lst";
                string internetFilePath = "HTTP://fenvidex.com/aclogcalldata/CallState.txt";
                Client.DownloadFile(internetFilePath, WriteFilePath);
                LoadCallStateListFile();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

    }

    /// <summary>
    /// Represents a CallState.lst pair, call and state.
    /// </summary>
    public class CallStatelistVariables
    {
        public string call;
        public string state;
    }
}
