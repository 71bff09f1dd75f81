using System;
using System.Collections;

namespace SpeedDial.DataValue 
{
    /// <summary>
    /// container for shell elements
    /// </summary>
    public class ShellItemInfList : ICloneable
    {
        protected ArrayList container;

        public ShellItemInfList()
        {
            container = new ArrayList();
        }

        /// <summary>
        /// return count of items in container
        /// </summary>
        public int Count { get { return container.Count; } }

        /// <summary>
        /// add new application register information in container
        /// </summary>
        /// <param name="item">application register info</param>
        public void Add(ShellItemInf item)
        {
            container.Add(item);
        }


        /// <summary>
        /// return application info for getting index
        /// </summary>
        /// <param name="indx">getted index</param>
        /// <returns>application info for indx</returns>
        public ShellItemInf this[int indx]
        {
            // The as cast yields null for an entry of another type. An index outside 0..Count-1
            // throws ArgumentOutOfRangeException.
            get { return (container[indx] as ShellItemInf); }
            set { container[indx] = value; }
        }

        /// <summary>
        /// clear all application regester informations
        /// </summary>
        public void Clear()
        {
            container.Clear();
        }

        #region ICloneable Members

        public object Clone()
        {
            ShellItemInfList shellItemInfList = new ShellItemInfList();
            // Deep copy: every item is cloned, so the copy shares no item objects with this list.
            for (int i = 0; i < Count; i++)
            {
                shellItemInfList.Add((ShellItemInf)this[i].Clone());
            }
            return shellItemInfList;
        }

        #endregion

        internal void Remove(ShellItemInf appInf)
        {
            // ArrayList.Remove drops only the first entry that Equals appInf, and does nothing
            // when there is no match.
            container.Remove(appInf);
        }
    }
}
