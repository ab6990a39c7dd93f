using System.Collections.Generic;

namespace ZalleDor
{
    public class FormList
    {
        public FormList()
        {

        }
        public static List<VariablesFormList> Formlist = new List<VariablesFormList>();
    }

    public class VariablesFormList
    {
        public string formName;
        public int originalWidth;
        public int originalHeight;
        public int FormStartingClientSizeWidth;
        public int FormStartingClientSizeHeight;
        public int ManualFormStartingResizeClientSizeWidth;
        public int ManualFormStartingResizeClientSizeHeight;
        public double currentFontScale;
        public int refScreenWorkingAreaWidth;
        public int refScreenWorkingAreaHeight;
        public bool ForceFullSize;
        public int fontBehavior;
        public bool KeepHeightWidthRatioIfNotFullScreen;
        public bool ForceNormalFontSize;
        public string pathToSettingsLocationFile;
        public int LastUsedLeft = -99999;
        public int LastUsedTop = -99999;
        public int LastUsedWidth = -1;
        public int LastUsedHeight = -1;
        public int LastUsedMonitorWidth = -1;
        public int LastUsedMonitorHeight = -1;
    }
}
