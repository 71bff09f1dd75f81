/*
 * The contract callers use to pick a file: set the starting folder, show the dialog, then read the
 * chosen name.
 */
using System;
using System.Windows.Forms;

namespace SelectDialog.Interface
{
    public interface IFileOpenDialog : IDisposable
    {
        string InitialDirectory { set; }

        DialogResult ShowDialog();

        string SelectedFileName { get; }
    }
}
