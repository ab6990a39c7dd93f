/*
 * Shrinks every control on a form by ControlSizeToForm (0.12 by default) to free room for a
 * ListView along the bottom, and scales them back when the list is hidden. Callers must set f and
 * c first. The two methods undo each other only when they are called alternately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class ResizeDXSpotting
    {
        public static Form f;
        public static ListView c;
        public static float ControlSizeToForm = 0.12f;
        // Not only should we resize the DXList, we should resize all controls to accommodate.
        public static void ResizeForDXSpotting()
        {
            f.Visible = false;
            foreach (Control _c in f.Controls)
            {
                try
                {
                    _c.Font = new System.Drawing.Font(_c.Font.Name, _c.Font.Size * (1 - ControlSizeToForm), _c.Font.Style, _c.Font.Unit);
                    // The factor 0.88 turns a height of 25 into 22, a top of 200 into 176, and a
                    // 10 pt font into 8.8 pt.
                    _c.Height = Convert.ToInt32(_c.Height * (1 - ControlSizeToForm));
                    _c.Top = Convert.ToInt32(_c.Top * (1 - ControlSizeToForm));
                }
                catch { }
            }
            // The list takes 12% of the client height, sits 5 px above the bottom edge, and spans
            // 98.8% of the width from a 0.6% margin. A client area 600 px high gives a list 72 px
            // high at top 523.
            c.Height = Convert.ToInt32(f.ClientSize.Height * (ControlSizeToForm));
            c.Top = f.ClientSize.Height - c.Height - 5;
            c.Width = Convert.ToInt32(f.ClientSize.Width * 0.988);
            c.Left = Convert.ToInt32(f.ClientSize.Width * 0.006);
            c.HideSelection = true;
            c.Visible = true;
            f.Visible = true;
        }

        public static void ResizeForNODXSpotting()
        {
            f.Visible = false;
            foreach (Control _c in f.Controls)
            {
                try
                {
                    // Dividing by 0.88 restores the sizes. Heights and tops were rounded to whole
                    // pixels, so a value can end up one pixel off its start.
                    _c.Font = new System.Drawing.Font(_c.Font.Name, _c.Font.Size / (1 - ControlSizeToForm), _c.Font.Style, _c.Font.Unit);
                    _c.Height = Convert.ToInt32(_c.Height / (1 - ControlSizeToForm));
                    _c.Top = Convert.ToInt32(_c.Top / (1 - ControlSizeToForm));
                }
                catch { }
            }
            c.Visible = false;
            f.Visible = true;
        }
    }
}
