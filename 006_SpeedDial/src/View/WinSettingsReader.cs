/*
 * Exposes the current system colors for window background, control text and inactive borders, read
 * from SystemColors on each property get.
 */
using System.Drawing;

namespace SpeedDial.View
{
    public class WinSettingsReader
    {

        public System.Drawing.Color WindowBackGroundColor
        {
            get { return System.Drawing.SystemColors.Window; }
        }
   
        public System.Drawing.Color WindowFontColor
        {
            get { return System.Drawing.SystemColors.ControlText; }
        }

        public Color WindowTodayItemSeparatorLineColor
        {
            get { return System.Drawing.SystemColors.InactiveBorder;}
        }
  
    }
}
