/*
 * Holds DX spot records in one static list that any code in the process can reach. Each record
 * keeps one DateTime and stores every other value as a string, frequency, bearing and distance
 * included.
 */
using System;
using System.Collections.Generic;

namespace ZalleDor
{
    public class DXSpotsList
    {
        public static List<VariablesDXSpotRecord> DXSpotslist = new List<VariablesDXSpotRecord>();
    }

    public class VariablesDXSpotRecord
    {
        public DateTime dxDateTimeUTC;
        public string dxCall;
        public string dxFrequency;
        public string dxQTH;
        public string dxStatus;
        public string dxComments;
        public string dxFrom;

        public string dxPrefix;
        public string dxDateTime2;
        public string dxContinent;
        public string dxBearing;
        public string dxDistance;
        public string dxCQZone;
        public string dxITUZone;
    }
}
