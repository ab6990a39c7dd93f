/*
 * Builds and sends contest data, and feeds the world map and form-layout helpers. A score snapshot
 * is gathered into nested JSON objects whose field values are read from shared globals when they
 * are constructed. The score is posted with an API-key header, and a log file is hashed,
 * Base64-encoded and uploaded, each returning a status text instead of throwing on network errors.
 * Spots, typed-in locations and logged QSOs become map markers only while TelvalinExtensions
 * reports the map as active. Compass-letter and section-coordinate lookups fill bearing and
 * distance labels. Form size and position are restored on Load and saved on close.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ZalleDor
{
    /// <summary>
    /// Static helpers with no instance state; every member reads or writes shared globals such as
    /// Variables, RigInterface, QSOList and TelvalinExtensions.worldMap.
    /// </summary>
    public class MiscellaneousFunctions
    {
        /// <summary>
        /// JSON body for UploadLogToSCP; Newtonsoft serializes these public fields under their
        /// exact names, so renaming a field changes the request.
        /// </summary>
        public class SCPPostBody
        {
            /// <summary>
            /// Holds the log text as UTF-8 bytes encoded in Base64, filled just before posting.
            /// </summary>
            public string File;
            public string Version = "1.0";
            /// <summary>
            /// Also sent as the User-Agent header, and in the test branch it is the first half of
            /// the hash prefix.
            /// </summary>
            public string Logger = "FENVIDEX";
            /// <summary>
            /// Left empty here; UploadLogToSCP sets a fixed value that depends on whether the test
            /// URL is used.
            /// </summary>
            public string Timestamp = "";
            /// <summary>
            /// Lowercase hex SHA-256 of the branch's prefix text followed by the whole log text.
            /// </summary>
            public string Hash = "";
        }
        /// <summary>
        /// Last-contact block nested inside HamDashScorePOST; serialized field-for-field with these
        /// lowercase names.
        /// </summary>
        public class LastQSO
        {
            public string date;
            public string callsign;
            public string country;
            public int dxcc;
            public string state;
            public string section;
            public int cqZone;
            public int ituZone;
            public string prefix;
            public double latitude;
            public double longitude;
            public string continent;
            /// <summary>
            /// Band and mode are copied from the globals when the object is constructed, so later
            /// band changes don't affect an existing instance.
            /// </summary>
            public string band = Variables.currentBand;
            public string mode = Variables.currentMode;
            public int transmitterId;
            public double frequency;
        }

        /// <summary>
        /// Nested in every score post; name stays null unless set, and Newtonsoft writes it as
        /// "name": null by default.
        /// </summary>
        public class Club
        {
            public string name;
        }

        /// <summary>
        /// Operator block of the score post; each initializer runs once, when HamDashScorePOST
        /// creates it.
        /// </summary>
        public class Operator
        {
            public string callsign = Variables.userCall;
            public string band = Variables.currentBand;
            public string mode = Variables.currentMode;
            /// <summary>
            /// Int32.Parse throws FormatException if the uploader's rate text is not a whole
            /// number, which makes constructing HamDashScorePOST itself throw.
            /// </summary>
            public int rate20 = Int32.Parse(WebContestStatusUploader.Q20);
            public int rate60 = Int32.Parse(WebContestStatusUploader.Q60);
            /// <summary>
            /// Numeric rig frequency captured at construction time, not at send time.
            /// </summary>
            public double frequency = RigInterface.numFrequency;
            public string name = Variables.userName;
        }

        /// <summary>
        /// Score payload for SendScoreToHamDash; most fields are fixed category strings, and the
        /// rest are read from globals when `new HamDashScorePOST()` runs.
        /// </summary>
        public class HamDashScorePOST
        {
            public string contest = "ND-QSO-PARTY";
            /// <summary>
            /// The @ prefix lets the C# keyword be used as a field name; the serialized JSON key is
            /// "operator".
            /// </summary>
            public Operator @operator = new Operator();
            public int score;
            public int multiplierCount;
            public int totalQsoPoints;
            /// <summary>
            /// Count of logged QSOs at construction; QSOs added afterwards are not reflected until
            /// a new object is built.
            /// </summary>
            public int totalQsos = QSOList.QSOlist.Count;
            public string firstQsoDate;
            public int dxcc;
            public int cqZone;
            public int ituZone;
            /// <summary>
            /// Null unless the caller assigns it, in which case it is serialized as a JSON null.
            /// </summary>
            public LastQSO lastQso;
            public Club club = new Club();
            public string software = "FENVIDEX";
            /// <summary>
            /// Concatenated with the program version at construction.
            /// </summary>
            public string softwareVersion = "FENVIDEX's NDQP Contest Log (Out of State) " + Constants.ProgramVersion;
            public string stationCategory = "FIXED";
            public string bandCategory = "ALL";
            public string modeCategory = "MIXED";
            public string assistedCategory = "ASSISTED";
            public string transmittersCategory = "ONE";
            public string powerCategory = "HIGH";
            public string opsCategory = "SINGLE";
            public string overlayCategory = "";
            public string totalOpTime = "NA";
            public string avgQsHr = "NA";
            public double latitude = Variables.userLatitude;
            /// <summary>
            /// The user's stored longitude is negated here, matching the negation applied to
            /// longitudes before they reach the world map.
            /// </summary>
            public double longitude = Variables.userLongitude * -1;
            public string continent = Variables.userContinent;
            public string country = Variables.userCountry;
            public string state = Variables.userState;
            public string section = Variables.userSection;
        }

        /// <summary>
        /// Maps a bearing in degrees to one of 16 compass points, each a 22.5° sector centred on a
        /// multiple of 22.5°; for example, 100 lies in [78.75, 101.25) and returns "E".
        /// </summary>
        public static string ConvertBearingToLetters(double d)
        {
            try
            {
                // This branch also catches any negative value and anything at or above 348.75,
                // including values over 360, so those return "N".
                if (d < 11.25 || d >= 348.75)
                {
                    return "N";
                }
                else if (d < 33.75 && d >= 11.25)
                {
                    return "NNE";

                }
                else if (d < 56.25 && d >= 33.75)
                {
                    return "NE";

                }
                else if (d < 78.75 && d >= 56.25)
                {
                    return "ENE";

                }
                else if (d < 101.25 && d >= 78.75)
                {
                    return "E";

                }
                else if (d < 123.75 && d >= 101.25)
                {
                    return "ESE";

                }
                else if (d < 146.25 && d >= 123.75)
                {
                    return "SE";
                }
                else if (d < 168.75 && d >= 146.25)
                {
                    return "SSE";

                }
                else if (d < 191.25 && d >= 168.75)
                {
                    return "S";
                }
                else if (d < 213.75 && d >= 191.25)
                {
                    return "SSW";

                }
                else if (d < 236.25 && d >= 213.75)
                {
                    return "SW";

                }
                else if (d < 258.75 && d >= 236.25)
                {
                    return "WSW";

                }
                else if (d < 281.25 && d >= 258.75)
                {
                    return "W";

                }
                else if (d < 303.75 && d >= 281.25)
                {
                    return "WNW";

                }
                else if (d < 326.25 && d >= 303.75)
                {
                    return "NW";

                }
                else if (d < 348.75 && d >= 326.25)
                {
                    return "NNW";

                }
                // Reached only when every comparison is false, as with NaN.
                return "NA";
            }
            catch
            {
                return "NA";
            }
        }

        /// <summary>
        /// For USA or Canada, looks up fixed coordinates for a 2–3 letter state, province or
        /// section code and writes the rounded bearing and distance to the user into the two
        /// labels; any exception, such as a null argument, is swallowed and leaves the labels as
        /// they were.
        /// </summary>
        public static void StateAndSectionLatLong(string s, string cntry, Label bearing, Label miles)
        {
            try
            {
                // Only the country is upper-cased; the code in s is matched case-sensitively
                // below, so "nd" finds no entry.
                cntry = cntry.ToUpper();
                if (cntry == "USA" || cntry == "CANADA")
                {
                    double dummy = 0;
                    // Numeric input is ignored, so a typed number never changes the labels.
                    if (double.TryParse(s, out dummy)) return;
                    // Codes must be 2 or 3 characters; anything else returns with the labels
                    // unchanged.
                    if (s.Length < 2 || s.Length > 3) return;
                    // 999 is the "not found" marker checked after the switch; no table entry uses
                    // it.
                    double lat = 999, lng = 999;
                    if ((s.Length > 1) && (s.Length < 4))
                    {
                        // Longitudes here are positive numbers and are passed to CalculateBearing
                        // and CalculateDistance alongside Variables.userLongitude as stored; some
                        // codes share one entry, such as MDC and MD, and PAC and HI.
                        switch (s)
                        {
                            case "AB":
                                lat = 55;
                                lng = 116;
                                break;
                            case "AK":
                                lat = 61.4;
                                lng = 148.9;
                                break;
                            case "AL":
                                lat = 32.3666;
                                lng = 86.3;
                                break;
                            case "AR":
                                lat = 34.74638;
                                lng = 92.2894;
                                break;
                            case "AZ":
                                lat = 33.4483;
                                lng = 112.0733;
                                break;
                            case "BC":
                                lat = 54;
                                lng = 124;
                                break;
                            case "CA":
                                lat = 38.58166;
                                lng = 121.49333;
                                break;
                            case "CO":
                                lat = 39.73916;
                                lng = 104.98416;
                                break;
                            case "CT":
                                lat = 41.76361;
                                lng = 72.6855;
                                break;
                            case "DC":
                                lat = 39;
                                lng = 77;
                                break;
                            case "DE":
                                lat = 39.15805;
                                lng = 75.52472;
                                break;
                            case "EB":
                                lat = 39;
                                lng = 122;
                                break;
                            case "EMA":
                                lat = 42.5;
                                lng = 71;
                                break;
                            case "ENY":
                                lat = 42.5;
                                lng = 74;
                                break;
                            case "EPA":
                                lat = 41;
                                lng = 75;
                                break;
                            case "EWA":
                                lat = 47.5;
                                lng = 119;
                                break;
                            case "FL":
                                lat = 30.438055;
                                lng = 84.28083;
                                break;
                            case "GA":
                                lat = 33.74888;
                                lng = 84.38805;
                                break;
                            case "GTA":
                                lat = 44;
                                lng = 80;
                                break;
                            case "IA":
                                lat = 41.60055;
                                lng = 93.60888;
                                break;
                            case "ID":
                                lat = 43.61361;
                                lng = 116.2025;
                                break;
                            case "IL":
                                lat = 39.8016;
                                lng = 89.64361;
                                break;
                            case "IN":
                                lat = 39.7683;
                                lng = 86.15805;
                                break;
                            case "KS":
                                lat = 39.048333;
                                lng = 95.67777;
                                break;
                            case "KY":
                                lat = 38.20083;
                                lng = 84.87333;
                                break;
                            case "LA":
                                lat = 30.45055;
                                lng = 91.15440;
                                break;
                            case "LAX":
                                lat = 34;
                                lng = 118;
                                break;
                            case "LB":
                                lat = 54;
                                lng = 61;
                                break;
                            case "MA":
                                lat = 42.35833;
                                lng = 71.06027;
                                break;
                            case "MAR":
                                lat = 46;
                                lng = 64;
                                break;
                            case "MB":
                                lat = 55;
                                lng = 97;
                                break;
                            case "MDC":
                            case "MD":
                                lat = 38.97833;
                                lng = 76.49250;
                                break;
                            case "ME":
                                lat = 44.3105;
                                lng = 69.78;
                                break;
                            case "MI":
                                lat = 42.73250;
                                lng = 84.55550;
                                break;
                            case "MN":
                                lat = 44.9444;
                                lng = 93.09305;
                                break;
                            case "MO":
                                lat = 38.57666;
                                lng = 92.1733;
                                break;
                            case "MS":
                                lat = 32.29861;
                                lng = 90.18472;
                                break;
                            case "MT":
                                lat = 46.592777;
                                lng = 112.03527;
                                break;
                            case "NB":
                                lat = 47;
                                lng = 66;
                                break;
                            case "NC":
                                lat = 35.77194;
                                lng = 78.63888;
                                break;
                            case "ND":
                                lat = 46.80833;
                                lng = 100.78333;
                                break;
                            case "NE":
                                lat = 40.8 ;
                                lng = 96.666666 ;
                                break;
                            case "NF":
                                lat = 48;
                                lng = 56;
                                break;
                            case "NFL":
                                lat = 30;
                                lng = 82.5;
                                break;
                            case "NH":
                                lat = 43.20805;
                                lng = 71.53805;
                                break;
                            case "NJ":
                                lat = 40.21694;
                                lng = 74.743333;
                                break;
                            case "NL":
                                lat = 55;
                                lng = 62;
                                break;
                            case "NLI":
                                lat = 40.75;
                                lng = 73;
                                break;
                            case "NM":
                                lat = 35.686944;
                                lng = 105.9372;
                                break;
                            case "NNJ":
                                lat = 40.75;
                                lng = 74.50;
                                break;
                            case "NNY":
                                lat = 44.50;
                                lng = 74.50;
                                break;
                            case "NS":
                                lat = 45;
                                lng = 64;
                                break;
                            case "NT":
                                lat = 62;
                                lng = 112;
                                break;
                            case "NTX":
                                lat = 34;
                                lng = 102;
                                break;
                            case "NU":
                                lat = 66;
                                lng = 94;
                                break;
                            case "NV":
                                lat = 39.163888;
                                lng = 119.7663;
                                break;
                            case "NWT":
                                lat = 64;
                                lng = 120;
                                break;
                            case "NY":
                                lat = 42.6525;
                                lng = 73.75666;
                                break;
                            case "OH":
                                lat = 39.96111;
                                lng = 82.99888;
                                break;
                            case "OK":
                                lat = 35.4675;
                                lng = 97.516111;
                                break;
                            case "ON":
                                lat = 52;
                                lng = 88;
                                break;
                            case "ONE":
                                lat = 44.5;
                                lng = 76;
                                break;
                            case "ONN":
                                lat = 52;
                                lng = 86;
                                break;
                            case "ONS":
                                lat = 44;
                                lng = 81.5;
                                break;
                            case "OR":
                                lat = 44.94305;
                                lng = 123.03388;
                                break;
                            case "ORG":
                                lat = 35;
                                lng = 116;
                                break;
                            case "PA":
                                lat = 40.27361;
                                lng = 76.88472;
                                break;
                            case "PAC":
                            case "HI":
                                lat = 21.1;
                                lng = 157.5;
                                break;
                            case "PE":
                                lat = 46.25;
                                lng = 63;
                                break;
                            case "PEI":
                                lat = 46.25;
                                lng = 63;
                                break;
                            case "PR":
                                lat = 18.25;
                                lng = 66.50;
                                break;
                            case "QC":
                                lat = 52;
                                lng = 74;
                                break;
                            case "RI":
                                lat = 41.823888;
                                lng = 71.413333;
                                break;
                            case "SB":
                                lat = 34.6;
                                lng = 120.5;
                                break;
                            case "SC":
                                lat = 34.000555;
                                lng = 81.035;
                                break;
                            case "SCV":
                                lat = 36.5;
                                lng = 121.600000;
                                break;
                            case "SD":
                                lat = 44.368333;
                                lng = 100.3505;
                                break;
                            case "SDG":
                                lat = 32.75;
                                lng = 118.25;
                                break;
                            case "SF":
                                lat = 37.75;
                                lng = 122.5;
                                break;
                            case "SFL":
                                lat = 26.5;
                                lng = 81;
                                break;
                            case "SJV":
                                lat = 38;
                                lng = 120;
                                break;
                            case "SK":
                                lat = 54;
                                lng = 105;
                                break;
                            case "SNJ":
                                lat = 39.5;
                                lng = 75;
                                break;
                            case "STX":
                                lat = 30;
                                lng = 97;
                                break;
                            case "SV":
                                lat = 40;
                                lng = 121;
                                break;
                            case "TN":
                                lat = 36.165833;
                                lng = 86.78444;
                                break;
                            case "TX":
                                lat = 30.266944;
                                lng = 97.74277;
                                break;
                            case "UT":
                                lat = 40.760833;
                                lng = 111.89027;
                                break;
                            case "VA":
                                lat = 37.553611;
                                lng = 77.46055;
                                break;
                            case "VI":
                                lat = 17.75;
                                lng = 64.75;
                                break;
                            case "VT":
                                lat = 44.26;
                                lng = 72.5758333;
                                break;
                            case "WA":
                                lat = 47.03805;
                                lng = 122.89944;
                                break;
                            case "WCF":
                                lat = 27.250000;
                                lng = 82.000000;
                                break;
                            case "WI":
                                lat = 43.07305;
                                lng = 89.40111;
                                break;
                            case "WMA":
                                lat = 42.50;
                                lng = 73;
                                break;
                            case "WNY":
                                lat = 43;
                                lng = 77.50;
                                break;
                            case "WPA":
                                lat = 41.00;
                                lng = 79.00;
                                break;
                            case "WTX":
                                lat = 33;
                                lng = 102;
                                break;
                            case "WV":
                                lat = 38.34972;
                                lng = 81.632777;
                                break;
                            case "WWA":
                                lat = 47.50;
                                lng = 122;
                                break;
                            case "WY":
                                lat = 41.14;
                                lng = 104.81972;
                                break;
                            case "YT":
                                lat = 63;
                                lng = 136;
                                break;
                        }
                    }

                    // An unknown code leaves both labels holding their previous text rather than
                    // clearing them.
                    if (lat != 999 && lng != 999)
                    {
                        // "N0" rounds to a whole number with the current culture's group
                        // separators; for example, 1234.6 becomes "1,235" under an English
                        // culture.
                        string bear = MainWorker.CalculateBearing(lat, lng, Variables.userLatitude, Variables.userLongitude).ToString("N0");
                        string miles1 = MainWorker.CalculateDistance(lat, lng, Variables.userLatitude, Variables.userLongitude).ToString("N0");
                        bearing.Text = "Bearing: " + bear;
                        miles.Text = "Miles: " + miles1;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Adds a purple pin for a spotted call at its country's stored coordinates; blank band and
        /// mode are worked out from the frequency. The country and prefix arguments are not read,
        /// and any exception, including a null argument, is swallowed.
        /// </summary>
        public static void PlotDXSpotsOnWorldMap(string call = "", string country = "", string prefix = "", string frequency = "", string band = "", string mode = "", string status = "")
        {
            try
            {
                if (TelvalinExtensions.IsWorldMapActive)
                {
                    // A spot needs both a call and a frequency; otherwise nothing is plotted.
                    if (call.Length > 0 && frequency.Length > 0)
                    {
                        // The returned index selects the latitude and longitude arrays below; -1
                        // means no prefix matched and the spot is dropped.
                        int i = CountryList.FindPrefixArrayIndexNumber(call);
                        if (i > -1)
                        {
                            // An explicitly passed band is kept; only an empty one is replaced
                            // with the band derived from the frequency text.
                            if (band.Length == 0) band = BandSectionStateLookup.BandFromFrequency(frequency);
                            string iconURL = "purple-pin.png";                          
                            if (mode.Length == 0)
                            {
                                double freq = 0;
                                double.TryParse(frequency, out freq);
                                // Unparseable frequency text leaves freq at 0 before mode
                                // detection, with "CW" passed as the default mode; both sidebands
                                // are reported as "SSB".
                                mode = RigInterface.DetermineMode(freq, "CW", DXFiltering.ReturnSubSegmentModesOnDXSpots);
                                if (mode == "LSB" || mode == "USB") mode = "SSB";
                            }

                            // The length check keeps Substring(0, 4) from throwing on short status
                            // text; for example, "needed" or "UNCONFIRMED" becomes "NEW!", while
                            // "New" is left as it is.
                            if (status.Length > 3)
                            {
                                if ((status.Substring(0, 4).ToUpper() == "NEED") || (status.Substring(0, 4).ToUpper() == "UNCO"))
                                {
                                    status = "NEW!";
                                }
                            }

                            // On 160 the marker carries an empty mode, even one that was passed in
                            // or just derived.
                            if (band == "160") mode = "";

                            iconURL = "purple-pin.png";
                            if (status == "NEW!") iconURL = "purple-pin-dot.png";

                            // The stored country longitude is negated for the map, and the
                            // marker's fade time is the configured number of minutes converted by
                            // CalcMilliseconds.
                            TelvalinExtensions.worldMap.AddMarker(CountryList.countryLatitude[i], (CountryList.countryLongitude[i] * -1), call, false, CalcMilliseconds(Variables.WorldMapPurplePinMinutesDuration), false, false, false, iconURL, null, null, frequency, band, mode, status);
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Adds a marker at caller-supplied coordinates, filling a blank frequency from the rig's
        /// current frequency text; nothing happens unless the map is active, and exceptions are
        /// swallowed.
        /// </summary>
        public static void PlotLocationOnWorldMap(double lat, double lng, string call, bool fly, long fadeOutDuration, bool isQTH = false, bool drawLineFromQTH = false, bool focusOnLine = false, string pinColor = "blue-pin.png", string freq = "", string band = "", string mode = "")
        {
            try
            {
                if (TelvalinExtensions.IsWorldMapActive)
                {
                    // The rig text is read first, so this marker still gets it; when the rig isn't
                    // being polled or is temporarily disabled, the text is then cleared, so later
                    // calls without a frequency get an empty one.
                    if (freq == "")
                    {
                        freq = RigInterface.strFrequency;
                        if (!RigInterface.PollingRig || RigInterface.TemporarilyDisableRigInterface)
                        {
                            RigInterface.strFrequency = "";
                        }
                    }
                    // The long fade duration is cast to int here.
                    TelvalinExtensions.worldMap.AddMarker(lat, lng, call, fly, (int)fadeOutDuration, isQTH, drawLineFromQTH, focusOnLine, pinColor, null, null, freq, band, mode, null);
                }
            }
            catch { }

        }

        /// <summary>
        /// Puts a blue pin on the map for every logged QSO whose call resolves to a country; does
        /// nothing if the map is not active.
        /// </summary>
        public static void PlotAllLoggedQSOsOnMap()
        {
            if (TelvalinExtensions.IsWorldMapActive)
            {
                for (int i = 0; i < QSOList.QSOlist.Count; i++)
                {
                    // Each QSO has its own try block, so one failed lookup or marker skips only
                    // that QSO.
                    try
                    {
                        int pfxIndex = 0, dxcc = 0; byte dxccstatus = 0;
                        // CountryLookup returns its results through the ref variables: pfxIndex
                        // indexes the coordinate arrays and dxccstatus reports the outcome.
                        CountryList.CountryLookup(QSOList.QSOlist[i].fldCall, CountryList.countryPrefix, CountryList.countryCounter, ref pfxIndex, ref dxcc, ref dxccstatus);
                        // Only a status of 1 produces a marker; every other value skips the QSO.
                        if (dxccstatus == 1)
                        {
                            TelvalinExtensions.worldMap.AddMarker(CountryList.countryLatitude[pfxIndex], (CountryList.countryLongitude[pfxIndex] * -1), QSOList.QSOlist[i].fldCall, false, 0, false, false, false, "blue-pin.png",
                                null, null, QSOList.QSOlist[i].fldFrequency, QSOList.QSOlist[i].fldBand, QSOList.QSOlist[i].fldMode, null);
                        }
                    }
                    catch { }
                }
            }
        }



        /// <summary>
        /// Converts minutes to whole milliseconds for marker fade times.
        /// </summary>
        public static int CalcMilliseconds(double minutes)
        {
            try
            {
                // For example, 1.5 minutes gives 1.5 × 60 × 1000 = 90000; fractional milliseconds
                // are truncated toward zero.
                int milliseconds = (int)((minutes * 60) * 1000);
                return milliseconds;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Makes a form remember its size and position in a per-form XML file under the user
        /// settings folder, and optionally rescales its controls when the user resizes it. It must
        /// be called before the form loads, because the restore step is hooked to Load.
        /// </summary>
        public static void EnableStatefulFormResize(Form f, bool enableFormControlResize = true)
        {
            // The form's Name forms the settings file name (for example, "Log" becomes "Log.xml"),
            // so an empty name would make every such form share one file.
            if (string.IsNullOrEmpty(f.Name))
            {
                throw new Exception("Form name is required for stateful form resizing");
            }

            // On Load, the stored layout is applied through FormResize.Resize2 with the fixed size
            // arguments shown.
            f.Load += delegate (object sender, EventArgs args)
            {
                FormResize.Resize2(f, 960, 480, MainWorker.userPathSettings + "\\" + f.Name + ".xml", true, 1920, 1040, false, 0, true, true);
            };

            // Saving on FormClosed means a form that is hidden but never closed keeps its last
            // saved layout.
            f.FormClosed += delegate (object sender, FormClosedEventArgs args)
            {
                FormResize.SaveFormLocationAndSize(f, MainWorker.userPathSettings + "\\" + f.Name + ".xml", false);
            };

            // The control-resize hooks are added only when requested; the Load and close handlers
            // above are always attached.
            if (enableFormControlResize)
            {
                f.ResizeBegin += delegate (object sender, EventArgs args)
                {
                    FormResize.UserManualResizeBegin(f);
                };

                f.ResizeEnd += delegate (object sender, EventArgs args)
                {
                    FormResize.UserManualResizeEnd(f, true, true, false, true);
                };
            }
        }

        public static void DisplayHelpAbout()
        {
            MessageBox.Show("FENVIDEX's NDQP Contest Log (Out of State) version " + Constants.ProgramVersion + " (Copyright, " +
                MainWorker.Copyright + ").\r\n\r\nWritten by:\r\n\r\nPat Sample - FENVIDEX\r\nRobin Sample - X0ABC\r\n\r\n" +
                "Please see Help > Third Party Acknowledgements for additional accreditations.\r\n\r\n" +
                "If you find this program useful, please tell a friend about it!\r\n\r\nThanks for using FENVIDEX Software!\r\n\r\nwww.contestlog.example",
                "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Posts the score snapshot as JSON to the given endpoint and returns either
        /// "&lt;number&gt;: &lt;status name&gt;" followed by a blank line and the response body, or
        /// the exception message; it never throws to the caller.
        /// </summary>
        public static async Task<string> SendScoreToHamDash(HamDashScorePOST data, string endpoint = "https://hamdash.example/api/standing")
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // Newtonsoft serializes the public fields, including nested Operator, Club and
                    // LastQSO, using their field names as JSON keys.
                    var post_data = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                    // The API key is sent as a custom "apikey" request header on this client only.
                    client.DefaultRequestHeaders.Add("apikey", "YOUR_HAMDASH_API_KEY");
                    // PostAsync does not throw on HTTP error codes, so a rejected post still
                    // reaches the formatted return below.
                    var result = await client.PostAsync(endpoint, post_data);
                    string code = ((int)result.StatusCode).ToString();
                    string statusCode = result.StatusCode.ToString();
                    string message = await result.Content.ReadAsStringAsync();
                    // For example, a 201 reply gives "201: Created" followed by a blank line and
                    // the server's body text.
                    return code + ": " + statusCode + "\r\n\r\n" + message;
                }
            }
            catch (Exception ex)
            {
                // Network or serialization failures come back only as the message text, so callers
                // can't tell them apart from a reply by type.
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the 64-character lowercase hex SHA-256 of the UTF-8 bytes of data;
        /// Encoding.GetBytes throws if data is null.
        /// </summary>
        public static string ComputeSha256Hash(string data)
        {
            // Create a SHA256
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(data));

                // Convert byte array to a string
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // "x2" gives two lowercase digits with a leading zero, so byte 10 becomes "0a"
                    // and every byte adds exactly two characters.
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }


        /// <summary>
        /// Reads a log file, computes its hash and Base64 body, and posts them as JSON to the test
        /// or live submission endpoint. It returns "&lt;number&gt;: &lt;status name&gt;" or the
        /// exception message for failures during the post.
        /// </summary>
        public static async Task<string> UploadLogToSCP(string filepath, bool useTestURL)
        {
            SCPPostBody body = new SCPPostBody();
            string urlCall, hashString;
            // This read is outside the try block, so a missing or unreadable file throws to the
            // caller instead of returning a message.
            string logText = File.ReadAllText(filepath, Encoding.UTF8);

            // The branch chooses the URL, the Timestamp and the text prepended to the log before
            // hashing.
            if (useTestURL)
            {
                urlCall = "https://www.supercheckpartial.com/api/v1/testcabsubmit";
                body.Timestamp = "2022-03-07 00:01:02";
                // The test prefix is the Logger value followed by the fixed Timestamp.
                hashString = ComputeSha256Hash(body.Logger + body.Timestamp);
            }
            else
            {
                urlCall = "https://www.supercheckpartial.com/api/v1/cabsubmit";
                body.Timestamp = "2022-03-07 17:43:20";
                byte[] part1 = Encoding.UTF8.GetBytes("SCP_SECRET_PART1");
                byte[] part2 = Encoding.UTF8.GetBytes("SCP_SECRET_PART2");
                byte[] part3 = Encoding.UTF8.GetBytes("SCP_SECRET_PART3");
                // The live prefix is the text of three byte arrays decoded back to strings and
                // joined in order; changing that order changes the hash.
                hashString = Encoding.UTF8.GetString(part1) + Encoding.UTF8.GetString(part2) + Encoding.UTF8.GetString(part3);
            }

            // The hash covers the prefix plus the exact file text, so any change to the file, even
            // whitespace, gives a different value.
            body.Hash = ComputeSha256Hash(hashString + logText);
            // The text is encoded as UTF-8 again before Base64, so the body carries the same text
            // that was hashed.
            body.File = Convert.ToBase64String(Encoding.UTF8.GetBytes(logText));
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    var post_data = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    // StringContent sets "application/json; charset=utf-8"; clearing and re-adding
                    // the header without validation sends plain "application/json" with no
                    // charset.
                    post_data.Headers.Clear();
                    post_data.Headers.TryAddWithoutValidation("content-type", "application/json");
                    // The Logger value doubles as the User-Agent.
                    client.DefaultRequestHeaders.Add("User-Agent", body.Logger);

                    var result = await client.PostAsync(urlCall, post_data);
                    // Only the status is returned; the response body is never read.
                    string message = ((int)result.StatusCode).ToString() + ": " + result.StatusCode.ToString();

                    return message;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }


        /// <summary>
        /// Writes the bytes to the console as C# array-initializer text; for example, { 1, 2 }
        /// prints "new byte[] { 1, 2, }", with a trailing comma after the last value.
        /// </summary>
        public static void PrintByteArray(byte[] bytes)
        {
            var sb = new StringBuilder("new byte[] { ");
            foreach (var b in bytes)
            {
                // Each byte is written as an unsigned decimal number.
                sb.Append(b + ", ");
            }
            sb.Append("}");
            Console.WriteLine(sb.ToString());
        }
    }
}
