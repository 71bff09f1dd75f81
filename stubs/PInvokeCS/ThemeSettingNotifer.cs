// Stand-in for the device's notice of a changed theme or wallpaper. The wallpaper of the device
// never changes here, so ChangedWallpaper is never raised.
using System;

namespace PInvokeCS
{
    public class ThemeSettingNotifer : IDisposable
    {
        public event EventHandler ChangedWallpaper;

        public void Dispose()
        {
            ChangedWallpaper = null;
        }
    }
}
