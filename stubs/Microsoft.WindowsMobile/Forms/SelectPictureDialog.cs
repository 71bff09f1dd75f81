// Stand-in for Microsoft.WindowsMobile.Forms.SelectPictureDialog: the device's picture picker,
// here an OpenFileDialog. A filter without '|', as the callers' "Images files (*.*)", is made
// valid: the pattern in its parentheses (or all files) goes with the text.
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
    public class SelectPictureDialog : Component
    {
        private OpenFileDialog dialog = new OpenFileDialog();

        public string Filter
        {
            get { return dialog.Filter; }
            set
            {
                string filter = value;
                if (filter != null && filter.IndexOf('|') == -1)
                {
                    int open = filter.LastIndexOf('(');
                    int close = filter.LastIndexOf(')');
                    string pattern = open != -1 && close > open ? filter.Substring(open + 1, close - open - 1) : "*.*";
                    filter = filter + "|" + pattern;
                }
                dialog.Filter = filter;
            }
        }

        public string InitialDirectory
        {
            get { return dialog.InitialDirectory; }
            set { dialog.InitialDirectory = value; }
        }

        public Form Owner { get; set; }

        public string FileName
        {
            get { return dialog.FileName; }
        }

        public DialogResult ShowDialog()
        {
            return Owner != null ? dialog.ShowDialog(Owner) : dialog.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dialog.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
