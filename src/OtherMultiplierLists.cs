/*
 * Keeps per-band lists of worked multipliers in three families (DX prefixes, sections and
 * counties) as shared static state, and mirrors them into WinForms list boxes and section labels.
 * Incoming values are routed by their length and by a band key from
 * DetermineBandValueForProperMultiplier. The method numbers 0 and 1 passed here always yield
 * "160", so entries land in the 160 lists whatever band is given. The add methods skip duplicates,
 * and the Single variants also push new entries to a list box. The refresh methods clear a list
 * box and rebuild it from one list, ClearMultiplierLists empties all thirty lists, and
 * TotalMultipliers counts only the county lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Static holder whose state lives entirely in public static fields, so every caller shares the
    /// same lists for the whole run of the program.
    /// </summary>
    class OtherMultiplierLists
    {
        //for DX mults determined by Band-Mode content worked
        public static List<string> OtherMultipliersDX160 = new List<string>();
        public static List<string> OtherMultipliersDX80 = new List<string>();
        public static List<string> OtherMultipliersDX40 = new List<string>();
        public static List<string> OtherMultipliersDX20 = new List<string>();
        public static List<string> OtherMultipliersDX15 = new List<string>();
        public static List<string> OtherMultipliersDX10 = new List<string>();
        public static List<string> OtherMultipliersDX6 = new List<string>();
        public static List<string> OtherMultipliersDX2 = new List<string>();
        /// <summary>
        /// Holds the band key "1.25". The list name drops the dot, but the add and refresh methods
        /// compare against the string "1.25", not "125".
        /// </summary>
        public static List<string> OtherMultipliersDX125 = new List<string>();
        public static List<string> OtherMultipliersDX70 = new List<string>();

        //for Section mults determined by Band-Mode content worked
        public static List<string> OtherMultipliersSections160 = new List<string>();
        public static List<string> OtherMultipliersSections80 = new List<string>();
        public static List<string> OtherMultipliersSections40 = new List<string>();
        public static List<string> OtherMultipliersSections20 = new List<string>();
        public static List<string> OtherMultipliersSections15 = new List<string>();
        public static List<string> OtherMultipliersSections10 = new List<string>();
        public static List<string> OtherMultipliersSections6 = new List<string>();
        public static List<string> OtherMultipliersSections2 = new List<string>();
        public static List<string> OtherMultipliersSections125 = new List<string>();
        public static List<string> OtherMultipliersSections70 = new List<string>();

        //for County Line states/counties determined by content worked
        public static List<string> OtherMultipliersCounties160 = new List<string>();
        public static List<string> OtherMultipliersCounties80 = new List<string>();
        public static List<string> OtherMultipliersCounties40 = new List<string>();
        public static List<string> OtherMultipliersCounties20 = new List<string>();
        public static List<string> OtherMultipliersCounties15 = new List<string>();
        public static List<string> OtherMultipliersCounties10 = new List<string>();
        public static List<string> OtherMultipliersCounties6 = new List<string>();
        public static List<string> OtherMultipliersCounties2 = new List<string>();
        public static List<string> OtherMultipliersCounties125 = new List<string>();
        public static List<string> OtherMultipliersCounties70 = new List<string>();

        /// <summary>
        /// Empties all thirty lists, ten bands for each of the DX, section and county families.
        /// List boxes and label colours are not touched, so a shown list box keeps its items until
        /// a refresh method is called.
        /// </summary>
        public static void ClearMultiplierLists()
        {
            OtherMultipliersDX160.Clear();
            OtherMultipliersDX80.Clear();
            OtherMultipliersDX40.Clear();
            OtherMultipliersDX20.Clear();
            OtherMultipliersDX15.Clear();
            OtherMultipliersDX10.Clear();
            OtherMultipliersDX6.Clear();
            OtherMultipliersDX2.Clear();
            OtherMultipliersDX125.Clear();
            OtherMultipliersDX70.Clear();

            OtherMultipliersSections160.Clear();
            OtherMultipliersSections80.Clear();
            OtherMultipliersSections40.Clear();
            OtherMultipliersSections20.Clear();
            OtherMultipliersSections15.Clear();
            OtherMultipliersSections10.Clear();
            OtherMultipliersSections6.Clear();
            OtherMultipliersSections2.Clear();
            OtherMultipliersSections125.Clear();
            OtherMultipliersSections70.Clear();

            OtherMultipliersCounties160.Clear();
            OtherMultipliersCounties80.Clear();
            OtherMultipliersCounties40.Clear();
            OtherMultipliersCounties20.Clear();
            OtherMultipliersCounties15.Clear();
            OtherMultipliersCounties10.Clear();
            OtherMultipliersCounties6.Clear();
            OtherMultipliersCounties2.Clear();
            OtherMultipliersCounties125.Clear();
            OtherMultipliersCounties70.Clear();
        }

        /// <summary>
        /// Routes one value by length: "DX" itself is dropped, four or more characters go to the DX
        /// lists, one to three go to the section lists, and null or empty is ignored. The band is
        /// remapped first, and a value already present on that band is not added again, so each
        /// list acts as a set kept in insertion order. Nothing is shown on screen. For example,
        /// "NH" goes to OtherMultipliersSections160, and adding "ON" twice leaves one entry.
        /// </summary>
        public static void AddToList(string band, string mode, string value)
        {
            if (value == "DX")
                return;

            // The two branches are exclusive: this one needs Length > 3 and the section branch
            // needs Length < 4, so a value is never stored in both families.
            if (value != null && value.Length > 3) //this is a DX prefix not just DX
            {
                // Method 0 returns "160" regardless of band and mode, so every DX value here is
                // stored in OtherMultipliersDX160 and the other nine checks below do not match.
                band = DetermineBandValueForProperMultiplier(band, mode, 0);

                // Contains uses default string equality, so matching is case-sensitive and values
                // differing only in case are stored as separate entries.
                if (band == "160" && !OtherMultipliersDX160.Contains(value)) { OtherMultipliersDX160.Add(value); }
                if (band == "80" && !OtherMultipliersDX80.Contains(value)) { OtherMultipliersDX80.Add(value); }
                if (band == "40" && !OtherMultipliersDX40.Contains(value)) { OtherMultipliersDX40.Add(value); }
                if (band == "20" && !OtherMultipliersDX20.Contains(value)) { OtherMultipliersDX20.Add(value); }
                if (band == "15" && !OtherMultipliersDX15.Contains(value)) { OtherMultipliersDX15.Add(value); }
                if (band == "10" && !OtherMultipliersDX10.Contains(value)) { OtherMultipliersDX10.Add(value); }
                if (band == "6" && !OtherMultipliersDX6.Contains(value)) { OtherMultipliersDX6.Add(value); }
                if (band == "2" && !OtherMultipliersDX2.Contains(value)) { OtherMultipliersDX2.Add(value); }
                if (band == "1.25" && !OtherMultipliersDX125.Contains(value)) { OtherMultipliersDX125.Add(value); }
                if (band == "70" && !OtherMultipliersDX70.Contains(value)) { OtherMultipliersDX70.Add(value); }
            }

            // One to three characters. A single character such as "A" is accepted here, but
            // AddSingleToList drops it.
            if (value != null && value.Length > 0 && value.Length < 4) //this is a section or other valid multi 1-3 letters long
            {
                band = DetermineBandValueForProperMultiplier(band, mode, 0);

                if (band == "160" && !OtherMultipliersSections160.Contains(value)) { OtherMultipliersSections160.Add(value); }
                if (band == "80" && !OtherMultipliersSections80.Contains(value)) { OtherMultipliersSections80.Add(value); }
                if (band == "40" && !OtherMultipliersSections40.Contains(value)) { OtherMultipliersSections40.Add(value); }
                if (band == "20" && !OtherMultipliersSections20.Contains(value)) { OtherMultipliersSections20.Add(value); }
                if (band == "15" && !OtherMultipliersSections15.Contains(value)) { OtherMultipliersSections15.Add(value); }
                if (band == "10" && !OtherMultipliersSections10.Contains(value)) { OtherMultipliersSections10.Add(value); }
                if (band == "6" && !OtherMultipliersSections6.Contains(value)) { OtherMultipliersSections6.Add(value); }
                if (band == "2" && !OtherMultipliersSections2.Contains(value)) { OtherMultipliersSections2.Add(value); }
                if (band == "1.25" && !OtherMultipliersSections125.Contains(value)) { OtherMultipliersSections125.Add(value); }
                if (band == "70" && !OtherMultipliersSections70.Contains(value)) { OtherMultipliersSections70.Add(value); }
            }
        }

        /// <summary>
        /// Adds a non-empty county value to the county list for the remapped band, skipping one
        /// already present. Unlike AddToList there is no length split and no "DX" filter, so any
        /// non-empty string is stored.
        /// </summary>
        public static void AddToListCounty(string band, string mode, string value)
        {
            if (value != null && value.Length > 0)
            {
                // Method 1 also maps to "160", so counties accumulate in
                // OtherMultipliersCounties160.
                band = DetermineBandValueForProperMultiplier(band, mode, 1);

                if (band == "160" && !OtherMultipliersCounties160.Contains(value)) { OtherMultipliersCounties160.Add(value); }
                if (band == "80" && !OtherMultipliersCounties80.Contains(value)) { OtherMultipliersCounties80.Add(value); }
                if (band == "40" && !OtherMultipliersCounties40.Contains(value)) { OtherMultipliersCounties40.Add(value); }
                if (band == "20" && !OtherMultipliersCounties20.Contains(value)) { OtherMultipliersCounties20.Add(value); }
                if (band == "15" && !OtherMultipliersCounties15.Contains(value)) { OtherMultipliersCounties15.Add(value); }
                if (band == "10" && !OtherMultipliersCounties10.Contains(value)) { OtherMultipliersCounties10.Add(value); }
                if (band == "6" && !OtherMultipliersCounties6.Contains(value)) { OtherMultipliersCounties6.Add(value); }
                if (band == "2" && !OtherMultipliersCounties2.Contains(value)) { OtherMultipliersCounties2.Add(value); }
                if (band == "1.25" && !OtherMultipliersCounties125.Contains(value)) { OtherMultipliersCounties125.Add(value); }
                if (band == "70" && !OtherMultipliersCounties70.Contains(value)) { OtherMultipliersCounties70.Add(value); }
            }
        }

        /// <summary>
        /// Same routing as AddToList, but each newly added DX value is also appended to list box l
        /// through FormFunctions. Section values are stored without touching the list box, and here
        /// they need two or three characters, so a one-character value is dropped entirely.
        /// </summary>
        public static void AddSingleToList(string band, string mode, string value, Form f, ListBox l)
        {
            //similar to above, but this updates the worker listbox, not the lists on reset which is why it's kept separate
            if (value == "DX")
                return;

            if (value != null && value.Length > 3) //this is a DX prefix not just DX
            {
                band = DetermineBandValueForProperMultiplier(band, mode, 0);

                // The list box receives the value only inside this branch, after the Contains
                // check, which keeps duplicates out of the box as well as the list.
                if (band == "160" && !OtherMultipliersDX160.Contains(value)) { OtherMultipliersDX160.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "80" && !OtherMultipliersDX80.Contains(value)) { OtherMultipliersDX80.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "40" && !OtherMultipliersDX40.Contains(value)) { OtherMultipliersDX40.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "20" && !OtherMultipliersDX20.Contains(value)) { OtherMultipliersDX20.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "15" && !OtherMultipliersDX15.Contains(value)) { OtherMultipliersDX15.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "10" && !OtherMultipliersDX10.Contains(value)) { OtherMultipliersDX10.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "6" && !OtherMultipliersDX6.Contains(value)) { OtherMultipliersDX6.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "2" && !OtherMultipliersDX2.Contains(value)) { OtherMultipliersDX2.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "1.25" && !OtherMultipliersDX125.Contains(value)) { OtherMultipliersDX125.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "70" && !OtherMultipliersDX70.Contains(value)) { OtherMultipliersDX70.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
            }

            if (value != null && value.Length > 1 && value.Length < 4) //this is a section or other valid multi 2-3 letters long
            {
                band = DetermineBandValueForProperMultiplier(band, mode, 0);

                if (band == "160" && !OtherMultipliersSections160.Contains(value)) { OtherMultipliersSections160.Add(value); }
                if (band == "80" && !OtherMultipliersSections80.Contains(value)) { OtherMultipliersSections80.Add(value); }
                if (band == "40" && !OtherMultipliersSections40.Contains(value)) { OtherMultipliersSections40.Add(value); }
                if (band == "20" && !OtherMultipliersSections20.Contains(value)) { OtherMultipliersSections20.Add(value); }
                if (band == "15" && !OtherMultipliersSections15.Contains(value)) { OtherMultipliersSections15.Add(value); }
                if (band == "10" && !OtherMultipliersSections10.Contains(value)) { OtherMultipliersSections10.Add(value); }
                if (band == "6" && !OtherMultipliersSections6.Contains(value)) { OtherMultipliersSections6.Add(value); }
                if (band == "2" && !OtherMultipliersSections2.Contains(value)) { OtherMultipliersSections2.Add(value); }
                if (band == "1.25" && !OtherMultipliersSections125.Contains(value)) { OtherMultipliersSections125.Add(value); }
                if (band == "70" && !OtherMultipliersSections70.Contains(value)) { OtherMultipliersSections70.Add(value); }
            }
        }

        /// <summary>
        /// County counterpart of AddSingleToList. A non-empty value that is new to the band's
        /// county list is stored and also appended to l, and a repeat changes nothing.
        /// </summary>
        public static void AddSingleToListCounties(string band, string mode, string value, Form f, ListBox l)
        {
            if (value != null && value.Length > 0)
            {
                band = DetermineBandValueForProperMultiplier(band, mode, 1);

                if (band == "160" && !OtherMultipliersCounties160.Contains(value)) { OtherMultipliersCounties160.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "80" && !OtherMultipliersCounties80.Contains(value)) { OtherMultipliersCounties80.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "40" && !OtherMultipliersCounties40.Contains(value)) { OtherMultipliersCounties40.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "20" && !OtherMultipliersCounties20.Contains(value)) { OtherMultipliersCounties20.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "15" && !OtherMultipliersCounties15.Contains(value)) { OtherMultipliersCounties15.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "10" && !OtherMultipliersCounties10.Contains(value)) { OtherMultipliersCounties10.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "6" && !OtherMultipliersCounties6.Contains(value)) { OtherMultipliersCounties6.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "2" && !OtherMultipliersCounties2.Contains(value)) { OtherMultipliersCounties2.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "1.25" && !OtherMultipliersCounties125.Contains(value)) { OtherMultipliersCounties125.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
                if (band == "70" && !OtherMultipliersCounties70.Contains(value)) { OtherMultipliersCounties70.Add(value); FormFunctions.SetAddTextListboxItem(f, l, value); }
            }
        }

        /// <summary>
        /// Clears l and refills it with the DX list for the remapped band, in insertion order. It
        /// reads only DX lists, never sections or counties. With method 0 the band and mode
        /// arguments do not change which list is shown, since the key is always "160".
        /// </summary>
        public static void RefreshListboxForCurrentBand(Form f, ListBox l, string band, string mode)
        {
            band = DetermineBandValueForProperMultiplier(band, mode, 0);

            // Clearing first keeps the box from holding entries left over from an earlier refresh,
            // which would otherwise appear twice after refilling.
            FormFunctions.SetClearAllListboxTextItems(f, l);

            if (band == "160")
                foreach (string s in OtherMultipliersDX160) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "80")
                foreach (string s in OtherMultipliersDX80) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "40")
                foreach (string s in OtherMultipliersDX40) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "20")
                foreach (string s in OtherMultipliersDX20) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "15")
                foreach (string s in OtherMultipliersDX15) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "10")
                foreach (string s in OtherMultipliersDX10) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "6")
                foreach (string s in OtherMultipliersDX6) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "2")
                foreach (string s in OtherMultipliersDX2) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "1.25")
                foreach (string s in OtherMultipliersDX125) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "70")
                foreach (string s in OtherMultipliersDX70) { FormFunctions.SetAddTextListboxItem(f, l, s); }
        }

        /// <summary>
        /// Same as RefreshListboxForCurrentBand but for the county lists, using method 1, which
        /// also resolves to the 160 list.
        /// </summary>
        public static void RefreshListboxForCurrentBandCounties(Form f, ListBox l, string band, string mode)
        {
            band = DetermineBandValueForProperMultiplier(band, mode, 1);

            FormFunctions.SetClearAllListboxTextItems(f, l);

            if (band == "160")
                foreach (string s in OtherMultipliersCounties160) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "80")
                foreach (string s in OtherMultipliersCounties80) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "40")
                foreach (string s in OtherMultipliersCounties40) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "20")
                foreach (string s in OtherMultipliersCounties20) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "15")
                foreach (string s in OtherMultipliersCounties15) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "10")
                foreach (string s in OtherMultipliersCounties10) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "6")
                foreach (string s in OtherMultipliersCounties6) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "2")
                foreach (string s in OtherMultipliersCounties2) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "1.25")
                foreach (string s in OtherMultipliersCounties125) { FormFunctions.SetAddTextListboxItem(f, l, s); }
            if (band == "70")
                foreach (string s in OtherMultipliersCounties70) { FormFunctions.SetAddTextListboxItem(f, l, s); }
        }

        /// <summary>
        /// Sets the first MainWorker.SectionCounter section labels to
        /// Variables.MultiplierColorRemaining, passing the form's BackColor as the other colour.
        /// The loop relies on lblSecCtl having at least SectionCounter entries.
        /// </summary>
        public static void ResetSectionColors(Form f)
        {
            //reset ALL to base color
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                FormFunctions.SetNewControlColor(f, MainWorker.lblSecCtl[i], Variables.MultiplierColorRemaining, f.BackColor);
            }
        }

        /// <summary>
        /// Redraws the section labels from stored data. Every label is reset first, then each
        /// section in the current band's section list is coloured as worked, so labels not in that
        /// list end up shown as remaining.
        /// </summary>
        public static void ColorSectionsOnLoad(Form f)
        {
            ResetSectionColors(f);

            // Reads the band and mode from Variables and converts the mode through
            // RigInterface.PH_CWorDig before remapping. With method 0 the result is "160", so
            // OtherMultipliersSections160 is the list used.
            string band = OtherMultiplierLists.DetermineBandValueForProperMultiplier(Variables.currentBand, RigInterface.PH_CWorDig(Variables.currentMode), 0);

            // A key outside the ten cases colours nothing and leaves every label in its reset
            // colour.
            switch (band)
            {
                case "160": foreach (string s in OtherMultipliersSections160) { ColorSectionsSingle(f, s); } break;
                case "80": foreach (string s in OtherMultipliersSections80) { ColorSectionsSingle(f, s); } break;
                case "40": foreach (string s in OtherMultipliersSections40) { ColorSectionsSingle(f, s); } break;
                case "20": foreach (string s in OtherMultipliersSections20) { ColorSectionsSingle(f, s); } break;
                case "15": foreach (string s in OtherMultipliersSections15) { ColorSectionsSingle(f, s); } break;
                case "10": foreach (string s in OtherMultipliersSections10) { ColorSectionsSingle(f, s); } break;
                case "6": foreach (string s in OtherMultipliersSections6) { ColorSectionsSingle(f, s); } break;
                case "2": foreach (string s in OtherMultipliersSections2) { ColorSectionsSingle(f, s); } break;
                case "1.25": foreach (string s in OtherMultipliersSections125) { ColorSectionsSingle(f, s); } break;
                case "70": foreach (string s in OtherMultipliersSections70) { ColorSectionsSingle(f, s); } break;
            }
        }

        /// <summary>
        /// Linear scan of MainWorker.lblSecAbbr over the first SectionCounter entries for an exact,
        /// case-sensitive match. Only the first match is handled and the loop breaks there. A
        /// section with no matching abbreviation changes nothing.
        /// </summary>
        public static void ColorSectionsSingle(Form f, string section)
        {
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                if (section == MainWorker.lblSecAbbr[i])
                {
                    // A label whose ForeColor is already MultiplierColorWorked is skipped, which
                    // avoids a redundant colour update when the same section is coloured again.
                    if (MainWorker.lblSecCtl[i].ForeColor != Variables.MultiplierColorWorked)
                    {
                        FormFunctions.SetNewControlColor(f, MainWorker.lblSecCtl[i], Variables.MultiplierColorWorked, f.BackColor);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sums the sizes of the ten county lists. DX and section lists are not included, and the
        /// two other counters stay at zero, so the result equals the county total. For example,
        /// three counties in OtherMultipliersCounties160 and none elsewhere gives 3 + 0 + 0 = 3.
        /// </summary>
        public static int TotalMultipliers()
        {
            int countuncappedmults = 0;
            int orgcntmults = 0;
            int seccntmults = 0;

            //count worked items
            countuncappedmults = OtherMultipliersCounties160.Count() + OtherMultipliersCounties80.Count() + OtherMultipliersCounties40.Count() +
                OtherMultipliersCounties20.Count() + OtherMultipliersCounties15.Count() + OtherMultipliersCounties10.Count() +
                OtherMultipliersCounties6.Count() + OtherMultipliersCounties2.Count() + OtherMultipliersCounties125.Count() +
                OtherMultipliersCounties70.Count();

            orgcntmults = 0;
            seccntmults = 0;

            return countuncappedmults + orgcntmults + seccntmults;
        }
        /// <summary>
        /// Rebuilds lRemain as all counties minus those listed in lWorked. It clears lRemain, adds
        /// CountyList.CCounty[0] through CCounty[countyCounter - 1] in order, then removes each
        /// worked entry it finds. Worked items are trimmed and blank ones are skipped.
        /// FindStringExact matches whole strings without regard to case and returns -1 when nothing
        /// matches. Only the first match is removed per worked item, so a county listed twice in
        /// CCounty keeps one copy after a single worked entry.
        /// </summary>
        public static void RefreshCountyRemainingListboxOnLoad(Form f, ListBox lWorked, ListBox lRemain)
        {
            //clear remaining listbox
            FormFunctions.SetClearAllListboxTextItems(f, lRemain);

            //load all as remaining first
            for (int i = 0; i < CountyList.countyCounter; i++)
            {
                FormFunctions.SetAddTextListboxItem(f, lRemain, CountyList.CCounty[i]);
            }

            //remove those worked
            for (int i = 0; i < lWorked.Items.Count; i++)
            {
                string s = lWorked.Items[i].ToString().Trim();
                if (s.Length > 0)
                {
                    int foundatpos = lRemain.FindStringExact(s);
                    if (foundatpos > -1)
                    {
                        FormFunctions.SetRemoveTextListBoxItem(f, lRemain, foundatpos);
                    }
                }
            }
        }
        /// <summary>
        /// Removes one county from lRemain by exact text match. An empty string, or a county not in
        /// the box, leaves the box unchanged. Unlike the on-load version, s is not trimmed, so
        /// surrounding spaces prevent a match.
        /// </summary>
        public static void RefreshCountyRemainingListboxSingle(Form f, ListBox lRemain, string s)
        {
            if (s.Length > 0)
            {
                int foundatpos = lRemain.FindStringExact(s);
                if (foundatpos > -1)
                {
                    FormFunctions.SetRemoveTextListBoxItem(f, lRemain, foundatpos);
                }
            }
        }
        /// <summary>
        /// Maps a band and mode to the key that selects which list is used. Any method below 2,
        /// including 0 and 1, returns "160" regardless of input, and 2 returns band unchanged.
        /// Method 3 picks by mode alone: "CW" gives "160", "PH" gives "80", and anything else,
        /// including null, gives "40". Any value above 3 falls through to "160". With method 2, a
        /// band is stored only if it equals one of the ten exact strings, such as "1.25".
        /// </summary>
        private static string DetermineBandValueForProperMultiplier(string band, string mode, int MultiplierMethod)
        {
            if (MultiplierMethod < 2) //case 0 and 1
                return "160";
            else if (MultiplierMethod == 2) //case 2
                return band;
            else if (MultiplierMethod == 3) //case 3
            {
                if (mode == "CW")
                    return "160";
                else if (mode == "PH")
                    return "80";
                else
                    return "40";
            }

            return "160";
        }
    }
}
