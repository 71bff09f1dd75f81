// Stand-in for the device's special folders (PInvokeLibrary.Folders over SHGetSpecialFolderPath).
// Each folder is a folder under the user's home, made when missing.
using System;
using System.IO;

namespace PInvokeLibrary
{
    /// <summary>
    /// Roots each folder at HOME/Device, or the user profile's Device without HOME, not at the
    /// device's fixed paths.
    /// </summary>
    public static class Folders
    {
        internal static string Folder(string name)
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            if (string.IsNullOrEmpty(home))
            {
                home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
            string path = Path.Combine(Path.Combine(home, "Device"), name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string StartUpFolder()
        {
            return Folder("Windows/StartUp");
        }

        public static string ProgramFilesFolder()
        {
            return Folder("Program Files");
        }

        public static string ProgramsMenuFolder()
        {
            return Folder("Windows/Start Menu/Programs");
        }

        public static string FavoritesFolder()
        {
            return Folder("Windows/Favorites");
        }

        public static string MyDocumetsFolder()
        {
            return Folder("My Documents");
        }
    }
}
