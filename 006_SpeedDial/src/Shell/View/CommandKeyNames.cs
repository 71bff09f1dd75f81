namespace SpeedDial.Shell.View
{
    /// <summary>
    /// Keys under which UI commands are registered and looked up. The key used to add a command
    /// must match the one used to get it. The fields are static and writable, so assigning one
    /// changes the key for every later lookup.
    /// </summary>
    public class CommandKeyNames
    {
        public CommandKeyNames()
        {
        }

        public static string AddNewQuickCallItem = "AddNew";//Add New Item

        public static string LevelUp = "Up";//Level Up
        public static string OpenPhone = "OpenPhone";//Open Phone
        public static string OpenPhonelog = "OpenPhoneLog";//Open Phonelog
        public static string OpenSmsFolder = "OpenSmsFolder";//Open SMS


        public static string AppearanceCurrentPage = "AppearanceCurrPage";//Current page appearance
        public static string ShowPages = "ShowPages";//Show Pages
        public static string GridAppearance = "GridAppearance";//Grid Appearance
        public static string FullScreen = "FullScreen";//FullScreen

        public static string RestoreApplications = "RestoreApplications";//Restore Applications
        public static string RestoreContacts = "RestoreContacts";// Restore Contacts
        public static string RestoreGrid = "RestoreGrid"; //Restore Grid
        /// <summary>
        /// The stored key is shorter than the field name; lookups compare the stored value.
        /// </summary>
        public static string RestoreAllSettings = "RestAllSettings";//Restore All Settings

        public static string About = "About";//About
        public static string Options = "Options";//Options

        public static string WebSite = "Web Site";
        public static string Registration = "Registration";
        public static string Exit = "Exit";
        

    }
}
