/*
 * Process-wide dictionary of ShowingImageOption instances by string key, created once by the
 * static constructor; Container returns the same mutable dictionary to every caller, and any
 * caller can add or remove entries.
 */
using System.Collections.Generic;

namespace SpeedDial.DataValue
{
    /// <summary>
    /// Contaniner of ShowingImageOption instance
    /// </summary>
    public class ShowingImageOptionList
    {
        protected static Dictionary<string, ShowingImageOption> _container;

        static ShowingImageOptionList()
        {
            _container = new System.Collections.Generic.Dictionary<string, ShowingImageOption>();
        }

        /// <summary>
        /// Container of ShowingImageOption instance
        /// </summary>
        public static Dictionary<string, ShowingImageOption> Container
        {
            get { return _container; }
        }
    }
}
