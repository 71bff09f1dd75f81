/*
 * Wraps the platform open or save dialog behind IFileOpenDialog. Each ShowDialog builds a fresh
 * dialog, copies in the folder and filters, and keeps the chosen path only on OK. SelectedName
 * therefore keeps the previous pick after a cancel, and is null until a pick succeeds.
 */
using System.Windows.Forms;
using SelectDialog.Interface;

namespace SelectDialog
{
    /// <summary>
    /// Picks a file to open (or a name to save under) in the given folder, showing the files that
    /// match the filters ("*.exe").
    /// </summary>
    public class SelectDialog : IFileOpenDialog
    {
        public SelectDialog()
        {
            OpenDialog = true;
        }

        public bool OpenDialog { get; set; }

        public string InitialDirectory { get; set; }

        public string[] Filters { get; set; }

        public string SelectedName { get; private set; }

        public string SelectedFileName
        {
            get { return SelectedName; }
        }

        public DialogResult ShowDialog()
        {
            // OpenDialog chooses which dialog class is created; the dialog is disposed at the end
            // of each call.
            using (FileDialog dialog = OpenDialog ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dialog.InitialDirectory = InitialDirectory;
                // With no filters, the dialog's Filter is left unset.
                if (Filters != null && Filters.Length > 0)
                {
                    string[] filters = new string[Filters.Length];
                    for (int i = 0; i < Filters.Length; i++)
                    {
                        // Each pattern serves as both the label and the pattern, e.g.
                        // {"*.exe","*.lnk"} gives "*.exe|*.exe|*.lnk|*.lnk".
                        filters[i] = Filters[i] + "|" + Filters[i];
                    }
                    dialog.Filter = string.Join("|", filters);
                }
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SelectedName = dialog.FileName;
                }
                return result;
            }
        }

        public void Dispose()
        {
        }
    }
}
