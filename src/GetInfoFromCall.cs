/*
 * Looks up a callsign in the CountryList tables and either fills a set of form controls with the
 * matched continent, country, zones, DXCC number, prefix, bearing and distance, or returns one
 * value as a string. Every method first calls CountryList.CountryLookup, which reports through ref
 * parameters whether an exact match was found and at which index, and then reads the CountryList
 * arrays at that index. GetInfoMainForm and GetInfoSetupForm wrap GetInfo and pass new TextBoxes
 * for the controls their forms lack. GetInfo also leaves the matched coordinates, bearing and
 * distance in static fields.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    class GetInfoFromCall
    {
        /// <summary>
        /// Written only by GetInfo and only on an exact match, so a failed lookup leaves the
        /// previous call's values in place.
        /// </summary>
        public static double LastRetrievedLat, LastRetrievedLong, LastRetrievedBearing, LastRetrievedDistance;

        /// <summary>
        /// Does nothing unless the lookup reports an exact match. Each field gets two passes: it is
        /// filled when empty or when UpDateWithoutAskingEvenIfValueExists is true, and then, if
        /// AskBeforeUpdating is true and the text still differs from the looked-up value, the user
        /// is asked whether to replace it. An empty field is therefore filled silently and never
        /// prompts.
        /// </summary>
        public static void GetInfo(string call, Control cont, Control country, Control CQz, Control ITUz, Control DXCC, Control Prefix, Control Bearing, Control Miles, bool AskBeforeUpdating, bool UpDateWithoutAskingEvenIfValueExists)
        {

            // CountryLookup sets these through ref; StartIndex is read below only when
            // ExactMatchFound is 1.
            int StartIndex = 0;
            int NumItemsFound = 0;
            byte ExactMatchFound = 0;
            CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref StartIndex, ref NumItemsFound, ref ExactMatchFound);
            if (ExactMatchFound == 1)
            {
                if (cont.Text.Length == 0 || UpDateWithoutAskingEvenIfValueExists)
                    cont.Text = CountryList.countryContinent[StartIndex];
                if (AskBeforeUpdating == true)
                {
                    if (cont.Text != CountryList.countryContinent[StartIndex])
                    {
                        if (MessageBox.Show("The continent field is currently " + cont.Text + ".  " + call + " is mapped to " + CountryList.countryContinent[StartIndex] + ".\r\n\r\nWould you like to update the continent field to the new value?", "Continent Field Discrepancy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            cont.Text = CountryList.countryContinent[StartIndex];
                    }
                }

                if (country.Text.Length == 0 || UpDateWithoutAskingEvenIfValueExists)
                    country.Text = CountryList.countryName[StartIndex];
                if (AskBeforeUpdating == true)
                {
                    if (country.Text != CountryList.countryName[StartIndex])
                    {
                        if (MessageBox.Show("The country field is currently " + country.Text + ".  " + call + " is mapped to " + CountryList.countryName[StartIndex] + ".\r\n\r\nWould you like to update the country field to the new value?", "Country Field Discrepancy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            country.Text = CountryList.countryName[StartIndex];
                    }
                }
                // Zones are padded to two digits, so a stored "5" becomes "05"; the comparison and
                // prompt use the padded text, so a control already holding "05" is not treated as
                // different.
                string ZoneNumber = CountryList.countryCQZone[StartIndex];
                if (ZoneNumber.Length == 1)
                    ZoneNumber = "0" + ZoneNumber;
                if (CQz.Text.Length == 0 || UpDateWithoutAskingEvenIfValueExists)
                    CQz.Text = ZoneNumber;
                if (AskBeforeUpdating == true)
                {
                    if (CQz.Text != ZoneNumber)
                    {
                        if (MessageBox.Show("The CQ Zone field is currently " + CQz.Text + ".  " + call + " is mapped to " + ZoneNumber + ".\r\n\r\nWould you like to update the CQ Zone field to the new value?", "CQ Zone Field Discrepancy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            CQz.Text = ZoneNumber;
                    }
                }
                ZoneNumber = "";
                ZoneNumber = CountryList.countryITUZone[StartIndex];
                if (ZoneNumber.Length == 1)
                    ZoneNumber = "0" + ZoneNumber;
                if (ITUz.Text.Length == 0 || UpDateWithoutAskingEvenIfValueExists)
                    ITUz.Text = ZoneNumber;
                if (AskBeforeUpdating == true)
                {
                    if (ITUz.Text != ZoneNumber)
                    {
                        if (MessageBox.Show("The ITU Zone field is currently " + ITUz.Text + ".  " + call + " is mapped to " + ZoneNumber + ".\r\n\r\nWould you like to update the ITU Zone field to the new value?", "ITU Zone Field Discrepancy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            ITUz.Text = ZoneNumber;
                    }
                }
                // Derived from country.Text after the country step, so it follows whatever country
                // the control ended up with, including a value the user chose to keep.
                if (DXCC.Text.Length == 0 || UpDateWithoutAskingEvenIfValueExists)
                    DXCC.Text = ADIF.DetermineADIFNumber(country.Text);
                if (AskBeforeUpdating == true)
                {
                    if (DXCC.Text != ADIF.DetermineADIFNumber(country.Text))
                    {
                        if (MessageBox.Show("The DXCC ADIF country number field is currently " + DXCC.Text + ".  " + call + " is mapped to " + ADIF.DetermineADIFNumber(country.Text) + ".\r\n\r\nWould you like to update the DXCC ADIF country number field to the new value?", "DXCC ADIF Number Field Discrepancy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            DXCC.Text = ADIF.DetermineADIFNumber(country.Text);

                    }
                }
                // Unlike the fields above, Prefix is set unconditionally, with no empty check or
                // prompt.
                Prefix.Text = CountryList.DeterminePrefix(call);


                LastRetrievedBearing = MainWorker.CalculateBearing(CountryList.countryLatitude[StartIndex], CountryList.countryLongitude[StartIndex], Variables.userLatitude, Variables.userLongitude);
                LastRetrievedDistance = MainWorker.CalculateDistance(CountryList.countryLatitude[StartIndex], CountryList.countryLongitude[StartIndex], Variables.userLatitude, Variables.userLongitude);

                // "N0" rounds to a whole number with group separators, so 1234.6 shows as "1,235"
                // in an English culture.
                Bearing.Text = "Bearing: " + LastRetrievedBearing.ToString("N0");
                Miles.Text = "Miles: " + LastRetrievedDistance.ToString("N0");

                LastRetrievedLat = CountryList.countryLatitude[StartIndex];
                LastRetrievedLong = CountryList.countryLongitude[StartIndex];
            }
        }
        public static void GetInfoMainForm(string call, Control cont, Control country, Control CQz, Control ITUz, Control Prefix, Control Bearing, Control Miles, bool AskBeforeUpdating, bool UpDateWithoutAskingEvenIfValueExists)
        {
            // The DXCC argument is a new TextBox never added to a form, so the DXCC value GetInfo
            // computes is dropped when this method returns.
            Control DXCC = new TextBox();
            GetInfo(call, cont, country, CQz, ITUz, DXCC, Prefix, Bearing, Miles, AskBeforeUpdating, UpDateWithoutAskingEvenIfValueExists);
        }
        public static void GetInfoSetupForm(string call, Control cont, Control country, Control CQz, Control ITUz, bool AskBeforeUpdating, bool UpDateWithoutAskingEvenIfValueExists)
        {
            // One TextBox receives the DXCC, Prefix, Bearing and Miles writes, so only continent,
            // country and the zones reach the caller's controls; the LastRetrieved fields are
            // still updated.
            Control throwAway = new TextBox();
            GetInfo(call, cont, country, CQz, ITUz, throwAway, throwAway, throwAway, throwAway, AskBeforeUpdating, UpDateWithoutAskingEvenIfValueExists);
        }


        /// <summary>
        /// Returns the ITU zone padded to two digits, for example "08", or "" when there is no
        /// exact match or anything in the lookup throws.
        /// </summary>
        public static string GetITUZoneFromCall(string call)
        {

            try
            {


                int StartIndex = 0;
                int NumItemsFound = 0;
                byte ExactMatchFound = 0;
                CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref StartIndex, ref NumItemsFound, ref ExactMatchFound);
                if (ExactMatchFound == 1)
                {

                    string ZoneNumber = "";
                    ZoneNumber = CountryList.countryITUZone[StartIndex];
                    if (ZoneNumber.Length == 1)
                        ZoneNumber = "0" + ZoneNumber;
                    return ZoneNumber;
                }
                return "";
            }
            catch
            {

                return "";
            }
        }

        /// <summary>
        /// Same lookup and padding as GetITUZoneFromCall, but reading the CQ zone.
        /// </summary>
        public static string GetCQZoneFromCall(string call)
        {
            try
            {
                int StartIndex = 0;
                int NumItemsFound = 0;
                byte ExactMatchFound = 0;
                CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref StartIndex, ref NumItemsFound, ref ExactMatchFound);
                if (ExactMatchFound == 1)
                {
                    string ZoneNumber = "";
                    ZoneNumber = CountryList.countryCQZone[StartIndex];
                    if (ZoneNumber.Length == 1)
                        ZoneNumber = "0" + ZoneNumber;
                    return ZoneNumber;
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the matched country name unpadded, or "" on no exact match or any exception.
        /// </summary>
        public static string GetCountryFromCall(string call)
        {
            try
            {
                int StartIndex = 0;
                int NumItemsFound = 0;
                byte ExactMatchFound = 0;
                CountryList.CountryLookup(call, CountryList.countryPrefix, CountryList.countryCounter, ref StartIndex, ref NumItemsFound, ref ExactMatchFound);
                if (ExactMatchFound == 1)
                    return CountryList.countryName[StartIndex];
                return "";
            }
            catch
            {
                return "";
            }
        }

    }


}
