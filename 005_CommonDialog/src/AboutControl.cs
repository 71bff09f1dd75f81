/*
 * Builds the About page in code: two icon-and-text rows for the suite and the component, above a
 * licence line and a language list. UpdateSiteInfo stores the suite info that both the language
 * selection and the translation read, so it has to run before a current language can be selected.
 * Setting Locker subscribes to the locker's change event and redraws the licence line each time it
 * fires. Choosing a language writes it into the suite info, raises ChangedCurrentLanguage and
 * retranslates the page. The updatingLanguages flag keeps list changes made by code from counting
 * as a user's choice.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using l10n;
using PInvokeCS.Imaging;

namespace CommonDialog
{
    /// <summary>
    /// The About page: the suite's and the component's title, version and icon, the licence state
    /// from its locker, and the suite's languages; choosing one raises ChangedCurrentLanguage.
    /// </summary>
    public class AboutControl : UserControl
    {
        /// <summary>
        /// Marked for translation; a translated TrialText must keep the {0} slot, which
        /// UpdateLicenseInfo fills with the trial day count.
        /// </summary>
        [TranslatableItem]
        protected string RegisteredText = "Registered";
        [TranslatableItem]
        protected string TrialText = "Evaluation version: {0} days left";
        [TranslatableItem]
        protected string ExpiredText = "Evaluation period has expired";

        private PictureBox pbSuiteIcon;
        private Label labelSuiteTitle;
        private Label labelSuiteVersion;
        private PictureBox pbComponentIcon;
        private Label labelComponentTitle;
        private Label labelComponentVersion;
        private Label labelLicense;
        private Label labelLanguage;
        private ComboBox cbLanguage;

        private ILocker locker;
        private ProductInfo suiteInfo;
        /// <summary>
        /// True while code fills the list or sets its selection, so cbLanguage_SelectedIndexChanged
        /// ignores those changes.
        /// </summary>
        private bool updatingLanguages;

        public event ChangedCurrentLanguageHandler ChangedCurrentLanguage;

        public AboutControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pbSuiteIcon = new PictureBox();
            labelSuiteTitle = new Label();
            labelSuiteVersion = new Label();
            pbComponentIcon = new PictureBox();
            labelComponentTitle = new Label();
            labelComponentVersion = new Label();
            labelLicense = new Label();
            labelLanguage = new Label();
            cbLanguage = new ComboBox();
            SuspendLayout();
            Size = new Size(232, 242);

            AddProductLines(pbSuiteIcon, labelSuiteTitle, "labelSuiteTitle", labelSuiteVersion, "labelSuiteVersion", 6);
            AddProductLines(pbComponentIcon, labelComponentTitle, "labelComponentTitle", labelComponentVersion, "labelComponentVersion", 50);

            labelLicense.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelLicense.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            labelLicense.ForeColor = Color.Red;
            labelLicense.Location = new Point(6, 96);
            labelLicense.Name = "labelLicense";
            labelLicense.Size = new Size(220, 34);

            labelLanguage.Location = new Point(6, 136);
            labelLanguage.Name = "labelLanguage";
            labelLanguage.Size = new Size(220, 18);
            labelLanguage.Text = "Language:";

            cbLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLanguage.Location = new Point(6, 156);
            cbLanguage.Name = "cbLanguage";
            cbLanguage.Size = new Size(220, 22);
            cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;

            Controls.Add(labelLicense);
            Controls.Add(labelLanguage);
            Controls.Add(cbLanguage);
            Name = "AboutControl";
            ResumeLayout(false);
        }

        /// <summary>
        /// Lays out one product row at the given top: a 32x32 icon at left 6, the bold orange title
        /// at left 44, and the version 19 pixels below the title. Rows at 6 and 50 end just above
        /// the licence label at 96.
        /// </summary>
        private void AddProductLines(PictureBox icon, Label title, string titleName, Label version, string versionName, int top)
        {
            icon.Location = new Point(6, top);
            icon.Size = new Size(32, 32);

            title.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            title.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            title.ForeColor = Color.FromArgb(255, 127, 0);
            title.Location = new Point(44, top);
            title.Name = titleName;
            title.Size = new Size(182, 18);

            version.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            version.Location = new Point(44, top + 19);
            version.Name = versionName;
            version.Size = new Size(182, 18);

            Controls.Add(icon);
            Controls.Add(title);
            Controls.Add(version);
        }

        public ILocker Locker
        {
            get { return locker; }
            set
            {
                // Detaching from the old locker keeps it from updating this control after a swap;
                // a null value, as Dispose sets, only detaches.
                if (locker != null)
                {
                    locker.ChangedRegisterInfo -= onChangedRegisterInfo;
                }
                locker = value;
                if (locker != null)
                {
                    locker.ChangedRegisterInfo += onChangedRegisterInfo;
                }
                // Redraws at once, so the label matches the new locker, or is cleared for null.
                UpdateLicenseInfo();
            }
        }

        public string ComponentTitle
        {
            get { return labelComponentTitle.Text; }
            set { labelComponentTitle.Text = value; }
        }

        /// <summary>
        /// Shows the suite; the language list, unless one was given, is the suite's languages.
        /// </summary>
        public void UpdateSiteInfo(ProductInfo suiteInfo)
        {
            this.suiteInfo = suiteInfo;
            labelSuiteTitle.Text = suiteInfo.Title;
            labelSuiteVersion.Text = suiteInfo.ComponentVersionDateToStr();
            pbSuiteIcon.Image = CreateIcon(suiteInfo);
            // An empty list means no languages were given yet, so the suite's own languages fill
            // it; otherwise only the selection is matched to the suite's current language.
            if (cbLanguage.Items.Count == 0)
            {
                UpdateLanuguageList(Localization.GetLanguages(suiteInfo));
            }
            else
            {
                SelectCurrentLanguage();
            }
            // Translate also redraws the licence line, so it picks up the translated texts.
            Translate();
        }

        /// <summary>
        /// Shows the component; a component without a title keeps the one set in ComponentTitle.
        /// </summary>
        public void UpdateComponentInfo(ProductInfo componentInfo)
        {
            if (!string.IsNullOrEmpty(componentInfo.Title))
            {
                labelComponentTitle.Text = componentInfo.Title;
            }
            labelComponentVersion.Text = componentInfo.ComponentVersionDateToStr();
            pbComponentIcon.Image = CreateIcon(componentInfo);
        }

        public void UpdateLanuguageList(ProductLangInfo[] languages)
        {
            // Clear and AddRange can change the selection, so the flag is raised to keep that from
            // reading as a user's choice.
            updatingLanguages = true;
            cbLanguage.Items.Clear();
            cbLanguage.Items.AddRange(languages);
            updatingLanguages = false;
            SelectCurrentLanguage();
        }

        private void SelectCurrentLanguage()
        {
            // Without suite info nothing gets selected, so a list filled before UpdateSiteInfo
            // stays unselected until UpdateSiteInfo runs.
            if (suiteInfo == null || suiteInfo.langInfo == null)
            {
                return;
            }
            updatingLanguages = true;
            foreach (ProductLangInfo language in cbLanguage.Items)
            {
                // Languages match by CurrentLang; the loop does not stop at a match, so with
                // duplicates the last match stays selected.
                if (language.CurrentLang == suiteInfo.langInfo.CurrentLang)
                {
                    cbLanguage.SelectedItem = language;
                }
            }
            updatingLanguages = false;
        }

        private Image CreateIcon(ProductInfo productInfo)
        {
            // An empty path or a missing file gives no image rather than an exception.
            if (string.IsNullOrEmpty(productInfo.IconFilePath) || !File.Exists(productInfo.IconFilePath))
            {
                return null;
            }
            // The extracted icon is drawn onto an image in the control's back colour and then
            // disposed; only the new image reaches the picture box.
            using (Icon icon = WinGDI.ExtractIconFromFile(productInfo.IconFilePath))
            {
                return WinGDI.CreateImageFromIcon(icon, BackColor);
            }
        }

        private void Translate()
        {
            // Controls are translated first, so UpdateLicenseInfo formats with the translated
            // texts rather than the previous language's.
            new Localization("AboutControl", suiteInfo).TranslateAllControls(this);
            UpdateLicenseInfo();
        }

        private void onChangedRegisterInfo(object sender, EventArgs e)
        {
            UpdateLicenseInfo();
        }

        private void UpdateLicenseInfo()
        {
            if (locker == null)
            {
                labelLicense.Text = "";
            }
            else if (locker.IsTrialVersion())
            {
                // With the default TrialText and nine days left, this gives "Evaluation version: 9
                // days left".
                labelLicense.Text = string.Format(TrialText, locker.TrialDaysCount());
            }
            else if (locker.IsLocked() || string.IsNullOrEmpty(locker.GetSerialKey()))
            {
                // Outside the trial, a locked locker or an empty serial counts as expired;
                // "Registered" needs both an unlocked state and a serial.
                labelLicense.Text = ExpiredText;
            }
            else
            {
                labelLicense.Text = RegisteredText;
            }
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductLangInfo language = cbLanguage.SelectedItem as ProductLangInfo;
            // Skips changes made by code and a selection that is not a ProductLangInfo, such as
            // none.
            if (updatingLanguages || language == null)
            {
                return;
            }
            if (suiteInfo != null)
            {
                // Recorded in suiteInfo, which Translate hands to Localization and which
                // SelectCurrentLanguage later compares against.
                suiteInfo.langInfo = language;
            }
            if (ChangedCurrentLanguage != null)
            {
                ChangedCurrentLanguage(language.CurrentLang);
            }
            Translate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing through the property removes this control's handler, so a longer-lived
                // locker no longer holds the disposed control through its event.
                Locker = null;
            }
            base.Dispose(disposing);
        }
    }
}
