using System.Windows.Forms;

namespace ZalleDor
{
    public class WorldMap : Form
    {
        public WorldMap(Form owner, double lat, double lng) { }
        public void AddMarker(double lat, double lng, string call, bool fly, int fadeOutMs, bool isQTH, bool drawLineFromQTH, bool focusOnLine, string iconFile, object a, object b, string frequency, string band, string mode, string status) { }
        public void SetIcon(string call, string iconFile) { }
    }
    public class SolarTerminatorForm : Form
    {
        public SolarTerminatorForm(Form owner) { }
        public static bool IsActive { get { return false; } }
    }
    public class frmViewText : Form { public frmViewText(string text, string title, bool a) { } }
    public class frmSetupDownloader : Form { public frmSetupDownloader(string newVersion, string newName, string minAllow, string downloadLink) { } }
    public class frmZoomSettings : Form { public double upper, lower; }
    public class frmDXFilterSettings : Form { }
}
