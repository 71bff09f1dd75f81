using System.IO;
using SpeedDial.Shell;
using SpeedDial.Shell.DataValue;
using SpeedDial.Model.ContactCallInf;
using SpeedDial.Model.ShellCallInf;
using SpeedDial.Model.Storage;
using SpeedDial.DataValue;

namespace SpeedDial.Model.CallStruct
{
    /// <summary>
    /// The tree of pages, folders and tiles, and the TreeSearcher over it. Loads the user file,
    /// then its backup, then the shipped default file; tiles find their records through the
    /// application and contact sources. Every change is saved.
    /// </summary>
    public class QuickCallTreeInfProvider : TreeSearcher
    {
        protected string _defaultFileName;
        protected string _fileName;
        protected IShellInfDataSource appInfDataSource;
        protected IContactInfDataSource contactInfDataSource;

        protected AutoSaveManager autoSaveManger = null;
        protected QuickCallTreeSaveExecutor quickCallTreeSaveExecutor = null;

        public QuickCallTreeInfProvider(string defaultFileName, string fileName,
            IShellInfDataSource appInfDataSource, IContactInfDataSource contactInfDataSource)
            : base(new QuickCallTree())
        {
            _defaultFileName = defaultFileName;
            _fileName = fileName;
            this.appInfDataSource = appInfDataSource;
            this.contactInfDataSource = contactInfDataSource;

            quickCallTreeSaveExecutor = new QuickCallTreeSaveExecutor(fileName);
            autoSaveManger = new AutoSaveManager(quickCallTreeSaveExecutor);
        }

        public QuickCallTree QuickCallTree
        {
            get { return contactTree; }
        }

        public void LoadInf()
        {
            FileBacker.LoadOrBackFile(_fileName, LoadInf, LoadDefault);
        }

        protected void LoadInf(string fileName)
        {
            SetTree(QuickCallTreeXMLParser.LoadQuickCallTree(fileName, contactInfDataSource, appInfDataSource));
        }

        /// <summary>
        /// The tree becomes the current level, with no way back to the tree it replaces.
        /// </summary>
        protected void SetTree(QuickCallTree tree)
        {
            contactTree = tree;
            _currentItem = contactTree;
            _stackCurrent.Clear();
            ResetChilds();
        }

        /// <summary>
        /// Without a default file the tree starts empty.
        /// </summary>
        public void LoadDefault()
        {
            if (File.Exists(_defaultFileName))
            {
                LoadInf(_defaultFileName);
                return;
            }
            SetTree(new QuickCallTree());
        }

        public void RestoreDefault()
        {
            LoadDefault();
            Update();
        }

        public void Update()
        {
            quickCallTreeSaveExecutor.SetData(new QuickCallTreeSaveInf(contactTree));
        }

        /// <summary>
        /// The item is edited in place by the caller; this only schedules a save.
        /// </summary>
        public void UpdateItem(AbstractTreeItem item)
        {
            Update();
        }

        public void SaveInf()
        {
            Update();
        }
    }
}
