using System.Collections.Generic;
namespace SpeedDial.DataValue
{
    /// <summary>
    /// Contaniner of ShowingTextOption instance
    /// </summary>
    public class ShowingTextOptionList
    {
        /// <summary>
        /// Static and handed out live by Container, so any edit made through it is seen by every
        /// caller.
        /// </summary>
        protected static Dictionary<string, ShowingTextOption> _container;

        static ShowingTextOptionList()
        {
            _container = new System.Collections.Generic.Dictionary<string, ShowingTextOption>();
        }

        /// <summary>
        /// Container of ShowingTextOption instance
        /// </summary>
        public static Dictionary<string, ShowingTextOption> Container
        {
            get { return _container; }
        }
    }
}
