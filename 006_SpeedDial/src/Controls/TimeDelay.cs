/*
 * Pairs a title string with a long MilSec value, both set through the constructor.
 */
namespace SpeedDial.Controls
{
    public class TimeDelay
    {
        public string Title;
        public long MilSec;

        public TimeDelay(string title, long milSec)
        {
            Title = title;
            MilSec = milSec;
        }
    }
}
