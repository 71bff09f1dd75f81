/*
 * Declares a save executor that reports pending changes and saves in progress, performs Save, and
 * raises Changed and Saved events.
 */
using System.Xml.Serialization;


namespace SpeedDial.Model.Storage
{
    public delegate void ChangedHandler();

    public interface ISaveExecutor
    {
        bool HasChanged{ get;} 
        bool IsSaving{ get;} 
        void Save();
        event ChangedHandler Changed;
        event SavedHandler Saved;
    }

    public delegate void SavedHandler();
}
