using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SpeedDial;
using SpeedDial.Model.Setting;
using SpeedDial.View;

namespace Tests
{
    /// <summary>
    /// What the SpeedDial tests share.
    /// </summary>
    static class SpeedDialTesting
    {
        /// <summary>
        /// Leaves the shipped defaults alone in the stores' folder beside SpeedDial.exe.
        /// </summary>
        public static void ResetStores()
        {
            foreach (string file in Directory.GetFiles(SettingsProvider.SettingFolder))
            {
                if (!file.EndsWith(".default.xml"))
                {
                    File.Delete(file);
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }

    /// <summary>
    /// Makes the grid window through the program's own ReflectorCreator and keeps it.
    /// </summary>
    class GridStarter : IReflectorCreator
    {
        public GridViewForm Form;

        public Form CreateReflector(IContactViewer view)
        {
            Form = (GridViewForm)new ReflectorCreator(false).CreateReflector(view);
            return Form;
        }
    }

    /// <summary>
    /// A plain window in place of the grid, where only the stores matter.
    /// </summary>
    class PlainCreator : IReflectorCreator
    {
        public Form CreateReflector(IContactViewer view)
        {
            return new Form();
        }
    }
}
