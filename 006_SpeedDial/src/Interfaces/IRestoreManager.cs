/*
 * Declares operations that reset stored settings, either all defaults at once or one category at a
 * time.
 */
namespace SpeedDial.Interfaces
{
    public interface IRestoreManager
    {
        void ResotoreAllDefaultSettings();
        void ResotoreApplicationSettings();
        void RestoreCallStructSettings();
        void RestoreContactsSettings();
        void RestoreCommonSettings();
        void RestoreThumbnalInfo();
    }
}
