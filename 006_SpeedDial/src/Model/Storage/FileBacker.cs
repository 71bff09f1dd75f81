/*
 * Derives backup (.bak) and temporary (.tmp) names for a file by appending to its extension, and
 * copies a file to its backup. It also runs a caller's load delegate on a file, retrying with the
 * backup on failure. SettingsProvider uses these names when it saves settings and loads thumbnail
 * records.
 */
using System.IO;
using System.Xml.Serialization;
using SpeedDial.Shell;
using SpeedDial.MivaTroException;
using PInvokeLibrary;
using System.Windows.Forms;


namespace SpeedDial.Model.Storage
{
    public delegate void LoadFileHandler(string fileName);

    public class FileBacker
    {
        static readonly string BACKFILE_EXTENSION = ".bak";
        static readonly string TEMPFILE_EXTENSION = ".tmp";
   
        /// <summary>
        /// Overwrites an existing backup. File.Copy throws FileNotFoundException when the original
        /// is missing, and callers catch it.
        /// </summary>
        public static void MakeBackFile(string origFileName)
        {
            string backFileName = GetBackFileName(origFileName);
            File.Copy(origFileName, backFileName, true);
        }

        public static bool IsHasBackFile(string origFileName)
        {
            string backFileName = GetBackFileName(origFileName);
            return File.Exists(backFileName); 
        }

        /// <summary>
        /// Appends .bak after the current extension, so Settings.xml becomes Settings.xml.bak; a
        /// name with no extension just gains .bak.
        /// </summary>
        public static string GetBackFileName(string origFileName)
        {
            string backExtension = Path.GetExtension(origFileName)+ BACKFILE_EXTENSION;
            string backFileName = Path.ChangeExtension(origFileName , backExtension);
            return backFileName;
        }

        /// <summary>
        /// Loads the file, or its backup when that fails and there is one; without the file,
        /// loadDefault runs instead. Errors come wrapped in ErrorLoadingSettingsException.
        /// </summary>
        public static void LoadOrBackFile(string origFileName, LoadFileHandler load, MethodInvoker loadDefault)
        {
            try
            {
                // Without the main file, the defaults load even when a backup exists.
                if (!File.Exists(origFileName))
                {
                    loadDefault();
                    return;
                }
                try
                {
                    load(origFileName);
                }
                catch (System.Exception)
                {
                    if (!IsHasBackFile(origFileName))
                    {
                        // Rethrows the original exception when there is no backup. If the backup
                        // load also fails, the backup's exception is the one that gets wrapped.
                        throw;
                    }
                    load(GetBackFileName(origFileName));
                }
            }
            catch (System.Exception ex)
            {
                throw new ErrorLoadingSettingsException(ex);
            }
        }

        /// <summary>
        /// Uses the same scheme with .tmp, so Settings.xml becomes Settings.xml.tmp.
        /// </summary>
        public static string GetSavingTempFileName(string origFileName)
        {
            string tempExtension = Path.GetExtension(origFileName) + TEMPFILE_EXTENSION;
            string tempFileName = Path.ChangeExtension(origFileName, tempExtension);
            return tempFileName;
        }

    }
}
