using System;
using System.Windows.Forms;
using SmartControls.Interfaces;
using System.Drawing;
using SpeedDial.Interfaces;

namespace SpeedDial.Shell.Imaging
{
    public class DrawerFactory : IDrawerFactory
    {
        PInvokeCS.Imaging.WMImaging.IImagingFactory factory;
        public DrawerFactory()
        {
            factory = (PInvokeCS.Imaging.WMImaging.IImagingFactory)
                Activator.CreateInstance(
                    Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E"))
                    );
        }
        public IDrawer CreateDrawer(string sourceFileName)
        {
            IDrawer drawer = null;
            // A null file name throws here. A name with no extension gives an empty string and
            // falls through to icon extraction.
            string ext = System.IO.Path.GetExtension(sourceFileName).ToLower();

            // Substring tests, so ".jpg", ".jpeg" and ".bmp" are all loaded as managed Bitmaps.
            if ((ext.IndexOf(".jp") != -1) || (ext.IndexOf(".bmp") != -1))
            {
                Image temp_image = new Bitmap(sourceFileName);
                drawer = new GDIImageDrawer(temp_image);
            }
            else if (ext == ".jp" || ext == ".gif" || ext == ".png" || ext == ".bmp")
            {
                // Files ending .gif or .png are decoded through the native imaging factory.
                PInvokeCS.Imaging.WMImaging.IImage temp_image = null;
                    
                    factory.CreateImageFromFile(sourceFileName, out temp_image);

                    drawer = new NativeImageDrawer(temp_image);
            }
            else
            {
                Icon temp = PInvokeCS.Imaging.WinGDI.ExtractIconFromFile(sourceFileName);
                drawer = CreateDrawer(temp);
            }
            return drawer;
        }

        public IDrawer CreateDrawer(System.Drawing.Image image)
        {
            GDIImageDrawer drawer = new GDIImageDrawer(image);
            return drawer;
        }

        public IDrawer CreateDrawer(System.Drawing.Icon icon)
        {
            return new IcoDrawer(icon);
        }
    }
}
