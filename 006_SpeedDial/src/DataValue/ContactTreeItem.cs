/*
 * Represents a contact as a leaf tree item whose display text, image key and phone number come
 * from and go to a wrapped ContactInf. It never has children, and Clone copies the contact, planar
 * and appearance data.
 */
using SpeedDial.Shell.DataValue;

namespace SpeedDial.DataValue
{
    public class ContactTreeItem : AbstractTreeItem
    {
        protected ContactInf _contactInf;

        public ContactTreeItem(ContactInf contactInf)
        {
            _contactInf = contactInf;
        }

        public ContactTreeItem() : this(null)
        {
            // Runs after this(null), replacing the null with an empty ContactInf so the properties
            // below have an object to read.
            _contactInf = new ContactInf();
        }

        public ContactInf ContactInf
        {
            get { return _contactInf; }
            set { _contactInf = value; }
        }

        public override bool HasChild
        {
            get { return false; }
        }

        public override AbstractTreeItemList Childs
        {
            get { return null; }
        }

        public override string Name
        {
            get
            {
                // A non-empty Nick wins; otherwise the parts are joined by single spaces, so Ann,
                // an empty Patronim and Lee give "Ann  Lee" with a double space.
                if (!string.IsNullOrEmpty(_contactInf.Nick))
                    return _contactInf.Nick;

                return _contactInf.Name + " " + _contactInf.Patronim + " " + _contactInf.Surname;
            }
            set
            {
            }
        }

        public override string ImageKey
        {
            get{ return _contactInf.AvatarKey; }
            set{ _contactInf.AvatarKey = value; }
        }

        public string PhoneNumber
        {
            get { return ContactInf.MobilePhoneNumber; }
            set { ContactInf.MobilePhoneNumber = value; }
        }

        public override AppearanceAbstractTreeItem ApperanceChilds
        {
            get { return null; }
        }

        public override object Clone()
        {
            ContactTreeItem contactTreeItem = new ContactTreeItem((ContactInf)_contactInf.Clone());
            // The parent reference is copied, not cloned, so the copy sits under the same parent
            // object.
            if (_parentItem != null)
                contactTreeItem._parentItem = _parentItem;
            
            if (_planarInfo != null)
                contactTreeItem._planarInfo = (PlanarInfo)_planarInfo.Clone();

            if (_appearanceTreeItem != null)
                contactTreeItem._appearanceTreeItem = (AppearanceAbstractTreeItem)_appearanceTreeItem.Clone();
            
            if (_contactInf != null)
                contactTreeItem._contactInf = (ContactInf)_contactInf.Clone();

            return contactTreeItem;
        }

        public override bool CanHasChild
        {
            get { return false; }
        }
    }
}
