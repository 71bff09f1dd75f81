/*
 * Base form for editing a tile, with a title label above the tabs that mirrors the selected page's
 * text. The label is refreshed on every tab change and after translation. The image tab shows a
 * drawer: the default one given at construction, or a current one that replaces it when the image
 * editor returns a picture. The appearance tab is delegated to ApereanceEditControl, which
 * AssignToAppearance loads and GenSelectedAppearance turns into a new item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControls.Interfaces;
using SpeedDial.DataValue;
using SpeedDial.Interfaces;
using Image_Selector;
using Image_Selector.Interface;
using l10n;

namespace SpeedDial.Controls
{
    /// <summary>
    /// Base of the dialogs that edit a tile: an image tab and an appearance tab, to which the
    /// derived dialog adds its own. Callers read ImgHasChanged, ResizedImage, ImageFileName and
    /// GenSelectedAppearance after it closes with OK.
    /// </summary>
    public class EditCallItemForm : Form
    {
        protected IDrawer _defualtImageDrawer;
        /// <summary>
        /// The drawer on screen; it equals the default until a picture is chosen, and when it is
        /// replaced only a drawer other than the default is disposed.
        /// </summary>
        protected IDrawer _currentImageDrawer;
        protected IDrawerFactory drawerFactory;
        /// <summary>
        /// Set to true only by a successful pick; Clear sets it back to false.
        /// </summary>
        protected bool _imgHasChanged;
        protected Image _resizedImage;
        protected string _imageFileName;
        /// <summary>
        /// Size requested from the image editor; both values stay 0 unless a caller sets them.
        /// </summary>
        protected int targetImageWidth;
        protected int targetImageHeight;
        protected Localization localization;

        private MainMenu mainMenu1;
        private MenuItem menuItemOk;
        private MenuItem menuItemCancel;
        private Panel panel1;
        private Panel panel4;
        private Label labelPageTitle;
        protected TabControl tabControl;
        private TabPage tabPageImage;
        private Label labelTapToPict;
        private DrawerViewControl dvImage;
        private Button btnClear;
        private TabPage tabPageAppearance;
        private ApereanceEditControl apereanceEditControl;

        public EditCallItemForm()
        {
            localization = new Localization("EditCallItemForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before the drawer
        /// setter writes into dvImage.
        /// </summary>
        public EditCallItemForm(IDrawer drawer, IDrawerFactory drawerFactory)
            : this()
        {
            DefualtImageDrawer = drawer;
            this.drawerFactory = drawerFactory;
        }

        #region Properties
        public int TargetImageWidth
        {
            get { return targetImageWidth; }
            set { targetImageWidth = value; }
        }

        public int TargetImageHeight
        {
            get { return targetImageHeight; }
            set { targetImageHeight = value; }
        }

        public IDrawerFactory DrawerFactory
        {
            get { return drawerFactory; }
            set { drawerFactory = value; }
        }

        /// <summary>
        /// Shown until another picture is picked, and again after Clear.
        /// </summary>
        public IDrawer DefualtImageDrawer
        {
            get { return _defualtImageDrawer; }
            set
            {
                _defualtImageDrawer = value;
                // The current drawer is filled only while none is set, so a later default does not
                // replace a picture that was already picked.
                if (CurrentImageDrawer == null)
                {
                    CurrentImageDrawer = value;
                }
            }
        }

        public IDrawer CurrentImageDrawer
        {
            get { return _currentImageDrawer; }
            set
            {
                _currentImageDrawer = value;
                // Pushes the drawer straight to the view, which is why dvImage must exist before
                // this setter runs.
                dvImage.ImageDrawer = value;
            }
        }

        public bool ImgHasChanged
        {
            get { return _imgHasChanged; }
        }

        /// <summary>
        /// The picture framed in the image editor, at the target size.
        /// </summary>
        public Image ResizedImage
        {
            get { return _resizedImage; }
        }

        public string ImageFileName
        {
            get { return _imageFileName; }
        }

        public bool HasChangedAppearance
        {
            get { return apereanceEditControl.HasChangedAppearance; }
        }
        #endregion

        public void AssignToAppearance(AppearanceAbstractTreeItem appearance)
        {
            apereanceEditControl.AssignToApearance(appearance);
        }

        public AppearanceAbstractTreeItem GenSelectedAppearance()
        {
            return apereanceEditControl.GenAppearanceAbstractTreeItem();
        }

        /// <summary>
        /// Translates this form's own pages again, after a derived form has translated the whole
        /// form under its own name.
        /// </summary>
        protected void UpdateLangStrings()
        {
            // Only the two base pages are translated again; the rest of the form keeps the derived
            // form's translation.
            localization.TranslateAllControls(tabPageImage);
            localization.TranslateAllControls(tabPageAppearance);
            // The title label copies the tab page text, so it is refreshed after the page texts
            // change.
            UpdatePageLabel();
        }

        protected void SelectTabPage(TabPage page)
        {
            tabControl.SelectedTab = page;
            UpdatePageLabel();
        }

        protected void UpdatePageLabel()
        {
            // With no selected tab, the title is emptied rather than left showing the old text.
            labelPageTitle.Text = tabControl.SelectedTab != null ? tabControl.SelectedTab.Text : string.Empty;
        }

        /// <summary>
        /// The picture is picked and framed in the image editor, which gives it at the target
        /// size.
        /// </summary>
        protected void SelectImage()
        {
            try
            {
                using (IImageEditor imageEditor = new ImageEditorFactory().CreateImageEditor())
                {
                    Image image = imageEditor.Exec(TargetImageWidth, TargetImageHeight);
                    // A null image means the editor returned no picture; the current drawer and
                    // the flags then stay as they are.
                    if (image == null)
                    {
                        return;
                    }
                    // The default drawer is kept alive because Clear switches back to it; any
                    // other current drawer is released before it is replaced.
                    if (CurrentImageDrawer != null && CurrentImageDrawer != DefualtImageDrawer)
                    {
                        CurrentImageDrawer.Dispose();
                    }
                    // DrawerFactory must be set by now; otherwise this throws, and the catch below
                    // reports it.
                    CurrentImageDrawer = DrawerFactory.CreateDrawer(image);
                    _resizedImage = image;
                    // The file name is cleared whenever a new picture is taken from the editor.
                    _imageFileName = null;
                    _imgHasChanged = true;
                }
            }
            catch (Exception e)
            {
                // Any failure in the editor or in drawer creation is shown as an error dialog
                // instead of propagating out of the click handler.
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(e, Properties.Resources.DebugId);
            }
        }

        private void dvImage_Click(object sender, EventArgs e)
        {
            SelectImage();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clear returns to the default picture and resets the change flag, so callers see no
            // image change.
            CurrentImageDrawer = DefualtImageDrawer;
            _imageFileName = null;
            _resizedImage = null;
            _imgHasChanged = false;
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePageLabel();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.menuItemOk = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelPageTitle = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.labelTapToPict = new System.Windows.Forms.Label();
            this.dvImage = new SpeedDial.Controls.DrawerViewControl();
            this.btnClear = new System.Windows.Forms.Button();
            this.tabPageAppearance = new System.Windows.Forms.TabPage();
            this.apereanceEditControl = new SpeedDial.Controls.ApereanceEditControl();
            this.panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.tabPageAppearance.SuspendLayout();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemCancel);
            this.mainMenu1.MenuItems.Add(this.menuItemOk);
            //
            // menuItemCancel
            //
            this.menuItemCancel.Text = "Cancel";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            //
            // menuItemOk
            //
            this.menuItemOk.Text = "Ok";
            this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.labelPageTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 26);
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel4.Location = new System.Drawing.Point(0, 24);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(240, 1);
            //
            // labelPageTitle
            //
            this.labelPageTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelPageTitle.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelPageTitle.Location = new System.Drawing.Point(3, 4);
            this.labelPageTitle.Name = "labelPageTitle";
            this.labelPageTitle.Size = new System.Drawing.Size(234, 20);
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabPageImage);
            this.tabControl.Controls.Add(this.tabPageAppearance);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 26);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 242);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            //
            // tabPageImage
            //
            this.tabPageImage.Controls.Add(this.labelTapToPict);
            this.tabPageImage.Controls.Add(this.dvImage);
            this.tabPageImage.Controls.Add(this.btnClear);
            this.tabPageImage.Location = new System.Drawing.Point(0, 0);
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Size = new System.Drawing.Size(240, 219);
            this.tabPageImage.Text = "Image";
            //
            // labelTapToPict
            //
            this.labelTapToPict.Location = new System.Drawing.Point(7, 7);
            this.labelTapToPict.Name = "labelTapToPict";
            this.labelTapToPict.Size = new System.Drawing.Size(226, 20);
            this.labelTapToPict.Text = "Tap on picture to change it";
            //
            // dvImage
            //
            this.dvImage.AlterText = "No Image";
            this.dvImage.BackColor = System.Drawing.Color.Transparent;
            this.dvImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dvImage.Location = new System.Drawing.Point(60, 32);
            this.dvImage.Name = "dvImage";
            this.dvImage.Size = new System.Drawing.Size(120, 100);
            this.dvImage.StreichProportional = true;
            this.dvImage.Click += new System.EventHandler(this.dvImage_Click);
            //
            // btnClear
            //
            this.btnClear.Location = new System.Drawing.Point(60, 140);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(120, 24);
            this.btnClear.Text = "Default image";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            //
            // tabPageAppearance
            //
            this.tabPageAppearance.AutoScroll = true;
            this.tabPageAppearance.Controls.Add(this.apereanceEditControl);
            this.tabPageAppearance.Location = new System.Drawing.Point(0, 0);
            this.tabPageAppearance.Name = "tabPageAppearance";
            this.tabPageAppearance.Size = new System.Drawing.Size(240, 219);
            this.tabPageAppearance.Text = "Appearance";
            //
            // apereanceEditControl
            //
            this.apereanceEditControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.apereanceEditControl.Location = new System.Drawing.Point(0, 0);
            this.apereanceEditControl.Name = "apereanceEditControl";
            //
            // EditCallItemForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "EditCallItemForm";
            this.Text = "Properties";
            this.panel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageImage.ResumeLayout(false);
            this.tabPageAppearance.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
