/*
 * Holds a contact's name parts, three phone numbers, avatar key and two ids as public fields. It
 * derives from these whether the contact has a single number and which number to dial.
 */
using System;
using System.Xml.Serialization;
using l10n;

namespace SpeedDial.Shell.DataValue
{
    public enum PhoneNumberType{ WorkPhone, HomePhone, MobilePhone }
	
    public class ContactInf : ICloneable
    {
        public string Nick;
        public string Surname;
        public string Name;
        public string Patronim;
        public string AvatarKey;
        public string MobilePhoneNumber;
        public string WorkPhoneNumber;
        public string HomePhoneNumber;
        /// <summary>
        /// DefaultPhoneNumber reads the field chosen here first, then falls back to the other
        /// numbers if that field is null or empty.
        /// </summary>
        public PhoneNumberType DefaultPhoneType = PhoneNumberType.MobilePhone;		
        public int Id;
        public int ExternalId;

		/// <summary>
		/// True only when exactly one of the three numbers is non-empty. For example, mobile and
		/// work both set gives a count of 2 and returns false, and no numbers set gives false.
		/// </summary>
		public bool IsHasOneNumber
		{
			get
			{
				int cnt = 0;
				cnt+= string.IsNullOrEmpty(HomePhoneNumber) ? 0: 1;
				cnt+= string.IsNullOrEmpty(MobilePhoneNumber) ? 0:1;
				cnt+= string.IsNullOrEmpty(WorkPhoneNumber) ? 0 : 1;

				return cnt == 1;

			}

		}
		public string DefaultPhoneNumber 
		{
			get
			{
				string number = string.Empty;

				switch(DefaultPhoneType)
				{
					case PhoneNumberType.HomePhone:
						number = HomePhoneNumber;
						break;
					case PhoneNumberType.MobilePhone:
						number = MobilePhoneNumber;
						break;
					case PhoneNumberType.WorkPhone:
						number = WorkPhoneNumber;
						break;
				}

				// Fallback order is mobile, then work, then home. For example, DefaultPhoneType
				// Home with only Work set returns Work. If all three are empty, the preferred
				// field's own null or empty value is returned.
				if (string.IsNullOrEmpty(number))
				{
					if (!string.IsNullOrEmpty(MobilePhoneNumber) )
					{
						number = MobilePhoneNumber;
					}
					else if (!string.IsNullOrEmpty(WorkPhoneNumber))
					{
						number = WorkPhoneNumber;
					}
					else if (!string.IsNullOrEmpty(HomePhoneNumber))
					{
						number = HomePhoneNumber;
					}
				}

				return number;

			}
		}
    

        public ContactInf()
        {
        }

        /// <summary>
        /// Compares surname, name, patronim and the three numbers by ordinal string equality. Nick,
        /// AvatarKey, the ids and DefaultPhoneType are not compared. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public bool IsEqualContactAdressInf(ContactInf destContactInf)
        {
            return
                this.Surname ==
                destContactInf.Surname &&
                this.Name ==
                destContactInf.Name &&
                this.Patronim ==
                destContactInf.Patronim &&
                this.HomePhoneNumber ==
                destContactInf.HomePhoneNumber &&
                this.MobilePhoneNumber ==
                destContactInf.MobilePhoneNumber &&
                this.WorkPhoneNumber ==
                destContactInf.WorkPhoneNumber;

        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy; every field is a string, enum or int, so the copy shares only immutable
        /// strings.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
