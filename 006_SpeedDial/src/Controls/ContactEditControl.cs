using System.Windows.Forms;

namespace SpeedDial.Controls {
    /// <summary>
    ///  Control for editing tree item with contact
    /// </summary>
    public partial class ContactEditControl : UserControl {
        /// <summary>
        /// Class for displaying contact info
        /// </summary>
        public class ContactInfo {
            /// <summary>
            /// ContactInfo holds no data of its own. Every property reads or writes the parent
            /// control's text boxes directly, so values live only as long as the control.
            /// </summary>
            protected ContactEditControl ctrl;

            /// <summary>
            /// Initialize ContactInfo with parrent
            /// </summary>
            /// <param name="ctrl">parent control</param>
            public ContactInfo(ContactEditControl ctrl) { this.ctrl = ctrl; }

            /// <summary>
            /// Get or set contact nick
            /// </summary>              
            public string Nick {
                get { return ctrl.tbNick.Text; }
                set { ctrl.tbNick.Text = value; }
            }

            /// <summary>
            /// Get or set contact surname
            /// </summary>
            public string Surname {
                // Surname, Name and Patronim boxes are hidden by the designer, but their text is
                // still read and written through these properties.
                get { return ctrl.tbSurname.Text; }
                set { ctrl.tbSurname.Text = value; }
            }

            /// <summary>
            /// Get or set contact name
            /// </summary>
            public string Name {
                get { return ctrl.tbName.Text; }
                set { ctrl.tbName.Text = value; }
            }

            /// <summary>
            /// Get or set contact patronim
            /// </summary>
            public string Patronim {
                get { return ctrl.tbPatronim.Text; }
                set { ctrl.tbPatronim.Text = value; }
            }
        }

        protected ContactInfo contactInfo;

        /// <summary>
        /// Contructor for ContactEditControl
        /// </summary>
        public ContactEditControl() {
            // InitializeComponent must run first so the text boxes exist before any ContactInfo
            // property reaches them.
            InitializeComponent();
            contactInfo = new ContactInfo(this);
        }

        /// <summary>
        ///  Access for ContactInfo
        /// </summary>
        public ContactInfo CurrentContactInfo { get { return contactInfo; } }
    }
}
