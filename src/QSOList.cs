/*
 * Holds contact records in two static lists, a main one and a temporary one, and defines the
 * record they share. VariablesQSORecord stores almost every value as a string; only its key is an
 * int and its points a double. A read-only integer indexer lets callers read fields by number
 * instead of by name, in a fixed order that starts with the key.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    /// <summary>
    /// A second static list of the same record type, kept apart from QSOlist. Both start empty and
    /// can be reached from any code.
    /// </summary>
    public class QSOListTemp
    {
        public static List<VariablesQSORecord> QSOlistTemp = new List<VariablesQSORecord>();
    }
    public class QSOList
    {
        public static List<VariablesQSORecord> QSOlist = new List<VariablesQSORecord>();
    }

    /// <summary>
    /// One contact as public fields. They are strings throughout except fldPrimaryKey (int) and
    /// fldPoints (double); the date and both times are kept as text as well.
    /// </summary>
    public class VariablesQSORecord
    {
        public string fldAge;
        public string fldARCI;
        public string fldBand;
        public string fldCall;
        public string fldCategory;
        public string fldCheck;
        public string fldComments;
        public string fldComputerName;
        public string fldContestID;
        public string fldContinent;
        public string fldCountryWorked;
        public string fldCountryDXCC;
        public string fldCountyR;
        public string fldCountyS;
        public string fldCQZone;
        public string fldClass;
        public string fldFists;
        public string fldFrequency;
        public string fldFuture1;
        public string fldFuture2;
        public string fldGridR;
        public string fldGridS;
        public string fldIARUZone;
        public string fldInitials;
        public string fldIOTA;
        public string fldITUZone;
        public string fldLightHouse;
        public string fldMode;
        public string fldModeContest;
        public string fldNameR;
        public string fldNameS;
        public string fldOperator;
        public string fldOther1;
        public string fldOther2;
        public string fldOther3;
        public string fldOther4;
        public string fldOther5;
        public string fldOther6;
        public string fldOther7;
        public string fldOther8;
        /// <summary>
        /// The only int field. The indexer returns it boxed at index 0.
        /// </summary>
        public int fldPrimaryKey;
        /// <summary>
        /// The only double field, returned boxed at index 42. Casting that object straight to
        /// string would throw InvalidCastException.
        /// </summary>
        public double fldPoints;
        public string fldPower;
        public string fldPrecedence;
        public string fldPrefix;
        public string fldPropMode;
        public string fldQSLConfByR;
        public string fldQSLConfByS;
        public string fldQSLR;
        public string fldQSLS;
        public string fldQTHGroup;
        public string fldRstR;
        public string fldRstS;
        public string fldSatName;
        public string fldSection;
        public string fldSerialNoR;
        public string fldSerialNoS;
        public string fldSPC;
        public string fldSPCNum;
        public string fldState;
        public string fldStation;
        public string fldTenTen;
        public string fldTransmitterID;


        /// <summary>
        /// The date and both times are plain text, not DateTime values, so no parsing or validation
        /// happens here.
        /// </summary>
        public string fldDateStr;
        public string fldTimeOnStr;
        public string fldTimeOffStr;


        /// <summary>
        /// Read-only positional access to 65 fields, indices 0 to 64. Index 0 is the key, and 1 to
        /// 64 follow the field names in alphabetical order, ignoring case. Indexes out of range,
        /// negatives included, return null instead of throwing. fldTimeOnStr has no index, so it
        /// must be read by name.
        /// </summary>
        public object this[int index]
        {
            get
            {
                // Results come back as objects. For example, this[4] gives fldCall as a string
                // (null if never set) and this[42] gives a boxed double. Adding a field means
                // adding a case, and inserting one mid-list shifts every later index for existing
                // callers.
                switch (index)
                {
                    case 0: return fldPrimaryKey;
                    case 1: return fldAge;
                    case 2: return fldARCI;
                    case 3: return fldBand;
                    case 4: return fldCall;
                    case 5: return fldCategory;
                    case 6: return fldCheck;
                    case 7: return fldClass;
                    case 8: return fldComments;
                    case 9: return fldComputerName;
                    case 10: return fldContestID;
                    case 11: return fldContinent;
                    case 12: return fldCountryDXCC;
                    case 13: return fldCountryWorked;
                    case 14: return fldCountyR;
                    case 15: return fldCountyS;
                    case 16: return fldCQZone;
                    // The date string sits at 17 by alphabetical position, between fldCQZone and
                    // fldFists.
                    case 17: return fldDateStr;
                    case 18: return fldFists;
                    case 19: return fldFrequency;
                    case 20: return fldFuture1;
                    case 21: return fldFuture2;
                    case 22: return fldGridR;
                    case 23: return fldGridS;
                    case 24: return fldIARUZone;
                    case 25: return fldInitials;
                    case 26: return fldIOTA;
                    case 27: return fldITUZone;
                    case 28: return fldLightHouse;
                    case 29: return fldMode;
                    case 30: return fldModeContest;
                    case 31: return fldNameR;
                    case 32: return fldNameS;
                    case 33: return fldOperator;
                    case 34: return fldOther1;
                    case 35: return fldOther2;
                    case 36: return fldOther3;
                    case 37: return fldOther4;
                    case 38: return fldOther5;
                    case 39: return fldOther6;
                    case 40: return fldOther7;
                    case 41: return fldOther8;
                    case 42: return fldPoints;
                    case 43: return fldPower;
                    case 44: return fldPrecedence;
                    case 45: return fldPrefix;
                    case 46: return fldPropMode;
                    case 47: return fldQSLConfByR;
                    case 48: return fldQSLConfByS;
                    case 49: return fldQSLR;
                    case 50: return fldQSLS;
                    case 51: return fldQTHGroup;
                    case 52: return fldRstR;
                    case 53: return fldRstS;
                    case 54: return fldSatName;
                    case 55: return fldSection;
                    case 56: return fldSerialNoR;
                    case 57: return fldSerialNoS;
                    case 58: return fldSPC;
                    case 59: return fldSPCNum;
                    case 60: return fldState;
                    case 61: return fldStation;
                    case 62: return fldTenTen;
                    case 63: return fldTimeOffStr;
                    case 64: return fldTransmitterID;
                    default: return null;
                }
            }
        }
    }
}
