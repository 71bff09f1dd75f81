/*
 * Holds the in-memory list of speed-dial contacts and the counter used to give them ids, and links
 * them to Pocket Outlook contacts. Contacts come from the standard picker or from a stored Outlook
 * item id and are copied field by field into ContactInf objects, with any picture registered as a
 * thumbnail. Every change to the list ends in Update, which passes the list and counter to the
 * save executor that the auto-save manager was built around. The constructor does not read the
 * file, so LoadContactsInf must be called to fill the list. The Outlook session opened in the
 * constructor is closed in Dispose.
 */
using System;
using System.Collections.Generic;

using SpeedDial.Controls;
using SpeedDial.QuickCommand;
using SpeedDial.Model.Setting;
using SpeedDial.Model.Storage;
using SpeedDial.Shell;
using SpeedDial.Shell.DataValue;
using SpeedDial.MivaTroException;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Forms;
using SpeedDial.Interfaces;


namespace SpeedDial.Model.ContactCallInf
{
    public class ContactInfProvider : IContactInfDataSource, System.IDisposable
    {

        /// <summary>
        /// Replaced rather than cleared, both by LoadDefault and by the parser through ref, so code
        /// should not keep a reference to an earlier list.
        /// </summary>
        protected ContactItemInfList _contactList = null;
        /// <summary>
        /// Holds the next id to hand out. For example, with a value of 5 the next added contact
        /// gets Id 5 and the counter becomes 6.
        /// </summary>
        protected int id_counter = 0;
        private OutlookSession outlookSession = null;
        protected string _fileName;
        protected IThumbnailRegister thumbRegister;


        protected AutoSaveManager autoSaveManger = null;
        protected ContactInfSaveExecutor contactInfSaveExecutor = null;

        public ContactInfProvider(string fileName,
            IThumbnailRegister thumbRegister)
        {
            _fileName = fileName;
            this._contactList = new ContactItemInfList();
            this.thumbRegister = thumbRegister;
            OpenOutlookSession();

            // The executor and the auto-save manager are tied to the same file name that
            // LoadContactsInf reads.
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
            // Each call wraps the current list and id counter in a new ContactSaveInf and hands it
            // to the save executor shared with the auto-save manager.
            contactInfSaveExecutor.SetData(new ContactSaveInf(_contactList, id_counter));
        }

        public void  SaveContactsInf()
        {
            Update();
        }

        protected void LoadContactsInf(string fileName)
        {
            try
            {
              
                // The parser fills both fields by ref, so on success the list and the counter come
                // from the file.
                ContractInfXmlParser.LoadContactsInf(fileName,
                    ref _contactList, ref id_counter);
            }
            catch (Exception)
            {
                // If reading the backup fails too, the same catch runs for the backup's name, and
                // once no further backup exists the list ends up empty.
                if (FileBacker.IsHasBackFile(fileName))
                {
                    // Drops what the damaged file appended before the backup is read.
                    LoadDefault();
                    LoadContactsInf(FileBacker.GetBackFileName(fileName));
                }
                else
                {
                    // Only the list is reset, and id_counter keeps whatever value it already had.
                    LoadDefault();
                }
            }
        }

        /// <summary>
        /// Leaves id_counter untouched, so ids issued after a reset continue from earlier ones.
        /// </summary>
        public void LoadDefault()
        {
            _contactList = new ContactItemInfList();
        }

        public void RestoreDefault()
        {
            // Empties the list and then passes the empty list to the save executor.
            LoadDefault();
            Update();
        }



        public void LoadContactsInf()
        {
            try
            {
                // Read failures inside the helper are handled by its backup and default fallback,
                // so this catch sees only errors raised by that fallback path.
                LoadContactsInf(_fileName);
               
            }
            catch (Exception ex)
            {
                throw new ErrorLoadingSettingsException(ex);
            }
        }

        /// <summary>
        /// Returns null when the picker is cancelled. Otherwise the new ContactInf has no Id yet,
        /// because Ids are given by AddContactInf.
        /// </summary>
        public ContactInf SelectContactByStdContact()
        {
            ContactInf contactInf = null;
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = null;
            cnt = SelectStdContact();
            if (cnt != null)
            {
                contactInf = CreateContactInfByOutlookContact(cnt);
            }

            return contactInf;
        }

        private static Microsoft.WindowsMobile.PocketOutlook.Contact SelectStdContact()
        {
            // The picked contact is read before the dialog is disposed in finally, and the dialog
            // is disposed even if ShowDialog throws.
            ChooseContactDialog chooseContactDialog = null;
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = null;
            try
            {
                chooseContactDialog = new ChooseContactDialog();
                if (chooseContactDialog.ShowDialog() == DialogResult.OK)
                {
                    cnt = chooseContactDialog.SelectedContact;
                }
            }
            finally
            {
                // clean up
                if (chooseContactDialog != null)
                {
                    chooseContactDialog.Dispose();
                }
            }
            return cnt;
        }

        /// <summary>
        /// Returns null when the user cancels the picker. Nothing is added to the list then.
        /// </summary>
        public ContactInf SelectContactByStdContactAndAdd()
        {
            ContactInf contactInf = SelectContactByStdContact();
            if (contactInf != null) AddContactInf(contactInf);

            return contactInf;            
        }

