/*
 * A user control with one labelled text box for editing a folder name.
 */
namespace SpeedDial.Controls
{
    using System.Windows.Forms;

    public partial class EditFolderControl : UserControl
    {
        public EditFolderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// folder name shown in the text box
        /// </summary>
        public string FolderName
        {
            get { return tbFolderName.Text; }
            set
            {
                tbFolderName.Text = value;
                // Selecting all of the new text lets the user's first keystroke replace the whole
                // old name.
                tbFolderName.SelectAll();
            }
        }
    }
}
