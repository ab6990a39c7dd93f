using System.Windows.Forms;

namespace ZalleDor
{
    public static class GroupBoxItemSpace
    {
        public static void GroupBoxCenterControlsHorizontally(Control c)
        {
            int n = 1;
            for (int i = c.Controls.Count - 1; i > -1; i--)
            {
                double xValue = c.Width * ((double)n / (c.Controls.Count + 1d));
                c.Controls[i].Left = (int)(xValue - c.Controls[i].Width / 2d);
                n++;
            }
        }
    }
}
