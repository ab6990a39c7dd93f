using System.Windows.Forms;

namespace ZalleDor
{
    public static class FormResize
    {
        public static void Resize(Form f, int minWidth, int minHeight, int width, int height, bool resize_both = true, bool resize_child_controls = true, string settingsPath = "", bool null_size = false) { }
        public static void Resize2(Form f, int width, int height, string settingsPath, bool resizeChildControls, int refScreenWidth, int refScreenHeight, bool forceFullSize, int fontBehavior, bool keepHeightWidthRatio, bool forceNormalFontSize) { }
        public static void OpenFormLocationAndSize(Form f, string settingsPath, bool a = true, bool b = true, bool c = true, bool d = true, int e = 0) { }
        public static void SaveFormLocationAndSize(Form f, string settingsPath, bool a = true) { }
        public static void UserManualResizeBegin(Form f) { }
        public static void UserManualResizeEnd(Form f, bool horizontal, bool vertical, bool a = false, bool b = true) { }
        public static void FormMaximizeButtonEvent(Form f, MouseButtons buttons, bool a, bool b, bool c) { }
        public static void FormDoubleClickEvent(Form f, bool a) { }
        public static void MakeFormPercentageSmaller(Form f, double percent, bool a) { }
    }
}
