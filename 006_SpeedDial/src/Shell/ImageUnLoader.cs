#if WindowsCE
using Microsoft.WindowsCE.Forms;
#endif
using System.Drawing;

namespace SpeedDial.Shell {
    public class ImageUnloader {
        public event ImageUnLoadedHandler ImageUnLoaded;          
        public void UnloadImage(Image img, string key) { }
        public void RequestUnloadImage(Image img, string key) { }
    }
}
