/*
 * Extends the tile editor with a tab that hosts EditShellItemControl. The name, path, parameters
 * and start folder are forwarded to that control, so the values live there and not in this form.
 * The constructor adds the tab and translates the whole form under this form's name. The base form
 * then translates its own pages again, and the new tab is selected last, which also refreshes the
 * title label.
 */
using System.Windows.Forms;
using l10n;

namespace SpeedDial.Controls
{
    /// <summary>
    /// Edits a program or link tile: its name, path and parameters on an "Application" tab, plus
    /// the image and appearance tabs of the base form.
    /// </summary>
    public class EditApplicationForm : EditCallItemForm
    {
        protected EditShellItemControl editShellItemControl;
        protected TabPage applicationEditTabPage;
        protected Localization editApplicationLocalization;

        public EditApplicationForm()
        {
            editApplicationLocalization = new Localization("EditApplicationForm",
                MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            applicationEditTabPage = new TabPage();
            applicationEditTabPage.Text = "Application";
            editShellItemControl = new EditShellItemControl();
            editShellItemControl.Dock = DockStyle.Fill;
            editShellItemControl.Parent = applicationEditTabPage;
            tabControl.TabPages.Add(applicationEditTabPage);
            editApplicationLocalization.TranslateAllControls(this);
            // Runs after the whole-form translation so that the image and appearance pages get the
            // base form's strings back.
            UpdateLangStrings();
            // Selecting through the base helper, rather than setting SelectedTab directly, keeps
            // the page title in step.
            SelectTabPage(applicationEditTabPage);
        }

        public string InitDirectory
        {
            get { return editShellItemControl.InitDirectory; }
            set { editShellItemControl.InitDirectory = value; }
        }

        public string AppPath
        {
            get { return editShellItemControl.AppPath; }
            set { editShellItemControl.AppPath = value; }
        }

        public string AppName
        {
            get { return editShellItemControl.AppName; }
            set { editShellItemControl.AppName = value; }
        }

        public string AppParams
        {
            get { return editShellItemControl.AppParams; }
            set { editShellItemControl.AppParams = value; }
        }

        /// <summary>
        /// Only the file picker, without showing this form.
        /// </summary>
        public DialogResult SelectApplication()
        {
            // A true result from the control's picker becomes OK; anything else becomes Cancel.
            return editShellItemControl.SelectApplication() ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