        public bool EditContactByStdContact(ContactInf contactInf)
        {
            // A clone is taken before editing so the address fields can be compared afterwards.
            // Update runs and true is returned only when they differ.
            ContactInf oldContactInf = (ContactInf)contactInf.Clone();            
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = GetStdContactByContactInf(contactInf.ExternalId);

            // Modify the contact
            cnt.ShowDialog();
            // After the Outlook dialog closes, the same item is read back into contactInf, whether
            // or not the user changed anything.
            UpdateContactInfByStdContact(cnt, contactInf);
            bool unchanged = oldContactInf.IsEqualContactAdressInf(contactInf);
            if (!unchanged)
            {
                Update();
            }
            return !unchanged;            
        }

        public bool UpdateContactByStdContact(ContactInf contactInf)
        {
            // Works like EditContactByStdContact but shows no dialog: it refreshes contactInf from
            // the Outlook item as it now stands.
            ContactInf oldContactInf = (ContactInf)contactInf.Clone();
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = GetStdContactByContactInf(contactInf.ExternalId);
            UpdateContactInfByStdContact(cnt, contactInf);
            bool unchanged = oldContactInf.IsEqualContactAdressInf(contactInf);
            if (!unchanged)
            {
                Update();
            }
            return !unchanged;
        }

        protected Microsoft.WindowsMobile.PocketOutlook.Contact GetStdContactByContactInf(int externalId)
        {
            // ExternalId is the int parsed from the Outlook ItemId when the contact was copied,
            // and it is turned back into an ItemId here.
            ItemId itemId = new ItemId(externalId);
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = new Microsoft.WindowsMobile.PocketOutlook.Contact(itemId);
            return cnt;
        }

        public void StdContactImage(ContactInf contactInf, string fileName)
        {
            Microsoft.WindowsMobile.PocketOutlook.Contact cnt = GetStdContactByContactInf(contactInf.ExternalId);
            // Update writes the new picture back to the Outlook item.
            cnt.SetPicture(fileName);
            cnt.Update();
        }

        protected ContactInf CreateContactInfByOutlookContact(Microsoft.WindowsMobile.PocketOutlook.Contact  contact)
        {
            ContactInf  contactInf = new ContactInf();
            string key = null;
            // CreateThumb from Outlook contact
            if (contact.Picture != null)
            {
                // The key stays null when the Outlook contact has no picture.
                key = thumbRegister.RegisterThumb(contact.Picture, true);
            }
            contactInf.AvatarKey = key;
            UpdateContactInfByStdContact(contact, contactInf);
            return contactInf;
        }

        private static void UpdateContactInfByStdContact(Microsoft.WindowsMobile.PocketOutlook.Contact contact, ContactInf contactInf)
        {
            contactInf.Nick = contact.Nickname;
            contactInf.Surname = contact.LastName;
            contactInf.Name = contact.FirstName;
            contactInf.Patronim = contact.MiddleName;
            // If default contact name (empty contact) then set company name
            if (string.IsNullOrEmpty(contactInf.Surname) &&
                 string.IsNullOrEmpty(contactInf.Name) &&
                 string.IsNullOrEmpty(contactInf.Patronim))
            {
                // When first, last and middle names are all empty, the company name becomes
                // Surname, and if that is empty as well, the department is used.
                contactInf.Surname = contact.CompanyName;

                if (string.IsNullOrEmpty(contactInf.Surname))
                {
                    contactInf.Surname = contact.Department;
                }
            }


            contactInf.HomePhoneNumber = contact.HomeTelephoneNumber;
            contactInf.WorkPhoneNumber = contact.BusinessTelephoneNumber;
            contactInf.MobilePhoneNumber = contact.MobileTelephoneNumber;
            // int.Parse throws FormatException if the item id's string form is not a plain
            // integer.
            int extId = int.Parse(contact.ItemId.ToString());
            contactInf.ExternalId = extId;
        }

        protected void CloseOutlookSession()
        {
            outlookSession.Dispose();
        }

        public ContactInf FindContactInf(int key)
        {
            // A linear scan by Id that returns null when no contact has that key.
            for (int i = 0; i < _contactList.Count; i++)
            {
                if (_contactList[i].Id ==key)
                {
                    return _contactList[i];
                }
            }
            return null;
        }


        public int GeneraterNewContactInfId()
        {
            return id_counter++;
        }

        public void AddContactInf(ContactInf contactInf)
        {
            contactInf.Id = GeneraterNewContactInfId();
            // Nothing checks for duplicates, so adding the same object again gives it a new Id and
            // a second entry.
            _contactList.Add(contactInf);
            Update();
        }

        public void UpdateContactInf(ContactInf contactInf)
        {
            // The caller edits contactInf in place, so only the list needs to be passed on again,
            // and the argument itself is not read.
            Update();
        }

        public void RemoveContactInf(ContactInf contactInf)
        {
            _contactList.Remove(contactInf);
            // Update runs whether or not contactInf was in the list.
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
            // Only the Outlook session is closed here; the save executor and the auto-save manager
            // are left as they are.
            CloseOutlookSession();
        }

        #endregion
    }
}
