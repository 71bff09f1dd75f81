/*
 * Edits a page's look: a Text tab (grid, font, text color) and a Background tab (System or Custom
 * background, with color and picture). The caller sets DrawerFactory and the drawers before
 * showing the form, and reads the Selected* properties, BackGroundFileName and BgImgHasChanged
 * after it closes. OnLoad translates the controls and sets the two options from the stored
 * background setting. Tapping the preview opens a picture dialog and builds a drawer through the
 * factory. An OK close with System selected writes the system watermark choice back to the stored
 * settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpeedDial.Controls;
using CommonDialog;
using System.ComponentModel;
using SmartControls.Interfaces;
using l10n;

namespace SpeedDial
{
    public class PageEditForm : Form
    {
#region Fields
        private System.Windows.Forms.MainMenu mainMenu1;
        private string backGroundFileName;
        /// <summary>
        /// Set when a picture is loaded, or when OK closes the form with System chosen; it is never
        /// reset to false here.
        /// </summary>
        private bool _bgImgHasChanged;
        protected SmartControls.Interfaces.IDrawer _BackGroundImageDrawer;                
        /// <summary>
        /// The fallback drawer; loadThumbImageByFileName never disposes it when it replaces the
        /// background drawer.
        /// </summary>
        protected SmartControls.Interfaces.IDrawer _defualtImageDrawer;
        protected SpeedDial.Interfaces.IDrawerFactory drawerFactory;        
        private Localization localization;
        /// <summary>
        /// Given to fontEditControl in OnLoad, after TranslateAllControls has run.
        /// </summary>
        [TranslatableItem]
        protected string ByDefaultValue = "By Default";        
        [TranslatableItem]
        protected string NoImageValue = "No Image";

        private IContainer components;
        private MenuItem menuItemOk;
        private MenuItem menuItemCancel;
        private Panel panelTabCtrl;
        protected TabControl tabControl;
        private TabPage tabPageText;
        private ColorEdit ceTextColor;
        private FontEditControl fontEditControl;
        private CheckBox cbShowGrid;
        private Label labelTextColor;
        private TabPage tabPageBackground;
        private ColorEdit clrBackColor;
        private DrawerViewControl dvBackGround;
        private Label label3;
        private Label labelTapToPict;
        private Label labelBackgroundImage;
        private Label labelBackgroundColor;
        private Panel panel1;
        private Panel panel4;
        private Label labelPageTitle;
        private RadioButton rbCustomBgSettings;
        private RadioButton rbSystemBgSettings;
        #endregion

        #region Properties
        public string BackGroundFileName
        {
            get { return backGroundFileName; }
        }
        public bool BgImgHasChanged
        {
            get { return _bgImgHasChanged; }
        }
        public SmartControls.Interfaces.IDrawer BackGroundImageDrawer
        {
            get { return _BackGroundImageDrawer; }
            // Also pushes the drawer into the preview control, so the picture shown always matches
            // this property.
            set 
            {
                _BackGroundImageDrawer = value;
                dvBackGround.ImageDrawer = _BackGroundImageDrawer;
            }
        }
        public SmartControls.Interfaces.IDrawer DefualtImageDrawer
        {
            get { return _defualtImageDrawer; }
            // The default only fills an empty slot: if a background drawer was set first, it
            // stays, and the default is just kept for later comparisons.
            set 
            {
                _defualtImageDrawer = value;
                if (BackGroundImageDrawer == null)
                {
                    BackGroundImageDrawer = value;
                }
            }
        }
        
        public  SpeedDial.Interfaces.IDrawerFactory DrawerFactory
        {
            get { return drawerFactory; }
            set { drawerFactory = value; }
        }
        #endregion

        #region Constructor
        public PageEditForm() 
        {
            localization = new Localization(
                "EditDefaultPropertiesForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            InitializeComponent();
        }
        #endregion
        
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so the controls already show translated text when Load
            // handlers run.
            localization.TranslateAllControls(this);
            fontEditControl.ByDefaultObj = ByDefaultValue;   
            fontEditControl.EnableDefaultItem = false;
            rbSystemBgSettings.Checked = Model.Setting.SettingsProvider.GridBackGroundImageSettings.IsSystemWaterMark();
            // Keeps the two options opposite whichever one the stored setting selects; the handler
            // is called as well, since an option that is already unchecked raises no event.
            rbCustomBgSettings.Checked = !rbSystemBgSettings.Checked;
            // Called by hand with nulls, so the custom controls are enabled or disabled even if
            // Checked did not change.
            rbCustomBgSettings_CheckedChanged(null, null);
            base.OnLoad(e);
            // SelectedIndexChanged fires only on a later tab switch, so the title is filled once
            // here for the first page.
            tabControl_UpdateLabel(null, null);
        }
        
#region Propaties

        public Color SelectedGridLineColor
        {
            get
            {
                return Color.Empty;
            }
            set
            {
            }
        }

        public Color SelecedBackGroundColor
        {
            get
            {
                return clrBackColor.SelectedColor;
            }
            set
            {
                clrBackColor.SelectedColor = value;
            }
        }

        public Color SelectedTextColor
        {
            get
            {
                return ceTextColor.SelectedColor;
            }
            set
            {
                ceTextColor.SelectedColor = value;
            }
        }

        public string SelectedFontName
        {
            get
            {   
                return fontEditControl.SelectedFontFamily;
            }
            set
            {
                fontEditControl.SelectedFontFamily = value;
            }
        }

        public FontStyle SelectedFontStyle
        {
            get
            {
                return fontEditControl.SelectedFontStyle;
            }
            set
            {
                fontEditControl.SelectedFontStyle = value;
            }
        }
        
        public int SelectedFontSize
        {
            get
            {
                // The cast to int drops any fractional part of the control's size.
                return (int)fontEditControl.SelectedSize;
            }
            set
            {
                fontEditControl.SelectedSize = value;
            }
        }

        public bool IsShowGrid
        {
            get
            {
                return cbShowGrid.Checked;
            }
            set
            {
                cbShowGrid.Checked = value;
            }
        }
        #endregion

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Wired to the Ok menu item. Setting DialogResult closes the modal form and lets
            // PageEditForm_Closed act.
            DialogResult = DialogResult.OK;        
        }

        /// <summary>
        /// Acts only on an OK close with System selected. Custom choices are not saved here; the
        /// caller reads them through the properties.
        /// </summary>
        private void PageEditForm_Closed(object sender, EventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (rbSystemBgSettings.Checked)
                {
                    // SetSystemWaterMark is called only when the stored setting is not already the
                    // system watermark.
                    if (!Model.Setting.SettingsProvider.GridBackGroundImageSettings.IsSystemWaterMark())
                    {
                        Model.Setting.SettingsProvider.GridBackGroundImageSettings.SetSystemWaterMark();
                    }
                    _bgImgHasChanged = true;
                    Model.Setting.SettingsProvider.GridBackGroundImageSettings.ImageFileName =
                        Model.Setting.SettingsProvider.GridBackGroundImageSettings.ImageFileName;
                    // Callers then see the stored setting's file name rather than a picked
                    // picture.
                    backGroundFileName = Model.Setting.SettingsProvider.GridBackGroundImageSettings.ImageFileName;
                }
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void slwTextColor_Click(object sender, EventArgs e)
        {

        }

        private void dvBackGround_Click(object sender, EventArgs e)
        {
            SelectImage();
        }
        protected void SelectImage()
        {
            Microsoft.WindowsMobile.Forms.SelectPictureDialog spd = new Microsoft.WindowsMobile.Forms.SelectPictureDialog();
            spd.Owner = this;
            spd.Filter = "Images files (*.*)";
            // The dialog opens in the folder of the current background file.
            spd.InitialDirectory = System.IO.Path.GetDirectoryName(BackGroundFileName);
            if (spd.ShowDialog() == DialogResult.OK)
            {
                // Clearing System means an OK close will not replace the picked picture with the
                // system watermark.
                rbSystemBgSettings.Checked = false;
                loadThumbImageByFileName(spd.FileName);
            }
            // The dialog is released whether or not a picture was chosen.
            spd.Dispose();
            spd = null;
        }
        private void loadThumbImageByFileName(string fileName)
        {
            try
            {
                // DrawerFactory must be set before a picture is picked; a failure here is shown to
                // the user, and the drawer, file name and changed flag keep their old values.
                SmartControls.Interfaces.IDrawer drawer = DrawerFactory.CreateDrawer(fileName);
                // The old drawer is disposed only when it is set and is not the shared default, so
                // the default stays usable.
                if (DefualtImageDrawer != BackGroundImageDrawer && BackGroundImageDrawer != null)
                {
                    BackGroundImageDrawer.Dispose();
                }
                BackGroundImageDrawer = drawer;
                backGroundFileName = fileName;
                _bgImgHasChanged = true;
            }
            catch (Exception e)
            {
                MivaTroEnviromentConfig.DialogHelper.ShowDialogException(e, Properties.Resources.DebugId);
            }
        }
        private void drawerViewControl_Click(object sender, EventArgs e)
        {
        }

        private void textAppearanceEditControl1_Click(object sender, EventArgs e)
        {

        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabControl_UpdateLabel(object sender, EventArgs e)
        {
            // Wired to SelectedIndexChanged; the title label repeats the caption of the visible
            // tab.
            labelPageTitle.Text = SelectedTabPage().Text;
        }

        /// <summary>
        /// Retrieve visiable tav page
        /// </summary>
        protected virtual TabPage SelectedTabPage()
        {
            // Needs a selected page: an index of -1 would be out of range for TabPages.
            return tabControl.TabPages[tabControl.SelectedIndex];
        }

        /// <summary>
        /// Enables the color, picture and hint controls only for Custom. It ignores sender and e,
        /// so OnLoad can call it with nulls.
        /// </summary>
        private void rbCustomBgSettings_CheckedChanged(object sender, EventArgs e)
        {
            labelBackgroundColor.Enabled = rbCustomBgSettings.Checked;
            clrBackColor.Enabled = rbCustomBgSettings.Checked;
            labelBackgroundImage.Enabled = rbCustomBgSettings.Checked;
            labelTapToPict.Enabled = rbCustomBgSettings.Checked;
            dvBackGround.Enabled = rbCustomBgSettings.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: Ok and Cancel menu items, tab change, Custom
        /// option, preview tap and Closed. The System option has no handler of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.menuItemOk = new System.Windows.Forms.MenuItem();
            this.panelTabCtrl = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageText = new System.Windows.Forms.TabPage();
            this.ceTextColor = new CommonDialog.ColorEdit();
            this.fontEditControl = new SpeedDial.Controls.FontEditControl();
            this.cbShowGrid = new System.Windows.Forms.CheckBox();
            this.labelTextColor = new System.Windows.Forms.Label();
            this.tabPageBackground = new System.Windows.Forms.TabPage();
            this.rbCustomBgSettings = new System.Windows.Forms.RadioButton();
            this.rbSystemBgSettings = new System.Windows.Forms.RadioButton();
            this.labelBackgroundColor = new System.Windows.Forms.Label();
            this.clrBackColor = new CommonDialog.ColorEdit();
            this.dvBackGround = new SpeedDial.Controls.DrawerViewControl();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTapToPict = new System.Windows.Forms.Label();
            this.labelBackgroundImage = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelPageTitle = new System.Windows.Forms.Label();
            this.panelTabCtrl.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageText.SuspendLayout();
            this.tabPageBackground.SuspendLayout();
            this.panel1.SuspendLayout();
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
            this.menuItemCancel.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItemOk
            // 
            this.menuItemOk.Text = "Ok";
            this.menuItemOk.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // panelTabCtrl
            // 
            this.panelTabCtrl.Controls.Add(this.tabControl);
            this.panelTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTabCtrl.Location = new System.Drawing.Point(0, 0);
            this.panelTabCtrl.Name = "panelTabCtrl";
            this.panelTabCtrl.Size = new System.Drawing.Size(240, 268);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageText);
            this.tabControl.Controls.Add(this.tabPageBackground);
            // The tabs go below the pages, as on the device: above them the title panel covers them.
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 268);
            this.tabControl.TabIndex = 35;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_UpdateLabel);
            // 
            // tabPageText
            // 
            this.tabPageText.Controls.Add(this.ceTextColor);
            this.tabPageText.Controls.Add(this.fontEditControl);
            this.tabPageText.Controls.Add(this.cbShowGrid);
            this.tabPageText.Controls.Add(this.labelTextColor);
            this.tabPageText.Location = new System.Drawing.Point(0, 0);
            this.tabPageText.Name = "tabPageText";
            this.tabPageText.Size = new System.Drawing.Size(240, 245);
            this.tabPageText.Text = "Text";
            // 
            // ceTextColor
            // 
            this.ceTextColor.BackColor = System.Drawing.Color.White;
            this.ceTextColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ceTextColor.Location = new System.Drawing.Point(11, 139);
            this.ceTextColor.Name = "ceTextColor";
            this.ceTextColor.SelectedColor = System.Drawing.Color.White;
            this.ceTextColor.Size = new System.Drawing.Size(86, 20);
            this.ceTextColor.TabIndex = 37;
            // 
            // fontEditControl
            // 
            this.fontEditControl.BackColor = System.Drawing.Color.Transparent;
            this.fontEditControl.EnableDefaultItem = false;
            this.fontEditControl.ForeColor = System.Drawing.Color.Black;
            this.fontEditControl.Location = new System.Drawing.Point(7, 48);
            this.fontEditControl.Name = "fontEditControl";
            this.fontEditControl.Size = new System.Drawing.Size(210, 65);
            this.fontEditControl.TabIndex = 35;
            // 
            // cbShowGrid
            // 
            this.cbShowGrid.Location = new System.Drawing.Point(8, 26);
            this.cbShowGrid.Name = "cbShowGrid";
            this.cbShowGrid.Size = new System.Drawing.Size(225, 20);
            this.cbShowGrid.TabIndex = 34;
            this.cbShowGrid.Text = "Show Grid";
            // 
            // labelTextColor
            // 
            this.labelTextColor.Location = new System.Drawing.Point(9, 120);
            this.labelTextColor.Name = "labelTextColor";
            this.labelTextColor.Size = new System.Drawing.Size(224, 20);
            this.labelTextColor.Text = "Text Color";
            // 
            // tabPageBackground
            // 
            this.tabPageBackground.Controls.Add(this.rbCustomBgSettings);
            this.tabPageBackground.Controls.Add(this.rbSystemBgSettings);
            this.tabPageBackground.Controls.Add(this.labelBackgroundColor);
            this.tabPageBackground.Controls.Add(this.clrBackColor);
            this.tabPageBackground.Controls.Add(this.dvBackGround);
            this.tabPageBackground.Controls.Add(this.label3);
            this.tabPageBackground.Controls.Add(this.labelTapToPict);
            this.tabPageBackground.Controls.Add(this.labelBackgroundImage);
            this.tabPageBackground.Location = new System.Drawing.Point(0, 0);
            this.tabPageBackground.Name = "tabPageBackground";
            this.tabPageBackground.Size = new System.Drawing.Size(232, 242);
            this.tabPageBackground.Text = "Background";
            // 
            // rbCustomBgSettings
            // 
            this.rbCustomBgSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCustomBgSettings.Location = new System.Drawing.Point(11, 60);
            this.rbCustomBgSettings.Name = "rbCustomBgSettings";
            this.rbCustomBgSettings.Size = new System.Drawing.Size(214, 20);
            this.rbCustomBgSettings.TabIndex = 53;
            this.rbCustomBgSettings.Text = "Custom";
            this.rbCustomBgSettings.CheckedChanged += new System.EventHandler(this.rbCustomBgSettings_CheckedChanged);
            // 
            // rbSystemBgSettings
            // 
            this.rbSystemBgSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rbSystemBgSettings.Location = new System.Drawing.Point(11, 33);
            this.rbSystemBgSettings.Name = "rbSystemBgSettings";
            this.rbSystemBgSettings.Size = new System.Drawing.Size(214, 20);
            this.rbSystemBgSettings.TabIndex = 52;
            this.rbSystemBgSettings.Text = "System";
            // 
            // labelBackgroundColor
            // 
            this.labelBackgroundColor.Location = new System.Drawing.Point(3, 96);
            this.labelBackgroundColor.Name = "labelBackgroundColor";
            this.labelBackgroundColor.Size = new System.Drawing.Size(138, 20);
            this.labelBackgroundColor.Text = "Background Color";
            // 
            // clrBackColor
            // 
            this.clrBackColor.BackColor = System.Drawing.Color.Transparent;
            this.clrBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clrBackColor.Location = new System.Drawing.Point(147, 93);
            this.clrBackColor.Name = "clrBackColor";
            this.clrBackColor.SelectedColor = System.Drawing.Color.White;
            this.clrBackColor.Size = new System.Drawing.Size(86, 20);
            this.clrBackColor.TabIndex = 43;
            // 
            // dvBackGround
            // 
            this.dvBackGround.AlterText = "No Image";
            this.dvBackGround.BackColor = System.Drawing.Color.Transparent;
            this.dvBackGround.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dvBackGround.Location = new System.Drawing.Point(147, 130);
            this.dvBackGround.Name = "dvBackGround";
            this.dvBackGround.Size = new System.Drawing.Size(86, 75);
            this.dvBackGround.TabIndex = 42;
            this.dvBackGround.Click += new System.EventHandler(this.dvBackGround_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 20);
            this.label3.Text = "Background color:";
            // 
            // labelTapToPict
            // 
            this.labelTapToPict.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelTapToPict.Location = new System.Drawing.Point(11, 150);
            this.labelTapToPict.Name = "labelTapToPict";
            this.labelTapToPict.Size = new System.Drawing.Size(113, 37);
            this.labelTapToPict.Text = "Tap on picture to change it";
            // 
            // labelBackgroundImage
            // 
            this.labelBackgroundImage.Location = new System.Drawing.Point(1, 130);
            this.labelBackgroundImage.Name = "labelBackgroundImage";
            this.labelBackgroundImage.Size = new System.Drawing.Size(143, 20);
            this.labelBackgroundImage.Text = "Background image:";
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
            this.labelPageTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPageTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelPageTitle.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelPageTitle.Location = new System.Drawing.Point(3, 4);
            this.labelPageTitle.Name = "labelPageTitle";
            this.labelPageTitle.Size = new System.Drawing.Size(234, 23);
            this.labelPageTitle.Text = "Appearance";
            // 
            // PageEditForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTabCtrl);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "PageEditForm";
            this.Text = "Default Properties";
            this.Closed += new System.EventHandler(this.PageEditForm_Closed);
            this.panelTabCtrl.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageText.ResumeLayout(false);
            this.tabPageBackground.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
