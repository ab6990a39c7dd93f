/*
 * Holds the station list shared by the network code: one entry per station, with its last reported
 * band, mode and receive time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public class VariablesNetworkList
    {
        public string fldStationIP;
        public string fldStationName;
        public string fldBand;
        public string fldMode;
        public DateTime fldDateTime;
    }

    public class NetworkList
    {
        public static List<VariablesNetworkList> Networklist = new List<VariablesNetworkList>();

    }
}
