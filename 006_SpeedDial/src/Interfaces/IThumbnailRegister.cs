/*
 * Registers an image as a thumbnail and returns a string key for it.
 */
using System.Drawing;

namespace SpeedDial.Interfaces
{
    public interface IThumbnailRegister
    {
        string RegisterThumb(Image image, bool forceLoad);
    }
}
