/*
 * Holds the default serial settings and the frequency and mode queries for each rig name.
 * RigInterface.LoadRigSettings fills the shared list.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace ZalleDor
{
    public class RigList
    {
        public static List<RigListSettings> Riglist = new List<RigListSettings>();
    }
    public class RigListSettings
    {
        public string RigName;
        public int baudRate;
        public string parity;
        public string stopBits;
        public int dataBits;
        public string readFrequencyCommand;
        public string readModeCommand;
        public bool ConvertToHex;
    }
}
