/*
 * Picks a drawer for an image file by its extension. JPEG- and bitmap-like files go to a GDI
 * drawer, and GIF and PNG go to a native imaging drawer built from the one factory made in the
 * constructor. Anything else is read as an icon.
 */
using System;
using System.IO;

namespace SpeedDial.Shell.Imaging
{
    using SmartControls.Interfaces;
    using System.Drawing;
    using PInvokeCS.Imaging.WMImaging;
    using PInvokeCS.Imaging;
    using SpeedDial.Interfaces;

    public class DrawerFactory : IDrawerFactory
    {
        private IImagingFactory factory;

        /// <summary>
        /// Creates the imaging factory once; every native-image drawer is made from it.
        /// </summary>
        public DrawerFactory()
        {
            factory = new ImagingFactory();
        }

        public IDrawer CreateDrawer(string sourceFileName)
        {
            IDrawer drawer = null;
            // Lowered so that ".PNG" and ".png" match alike.
            string fileExt = Path.GetExtension(sourceFileName).ToLower();
            // This is a substring test, so ".jpg", ".jpeg" and ".jpe" all take this branch.
            if (fileExt.IndexOf(".jp") != -1 || fileExt .IndexOf (".bmp")!=-1)
            {
                //C# -read jpeg pict ,and then draw it in Compact Framework
                System.Drawing.Image image = new Bitmap(new MemoryStream(File.ReadAllBytes(sourceFileName)));
                // The bitmap above is decoded from the file bytes held in a memory stream rather
                // than from the path.
                drawer = new GDIImageDrawer(image);
            }
            else
                if (fileExt == ".jp" || fileExt == ".gif" || fileExt == ".png" || fileExt == ".bmp")
                {
                    // The first test already takes every extension containing ".jp" or ".bmp", so
                    // only ".gif" and ".png" reach this branch.
                    IImage image = null;
                    factory.CreateImageFromFile(sourceFileName, ref image);
                    drawer = new NativeImageDrawer(image);
                }
                else
                {
                    // Any other extension is handed to icon extraction and then drawn through the
                    // Icon overload.
                    System.Drawing.Icon ico = PInvokeCS.Imaging.WinGDI.ExtractIconFromFile(sourceFileName);
                    drawer = CreateDrawer(ico);
                }
            return drawer;
        }

        public IDrawer CreateDrawer(Image  image)
        {
            GDIImageDrawer drawer = new GDIImageDrawer (image);
            return drawer;
        }

        public IDrawer CreateDrawer(Icon icon)
        {
            return new IcoDrawer(icon);

        }
    }
}
