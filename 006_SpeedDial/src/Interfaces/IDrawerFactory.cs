/*
 * Creates IDrawer instances from an icon, an image file path or an in-memory image.
 */
using System.Drawing;
using SmartControls.Interfaces;

namespace SpeedDial.Interfaces
{
    public interface IDrawerFactory
    {
        IDrawer CreateDrawer(Icon icon); 
        IDrawer CreateDrawer(string sourceFileName); 
        IDrawer CreateDrawer(Image image);
    }
}
