/*
 * Gray-line window: a plain equirectangular world (latitude/longitude grid, no coastlines) with
 * the night side shaded from the sun's position at the current UTC time. Full daylight and full
 * night (sun more than 18 degrees below the horizon) are flat colours, and the twilight between
 * them, the gray line, is a gradient. The sub-solar point and the user's QTH are marked. The map
 * is redrawn at each new UTC minute. The constructor shows the window itself (the caller keeps no
 * reference), and the static IsActive tells the settings save whether to reopen it next start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalleDor
{
    public class SolarTerminatorForm : Form
    {
        /// <summary>
        /// The window opened last; opening another one closes it.
        /// </summary>
        private static SolarTerminatorForm current;

        private IContainer components;

        private Timer timer1;

        /// <summary>
        /// The shaded map at the size of mapRect, rebuilt on each tick and when the size changes.
        /// </summary>
        private Bitmap mapImage;

        private DateTime mapTimeUtc;

        private double sunDeclination;

        private double sunLongitude;

        /// <summary>
        /// True while a gray-line window is open and visible (saved as
        /// GrayLineMapActiveOnForm1Close).
        /// </summary>
        public static bool IsActive
        {
            get
            {
                return current != null && !current.IsDisposed && current.Visible;
            }
        }

        public SolarTerminatorForm(Form owner)
        {
            InitializeComponent();
            if (IsActive)
            {
                current.Close();
            }
            current = this;
            MiscellaneousFunctions.EnableStatefulFormResize(this);
            if (owner != null && !owner.IsDisposed)
            {
                Owner = owner;
            }
            UpdateSun();
            Show();
        }

        /// <summary>
        /// Sun position for a UTC time, from the low-precision solar coordinates of the
        /// Astronomical Almanac (good to about 0.01 degree): declination in degrees (north
        /// positive) and the longitude where the sun is overhead (east positive, -180 to 180).
        /// That longitude is where apparent solar time is noon, 15 degrees per hour from
        /// Greenwich, corrected by the equation of time.
        /// </summary>
        private static void SunPosition(DateTime utc, out double declination, out double subSolarLongitude)
        {
            double n = (utc - new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc)).TotalDays;
            double meanLongitude = Normalize360(280.460 + 0.9856474 * n);
            double meanAnomaly = ToRadians(Normalize360(357.528 + 0.9856003 * n));
            double eclipticLongitude = ToRadians(meanLongitude + 1.915 * Math.Sin(meanAnomaly) + 0.020 * Math.Sin(2.0 * meanAnomaly));
            double obliquity = ToRadians(23.439 - 0.0000004 * n);
            declination = ToDegrees(Math.Asin(Math.Sin(obliquity) * Math.Sin(eclipticLongitude)));
            double rightAscension = Normalize360(ToDegrees(Math.Atan2(Math.Cos(obliquity) * Math.Sin(eclipticLongitude), Math.Cos(eclipticLongitude))));
            // Equation of time in degrees (4 minutes each): apparent minus mean solar time.
            double equationOfTime = Normalize180(meanLongitude - rightAscension);
            double utcHours = utc.TimeOfDay.TotalHours;
            subSolarLongitude = Normalize180(15.0 * (12.0 - utcHours) - equationOfTime);
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        private static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        private static double Normalize360(double degrees)
        {
            degrees %= 360.0;
            return degrees < 0.0 ? degrees + 360.0 : degrees;
        }

        private static double Normalize180(double degrees)
        {
            degrees = Normalize360(degrees);
            return degrees >= 180.0 ? degrees - 360.0 : degrees;
        }

        private void UpdateSun()
        {
            DateTime now = DateTime.UtcNow;
            mapTimeUtc = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, DateTimeKind.Utc);
            SunPosition(now, out sunDeclination, out sunLongitude);
            Text = "Gray Line  -  " + mapTimeUtc.ToString("yyyy-MM-dd HH:mm") + " UTC";
            if (mapImage != null)
            {
                mapImage.Dispose();
                mapImage = null;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The next tick is set just after the next minute starts.
            DateTime now = DateTime.UtcNow;
            timer1.Interval = 60000 - (now.Second * 1000 + now.Millisecond) + 200;
            UpdateSun();
            Invalidate();
        }

        /// <summary>
        /// The largest 2:1 rectangle centred in the client area.
        /// </summary>
        private Rectangle MapRectangle()
        {
            int width = ClientSize.Width;
            int height = ClientSize.Height;
            if (width > height * 2)
            {
                width = height * 2;
            }
            else
            {
                height = width / 2;
            }
            return new Rectangle((ClientSize.Width - width) / 2, (ClientSize.Height - height) / 2, Math.Max(width, 1), Math.Max(height, 1));
        }

        private void SolarTerminatorForm_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = MapRectangle();
            if (mapImage == null || mapImage.Width != r.Width || mapImage.Height != r.Height)
            {
                if (mapImage != null)
                {
                    mapImage.Dispose();
                }
                mapImage = DrawMap(r.Width, r.Height);
            }
            e.Graphics.DrawImageUnscaled(mapImage, r.Location);
        }

        private Bitmap DrawMap(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            ShadeDayAndNight(bmp);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                DrawGrid(g, width, height);
                DrawMarkers(g, width, height);
            }
            return bmp;
        }

        /// <summary>
        /// Colours every pixel by the sun's altitude there: sin(altitude) = sin(lat) sin(dec) +
        /// cos(lat) cos(dec) cos(lon - sun longitude). Day above 0 degrees, night below -18.
        /// </summary>
        private void ShadeDayAndNight(Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            Color day = Color.FromArgb(150, 196, 232);
            Color night = Color.FromArgb(14, 26, 60);
            double sinDec = Math.Sin(ToRadians(sunDeclination));
            double cosDec = Math.Cos(ToRadians(sunDeclination));
            double[] cosHourAngle = new double[width];
            for (int x = 0; x < width; x++)
            {
                double lon = -180.0 + (x + 0.5) * 360.0 / width;
                cosHourAngle[x] = Math.Cos(ToRadians(lon - sunLongitude));
            }
            int[] pixels = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                double lat = 90.0 - (y + 0.5) * 180.0 / height;
                double a = Math.Sin(ToRadians(lat)) * sinDec;
                double b = Math.Cos(ToRadians(lat)) * cosDec;
                for (int x = 0; x < width; x++)
                {
                    double altitude = ToDegrees(Math.Asin(Math.Max(-1.0, Math.Min(1.0, a + b * cosHourAngle[x]))));
                    double dark = altitude >= 0.0 ? 0.0 : (altitude <= -18.0 ? 1.0 : -altitude / 18.0);
                    int red = (int)(day.R + (night.R - day.R) * dark);
                    int green = (int)(day.G + (night.G - day.G) * dark);
                    int blue = (int)(day.B + (night.B - day.B) * dark);
                    pixels[y * width + x] = (255 << 24) | (red << 16) | (green << 8) | blue;
                }
            }
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(pixels, y * width, IntPtr.Add(data.Scan0, y * data.Stride), width);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
        }

        private static float XFromLongitude(double lon, int width)
        {
            return (float)((lon + 180.0) / 360.0 * width);
        }

        private static float YFromLatitude(double lat, int height)
        {
            return (float)((90.0 - lat) / 180.0 * height);
        }

        /// <summary>
        /// Lines every 30 degrees with their labels; the equator and the Greenwich meridian are
        /// drawn stronger.
        /// </summary>
        private void DrawGrid(Graphics g, int width, int height)
        {
            using (Pen pen = new Pen(Color.FromArgb(90, 255, 255, 255), 1f))
            using (Pen strongPen = new Pen(Color.FromArgb(160, 255, 255, 255), 1f))
            using (Font font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0))
            using (Brush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
            {
                for (int lon = -150; lon <= 150; lon += 30)
                {
                    float x = XFromLongitude(lon, width);
                    g.DrawLine(lon == 0 ? strongPen : pen, x, 0f, x, height);
                    string label = lon == 0 ? "0" : Math.Abs(lon) + (lon < 0 ? "W" : "E");
                    g.DrawString(label, font, brush, x + 2f, height - 16f);
                }
                for (int lat = -60; lat <= 60; lat += 30)
                {
                    float y = YFromLatitude(lat, height);
                    g.DrawLine(lat == 0 ? strongPen : pen, 0f, y, width, y);
                    string label = lat == 0 ? "0" : Math.Abs(lat) + (lat < 0 ? "S" : "N");
                    g.DrawString(label, font, brush, 2f, y + 1f);
                }
            }
        }

        /// <summary>
        /// The sun at the sub-solar point and the QTH (Variables.userLongitude is west positive).
        /// </summary>
        private void DrawMarkers(Graphics g, int width, int height)
        {
            float sx = XFromLongitude(sunLongitude, width);
            float sy = YFromLatitude(sunDeclination, height);
            g.FillEllipse(Brushes.Yellow, sx - 7f, sy - 7f, 14f, 14f);
            using (Pen sunPen = new Pen(Color.Orange, 2f))
            {
                g.DrawEllipse(sunPen, sx - 7f, sy - 7f, 14f, 14f);
            }
            double qthLongitude = Normalize180(-Variables.userLongitude);
            float qx = XFromLongitude(qthLongitude, width);
            float qy = YFromLatitude(Variables.userLatitude, height);
            g.FillEllipse(Brushes.Red, qx - 4f, qy - 4f, 8f, 8f);
            g.DrawEllipse(Pens.White, qx - 4f, qy - 4f, 8f, 8f);
            using (Font font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0))
            {
                if (!string.IsNullOrEmpty(Variables.userCall))
                {
                    g.DrawString(Variables.userCall, font, Brushes.White, qx + 6f, qy - 8f);
                }
                string sunText = "Sun overhead " + Math.Abs(sunDeclination).ToString("0.0") + (sunDeclination < 0.0 ? "S " : "N ")
                    + Math.Abs(sunLongitude).ToString("0.0") + (sunLongitude < 0.0 ? "W" : "E")
                    + "   " + mapTimeUtc.ToString("HH:mm") + " UTC";
                SizeF size = g.MeasureString(sunText, font);
                using (Brush back = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                {
                    g.FillRectangle(back, width - size.Width - 10f, 4f, size.Width + 6f, size.Height + 2f);
                }
                g.DrawString(sunText, font, Brushes.White, width - size.Width - 7f, 5f);
            }
        }

        private void SolarTerminatorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (mapImage != null)
                {
                    mapImage.Dispose();
                    mapImage = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer1 = new Timer(this.components);
            base.SuspendLayout();
            DateTime now = DateTime.UtcNow;
            this.timer1.Interval = 60000 - (now.Second * 1000 + now.Millisecond) + 200;
            this.timer1.Enabled = true;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(40, 40, 40);
            base.ClientSize = new Size(960, 480);
            this.DoubleBuffered = true;
            this.Font = new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.MinimumSize = new Size(320, 200);
            base.Name = "SolarTerminatorForm";
            base.ResizeRedraw = true;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Gray Line";
            base.Paint += new PaintEventHandler(this.SolarTerminatorForm_Paint);
            base.FormClosed += new FormClosedEventHandler(this.SolarTerminatorForm_FormClosed);
            base.ResumeLayout(false);
        }
    }
}
