// Stand-in for Microsoft.WindowsMobile.PocketOutlook: the device's contacts. They are kept in the
// XML file ~/Device/contacts.xml (README shows its form), so a tester can put contacts in it:
// <Contacts><Contact Id="1"><FirstName>..</FirstName>..<Picture>file</Picture></Contact></Contacts>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PInvokeLibrary;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    /// <summary>A session with the contact store; the store is the XML file, made when missing.</summary>
    public class OutlookSession : IDisposable
    {
        public OutlookSession()
        {
            if (!File.Exists(ContactStore.FilePath))
            {
                ContactStore.Write(ContactStore.Open());
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The id of a contact in the store: the Id attribute of its element.</summary>
    public class ItemId
    {
        private int id;

        public ItemId(int id)
        {
            this.id = id;
        }

        public override string ToString()
        {
            return id.ToString();
        }
    }

    public abstract class PimItem
    {
        /// <summary>Shows the item's editor; what the user confirms is saved.</summary>
        public abstract void ShowDialog();
    }

    /// <summary>A contact of the store. A missing field reads as an empty string, as on the device.</summary>
    public class Contact : PimItem
    {
        private int id;
        private Dictionary<string, string> values = new Dictionary<string, string>();
        private Image picture;

        /// <summary>Reads the contact with this id from the store; there must be one.</summary>
        public Contact(ItemId itemId)
            : this(ContactStore.Get(int.Parse(itemId.ToString())))
        {
        }

        internal Contact(XmlElement element)
        {
            id = int.Parse(element.GetAttribute("Id"));
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement)
                {
                    values[node.Name] = node.InnerText;
                }
            }
        }

        internal string this[string field]
        {
            get { return values.ContainsKey(field) ? values[field] : string.Empty; }
            set { values[field] = value; }
        }

        public ItemId ItemId { get { return new ItemId(id); } }
        public string Nickname { get { return this["Nickname"]; } }
        public string FirstName { get { return this["FirstName"]; } }
        public string MiddleName { get { return this["MiddleName"]; } }
        public string LastName { get { return this["LastName"]; } }
        public string CompanyName { get { return this["CompanyName"]; } }
        public string Department { get { return this["Department"]; } }
        public string MobileTelephoneNumber { get { return this["MobileTelephoneNumber"]; } }
        public string HomeTelephoneNumber { get { return this["HomeTelephoneNumber"]; } }
        public string BusinessTelephoneNumber { get { return this["BusinessTelephoneNumber"]; } }

        /// <summary>The picture file named in the store, or null when there is none.</summary>
        public Image Picture
        {
            get
            {
                string file = this["Picture"];
                if (picture == null && file.Length > 0 && File.Exists(file))
                {
                    picture = new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
                }
                return picture;
            }
        }

        /// <summary>Keeps the path of the picture file; Update saves it.</summary>
        public void SetPicture(string fileName)
        {
            this["Picture"] = fileName;
            picture = null;
        }

        /// <summary>Writes this contact into the store file.</summary>
        public void Update()
        {
            XmlDocument doc = ContactStore.Open();
            XmlElement element = ContactStore.Find(doc, id);
            if (element == null)
            {
                element = doc.CreateElement("Contact");
                element.SetAttribute("Id", id.ToString());
                doc.DocumentElement.AppendChild(element);
            }
            element.RemoveAll();
            element.SetAttribute("Id", id.ToString());
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Value.Length > 0)
                {
                    element.AppendChild(doc.CreateElement(pair.Key)).InnerText = pair.Value;
                }
            }
            ContactStore.Write(doc);
        }

        /// <summary>A plain form that edits the names and numbers; OK saves them.</summary>
        public override void ShowDialog()
        {
            using (Form form = new Form())
            {
                form.Text = "Contact";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ClientSize = new Size(240, 24 * ContactStore.Fields.Length + 40);
                TextBox[] boxes = new TextBox[ContactStore.Fields.Length];
                for (int i = 0; i < boxes.Length; i++)
                {
                    Label label = new Label();
                    label.Text = ContactStore.Labels[i];
                    label.SetBounds(4, 4 + 24 * i, 110, 20);
                    boxes[i] = new TextBox();
                    boxes[i].Text = this[ContactStore.Fields[i]];
                    boxes[i].SetBounds(116, 2 + 24 * i, 120, 20);
                    form.Controls.Add(label);
                    form.Controls.Add(boxes[i]);
                }
                ContactStore.AddButtons(form);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < boxes.Length; i++)
                    {
                        this[ContactStore.Fields[i]] = boxes[i].Text;
                    }
                    Update();
                }
            }
        }

        /// <summary>The names and numbers that are set, as the contact list shows them.</summary>
        public override string ToString()
        {
            string text = "";
            foreach (string field in ContactStore.Fields)
            {
                if (this[field].Length > 0) text += this[field] + " ";
            }
            return text.Trim();
        }
    }

    /// <summary>The XML file of contacts under the device folder.</summary>
    internal static class ContactStore
    {
        /// <summary>The fields of a contact that its edit form shows.</summary>
        internal static readonly string[] Fields = {
            "FirstName", "MiddleName", "LastName", "Nickname", "CompanyName", "Department",
            "MobileTelephoneNumber", "HomeTelephoneNumber", "BusinessTelephoneNumber" };

        internal static readonly string[] Labels = {
            "First name", "Middle name", "Last name", "Nickname", "Company", "Department",
            "Mobile phone", "Home phone", "Work phone" };

        internal static string FilePath
        {
            get { return Path.Combine(Folders.Folder(""), "contacts.xml"); }
        }

        internal static XmlDocument Open()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(FilePath))
            {
                doc.Load(FilePath);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("Contacts"));
            }
            return doc;
        }

        internal static void Write(XmlDocument doc)
        {
            doc.Save(FilePath);
        }

        internal static XmlElement Find(XmlDocument doc, int id)
        {
            return (XmlElement)doc.DocumentElement.SelectSingleNode("Contact[@Id='" + id + "']");
        }

        internal static XmlElement Get(int id)
        {
            XmlElement element = Find(Open(), id);
            if (element == null)
            {
                throw new ArgumentException("No contact with Id " + id + " in " + FilePath);
            }
            return element;
        }

        internal static List<Contact> All()
        {
            List<Contact> contacts = new List<Contact>();
            foreach (XmlElement element in Open().DocumentElement.SelectNodes("Contact"))
            {
                contacts.Add(new Contact(element));
            }
            return contacts;
        }

        /// <summary>OK and Cancel along the bottom of a plain dialog.</summary>
        internal static Button AddButtons(Form form)
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(form.ClientSize.Width - 164, form.ClientSize.Height - 30, 76, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(form.ClientSize.Width - 82, form.ClientSize.Height - 30, 76, 24);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }
    }
}
