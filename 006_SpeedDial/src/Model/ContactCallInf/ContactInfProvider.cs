using System;
using System.Collections.Generic;
using System.Linq;
using SpeedDial.Shell.DataValue;
using SpeedDial.MivaTroException;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;
using System.Windows.Forms;
using SpeedDial.Model.Storage;
using SpeedDial.Interfaces;

namespace SpeedDial.Model.ContactCallInf
{
    /// <summary>
    /// Keeps the application's own contact list, whose ids come from id_counter, linked to device
    /// address book entries by ExternalId. Every change hands a snapshot to the save executor.
    /// </summary>
    public class ContactInfProvider : IContactInfDataSource
    {
        protected ContactItemInfList _contactList;

        protected int id_counter;

        private OutlookSession outlookSession;

        protected string _fileName;


        protected IThumbnailRegister thumbRegister;


        protected AutoSaveManager autoSaveManger;

        protected ContactInfSaveExecutor contactInfSaveExecutor;

        public ContactInfProvider(string fileName, IThumbnailRegister thumbRegister)
        {
            _fileName = fileName;
            _contactList = new ContactItemInfList();
            this.thumbRegister = thumbRegister;
            // The provider owns this session and disposes it in Dispose.
            OpenOutlookSession();
            contactInfSaveExecutor = new ContactInfSaveExecutor(fileName);
            autoSaveManger = new AutoSaveManager(contactInfSaveExecutor);
        }

        protected void OpenOutlookSession()
        {
            outlookSession = new OutlookSession();

        }

        protected void SaveContactsInf(string fileName)
        {
            Update();
        }

        protected void Update()
        {
            // The list and the counter are passed together, so a saved file also restores the next
            // free id.
            this.contactInfSaveExecutor.SetData(new ContactSaveInf(_contactList, id_counter));

        }

        public void SaveContactsInf()
        {
            Update();
        }

        /// <summary>
        /// On any parse error it retries with the backup file if one exists, otherwise it starts an
        /// empty list. Results come back through the ref arguments.
        /// </summary>
        protected void LoadContactsInf(string fileName)
        {
            try
            {
                ContractInfXmlParser.LoadContactsInf(fileName, ref _contactList, ref id_counter);
            }
            catch (Exception)
            {
                if (FileBacker.IsHasBackFile(fileName))
                {
                    LoadContactsInf(FileBacker.GetBackFileName(fileName));                    
                }
                else {
                    LoadDefault();
                }
            }
        }

        public void LoadDefault()
        {
            // Only the list is replaced; id_counter keeps its value, so new ids carry on after the
            // earlier ones.
            _contactList = new ContactItemInfList();
        }

        public void RestoreDefault()
        {
            LoadDefault();
            this.Update();
           
        }

        public void LoadContactsInf()
        {
            try
            {
                LoadContactsInf(_fileName);
            }
            catch (Exception exp)
            {
                // Failures that get past the fallback are wrapped in
                // ErrorLoadingSettingsException.
                throw new ErrorLoadingSettingsException(exp);
            }


        }


        /// <summary>
        /// Returns null when the user cancels the picker. Nothing is added to the list here.
        /// </summary>
        public ContactInf SelectContactByStdContact()
        {
            ContactInf result = null;
            Contact outlookContact = null;
            outlookContact = SelectStdContact();
            if (outlookContact != null)
            {
                result = CreateContactInfByOutlookContact(outlookContact);
            }
            return result;

        }

        private static Contact SelectStdContact()
        {
            ChooseContactDialog chooseDlg = null;
            Contact outlookContact = null;
            try
            {
                // SelectedContact is read before the dialog is disposed in finally, which also
                // runs if ShowDialog throws.
                chooseDlg = new ChooseContactDialog();
                if (chooseDlg.ShowDialog() == DialogResult.OK)
                {
                    outlookContact = chooseDlg.SelectedContact;
                }
            }
            finally
            {
                // clean up
                if (chooseDlg != null)
                {
                    chooseDlg.Dispose();
                }
            }
            return outlookContact;
        }

        public ContactInf SelectContactByStdContactAndAdd()
        {
            ContactInf contactInf = SelectContactByStdContact();
            if (contactInf != null) AddContactInf(contactInf);
            return contactInf;


        }

