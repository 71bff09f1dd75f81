using System.Collections.Generic;
using SmartControls;
namespace SpeedDial.DataValue
{
    /// <summary>
    /// Contaniner of Dock instance 
    /// </summary>
    public class DockList
    {
        /// <summary>
        /// One process-wide dictionary, created once by the static constructor and shared by every
        /// caller.
        /// </summary>
        protected static Dictionary <string, Dock> _container;
        static DockList()
        {
            _container = new Dictionary<string, Dock>();
        }
        /// <summary>
        /// Container of Dock instance 
        /// </summary>
        public static Dictionary <string, Dock> Container
        { get{ return _container;}}
    }
}
