/*
 * Manages shortcut files in the start-up folder, each found by joining a link name to
 * Folders.StartUpFolder(). The MivaTro helpers derive both the link name and the target from the
 * path of the executing assembly's first module, so setting, checking and removing all refer to
 * the same file.
 */
namespace SpeedDial.Shell
{
    using System.IO;

    using PInvokeCS;
    using PInvokeCS.TopLevelUtil;
    using PInvokeLibrary;

    public class Enviroment
    {
        public static void SetAsStartUp(string targetPath, string nameLnk)
        {
            string linkName = NameLnkToFullStartUpPath(nameLnk);

            // An existing link is deleted first, so the shortcut is created anew with the current
            // target.
            if (File.Exists(linkName))
                File.Delete(linkName);
            CoreShellUnManagmentExtension.SHCreateShortcut(linkName, targetPath);
        }

        public static void RemoveAppFromStartUp(string nameLnk)
        {
            string linkName = NameLnkToFullStartUpPath(nameLnk);
            if (File.Exists(linkName))
            {
                File.Delete(linkName);
            }
        }

        private static string NameLnkToFullStartUpPath(string nameLnk)
        {
            // Plain concatenation with a backslash, so nameLnk must be a bare file name.
            string result = Folders.StartUpFolder() + "\\" + nameLnk;
            return result;
        }

        public static bool IsStartUp(string nameLnk)
        {
            string fullPathToLnk = NameLnkToFullStartUpPath(nameLnk);
            return File.Exists(fullPathToLnk);
        }





        internal static string MivaTroTargetPath()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            // The quotes keep a path with spaces as one item; for C:\Tools\App.exe the result is
            // "C:\Tools\App.exe"-justLoad.
            path = "\"" + path + "\"" + StartingKeys.JustLoad;
            return path;
        }

        internal static string MivaTroLinkName()
        {
            string fileName = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string lnkName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            // For App.exe this gives App.lnk.
            lnkName = lnkName + ".lnk";
            return lnkName;
        }

        internal static void RemoveMivaTroFromStartUp()
        {
            string fullPath = NameLnkToFullStartUpPath(MivaTroLinkName());
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }

        internal static void SetMivaTroAsStartUp()
        {
            SetAsStartUp(MivaTroTargetPath(), MivaTroLinkName());
        }

        internal static bool IsMivaTroAsStartUp()
        {
            bool isStarterUp = IsStartUp(MivaTroLinkName());
            return isStarterUp;
        }
    }
}
