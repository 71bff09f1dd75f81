/*
 * Saved contact data: a ContactItemInfList plus an integer GenratorValue.
 */
using System;
using System.Xml.Serialization;
using SpeedDial.DataValue;

namespace SpeedDial.Model.ContactCallInf
{
    public class ContactSaveInf : ICloneable
    {   public ContactItemInfList contactItemInfList;
        public int GenratorValue;

        public ContactSaveInf(
            ContactItemInfList contactItemInfList,
            int genratorValue)
        {
            this.contactItemInfList = contactItemInfList;
            GenratorValue = genratorValue;
        }
        #region ICloneable Members

        /// <summary>
        /// Copies the list through its own Clone and the integer by value, so the copy does not
        /// share the list object.
        /// </summary>
        public object Clone()
        {
            return new ContactSaveInf(
                ((ContactItemInfList)contactItemInfList.Clone()),
                GenratorValue);
        }

        #endregion
    }
}
