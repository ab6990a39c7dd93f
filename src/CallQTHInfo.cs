using System;
using System.Linq;

namespace ZalleDor
{
    public class CallQTHInfo
    {
        public string call = "";
        public string grid = "";
        public string continent = "";
        public string country = "";
        public string CQZone = "";
        public string ITUZone = "";
        public string prefix = "";
        public string state = "";

        public double bearing;      // variables used for distance calculation
        public double miles;        //  and bearing calculation

        public bool indexingNow = false;            //   true when indexing is in progress

        
        public bool continentConfirmed = false;
        public bool countryConfirmed = false;
        public bool CQZoneConfirmed = false;
        public bool ITUZoneConfirmed = false;
        public bool prefixConfirmed = false;
        public bool gridConfirmed = false;

        public double callDaysSinceLastWorked = 0;                    //    days since last worked on this band/mode (9999 if not worked before)
        public byte callConfirmationStatus = 0;    //    0/1/2/3 (0 = not worked, 1 = worked but not cfm, 2 = direct cfm, 3 = cfm from other source (lotw or eqsl but processed in a log file)

        public bool LoTWUser = false;              //    true if this call is a recent and active LoTW user
        public byte stateConfirmed = 0;             //    highest contact for this call/state (0,1,2,3)
        public DateTime LastDecodeDate = DateTime.MinValue;
        public DateTime LastQSODate = DateTime.MinValue;
        public byte Highlighted = 0;       // scan purple override
        public int MainLogListIndexNumber = -1;     // used by ADIF to record the position of the matching QSO record
        public bool WatchListStatus = false;       // used by the BandMap to track if a call is on the WatchList

    }
}
