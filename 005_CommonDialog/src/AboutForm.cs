/*
 * Hosts an AboutControl that fills the form. CreateDialog feeds it in a fixed order, translates
 * the form, shows it modally and disposes it once it closes. Each language chosen on the page also
 * retranslates the form's own texts, such as its menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using l10n;

namespace CommonDialog
{
    /// <summary>
    /// The About dialog: an About page for the suite and a component.
    /// </summary>
    public class AboutForm : Form
    {
        private MainMenu mainMenu;
        private MenuItem menuItemClose;
        private AboutControl aboutControl;
        private ProductInfo suiteInfo;

        public AboutForm(ProductInfo suiteInfo)
        {
            this.suiteInfo = suiteInfo;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            mainMenu = new MainMenu();
            menuItemClose = new MenuItem("Close", menuItemClose_Click);
            mainMenu.MenuItems.Add(menuItemClose);
            ClientSize = new Size(240, 268);

            aboutControl = new AboutControl();
            aboutControl.AutoScroll = true;
            aboutControl.Dock = DockStyle.Fill;
            aboutControl.Name = "aboutControl";
            aboutControl.ChangedCurrentLanguage += aboutControl_ChangedCurrentLanguage;

            Controls.Add(aboutControl);
            AutoScroll = true;
            Menu = mainMenu;
            MinimizeBox = false;
            Name = "AboutForm";
            Text = "About";
        }

        /// <summary>
        /// Shows the dialog; changedCurrentLanguage hears of each language chosen in it.
        /// </summary>
        public static DialogResult CreateDialog(ChangedCurrentLanguageHandler changedCurrentLanguage, ProductInfo suiteInfo, ProductInfo componentInfo, ILocker locker, ProductLangInfo[] languages)
        {
            using (AboutForm form = new AboutForm(suiteInfo))
            {
                // Site info comes first because it stores the suite info that UpdateLanuguageList
                // needs to select the current language; the caller's languages then replace any
                // list the suite supplied.
                form.aboutControl.UpdateSiteInfo(suiteInfo);
                form.aboutControl.UpdateComponentInfo(componentInfo);
                form.aboutControl.Locker = locker;
                form.aboutControl.UpdateLanuguageList(languages);
                // The caller's handler runs alongside the form's own handler, which retranslates
                // the menu and title.
                form.aboutControl.ChangedCurrentLanguage += changedCurrentLanguage;
                form.Translate();
                return form.ShowDialog();
            }
        }

        private void Translate()
        {
            new Localization("AboutForm", suiteInfo).TranslateAllControls(this);
        }

        private void aboutControl_ChangedCurrentLanguage(string lang)
        {
            Translate();
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends the modal loop, so ShowDialog in CreateDialog returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
