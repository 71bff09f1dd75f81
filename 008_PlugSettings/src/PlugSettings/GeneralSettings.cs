/*
 * Edits the plugin's general settings: the skin with a preview, an optional luminosity colour
 * picked from a palette, which pages show and in what order, the main page with its auto-return
 * options, and an About tab. On load, each stored value under a current-user registry key is read
 * twice, into a Reg-prefixed field and a working field, and the controls are set from them. The
 * control handlers change only the working fields. On closing, unless Cancel was chosen,
 * SaveFormSettings writes the working fields back and compares them with the Reg fields. It builds
 * a bitmask of GeneralSettingsFlags from the differences and posts it to the window whose handle
 * is stored under the parent key.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

using MivaTroEnviromentConfig;

namespace PlugSettings
{
	/// <summary>
	/// Summary description for GeneralSettings.
	/// </summary>
	public class GeneralSettings : System.Windows.Forms.Form 
	{
		#region Fields
		#region Components

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.MenuItem menuItemOK;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.Label SkinMainLabel;
		private System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.TabControl GeneralTabControl;
		private System.Windows.Forms.TabPage SkinTab;
		private System.Windows.Forms.TabPage PagesTab;
		
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label PagesMainLabel;

		private System.Windows.Forms.PictureBox PreviewPictureBox;
		private System.Windows.Forms.ComboBox SkinComboBox;
		private System.Windows.Forms.PictureBox PalettePictureBox;
		private System.Windows.Forms.CheckBox LuminosityCheckBox;
		private System.Windows.Forms.Button SettingsButton;
		private System.Windows.Forms.Button DownButton;
		private System.Windows.Forms.Button UpButton;
		private System.Windows.Forms.ListView TabsListView;
		private System.Windows.Forms.TabPage MainPageTab;
		private System.Windows.Forms.Label SelectMainPageLabel;

		/// <summary>
		/// Copy of the palette image scaled to the palette box's own size, so a mouse position in
		/// the box is also a pixel position in this bitmap.
		/// </summary>
		private System.Drawing.Bitmap Palette;

		private Panel panel4;
		private Label MainPageMainLabel;
		private TabPage AboutPage;

		private System.Drawing.Color PaletteColor;
		/// <summary>
		/// Each Reg-prefixed field holds the value as loaded, and SaveFormSettings compares it with
		/// its working twin to set the matching change flag.
		/// </summary>
		private System.Drawing.Color RegLuminosityColor;
		private System.Drawing.Bitmap Background;
		private System.Drawing.Bitmap Foreground;
		private bool UseLuminosity = false;
		private bool RegLuminosityMode = false;
		/// <summary>
		/// Bit i is the checked state of list item i, in the order the list had when saved; null
		/// when the key has no such value.
		/// </summary>
		private byte[] RegTabsVisibility;
		private ComboBox MainPageComboBox;
		/// <summary>
		/// Index into MainPageComboBox, which lists only the checked pages, so it counts visible
		/// pages, not all four.
		/// </summary>
		private int MainPageIndex = 0;
		private int RegMainPageIndex = 0;
		private CheckBox AfterHibCheckBox;
		private bool AfterHib = false;
		private bool RegAfterHib = false;
		private TrackBar IACTrackBar;
		/// <summary>
		/// Seconds from the track bar (5 to 60); a stored 0 means the option is off.
		/// </summary>
		private int IACDelay;
		private int RegIACDelay = 0;
		/// <summary>
		/// One entry per installed skin, in the same order as the first SkinComboBox items; the
		/// combo has one extra last item beyond these.
		/// </summary>
		private SkinInfo[] SInfo;
		private CheckBox IACCheckBox;
		private Label IACLabel;
		private CommonDialog.AboutControl TouchPluginAboutControl;
		private CheckBox AfterOverCheckBox;
		private bool AfterOver = false;
		private bool RegAfterOver = false;
		private Panel ColorPreviewPanel;
		private Panel ColorPreviewClientPanel;
		private Button ChangeThemeBtn;

        /// <summary>
        /// Starts true, so closing the form by any means other than Cancel still saves.
        /// </summary>
        private bool SaveSettings = true;

		/// <summary>
		/// Language in effect when the form loaded; SaveFormSettings compares it with the suite's
		/// current language, which the About tab can change.
		/// </summary>
		private string RegLangName = "Default";
		private string LangName = "Default";
        private string SkinName = "Touch Default";
        private string SkinPath = "";
        private string RegSkinName = "Touch Default";
        private string RegSkinPath = "";

		#endregion
		#region Struct

		/// <summary>
		/// Bits are OR-ed into one int that is posted as the message's last argument; for example,
		/// a new skin and a new main page give 0x01 | 0x80 = 0x81.
		/// </summary>
		private enum GeneralSettingsFlags
		{
			gsSkinChanged			= 0x00000001,
			gsLuminosityModeChanged	= 0x00000002,
			gsLuminosityColorChanged= 0x00000004,
			gsTabsVisibilityChanged	= 0x00000008,
			gsAfterHibChanged		= 0x00000010,
			gsAfterOverChanged		= 0x00000020,
			gsIACChanged			= 0x00000040,
			gsMainPageIndexChanged  = 0x00000080,
			gsLanguageChanged       = 0x00000100,
		}

		#endregion
		#region Declarations

		/// <summary>
		/// Native renderer: it takes the colour as an ARGB int and returns a bitmap handle through
		/// the out parameter, which SkinPreview wraps with Image.FromHbitmap.
		/// </summary>
		[DllImport("Imager.dll",CharSet = CharSet.Auto)]
		public static extern void PreviewRendering(out IntPtr PreviewBitmap,
			int LuminosityColor,int hWnd, bool UseLuminosity);

		#endregion
		#endregion

		#region Constructors

		/// <summary>
		/// Builds the controls, translates them, fills the About tab with suite and component
		/// details, and hooks its language-change event.
		/// </summary>
		public GeneralSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Runs after InitializeComponent because it walks the controls that call creates.
			StartupClass.Localizator.TranslateAllControls(this);
			menuItemCancel.Text = StartupClass.Localizator.TryTranslate("menuItemCancel", "Cancel");
			// 5 matches the track bar's Minimum and starting Value, until IACTrackBar_ValueChanged
			// rewrites the label.
			IACLabel.Text = 5 + " " + StartupClass.Localizator.TryTranslate("Sec", "sec");

			TouchPluginAboutControl.ComponentTitle = "Touch Plugin";
			EnvironmentConfig.DataValue.ProductInfo siteInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
            EnvironmentConfig.DataValue.ProductInfo infoComp = MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo(TouchPluginRegisrtyInfo.SubKey);
			TouchPluginAboutControl.UpdateSiteInfo(siteInfo);
			TouchPluginAboutControl.UpdateComponentInfo(infoComp);
            TouchPluginAboutControl.Locker = EnvironmentConfig.License.Locker.Instance;
			// A language picked on the About tab comes back through OnChangeCurrentLanguage, which
			// retranslates this form at once.
			TouchPluginAboutControl.ChangedCurrentLanguage += new CommonDialog.ChangedCurrentLanguageHandler(OnChangeCurrentLanguage);
		}

		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Each page item's Tag is read as a UInt32: the high bit (2147483648 is 0x80000000) marks
		/// a page with its own settings dialog, and the low 31 bits pick that dialog. The palette's
		/// MouseMove uses the MouseDown handler, so dragging keeps picking colours.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettings));
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem();
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.SkinMainLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.GeneralTabControl = new System.Windows.Forms.TabControl();
			this.SkinTab = new System.Windows.Forms.TabPage();
			this.ChangeThemeBtn = new System.Windows.Forms.Button();
			this.ColorPreviewPanel = new System.Windows.Forms.Panel();
			this.ColorPreviewClientPanel = new System.Windows.Forms.Panel();
			this.PalettePictureBox = new System.Windows.Forms.PictureBox();
			this.PreviewPictureBox = new System.Windows.Forms.PictureBox();
			this.LuminosityCheckBox = new System.Windows.Forms.CheckBox();
			this.SkinComboBox = new System.Windows.Forms.ComboBox();
			this.PagesTab = new System.Windows.Forms.TabPage();
			this.TabsListView = new System.Windows.Forms.ListView();
			this.SettingsButton = new System.Windows.Forms.Button();
			this.DownButton = new System.Windows.Forms.Button();
			this.UpButton = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.PagesMainLabel = new System.Windows.Forms.Label();
			this.MainPageTab = new System.Windows.Forms.TabPage();
			this.IACLabel = new System.Windows.Forms.Label();
			this.AfterOverCheckBox = new System.Windows.Forms.CheckBox();
			this.IACTrackBar = new System.Windows.Forms.TrackBar();
			this.IACCheckBox = new System.Windows.Forms.CheckBox();
			this.AfterHibCheckBox = new System.Windows.Forms.CheckBox();
			this.MainPageComboBox = new System.Windows.Forms.ComboBox();
			this.SelectMainPageLabel = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.MainPageMainLabel = new System.Windows.Forms.Label();
			this.AboutPage = new System.Windows.Forms.TabPage();
			this.TouchPluginAboutControl = new CommonDialog.AboutControl();
			this.GeneralTabControl.SuspendLayout();
			this.SkinTab.SuspendLayout();
			this.ColorPreviewPanel.SuspendLayout();
			this.PagesTab.SuspendLayout();
			this.MainPageTab.SuspendLayout();
			this.AboutPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItemCancel);
			this.mainMenu.MenuItems.Add(this.menuItemOK);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// menuItemOK
			// 
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
			// 
			// SkinMainLabel
			// 
			this.SkinMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.SkinMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.SkinMainLabel.Location = new System.Drawing.Point(3, 5);
			this.SkinMainLabel.Name = "SkinMainLabel";
			this.SkinMainLabel.Size = new System.Drawing.Size(237, 16);
			this.SkinMainLabel.Text = "Skin Preview";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.WindowText;
			this.panel1.Location = new System.Drawing.Point(3, 101);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(138, 0);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel2.Location = new System.Drawing.Point(0, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 1);
			// 
			// GeneralTabControl
			// 
			this.GeneralTabControl.Controls.Add(this.SkinTab);
			this.GeneralTabControl.Controls.Add(this.PagesTab);
			this.GeneralTabControl.Controls.Add(this.MainPageTab);
			this.GeneralTabControl.Controls.Add(this.AboutPage);
			this.GeneralTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GeneralTabControl.Location = new System.Drawing.Point(0, 0);
			this.GeneralTabControl.Name = "GeneralTabControl";
			this.GeneralTabControl.SelectedIndex = 0;
			this.GeneralTabControl.Size = new System.Drawing.Size(240, 268);
			this.GeneralTabControl.TabIndex = 52;
			// 
			// SkinTab
			// 
			this.SkinTab.AutoScroll = true;
			this.SkinTab.Controls.Add(this.ChangeThemeBtn);
			this.SkinTab.Controls.Add(this.ColorPreviewPanel);
			this.SkinTab.Controls.Add(this.PalettePictureBox);
			this.SkinTab.Controls.Add(this.PreviewPictureBox);
			this.SkinTab.Controls.Add(this.panel2);
			this.SkinTab.Controls.Add(this.SkinMainLabel);
			this.SkinTab.Controls.Add(this.LuminosityCheckBox);
			this.SkinTab.Controls.Add(this.SkinComboBox);
			this.SkinTab.Location = new System.Drawing.Point(0, 0);
			this.SkinTab.Name = "SkinTab";
			this.SkinTab.Size = new System.Drawing.Size(240, 245);
			this.SkinTab.Text = "Skin";
			// 
			// ChangeThemeBtn
			// 
			this.ChangeThemeBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.ChangeThemeBtn.Location = new System.Drawing.Point(29, 169);
			this.ChangeThemeBtn.Name = "ChangeThemeBtn";
			this.ChangeThemeBtn.Size = new System.Drawing.Size(183, 20);
			this.ChangeThemeBtn.TabIndex = 5;
			this.ChangeThemeBtn.Text = "Change Windows Theme...";
			this.ChangeThemeBtn.Click += new System.EventHandler(this.ChangeThemeBtn_Click);
			// 
			// ColorPreviewPanel
			// 
			this.ColorPreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ColorPreviewPanel.BackColor = System.Drawing.Color.Black;
			this.ColorPreviewPanel.Controls.Add(this.ColorPreviewClientPanel);
			this.ColorPreviewPanel.Location = new System.Drawing.Point(212, 166);
			this.ColorPreviewPanel.Name = "ColorPreviewPanel";
			this.ColorPreviewPanel.Size = new System.Drawing.Size(20, 20);
			this.ColorPreviewPanel.Visible = false;
			// 
			// ColorPreviewClientPanel
			// 
			this.ColorPreviewClientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ColorPreviewClientPanel.Location = new System.Drawing.Point(1, 1);
			this.ColorPreviewClientPanel.Name = "ColorPreviewClientPanel";
			this.ColorPreviewClientPanel.Size = new System.Drawing.Size(18, 18);
			// 
			// PalettePictureBox
			// 
			this.PalettePictureBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PalettePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("PalettePictureBox.Image")));
			this.PalettePictureBox.Location = new System.Drawing.Point(0, 189);
			this.PalettePictureBox.Name = "PalettePictureBox";
			this.PalettePictureBox.Size = new System.Drawing.Size(240, 56);
			this.PalettePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PalettePictureBox.Visible = false;
			this.PalettePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PalettePictureBox_MouseDown);
			this.PalettePictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PalettePictureBox_MouseDown);
			this.PalettePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PalettePictureBox_MouseUp);
			// 
			// PreviewPictureBox
			// 
			this.PreviewPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.PreviewPictureBox.Location = new System.Drawing.Point(0, 49);
			this.PreviewPictureBox.Name = "PreviewPictureBox";
			this.PreviewPictureBox.Size = new System.Drawing.Size(240, 115);
			// 
			// LuminosityCheckBox
			// 
			this.LuminosityCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LuminosityCheckBox.Location = new System.Drawing.Point(0, 167);
			this.LuminosityCheckBox.Name = "LuminosityCheckBox";
			this.LuminosityCheckBox.Size = new System.Drawing.Size(210, 20);
			this.LuminosityCheckBox.TabIndex = 1;
			this.LuminosityCheckBox.Text = "Use Luminosity";
			this.LuminosityCheckBox.Visible = false;
			this.LuminosityCheckBox.CheckedChanged += new System.EventHandler(this.LuminosityCheckBox_CheckStateChanged);
			// 
			// SkinComboBox
			// 
			this.SkinComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.SkinComboBox.BackColor = System.Drawing.SystemColors.Control;
			// The device's default style: the list can only be chosen from.
			this.SkinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SkinComboBox.Location = new System.Drawing.Point(4, 27);
			this.SkinComboBox.Name = "SkinComboBox";
			this.SkinComboBox.Size = new System.Drawing.Size(232, 22);
			this.SkinComboBox.TabIndex = 0;
			this.SkinComboBox.SelectedIndexChanged += new System.EventHandler(this.SkinComboBox_SelectedIndexChanged);
			// 
			// PagesTab
			// 
			this.PagesTab.AutoScroll = true;
			this.PagesTab.Controls.Add(this.TabsListView);
			this.PagesTab.Controls.Add(this.SettingsButton);
			this.PagesTab.Controls.Add(this.DownButton);
			this.PagesTab.Controls.Add(this.UpButton);
			this.PagesTab.Controls.Add(this.panel3);
			this.PagesTab.Controls.Add(this.PagesMainLabel);
			this.PagesTab.Location = new System.Drawing.Point(0, 0);
			this.PagesTab.Name = "PagesTab";
			this.PagesTab.Size = new System.Drawing.Size(240, 245);
			this.PagesTab.Text = "Pages";
			// 
			// TabsListView
			// 
			this.TabsListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.TabsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TabsListView.BackColor = System.Drawing.SystemColors.Control;
			this.TabsListView.CheckBoxes = true;
			this.TabsListView.FullRowSelect = true;
			this.TabsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			listViewItem1.Checked = true;
			listViewItem1.Tag = "2147483648";
			listViewItem1.Text = "Home";
			listViewItem2.Checked = true;
			listViewItem2.Tag = "2147483649";
			listViewItem2.Text = "Weather";
			listViewItem3.Checked = true;
			listViewItem3.Tag = "2";
			listViewItem3.Text = "Launcher";
			listViewItem4.Checked = true;
			listViewItem4.Tag = "3";
			listViewItem4.Text = "Player";
			this.TabsListView.Items.Add(listViewItem1);
			this.TabsListView.Items.Add(listViewItem2);
			this.TabsListView.Items.Add(listViewItem3);
			this.TabsListView.Items.Add(listViewItem4);
			this.TabsListView.Location = new System.Drawing.Point(2, 31);
			this.TabsListView.Name = "TabsListView";
			this.TabsListView.Size = new System.Drawing.Size(236, 90);
			this.TabsListView.TabIndex = 7;
			this.TabsListView.View = System.Windows.Forms.View.List;
			this.TabsListView.SelectedIndexChanged += new System.EventHandler(this.TabsListView_SelectedIndexChanged);
			this.TabsListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.TabsListView_ItemCheck);
			// 
			// SettingsButton
			// 
			this.SettingsButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.SettingsButton.Enabled = false;
			this.SettingsButton.Location = new System.Drawing.Point(74, 127);
			this.SettingsButton.Name = "SettingsButton";
			this.SettingsButton.Size = new System.Drawing.Size(100, 20);
			this.SettingsButton.TabIndex = 4;
			this.SettingsButton.Text = "Settings...";
			this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
			// 
			// DownButton
			// 
			this.DownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.DownButton.Enabled = false;
			this.DownButton.Location = new System.Drawing.Point(141, 197);
			this.DownButton.Name = "DownButton";
			this.DownButton.Size = new System.Drawing.Size(72, 20);
			this.DownButton.TabIndex = 3;
			this.DownButton.Text = "Down";
			this.DownButton.Visible = false;
			this.DownButton.Click += new System.EventHandler(this.DownButton_Click);
			// 
			// UpButton
			// 
			this.UpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.UpButton.Enabled = false;
			this.UpButton.Location = new System.Drawing.Point(141, 223);
			this.UpButton.Name = "UpButton";
			this.UpButton.Size = new System.Drawing.Size(72, 20);
			this.UpButton.TabIndex = 2;
			this.UpButton.Text = "Up";
			this.UpButton.Visible = false;
			this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel3.Location = new System.Drawing.Point(0, 24);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(296, 1);
			// 
			// PagesMainLabel
			// 
			this.PagesMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.PagesMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.PagesMainLabel.Location = new System.Drawing.Point(3, 5);
			this.PagesMainLabel.Name = "PagesMainLabel";
			this.PagesMainLabel.Size = new System.Drawing.Size(233, 16);
			this.PagesMainLabel.Text = "Pages";
			// 
			// MainPageTab
			// 
			this.MainPageTab.AutoScroll = true;
			this.MainPageTab.Controls.Add(this.IACLabel);
			this.MainPageTab.Controls.Add(this.AfterOverCheckBox);
			this.MainPageTab.Controls.Add(this.IACTrackBar);
			this.MainPageTab.Controls.Add(this.IACCheckBox);
			this.MainPageTab.Controls.Add(this.AfterHibCheckBox);
			this.MainPageTab.Controls.Add(this.MainPageComboBox);
			this.MainPageTab.Controls.Add(this.SelectMainPageLabel);
			this.MainPageTab.Controls.Add(this.panel4);
			this.MainPageTab.Controls.Add(this.MainPageMainLabel);
			this.MainPageTab.Location = new System.Drawing.Point(0, 0);
			this.MainPageTab.Name = "MainPageTab";
			this.MainPageTab.Size = new System.Drawing.Size(232, 242);
			this.MainPageTab.Text = "Main Page";
			// 
			// IACLabel
			// 
			this.IACLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.IACLabel.Location = new System.Drawing.Point(201, 196);
			this.IACLabel.Name = "IACLabel";
			this.IACLabel.Size = new System.Drawing.Size(53, 20);
			this.IACLabel.Text = "5 sec";
			// 
			// AfterOverCheckBox
			// 
			this.AfterOverCheckBox.Location = new System.Drawing.Point(4, 134);
			this.AfterOverCheckBox.Name = "AfterOverCheckBox";
			this.AfterOverCheckBox.Size = new System.Drawing.Size(233, 20);
			this.AfterOverCheckBox.TabIndex = 1;
			this.AfterOverCheckBox.Text = "Auto-return after overlapping";
			this.AfterOverCheckBox.CheckedChanged += new System.EventHandler(this.AfterOverCheckBox_CheckStateChanged_1);
			// 
			// IACTrackBar
			// 
			this.IACTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.IACTrackBar.Enabled = false;
			this.IACTrackBar.Location = new System.Drawing.Point(37, 196);
			this.IACTrackBar.Maximum = 60;
			this.IACTrackBar.Minimum = 5;
			this.IACTrackBar.Name = "IACTrackBar";
			this.IACTrackBar.Size = new System.Drawing.Size(167, 37);
			this.IACTrackBar.TabIndex = 4;
			this.IACTrackBar.Value = 5;
			this.IACTrackBar.ValueChanged += new System.EventHandler(this.IACTrackBar_ValueChanged);
			// 
			// IACCheckBox
			// 
			this.IACCheckBox.Location = new System.Drawing.Point(4, 169);
			this.IACCheckBox.Name = "IACCheckBox";
			this.IACCheckBox.Size = new System.Drawing.Size(236, 20);
			this.IACCheckBox.TabIndex = 3;
			this.IACCheckBox.Text = "Auto-return in any case after:";
			this.IACCheckBox.CheckedChanged += new System.EventHandler(this.IACCheckBox_CheckStateChanged);
			// 
			// AfterHibCheckBox
			// 
			this.AfterHibCheckBox.Location = new System.Drawing.Point(4, 99);
			this.AfterHibCheckBox.Name = "AfterHibCheckBox";
			this.AfterHibCheckBox.Size = new System.Drawing.Size(233, 20);
			this.AfterHibCheckBox.TabIndex = 2;
			this.AfterHibCheckBox.Text = "Auto-return after hibernating";
			this.AfterHibCheckBox.CheckedChanged += new System.EventHandler(this.AfterHibCheckBox_CheckStateChanged);
			// 
			// MainPageComboBox
			// 
			this.MainPageComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.MainPageComboBox.BackColor = System.Drawing.SystemColors.Control;
			// The device's default style: the list can only be chosen from.
			this.MainPageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MainPageComboBox.Location = new System.Drawing.Point(44, 59);
			this.MainPageComboBox.Name = "MainPageComboBox";
			this.MainPageComboBox.Size = new System.Drawing.Size(152, 22);
			this.MainPageComboBox.TabIndex = 0;
			this.MainPageComboBox.SelectedIndexChanged += new System.EventHandler(this.MainPageComboBox_SelectedIndexChanged);
			// 
			// SelectMainPageLabel
			// 
			this.SelectMainPageLabel.Location = new System.Drawing.Point(4, 36);
			this.SelectMainPageLabel.Name = "SelectMainPageLabel";
			this.SelectMainPageLabel.Size = new System.Drawing.Size(233, 20);
			this.SelectMainPageLabel.Text = "Select Main Page for the Touch Plugin:";
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel4.Location = new System.Drawing.Point(0, 24);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(356, 1);
			// 
			// MainPageMainLabel
			// 
			this.MainPageMainLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.MainPageMainLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MainPageMainLabel.Location = new System.Drawing.Point(3, 5);
			this.MainPageMainLabel.Name = "MainPageMainLabel";
			this.MainPageMainLabel.Size = new System.Drawing.Size(233, 16);
			this.MainPageMainLabel.Text = "Main Page";
			// 
			// AboutPage
			// 
			this.AboutPage.AutoScroll = true;
			this.AboutPage.Controls.Add(this.TouchPluginAboutControl);
			this.AboutPage.Location = new System.Drawing.Point(0, 0);
			this.AboutPage.Name = "AboutPage";
			this.AboutPage.Size = new System.Drawing.Size(232, 242);
			this.AboutPage.Text = "About";
			// 
			// TouchPluginAboutControl
			// 
			this.TouchPluginAboutControl.AutoScroll = true;
			this.TouchPluginAboutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TouchPluginAboutControl.Location = new System.Drawing.Point(0, 0);
			this.TouchPluginAboutControl.Name = "TouchPluginAboutControl";
			this.TouchPluginAboutControl.Size = new System.Drawing.Size(232, 242);
			this.TouchPluginAboutControl.TabIndex = 0;
			// 
			// GeneralSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.GeneralTabControl);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "GeneralSettings";
			this.Text = "Plugin Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GeneralSettings_Closing_1);
			this.Load += new System.EventHandler(this.GeneralSettings_Load);
			this.GeneralTabControl.ResumeLayout(false);
			this.SkinTab.ResumeLayout(false);
			this.ColorPreviewPanel.ResumeLayout(false);
			this.PagesTab.ResumeLayout(false);
			this.MainPageTab.ResumeLayout(false);
			this.AboutPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
        #region Extra functions

        /// <summary>
        /// Switches the suite language, rebuilds the translator and then redoes the texts that are
        /// set in code rather than by control name.
        /// </summary>
        private void OnChangeCurrentLanguage(string lang)
        {
            MivaTroSuiteEnviroments.UpdateCurrentLanguage(lang);
            ReloadLocalization();
            // The last combo item is always the "More Skins..." entry, so it is replaced by
            // position.
            SkinComboBox.Items[SkinComboBox.Items.Count - 1] = StartupClass.Localizator.TryTranslate("MoreSkins",
                "More Skins...");
            this.TabsListView.Items[0].Text = StartupClass.Localizator.TryTranslate("Home", "Home");
            this.TabsListView.Items[1].Text = StartupClass.Localizator.TryTranslate("Weather", "Weather");
            this.TabsListView.Items[2].Text = StartupClass.Localizator.TryTranslate("Launcher", "Launcher");
            this.TabsListView.Items[3].Text = StartupClass.Localizator.TryTranslate("Player", "Player");
            // The main page list is rebuilt from the checked pages with their new texts, and the
            // saved index is selected again.
            MainPageComboBox.Items.Clear();
            for (int i = 0; i < this.TabsListView.Items.Count; i++)
                if (TabsListView.Items[i].Checked)
                    MainPageComboBox.Items.Add(TabsListView.Items[i].Text);
            MainPageComboBox.SelectedIndex = MainPageIndex;
        }
        /// <summary>
        /// Replaces the shared translator, so every later TryTranslate in this form uses the new
        /// language.
        /// </summary>
        private void ReloadLocalization()
        {
            StartupClass.Localizator = new l10n.Localization("TouchPlugin-Configuration", MivaTroSuiteEnviroments.CreateSuiteInfo());
            StartupClass.Localizator.TranslateAllControls(this);
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Cleared before Close so that the Closing handler skips saving.
        /// </summary>
        private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
            SaveSettings = false;
			this.Close();
		}

		private void menuItemOK_Click(object sender, System.EventArgs e)
		{
            SaveSettings = true;
			this.Close();
		}
		/// <summary>
		/// Writes all settings, works out what changed since load, and tells the running plugin.
		/// Any exception is caught and shown through DialogHelper instead of stopping the close.
		/// </summary>
		private void SaveFormSettings()
		{
			try
			{
				// One bit per list item in its current order. For example, items 0 and 2 checked
				// and 1 and 3 unchecked give 0b0101 = 0x05.
				byte[] TabsVisibility = new byte[1];
				for (int i=0;i<TabsListView.Items.Count;i++)
					TabsVisibility[0] |= (byte)(Convert.ToByte(
						TabsListView.Items[i].Checked) << i);
				// SkinPath comes from SInfo at the selected index. SInfo lines up with the combo
				// items except the final "More Skins..." entry; a selection that is no skin (none,
				// or that entry when the stored skin is not installed) keeps the stored skin.
				bool isSkin = SkinComboBox.SelectedIndex >= 0 && SkinComboBox.SelectedIndex < SInfo.Length;
				SkinName = isSkin ? SkinComboBox.Text : RegSkinName;
                Microsoft.Win32.RegistryKey rk;
                // Opens the key, or creates it if it does not exist yet.
                rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\JalnoVex\MivaTro\Plugin\General");
				rk.SetValue("SkinName",SkinName);
				rk.SetValue("SkinPath",isSkin ? this.SInfo[this.SkinComboBox.SelectedIndex].skinDirectory : RegSkinPath);
				rk.SetValue("TabsVisibility",TabsVisibility,Microsoft.Win32.RegistryValueKind.Binary);
				// Stored as a DWord 0 or 1; the load compares its text with "1".
				rk.SetValue("UseLuminosity",Convert.ToByte(UseLuminosity),Microsoft.Win32.RegistryValueKind.DWord);
				// Stored as an ARGB int; on load a 0 is taken as "not set".
				rk.SetValue("LuminosityColor",PaletteColor.ToArgb());
				rk.SetValue("MainPageIndex",MainPageIndex);
				rk.SetValue("AfterHib",(AfterHib)?1:0);
				rk.SetValue("AfterOver",(AfterOver)?1:0);
				// An unchecked box is saved as 0, the same value that means "off" on load, so the
				// comparison below also sees the option turned off.
				if (!IACCheckBox.Checked)
					IACDelay = 0;
				rk.SetValue("IACDelay",IACDelay);
				rk.Close();
				int Changes = 0;

				// Compares with the suite's current language rather than a field of this form,
				// since the About tab changes the language outside it.
				if (RegLangName != MivaTroSuiteEnviroments.CreateSuiteInfo().langInfo.CurrentLang)
					Changes |= (int)GeneralSettingsFlags.gsLanguageChanged;
				if (RegSkinName != SkinName)
					Changes |= (int)GeneralSettingsFlags.gsSkinChanged;
				if(this.PaletteColor.ToArgb() != this.RegLuminosityColor.ToArgb())
					Changes |= (int)GeneralSettingsFlags.gsLuminosityColorChanged;
				if (UseLuminosity != RegLuminosityMode)
					Changes |= (int)GeneralSettingsFlags.gsLuminosityModeChanged;
				// A missing or empty stored value counts as a change.
				if (RegTabsVisibility == null || RegTabsVisibility.Length == 0 || TabsVisibility[0] != RegTabsVisibility[0])
					Changes |= (int)GeneralSettingsFlags.gsTabsVisibilityChanged;
				if (RegMainPageIndex != MainPageIndex)
					Changes |= (int)GeneralSettingsFlags.gsMainPageIndexChanged;
				if (RegAfterHib != AfterHib)
					Changes |= (int)GeneralSettingsFlags.gsAfterHibChanged;
				if (RegAfterOver != AfterOver)
					Changes |= (int)GeneralSettingsFlags.gsAfterOverChanged;
				if (RegIACDelay != IACDelay)
					Changes |= (int)GeneralSettingsFlags.gsIACChanged;

                // The parent key's HWND value holds the plugin window handle as text. Read, parse
                // or post failures are swallowed so the save still counts, and the message is
                // posted even when Changes is 0.
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\JalnoVex\MivaTro\Plugin\", true);
				if (rk != null)
				{
					try
					{
						StartupClass.PostMessage(int.Parse(rk.GetValue("HWND").ToString()),StartupClass.WM_GENERAL_SETTINGS_ACCEPTION,0,Changes);
					}
					catch{}
					rk.Close();
				}
			}
			catch(Exception ex)
			{
				DialogHelper.ShowDialogException(ex, "PluginSettings");
			}
		}

		/// <summary>
		/// Saves only when SaveSettings was left true.
		/// </summary>
		private void GeneralSettings_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (SaveSettings)
				this.SaveFormSettings();
		}

		/// <summary>
		/// Order matters here. The preview image must exist before the skin combo is touched, the
		/// combo must be filled before the stored name selects an item, and page visibility must be
		/// loaded before the main page list is built from it.
		/// </summary>
		private void GeneralSettings_Load(object sender, System.EventArgs e)
		{
			// SkinComboBox_SelectedIndexChanged draws into this image, and setting the combo text
			// below can fire it.
			PreviewPictureBox.Image = new Bitmap(PreviewPictureBox.Width,PreviewPictureBox.Height);
			EnvironmentConfig.DataValue.ProductInfo productInfo = new EnvironmentConfig.DataValue.ProductInfo();

			productInfo.Title = "TouchPlugin";
			productInfo.ApplicationPath = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			productInfo.IconFilePath = productInfo.ApplicationPath;
			productInfo.Version = new Version(Properties.Resources.VersionName);
			productInfo.BuildDate = EnvironmentConfig.DataValue.ProductInfo.PasreBuildDate(Properties.Resources.VersionDate);
			productInfo.InstallDir = Path.GetDirectoryName(productInfo.ApplicationPath);
			
			// Kept for the language check in SaveFormSettings.
			RegLangName = MivaTroSuiteEnviroments.CreateSuiteInfo().langInfo.CurrentLang;

			//Инициализация контрола таблиц
			TabsListView.Items[0].Text = StartupClass.Localizator.TryTranslate("Home","Home");
			TabsListView.Items[1].Text = StartupClass.Localizator.TryTranslate("Weather","Weather");
			TabsListView.Items[2].Text = StartupClass.Localizator.TryTranslate("Launcher","Launcher");
			TabsListView.Items[3].Text = StartupClass.Localizator.TryTranslate("Player","Player");
			//Инициализация меню скинов
			SInfo = MivaTroSuiteEnviroments.GenSkinsInfo();

			int i;
			// Combo index i maps to SInfo[i] for i below SInfo.Length, and the added entry takes
			// the last index.
			for (i=0;i<SInfo.Length;i++)
				SkinComboBox.Items.Add(SInfo[i].Name);

			SkinComboBox.Items.Add(StartupClass.Localizator.TryTranslate("MoreSkins",
				"More Skins..."));

			//Если скины есть то будем пытаться отыскать текущий скин
			//Если не найдем текущий то выберем первый из доступных
			if (SInfo.Length > 0)
				SkinComboBox.Text = SkinComboBox.Items[0].ToString();

			//Фиддллинг с палитрой
			this.Palette = new Bitmap(
				this.PalettePictureBox.Width,
				this.PalettePictureBox.Height);
			// Stretches the 190x15 source area over the whole box. In a 240x56 box, for example,
			// each source pixel covers about 1.26 by 3.7 screen pixels.
			Graphics g = Graphics.FromImage(Palette);
			g.DrawImage(this.PalettePictureBox.Image,
				new Rectangle(0,0,PalettePictureBox.Width,PalettePictureBox.Height),
				new Rectangle(0,0,190,15),
				GraphicsUnit.Pixel);
			g.ReleaseHdc(g.GetHdc());
			g.Dispose();
            Microsoft.Win32.RegistryKey rk;
            rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\JalnoVex\MivaTro\Plugin\General",true);
			if (rk != null)
			{
				RegTabsVisibility = (byte[])rk.GetValue("TabsVisibility");
				// A key made without the page visibility value keeps the pages as they are.
				if (RegTabsVisibility != null)
					for (i=0;i<this.TabsListView.Items.Count;i++)
						TabsListView.Items[i].Checked = Convert.ToBoolean(1 & RegTabsVisibility[0] >> i);
				// Each value is read in its own try, so a missing value (null from GetValue) or
				// one of another type keeps the defaults and does not stop the rest.
				try
				{
					RegSkinName = rk.GetValue("SkinName").ToString();
					SkinName = RegSkinName;
					// Selects the matching item if there is one, which fires the skin handler and
					// draws its preview.
					SkinComboBox.Text = SkinName;
				}
				catch{}
				try
				{
					RegSkinPath = rk.GetValue("SkinPath").ToString();
					SkinPath = RegSkinPath;
				}
				catch{}
				try
				{
					UseLuminosity = rk.GetValue("UseLuminosity").ToString() == "1";
					RegLuminosityMode = UseLuminosity;
					LuminosityCheckBox.Checked = UseLuminosity;
				}
				catch{}
				try
				{
					// A 0 leaves PaletteColor at its default and the preview panel unchanged.
					int color = (int)rk.GetValue("LuminosityColor");
					if (color != 0)
					{
						PaletteColor = Color.FromArgb(color);
						RegLuminosityColor = Color.FromArgb(PaletteColor.ToArgb());
						this.ColorPreviewClientPanel.BackColor = this.PaletteColor;
					}
				}
				catch{}
				try
				{
					// MainPageIndex is set before the combo is touched, because the combo is only
					// filled from the checked pages further down, where this index is applied
					// again.
					RegMainPageIndex = (int)rk.GetValue("MainPageIndex");
					MainPageIndex = RegMainPageIndex;
					MainPageComboBox.SelectedIndex = MainPageIndex;
				}
				catch{}
				try
				{
					RegAfterOver = (rk.GetValue("AfterOver").ToString() == "1");
					AfterOver = RegAfterOver;
					AfterOverCheckBox.Checked = AfterOver;
				}
				catch{}
				try
				{
					RegAfterHib = (rk.GetValue("AfterHib").ToString() == "1");
					AfterHib = RegAfterHib;
					AfterHibCheckBox.Checked = AfterHib;
				}
				catch{}
				try
				{
					// Setting the track bar fires ValueChanged, which updates the label and
					// IACDelay, and checking the box enables the bar. A value outside 5 to 60
					// makes TrackBar.Value throw, leaving the box unchecked, so a save then writes
					// 0.
					RegIACDelay = (int)rk.GetValue("IACDelay");
					IACDelay = RegIACDelay;
					if (IACDelay != 0)
					{
						IACTrackBar.Value = IACDelay;
						IACCheckBox.Checked = true;
					}
				}
				catch{}
				rk.Close();
			}
			// Rebuilt here because the stored visibility may have changed which pages are checked.
			MainPageComboBox.Items.Clear();
			for (i=0;i<this.TabsListView.Items.Count;i++)
				if (TabsListView.Items[i].Checked)
					MainPageComboBox.Items.Add(TabsListView.Items[i].Text);
			MainPageComboBox.SelectedIndex = MainPageIndex;

			// Called directly because setting the combo text fires no event when the selection
			// does not change.
			SkinComboBox_SelectedIndexChanged(this,null);
		}

		/// <summary>
		/// Also handles MouseMove. The bounds check is needed because moves keep arriving while the
		/// button is held outside the box, and GetPixel throws outside the bitmap.
		/// </summary>
		private void PalettePictureBox_MouseDown(
			object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (new Rectangle(0,0,PalettePictureBox.Width,PalettePictureBox.Height).Contains(
				new Point(e.X,e.Y)))
			{
				PaletteColor = Palette.GetPixel(e.X,e.Y);
				this.ColorPreviewClientPanel.BackColor = PaletteColor;
			}
		}

		/// <summary>
		/// For example, the tag "2147483649" is 0x80000001, so the high bit is set and Settings is
		/// enabled, while "2" leaves it disabled.
		/// </summary>
		private void TabsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.TabsListView.FocusedItem != null)
			{
				if((UInt32.Parse(this.TabsListView.FocusedItem.Tag.ToString())&0x80000000) == 0x80000000)
					this.SettingsButton.Enabled = true;
				else
					this.SettingsButton.Enabled = false;
			}
		}

		/// <summary>
		/// The low 31 bits pick the dialog: 0 opens DateTimeSettings and 1 opens WeatherSettings,
		/// each shown without blocking. Other values open nothing.
		/// </summary>
		private void SettingsButton_Click(object sender, System.EventArgs e)
		{
			if (TabsListView.FocusedItem != null)
			{
				if ((UInt32.Parse(this.TabsListView.FocusedItem.Tag.ToString())
					&0x7fffffff) == 0)
				{
					Form f = new DateTimeSettings();
					f.Show();
				}
				else 
					if ((UInt32.Parse(this.TabsListView.FocusedItem.Tag.ToString())
						&0x7fffffff) == 1)
					{
						Form f = new WeatherSettings();
						f.Show();
					}
			}
		}

		private void UpButton_Click(object sender, System.EventArgs e)
		{
			MoveItem(true);
		}

		private void DownButton_Click(object sender, System.EventArgs e)
		{
			MoveItem(false);
		}

		/// <summary>
		/// Swaps text, tag and checked state between the focused item and its neighbour, -1 for up
		/// and +1 for down, instead of moving the item objects. The first item cannot go up and the
		/// last cannot go down. Swapping Checked fires ItemCheck, which rebuilds the main page
		/// list.
		/// </summary>
		private void MoveItem(bool Up)
		{
			if (TabsListView.FocusedItem != null)
			{
				int offset;
				bool Moveit = false;
				if (Up)
				{
					Moveit = (TabsListView.FocusedItem.Index > 0);
					offset = -1;
				}
				else
				{
					Moveit = (TabsListView.FocusedItem.Index < TabsListView.Items.Count-1);
					offset = 1;
				}
				if (Moveit)
				{
					// Holds the focused item's values while the neighbour's values are copied over
					// them.
					ListViewItem Item = new ListViewItem(TabsListView.FocusedItem.Text);
					Item.Tag = TabsListView.FocusedItem.Tag;
					Item.Checked = TabsListView.FocusedItem.Checked;
					TabsListView.FocusedItem.Text = TabsListView.
						Items[TabsListView.FocusedItem.Index + offset].Text;
					TabsListView.FocusedItem.Tag = TabsListView.
						Items[TabsListView.FocusedItem.Index + offset].Tag;
					TabsListView.FocusedItem.Checked = TabsListView.
						Items[TabsListView.FocusedItem.Index + offset].Checked;
					
					TabsListView.Items[TabsListView.FocusedItem.Index + offset].Text = Item.Text;
					TabsListView.Items[TabsListView.FocusedItem.Index + offset].Tag = Item.Tag;
					TabsListView.Items[TabsListView.FocusedItem.Index + offset].Checked = Item.Checked;
					
					// FocusedItem still refers to the original slot until the last line moves the
					// focus, so each offset is counted from the original index.
					TabsListView.FocusedItem.Selected = false;
					TabsListView.Items[TabsListView.FocusedItem.Index + offset].Selected = true;
					TabsListView.Items[TabsListView.FocusedItem.Index + offset].Focused = true;
				}
			}
		}

        private void PalettePictureBox_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Draws Background into the preview, passes the preview's bitmap handle, the colour and
        /// the mode to the native renderer, and draws the bitmap it returns on top.
        /// </summary>
        private void SkinPreview()
        {
			Graphics g = Graphics.FromImage(this.PreviewPictureBox.Image);
			g.DrawImage(Background, 0, 0);
			IntPtr previewBitmap = ((Bitmap)this.PreviewPictureBox.Image).GetHbitmap();
			PreviewRendering(out previewBitmap, PaletteColor.ToArgb(), StartupClass.Handle, UseLuminosity);
			Bitmap rendered = Image.FromHbitmap(previewBitmap);
			g.DrawImage(rendered, 0, 0);
			g.ReleaseHdc(g.GetHdc());
			this.PreviewPictureBox.Refresh();
        }

        private void LuminosityCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            this.UseLuminosity = LuminosityCheckBox.Checked;
			// The palette is shown only while luminosity is on; the last picked colour is kept
			// either way.
			this.PalettePictureBox.Visible = this.UseLuminosity;
        }

		private void AfterHibCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			this.AfterHib = AfterHibCheckBox.Checked;
		}

		private void IACTrackBar_ValueChanged(object sender, EventArgs e)
		{
			IACLabel.Text = IACTrackBar.Value.ToString() + " " + StartupClass.Localizator.TryTranslate("Sec", "sec");
			IACDelay = IACTrackBar.Value;
		}

		private void AfterOverCheckBox_CheckStateChanged_1(object sender, EventArgs e)
		{
			this.AfterOver = AfterOverCheckBox.Checked;
		}

		private void IACCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			// Turning the option on takes the delay from the bar again. Turning it off leaves
			// IACDelay alone, since the save writes 0 anyway.
			this.IACTrackBar.Enabled = IACCheckBox.Checked;
			if (IACTrackBar.Enabled)
				IACDelay = IACTrackBar.Value;
		}

		/// <summary>
		/// ItemCheck fires before Checked changes, so the item being clicked is judged by
		/// e.NewValue and every other item by its current state.
		/// </summary>
		private void TabsListView_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			MainPageComboBox.Items.Clear();
			for (int i=0;i<this.TabsListView.Items.Count;i++)
				if (i != e.Index)
				{
					if (TabsListView.Items[i].Checked)
						MainPageComboBox.Items.Add(TabsListView.Items[i].Text);
				}
				else
				{
					if (Convert.ToBoolean(e.NewValue))
					{
						MainPageComboBox.Items.Add(
							this.TabsListView.Items[e.Index].Text);
					}
				}
			if (MainPageComboBox.Items.Count == 0)
			{
				MainPageComboBox.Items.Add(
					this.TabsListView.Items[e.Index].Text);
				// If no page would stay checked, the change is refused and that page is the only
				// main page choice.
				e.NewValue = e.CurrentValue;
				// Mono's ListView does not take e.NewValue back, so the page is checked again once
				// the check has been done.
				ListViewItem item = this.TabsListView.Items[e.Index];
				BeginInvoke(new EventHandler(delegate { item.Checked = true; }));
			}
			// For example, with MainPageIndex 3 and only three pages left checked, the selection
			// falls back to 0, and MainPageComboBox_SelectedIndexChanged stores it.
			MainPageComboBox.SelectedIndex = (MainPageIndex < MainPageComboBox.Items.Count)?MainPageIndex:0;
		}

		private void MainPageComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			MainPageIndex = MainPageComboBox.SelectedIndex;
		}

		private void SkinComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The last item is the "More Skins..." entry. Choosing it restores the stored skin name
			// and opens the gallery in the browser instead of previewing.
			if (SkinComboBox.SelectedIndex != SkinComboBox.Items.Count - 1)
			{
				// Taken from the combo, so SaveFormSettings can compare it with RegSkinName.
				SkinName = SkinComboBox.Text;
				Bitmap _Foreground;
				try
				{
					// Looks for the preview at the skin directory's Plugin\preview.jpg. Any
					// failure, including having no selection (index -1), gives a blank 240x115
					// image, the preview box's size.
					_Foreground = new Bitmap(Path.Combine(SInfo[this.SkinComboBox.SelectedIndex].skinDirectory, "Plugin", "preview.jpg"));
				}
				catch
				{
					_Foreground = new Bitmap(240,115);
				}
				Graphics g = Graphics.FromImage(this.PreviewPictureBox.Image);
				g.DrawImage(_Foreground,
					new Rectangle(0,0,PreviewPictureBox.Width,PreviewPictureBox.Height),
					new Rectangle(0,0,_Foreground.Width,_Foreground.Height),
					GraphicsUnit.Pixel);
				g.ReleaseHdc(g.GetHdc());
				g.Dispose();
				_Foreground.Dispose();
				this.PreviewPictureBox.Refresh();
			}
			else
			{
				// The stored skin is chosen again first, so the list never stays on this entry
				// when no browser can be started.
				SkinComboBox.Text = this.RegSkinName;
				// Opens the skin gallery page with the system's default handler for web addresses.
				Process.Start(@"http://www.skin-gallery.example/skins/", string.Empty);
			}
		}

		private void ChangeThemeBtn_Click(object sender, EventArgs e)
		{
			// Starts the device's control panel with the applet arguments as given. The form stays
			// open and nothing is saved.
			Process.Start(@"\windows\ctlpnl.exe", @"cplmain.cpl,13");
		}
        #endregion
	}
}
