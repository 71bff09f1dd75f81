/*
 * A user control for editing a launchable item: its display text, application path and parameters,
 * each read and written directly through a text box. The "..." button runs SelectApplication,
 * which opens a file dialog in InitDirectory, stores the chosen path, raises AppPathSelected and
 * then derives the display name from the path. Menu handlers copy, paste and clear the path box
 * through the clipboard. ImageFileName is kept alongside a flag that records that it was assigned.
 */
using System;
using System.Windows.Forms;
using SelectDialog;
using System.Drawing;
using PInvokeCS;
using System.IO;
using SelectDialog.Interface;

namespace SpeedDial.Controls
{
    public partial class EditShellItemControl : UserControl
    {
        protected string _ImageFileName;
        /// <summary>
        /// Set to true by every ImageFileName assignment, even one that repeats the same value or
        /// assigns null; nothing here sets it back to false.
        /// </summary>
        bool _imgHasChnaged;
        protected Bitmap previewImage;
        protected string _initDirectory;

        public event EventHandler AppPathSelected;

        public EditShellItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used as the file dialog's starting folder in SelectApplication.
        /// </summary>
        public string InitDirectory
        {
            get
            {
                return _initDirectory;
            }
            set
            {
                _initDirectory = value;
            }
        }

        public bool ImgHasChnaged
        {
            get
            {
                return _imgHasChnaged;
            }
        }

        public string ImageFileName
        {
            get
            {
                return _ImageFileName;
            }
            set
            {
                _imgHasChnaged = true;
                _ImageFileName = value;
            }
        }

        public string AppPath
        {
            get
            {
                return tbAppPath.Text;
            }
            set
            {
                tbAppPath.Text = value;
            }
        }


        public string AppParams
        {
            get
            {
                return tbParams.Text;
            }
            set
            {
                tbParams.Text = value;
            }
        }

        public string AppName
        {
            get
            {
                return tbName.Text;
            }
            set
            {
                tbName.Text = value;
                // Selecting the whole name means the user's first keystroke replaces it rather
                // than appending to it.
                tbName.SelectAll();
            }
        }

        private void PicBoxPreview_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectApplication();            
        }

        private void PicBoxPreview_Paint(object sender, PaintEventArgs e)
        {
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            // Copies only the selected part of the path if there is a selection, otherwise the
            // whole path; an empty result leaves the clipboard untouched.
            string data = tbAppPath.SelectionLength > 0 ?
                tbAppPath.SelectedText : tbAppPath.Text;
            if (!String.IsNullOrEmpty(data))
                Clipboard.SetDataObject(data);
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();
            // With no data object, or with no non-empty text in it, the path box is left
            // unchanged.
            if (iData == null) 
                return;
            string data = iData.GetData(DataFormats.Text) as string;
            if (!String.IsNullOrEmpty(data))
                tbAppPath.Text = data; 
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            tbAppPath.Text = "";
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; cancelling changes nothing.
        /// </summary>
        public bool SelectApplication()
        {
            bool result = false;
            using (IFileOpenDialog openFileDialog = FileOpenDialogFactory.
                CreateFileOpenDilaog())
            {
                openFileDialog.InitialDirectory = InitDirectory;
                string filePath;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AppPath = openFileDialog.SelectedFileName;
                    // Raised after AppPath is set but before AppName is derived, so handlers see
                    // the new path with the old name; the event args are null.
                    if (AppPathSelected != null)
                        AppPathSelected(this, null);
                    filePath = openFileDialog.SelectedFileName;

                    // A path ending in a separator has no file name: "C:\Tools\" gives directory
                    // "C:\Tools", and removing the backslashes yields the name "C:Tools". A normal
                    // file such as "C:\Apps\calc.exe" gives "calc".
                    if (String.IsNullOrEmpty(Path.GetFileName(filePath)))
                    {
                        AppName =  Path.GetDirectoryName(filePath);
                        // Reads the name back through the AppName getter, that is, from the text
                        // box just written.
                        AppName = AppName.Replace("\\", "");
                    }
                    else
                        AppName = Path.GetFileNameWithoutExtension(filePath);
                    result = true;
                }
            }
            return result;
        }
    }   
}
