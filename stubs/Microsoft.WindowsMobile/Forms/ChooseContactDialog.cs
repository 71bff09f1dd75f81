// Stand-in for Microsoft.WindowsMobile.Forms.ChooseContactDialog: the device's contact picker. It
// lists the contacts of the PocketOutlook stand-in's file (~/Device/contacts.xml).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Microsoft.WindowsMobile.Forms
{
    /// <summary>
    /// Lists the XML store's contacts in a plain WinForms dialog labelled with the store's path; OK
    /// waits for a selection, a double-click also confirms, and only an OK result sets
    /// SelectedContact.
    /// </summary>
    public class ChooseContactDialog : Component
    {
        private Contact selectedContact;

        /// <summary>The contact chosen with OK; null before that.</summary>
        public Contact SelectedContact
        {
            get { return selectedContact; }
        }

        public DialogResult ShowDialog()
        {
            List<Contact> contacts = ContactStore.All();
            using (Form form = new Form())
            {
                form.Text = "Choose contact";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ClientSize = new Size(240, 268);
                Label label = new Label();
                label.Text = ContactStore.FilePath;
                label.SetBounds(4, 4, 232, 32);
                ListBox list = new ListBox();
                list.SetBounds(4, 40, 232, 190);
                list.Items.AddRange(contacts.ToArray());
                form.Controls.Add(label);
                form.Controls.Add(list);
                Button ok = ContactStore.AddButtons(form);
                ok.Enabled = false;
                list.SelectedIndexChanged += delegate { ok.Enabled = list.SelectedIndex >= 0; };
                list.DoubleClick += delegate { if (list.SelectedIndex >= 0) form.DialogResult = DialogResult.OK; };
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    selectedContact = (Contact)list.SelectedItem;
                }
                return result;
            }
        }
    }
}
