using System.Collections.Generic;
using System.Drawing;

namespace ZalleDor
{
    public class MonitorList
    {
        public MonitorList()
        {

        }
        public static List<VariablesMonitorList> Monitorlist = new List<VariablesMonitorList>();
    }

    public class VariablesMonitorList
    {
        public string deviceName;
        public string bounds;
        public string type;
        public Rectangle workingArea;
        public string primaryScreen;
        public int X;
        public int Y;
        public int width;
        public int height;
        public int workingAreaX;
        public int workingAreaY;
        public int workingAreaWidth;
        public int workingAreaHeight;
    }
}
