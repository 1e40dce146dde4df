// Stands in for the CodeProject BitmapRegionTest.BitmapRegion sample: shapes a control to a bitmap.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BitmapRegionTest
{
    public static class BitmapRegion
    {
        /// <summary>
        /// Sizes the control to the bitmap and sets its Region to the pixels that are not fully transparent, built
        /// from horizontal runs of each row.
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            if (control == null || bitmap == null) return;
            int width = bitmap.Width, height = bitmap.Height;
            int[] pixels = new int[width * height];
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width, width);
            bitmap.UnlockBits(data);

            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if ((pixels[y * width + x] >> 24) == 0) continue;
                    int start = x;
                    while (x < width && (pixels[y * width + x] >> 24) != 0) x++;
                    path.AddRectangle(new Rectangle(start, y, x - start, 1));
                }
            }
            control.Size = bitmap.Size;
            control.Region = new Region(path);
        }
    }
}
