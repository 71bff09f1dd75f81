using System;
using System.Collections;

namespace SpeedDial.DataValue
{
	public class ShellItemInfList:ICloneable
	{
        protected ArrayList container;
        public ShellItemInfList()
		{
            container = new ArrayList();
		}

        public int Count
        {
            get{ return container.Count;}
        }
        /// <summary>
        /// Add application information
        /// </summary>
        /// <param name="item">instance of ShellItemInf</param>
        public void Add(ShellItemInf item)
        {
            container.Add(item);
        }
        public ShellItemInf this[int indx]
        {
            // An entry that is not a ShellItemInf reads as null. An out-of-range index throws.
            get{ return container[indx] as ShellItemInf;}
            set{ container[indx] = value; }
        }

        public void Clear()
        {
            container.Clear();
        }

        #region ICloneable Members

        public object Clone()
        {
            ShellItemInfList cloneList = new ShellItemInfList();
            for (int i = 0; i < Count; i++)
            {
                // Each entry is cloned, so the copy shares no items with this list. A null entry
                // would throw here.
                cloneList.Add((ShellItemInf)this[i].Clone());
            }
            return cloneList;
        }

        #endregion

    

        internal void Remove(ShellItemInf appInf)
        {
            // Removes only the first matching entry. If appInf is absent, nothing changes.
            container.Remove(appInf);
        }
    }
}
