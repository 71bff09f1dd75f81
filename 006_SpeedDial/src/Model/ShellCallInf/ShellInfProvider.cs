using System.IO;
using SpeedDial.DataValue;
using SpeedDial.Model.Storage;

namespace SpeedDial.Model.ShellCallInf
{
    /// <summary>
    /// Keeps the programs and links the tiles point at; ids come from id_counter. Loads the user
    /// file, then its backup, then the shipped default file, and saves every change.
    /// </summary>
    public class ShellInfProvider : IShellInfDataSource
    {
        protected ShellItemInfList _appList = new ShellItemInfList();
        protected int id_counter = 0;
        protected string _defaultFileName;
        protected string _fileName;

        protected AutoSaveManager autoSaveManger = null;
        protected ShellInfSaveExecutor shellInfSaveExecutor = null;

        public ShellInfProvider(string defaultFileName, string fileName)
        {
            _defaultFileName = defaultFileName;
            _fileName = fileName;

            shellInfSaveExecutor = new ShellInfSaveExecutor(fileName);
            autoSaveManger = new AutoSaveManager(shellInfSaveExecutor);
        }

        protected void Update()
        {
            shellInfSaveExecutor.SetData(new ShellSaveInf(_appList, id_counter));
        }

        public void LoadInf()
        {
            FileBacker.LoadOrBackFile(_fileName, LoadInf, LoadDefault);
        }

        protected void LoadInf(string fileName)
        {
            ShellItemInfList list = new ShellItemInfList();
            int genValue = 0;
            ShellInfXmlParser.Load(fileName, ref list, ref genValue);
            _appList = list;
            id_counter = genValue;
        }

        /// <summary>
        /// Without a default file the list starts empty.
        /// </summary>
        public void LoadDefault()
        {
            _appList = new ShellItemInfList();
            id_counter = 0;
            if (File.Exists(_defaultFileName))
            {
                LoadInf(_defaultFileName);
            }
        }

        public void RestoreDefault()
        {
            LoadDefault();
            Update();
        }

        public void AddAppInf(ShellItemInf appInf)
        {
            appInf.Id = id_counter++;
            _appList.Add(appInf);
            Update();
        }

        /// <summary>
        /// The record is edited in place by the caller; this only schedules a save.
        /// </summary>
        public void UpdateAppInf(ShellItemInf appInf)
        {
            Update();
        }

        #region IShellInfDataSource Members

        public ShellItemInf FindAppInf(int key)
        {
            for (int i = 0; i < _appList.Count; i++)
            {
                if (_appList[i].Id == key)
                {
                    return _appList[i];
                }
            }
            return null;
        }

        #endregion
    }
}
