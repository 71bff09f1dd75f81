// Stand-in for the device's GDI calls (PInvokeCS.Imaging.WinGDI over coredll): icons of files, an
// icon drawn on a background, the screen copied to a device context.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PInvokeCS.Imaging
{
    public static class WinGDI
    {
        /// <summary>An icon file's icon, or the icon that the system shows for the file.</summary>
        public static Icon ExtractIconFromFile(string fileName)
        {
            if (Path.GetExtension(fileName).ToLower() == ".ico")
            {
                return new Icon(fileName);
            }
            return (Icon)Icon.ExtractAssociatedIcon(fileName).Clone();
        }

        /// <summary>The icon drawn on a bitmap of its size filled with the background colour.</summary>
        public static Image CreateImageFromIcon(Icon icon, Color background)
        {
            Bitmap image = new Bitmap(icon.Width, icon.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(background);
                graphics.DrawIcon(icon, 0, 0);
            }
            return image;
        }

        /// <summary>Copies the primary screen onto the device context.</summary>
        public static void DrawScreenShot(IntPtr hdc)
        {
            using (Graphics graphics = Graphics.FromHdc(hdc))
            {
                graphics.CopyFromScreen(Point.Empty, Point.Empty, Screen.PrimaryScreen.Bounds.Size);
            }
        }
    }
}
