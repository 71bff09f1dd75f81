/*
 * Wraps an untyped ArrayList as a list of ContactInf, whose Clone fills a new list with each
 * item's own Clone.
 */
using System;
using System.Collections;
using SpeedDial.Shell.DataValue;

namespace SpeedDial.Model.ContactCallInf
{
    /// <summary>
    /// container for contact elements
    /// </summary>
    public class ContactItemInfList : ICloneable
    {
        protected ArrayList container;

        public ContactItemInfList()
        {
            container = new ArrayList();
        }

        public int Count { get { return container.Count; } }

        public void Add(ContactInf item)
        {
            container.Add(item);
        }

        public ContactInf this[int indx]
        {
            // Out-of-range indexes throw from ArrayList; Add only accepts ContactInf, so the cast
            // yields the stored item or null.
            get { return (container[indx] as ContactInf); }
        }

        public void Remove(ContactInf contactInf)
        {
            // Removes only the first item equal to contactInf; an absent item is ignored.
            container.Remove(contactInf);
        }

        #region ICloneable Members

        public object Clone()
        {
            ContactItemInfList contactItemInfList = new ContactItemInfList();
            for (int i = 0; i < Count; i++)
            {
                // A null item stored through Add would make this Clone call throw.
                contactItemInfList.Add((ContactInf)this[i].Clone());
            }
            return contactItemInfList;
        }

        #endregion
    }
}