        public bool EditContactByStdContact(ContactInf contactInf)
        {

            // The clone taken before the edit is compared afterwards. The data is saved and true
            // is returned only when the address data changed.
            ContactInf current = (ContactInf)contactInf.Clone();
            Contact outlookContact = GetStdContactByContactInf(contactInf.ExternalId);

            // Modify the contact
            outlookContact.ShowDialog();

            UpdateContactInfByStdContact(outlookContact, contactInf);
            bool result = current.IsEqualContactAdressInf(contactInf);
            if (!result) Update();
            return !result;

        }

        public bool UpdateContactByStdContact(ContactInf contactInf)
        {

            ContactInf current = (ContactInf)contactInf.Clone();
            Contact outlookContact = GetStdContactByContactInf(contactInf.ExternalId);
            UpdateContactInfByStdContact(outlookContact, contactInf);
            bool result = current.IsEqualContactAdressInf(contactInf);
            if (!result) Update();
            return !result;

        }

        protected Contact GetStdContactByContactInf(int externalId)
        {
            // Builds the device contact straight from the stored id, so that contact must still
            // exist.
            ItemId itemId = new ItemId(externalId);
            Contact cont = new Contact(itemId);
            return cont;

        }

        public void StdContactImage(ContactInf contactInf, string fileName)
        {
            Contact cont = GetStdContactByContactInf(contactInf.ExternalId);
            cont.SetPicture(fileName);
            cont.Update();
        }

        protected ContactInf CreateContactInfByOutlookContact(Contact contact)
        {
            ContactInf result = new ContactInf();

            // CreateThumb from Outlook contact


            string avatar = null;
            // A thumbnail is registered only when the contact has a picture; otherwise AvatarKey
            // is null.
            if (contact.Picture != null)
            {
                avatar = thumbRegister.RegisterThumb(contact.Picture, true);
            }
            result.AvatarKey = avatar;

            UpdateContactInfByStdContact(contact, result);

            return result;
        }

        private static void UpdateContactInfByStdContact(Contact contact, ContactInf contactInf)
        {
            contactInf.Nick = contact.Nickname;
            contactInf.Surname = contact.LastName;
            contactInf.Name = contact.FirstName;
            contactInf.Patronim = contact.MiddleName;
            // If default contact name (empty contact) then set company name
            if (string.IsNullOrEmpty(contactInf.Surname) && string.IsNullOrEmpty(contactInf.Name) &&
               string.IsNullOrEmpty(contactInf.Patronim))
            {
                contactInf.Surname = contact.CompanyName;
                if (string.IsNullOrEmpty(contactInf.Surname))
                {
                    contactInf.Surname = contact.Department;
                }
            }

            contactInf.HomePhoneNumber = contact.HomeTelephoneNumber;
            contactInf.WorkPhoneNumber = contact.BusinessTelephoneNumber;
            contactInf.MobilePhoneNumber = contact.MobileTelephoneNumber;

            int externalId;
            // The ItemId text is parsed as an int, and a non-numeric id throws FormatException.
            externalId = Int32.Parse(contact.ItemId.ToString());
            contactInf.ExternalId = externalId;
            
        }

        protected void CloseOutlookSession()
        {
            outlookSession.Dispose();
        }

        public ContactInf FindContactInf(int key)
        {
            for (int i = 0; i < _contactList.Count; i++)
            {
                // The first entry with a matching Id wins; null when none match.
                if (_contactList[i].Id == key) return _contactList[i];
            }

            return null;
        }

        public int GeneraterNewContactInfId()
        {
            // Post-increment: with id_counter at 5 this returns 5 and leaves 6.
            return id_counter++;
        }

        public void AddContactInf(ContactInf contactInf)
        {
            // Any Id already set on contactInf is overwritten.
            contactInf.Id = GeneraterNewContactInfId();
            _contactList.Add(contactInf);
            Update();
            
        }

        public void UpdateContactInf(ContactInf contactInf)
        {
            Update();
        }

        public void RemoveContactInf(ContactInf contactInf)
        {
            _contactList.Remove(contactInf);
            Update();
        }

        private event ContactInfoChangedHandler ContactInfoChanged;

        #region IContactInfDataSource Members


        public ContactInf Current
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

            CloseOutlookSession();
        }

        #endregion
    }



}
