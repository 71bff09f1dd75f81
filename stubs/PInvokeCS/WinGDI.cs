// Stand-in for the device's GDI helpers (PInvokeCS.Imaging.WinGDI over coredll's ExtractIconEx,
// DrawIcon): a file's icon and a picture of an icon.
using System.Drawing;

namespace PInvokeCS.Imaging
{
    public static class WinGDI
    {
        /// <summary>The icon of a program file.</summary>
        public static Icon ExtractIconFromFile(string fileName)
        {
            return Icon.ExtractAssociatedIcon(fileName);
        }

        /// <summary>The icon drawn on the given background, as a picture of the icon's size.</summary>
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
    }
}
