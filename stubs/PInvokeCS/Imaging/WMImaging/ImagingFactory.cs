// Stand-in for the device's imaging library (PInvokeCS.Imaging.WMImaging over the COM imaging
// factory of Windows Mobile). ImagingFactory decodes image files with System.Drawing; its images
// give their size in pixels and in hundredths of a millimetre, and draw onto a device context.
using System;
using System.Drawing;
using System.IO;

namespace PInvokeCS.Imaging.WMImaging
{
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
        public double Xdpi;
        public double Ydpi;
    }

    public interface IImage
    {
        void GetImageInfo(ref ImageInfo info);

        /// <summary>The size in hundredths of a millimetre.</summary>
        void GetPhysicalDimension(ref Size size);

        /// <summary>Draws the source part (in hundredths of a millimetre) into the destination (in pixels).</summary>
        void Draw(IntPtr hdc, ref RECT dstRect, ref RECT srcRect);
    }

    public interface IImagingFactory
    {
        void CreateImageFromFile(string fileName, ref IImage image);
    }

    public class ImagingFactory : IImagingFactory
    {
        /// <summary>Decodes the file; the file is read whole, so it stays free.</summary>
        public void CreateImageFromFile(string fileName, ref IImage image)
        {
            image = new BitmapImage(new Bitmap(new MemoryStream(File.ReadAllBytes(fileName))));
        }

        private class BitmapImage : IImage
        {
            private const double HundredthsOfMmPerInch = 2540;
            private Bitmap bitmap;
            private double xdpi;
            private double ydpi;

            public BitmapImage(Bitmap bitmap)
            {
                this.bitmap = bitmap;
                xdpi = bitmap.HorizontalResolution > 0 ? bitmap.HorizontalResolution : 96;
                ydpi = bitmap.VerticalResolution > 0 ? bitmap.VerticalResolution : 96;
            }

            public void GetImageInfo(ref ImageInfo info)
            {
                info.Width = (uint)bitmap.Width;
                info.Height = (uint)bitmap.Height;
                info.Xdpi = xdpi;
                info.Ydpi = ydpi;
            }

            public void GetPhysicalDimension(ref Size size)
            {
                size = new Size((int)Math.Round(bitmap.Width * HundredthsOfMmPerInch / xdpi),
                                (int)Math.Round(bitmap.Height * HundredthsOfMmPerInch / ydpi));
            }

            public void Draw(IntPtr hdc, ref RECT dstRect, ref RECT srcRect)
            {
                Rectangle dst = Rectangle.FromLTRB(dstRect.left, dstRect.top, dstRect.right, dstRect.bottom);
                RectangleF src = RectangleF.FromLTRB((float)(srcRect.left * xdpi / HundredthsOfMmPerInch),
                                                     (float)(srcRect.top * ydpi / HundredthsOfMmPerInch),
                                                     (float)(srcRect.right * xdpi / HundredthsOfMmPerInch),
                                                     (float)(srcRect.bottom * ydpi / HundredthsOfMmPerInch));
                using (Graphics graphics = Graphics.FromHdc(hdc))
                {
                    graphics.DrawImage(bitmap, dst, src, GraphicsUnit.Pixel);
                }
            }
        }
    }
}
