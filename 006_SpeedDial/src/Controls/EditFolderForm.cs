/*
 * Adds a "Folder" tab holding an EditFolderControl to the inherited item-editing form and exposes
 * the folder name that control edits. The constructor builds the tab, adds it to the inherited
 * tabControl, translates the form's controls, refreshes language strings and finally selects the
 * new tab.
 */
using SmartControls.Interfaces;
using SpeedDial.Interfaces;
using System.Windows.Forms;
using SmartControls.DataValue;

namespace SpeedDial.Controls
{
    public partial class EditFolderForm : EditCallItemForm
    {
        protected EditFolderControl editFolderControl;
        protected TabPage folderEditTabPage;
        protected l10n.Localization editFolderLocalization;

        public EditFolderForm(IDrawer drawer,
            SpeedDial.Interfaces.IDrawerFactory drawerFactory) 
            : base(drawer, drawerFactory)
        {
            editFolderLocalization = new l10n.Localization("EditFolderForm",
                MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            folderEditTabPage = new TabPage();
            folderEditTabPage.Text = "Folder";
            editFolderControl = new EditFolderControl();
            editFolderControl.Dock = DockStyle.Fill;
            editFolderControl.Parent = folderEditTabPage;
            tabControl.TabPages.Add(folderEditTabPage);
            // Translation runs after the tab page is added to tabControl, so the new page and its
            // control are already part of the form when TranslateAllControls(this) is called.
            editFolderLocalization.TranslateAllControls(this);
            UpdateLangStrings();
            SelectTabPage(folderEditTabPage);
        }

        /// <summary>
        /// Passes straight through to the embedded control; the form keeps no copy of the name.
        /// </summary>
        public string FolderName
        {
            get
            {
                return editFolderControl.FolderName;
            }
            set
            {
                editFolderControl.FolderName = value;
            }
        }
    }
}
