/*
 * Hands out the interface, backed by SelectDialog, which opens files by default.
 */
using SelectDialog.Interface;

namespace SelectDialog
{
    public class FileOpenDialogFactory
    {
        public static IFileOpenDialog CreateFileOpenDilaog()
        {
            return new SelectDialog();
        }
    }
}
