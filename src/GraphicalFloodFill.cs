using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZalleDor
{
    class GraphicalFloodFill
    {
        public class MapFill
        {
            static Stack stack = new Stack();

            static bool CheckPixel(Point pos, BitmapData bmd)
            {
                return (pos.X > -1 && pos.Y > -1 && pos.X < bmd.Width && pos.Y < bmd.Height);
            }

            static Color GetPixel(Point pos, BitmapData bmd)
            {
                if (CheckPixel(pos, bmd))
                {
                    var pixPos = pos.Y * bmd.Stride + 4 * pos.X;
                    return Color.FromArgb(Marshal.ReadByte(bmd.Scan0, pixPos + 2),
                                          Marshal.ReadByte(bmd.Scan0, pixPos + 1),
                                          Marshal.ReadByte(bmd.Scan0, pixPos));
                }
                else
                {
                    return Color.FromArgb(0, 0, 0, 0);
                }
            }

            static void SetPixel(Point pos, BitmapData bmd, Color c)
            {
                if (CheckPixel(pos, bmd))
                {
                    var pixPos = pos.Y * bmd.Stride + 4 * pos.X;
                    Marshal.WriteByte(bmd.Scan0, pixPos + 2, c.R);
                    Marshal.WriteByte(bmd.Scan0, pixPos + 1, c.G);
                    Marshal.WriteByte(bmd.Scan0, pixPos, c.B);
                    Marshal.WriteByte(bmd.Scan0, pixPos + 3, 255);
                }
            }

            static void FillPixel(Point pos, BitmapData bmd, Color c, Color org)
            {
                var p = new Point(0, 0);

                stack.Push(pos);
                do
                {
                    p = (Point)stack.Pop();

                    SetPixel(p, bmd, c);
                    if (GetPixel(new Point(p.X + 1, p.Y), bmd) == org)
                        stack.Push(new Point(p.X + 1, p.Y));
                    if (GetPixel(new Point(p.X, p.Y - 1), bmd) == org)
                        stack.Push(new Point(p.X, p.Y - 1));
                    if (GetPixel(new Point(p.X - 1, p.Y), bmd) == org)
                        stack.Push(new Point(p.X - 1, p.Y));
                    if (GetPixel(new Point(p.X, p.Y + 1), bmd) == org)
                        stack.Push(new Point(p.X, p.Y + 1));

                } while (stack.Count > 0);
            }

            public static Bitmap Fill(Image img, Point pos, Color color)
            {
                Bitmap bmp = (Bitmap)img;

                if (pos.X < 0 || pos.Y < 0 || pos.X >= img.Width || pos.Y >= img.Height) return bmp;
                if (img.PixelFormat != PixelFormat.Format32bppArgb)
                {
                    bmp = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
                    Graphics g = Graphics.FromImage(bmp);
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.DrawImage(img, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                    g.Dispose();
                }

                BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
                Color org = GetPixel(pos, bmd);
                if (org.B == color.B && org.G == color.G && org.R == color.R)
                {
                    bmp.UnlockBits(bmd);
                    return bmp;
                }

                FillPixel(pos, bmd, color, org);

                bmp.UnlockBits(bmd);
                return bmp;
            }
        }
    }
}
