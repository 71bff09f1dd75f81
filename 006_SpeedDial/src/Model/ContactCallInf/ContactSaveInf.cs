using System;

namespace SpeedDial.Model.ContactCallInf
{

	public class ContactSaveInf: ICloneable
	{
		public ContactItemInfList contactItemInfList;
		public int GenratorValue;
		public ContactSaveInf(ContactItemInfList contactItemInfList, int genratorValue)
		{
			this.contactItemInfList = contactItemInfList;
			this.GenratorValue = genratorValue;	
		}
		public Object Clone()
		{
			// Deep copy through the list's own Clone, so contactItemInfList must not be null.
			// GenratorValue is an int and is copied by value.
			ContactSaveInf infList = new ContactSaveInf((ContactItemInfList)this.contactItemInfList.Clone(),this.GenratorValue);
			return infList;
		}
	}
}
