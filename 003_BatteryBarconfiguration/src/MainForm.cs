/*
 * A configuration dialog for the battery indicator. The constructor copies stored settings from
 * the bbc instance into the controls and translates them. The three colour panels hold the pending
 * colour choices until the form closes. MainForm_Closing writes those choices back and saves them,
 * unless Cancel set _dontSave first. It then adds or removes the autorun entry and starts or stops
 * the app according to the checkbox. When the language is changed on the About tab, every control
 * is retranslated.
 */
#region using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;

using BatteryBar_configuration.Properties;
#endregion // using

namespace BatteryBar_configuration
{

    public class MainForm : System.Windows.Forms.Form
    {
        #region message handlers
        /// <summary>
        /// aboutControl calls this through its ChangedCurrentLanguage event, which the constructor
        /// subscribes to. The language must be updated before ReloadLocalization runs, because that
        /// method reads it back through CreateSuiteInfo.
        /// </summary>
        private void OnChangeCurrentLanguage(string lang)
        {
            MivaTroEnviromentConfig.MivaTroSuiteEnviroments.UpdateCurrentLanguage(lang);
            ReloadLocalization();
        }
        private void ReloadLocalization()
        {
            EnvironmentConfig.DataValue.ProductInfo productInfo
                = MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo();
            // The localization key is the name of the executing assembly's first module without
            // its extension, so a module named BatteryBar_configuration.exe gives
            // "BatteryBar_configuration". The constructor builds the same key.
            l10n.Localization localization = new l10n.Localization(System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].Name.ToString()), productInfo);
            localization.TranslateAllControls(this);
        }

        // Cancel Botton (for Pocket PC)
        private void cancelMenuItem_Click(object sender, System.EventArgs e)
        {
            // Close() raises Closing, and MainForm_Closing saves unless this flag is set. Setting
            // the flag after Close() would be too late.
            _dontSave = true; // don't save config
            Close();
        }

        // Close Botton (for Pocket PC)
        private void okMenuItem_Click(object sender, System.EventArgs e)
        {
            // Only closes the form. Saving then happens in MainForm_Closing, because _dontSave is
            // still false.
            Close();
        }

        // PowerMeter Color Tag Botton
        private void powerMeterColorPanel_Click(object sender, System.EventArgs e)
        {
            // The panel's BackColor is both what the user sees and the pending value. The dialog
            // opens on the current colour, and if the user cancels it the panel keeps its old
            // colour.
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(powerMeterColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                powerMeterColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // Background Color Tag Botton
        private void backgroundColorPanel_Click(object sender, System.EventArgs e)
        {
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(backgroundColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                backgroundColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // Charging Background Color Tag Botton
        private void chargingColorPanel_Click(object sender, System.EventArgs e)
        {
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(chargingColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                chargingColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // PowerMeter Color Set Botton
        private void changePowerMeterColorButton_Click(object sender, System.EventArgs e)
        {
            // Does the same as clicking the swatch itself. The panel handler and this button
            // handler have to be changed together.
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(powerMeterColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                powerMeterColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // Background Color Set Botton
        private void changeBackgroundColorButton_Click(object sender, System.EventArgs e)
        {
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(backgroundColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                backgroundColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // Charging Background Color Set Botton
        private void changeChargingColorButton_Click(object sender, System.EventArgs e)
        {
            CommonDialog.ColorDialog cd = new CommonDialog.ColorDialog(chargingColorPanel.BackColor);
            if (cd.ShowDialog() == DialogResult.OK)
            {
                chargingColorPanel.BackColor = cd.SelectedColor;
            }
        }

        // Dialog #load
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Site info comes from the suite settings. Component info is read from the battery
            // indicator's registry key path.
            EnvironmentConfig.DataValue.ProductInfo siteProductInfo
                = MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo();
            EnvironmentConfig.DataValue.ProductInfo componentProductInfo
                = MivaTroEnviromentConfig.MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo(
                    MivaTroEnviromentConfig.BatteryIndicatorRegistryInfo.RegistryKeyPath);
            this.aboutControl.Locker = EnvironmentConfig.License.Locker.Instance;
            this.aboutControl.UpdateSiteInfo(siteProductInfo);
            this.aboutControl.UpdateComponentInfo(componentProductInfo);
        }

        // Closing Dialog
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every write below, including the autorun and process changes, is skipped after
            // Cancel.
            if (!_dontSave) // don't save ?
            {
                // In red-to-green mode PowerMeterColor is not written, so bbc keeps its earlier
                // colour and whatever colour is in the panel is thrown away.
                if (this.red2GreenRadioButton.Checked)
                {
                    // save the parameters
                    this.bbc.PowerMeterRedGreen = true;
                }
                else
                {
                    // save the parameters
                    this.bbc.PowerMeterRedGreen = false;
                    this.bbc.PowerMeterColor = this.powerMeterColorPanel.BackColor;
                }
                this.bbc.BackgroundColor = this.backgroundColorPanel.BackColor;
                this.bbc.ChargingColor = this.chargingColorPanel.BackColor;
                // The settings are saved before the app is stopped or started below.
                this.bbc.WriteConfig();
                if (enableBatteryIndicatorCheckBox.Checked == true)
                {
                    // Stopping first means an instance that is already running is replaced by the
                    // one started here.
                    BatteryBarConfiguration.StopBatteryBarApp();
                    BatteryBarConfiguration.PutBatteryBarAppInAutorun();
                    BatteryBarConfiguration.RunBatteryBarApp();
                }
                else
                {
                    // The autorun entry is removed before the process is stopped, so an unchecked
                    // box leaves neither in place.
                    BatteryBarConfiguration.RemoveBatteryBarAppFromAutorun();
                    BatteryBarConfiguration.StopBatteryBarApp();
                }
            }
        }
        #endregion // message handlers

        // #ctor
        public MainForm()
        {
            // This must run first, because every line below reads or sets controls that it
            // creates.
            this.InitializeComponent();


            l10n.Localization localization = new l10n.Localization(
                System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].Name.ToString()),
                MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            localization.TranslateAllControls(this);


            // The box is checked if the app is either in autorun or running. So pressing OK when
            // the app is only running also adds it to autorun.
            this.enableBatteryIndicatorCheckBox.Checked = BatteryBarConfiguration.IsBatteryBarAppInAutorun() || BatteryBarConfiguration.IsBatteryBarAppRunned();

            // The designer checks red2GreenRadioButton by default. In colour mode the other radio
            // button is checked instead, so both are never left checked.
            if (this.bbc.PowerMeterRedGreen)
            {
                this.red2GreenRadioButton.Checked = true;
            }
            else
            {
                this.colorMeterRadioButton.Checked = true;
                // The panel gets the stored colour only in colour mode. In red-to-green mode it
                // keeps the designer's White.
                this.powerMeterColorPanel.BackColor = this.bbc.PowerMeterColor;
            }
            // Rebuilding the colour from its ToArgb value gives a Color with the same ARGB value
            // but no known or system colour name.
            this.backgroundColorPanel.BackColor = Color.FromArgb(bbc.BackgroundColor.ToArgb());
            this.chargingColorPanel.BackColor = this.bbc.ChargingColor;

            // This is subscribed last, so a language change can only reach OnChangeCurrentLanguage
            // once the form is fully set up.
            this.aboutControl.ChangedCurrentLanguage +=
                new CommonDialog.ChangedCurrentLanguageHandler(this.OnChangeCurrentLanguage); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        #region member variable
        /// <summary>
        /// It is false by default and is set only by cancelMenuItem_Click.
        /// </summary>
        private bool _dontSave;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem cancelMenuItem;
        private System.Windows.Forms.MenuItem okMenuItem;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage indicatorTabPage;
        private System.Windows.Forms.Panel generalBarPanel;
        private System.Windows.Forms.Label labelTouchControl;
        private System.Windows.Forms.Panel indicatorBarPanel;
        private System.Windows.Forms.Label indicatorLabel;
        private System.Windows.Forms.CheckBox enableBatteryIndicatorCheckBox;
        private System.Windows.Forms.Label batterEnableDescriptionLabel;
        private System.Windows.Forms.TabPage aboutTabPage;
        private System.Windows.Forms.Label backgroundColorLabel;
        private System.Windows.Forms.RadioButton colorMeterRadioButton;
        private System.Windows.Forms.Label powerMeterLabel;
        private System.Windows.Forms.RadioButton red2GreenRadioButton;
        private System.Windows.Forms.Panel powerMeterColorSelectPanel;
        private System.Windows.Forms.Panel powerMeterColorPanel;
        private System.Windows.Forms.Panel backgroundColorSelectPanel;
        private System.Windows.Forms.Panel backgroundColorPanel;
        private System.Windows.Forms.Panel chargingColorSelectPanel;
        private System.Windows.Forms.Panel chargingColorPanel;
        private System.Windows.Forms.Label chargingBackgroundColorLabel;
        private System.Windows.Forms.Button changeChargingColorButton;
        private System.Windows.Forms.Button changeBackgroundColorButton;
        private System.Windows.Forms.Button changePowerMeterColorButton;
        private CommonDialog.AboutControl aboutControl;
        private System.Windows.Forms.Panel aboutPanel2;
        #endregion

        #region member instance
        /// <summary>
        /// Field initializers run before the constructor body, so bbc already exists when the
        /// constructor reads its settings.
        /// </summary>
        BatteryBarConfiguration bbc = new BatteryBarConfiguration();
        #endregion

        /// <summary>
        /// Besides layout, this connects the Cancel and OK menu items, the three colour panels, the
        /// three Change buttons, and the form's Load and Closing events to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.cancelMenuItem = new System.Windows.Forms.MenuItem();
            this.okMenuItem = new System.Windows.Forms.MenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.batterEnableDescriptionLabel = new System.Windows.Forms.Label();
            this.enableBatteryIndicatorCheckBox = new System.Windows.Forms.CheckBox();
            this.generalBarPanel = new System.Windows.Forms.Panel();
            this.labelTouchControl = new System.Windows.Forms.Label();
            this.indicatorTabPage = new System.Windows.Forms.TabPage();
            this.changeChargingColorButton = new System.Windows.Forms.Button();
            this.changeBackgroundColorButton = new System.Windows.Forms.Button();
            this.changePowerMeterColorButton = new System.Windows.Forms.Button();
            this.chargingColorSelectPanel = new System.Windows.Forms.Panel();
            this.chargingColorPanel = new System.Windows.Forms.Panel();
            this.chargingBackgroundColorLabel = new System.Windows.Forms.Label();
            this.backgroundColorSelectPanel = new System.Windows.Forms.Panel();
            this.backgroundColorPanel = new System.Windows.Forms.Panel();
            this.powerMeterColorSelectPanel = new System.Windows.Forms.Panel();
            this.powerMeterColorPanel = new System.Windows.Forms.Panel();
            this.backgroundColorLabel = new System.Windows.Forms.Label();
            this.colorMeterRadioButton = new System.Windows.Forms.RadioButton();
            this.powerMeterLabel = new System.Windows.Forms.Label();
            this.red2GreenRadioButton = new System.Windows.Forms.RadioButton();
            this.indicatorBarPanel = new System.Windows.Forms.Panel();
            this.indicatorLabel = new System.Windows.Forms.Label();
            this.aboutTabPage = new System.Windows.Forms.TabPage();
            this.aboutPanel2 = new System.Windows.Forms.Panel();
            this.aboutControl = new CommonDialog.AboutControl();
            this.tabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.indicatorTabPage.SuspendLayout();
            this.chargingColorSelectPanel.SuspendLayout();
            this.backgroundColorSelectPanel.SuspendLayout();
            this.powerMeterColorSelectPanel.SuspendLayout();
            this.aboutTabPage.SuspendLayout();
            this.aboutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.cancelMenuItem);
            this.mainMenu.MenuItems.Add(this.okMenuItem);
            // 
            // cancelMenuItem
            // 
            this.cancelMenuItem.Text = "Cancel";
            this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
            // 
            // okMenuItem
            // 
            this.okMenuItem.Text = "OK";
            this.okMenuItem.Click += new System.EventHandler(this.okMenuItem_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.generalTabPage);
            this.tabControl.Controls.Add(this.indicatorTabPage);
            this.tabControl.Controls.Add(this.aboutTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 268);
            this.tabControl.TabIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.AutoScroll = true;
            this.generalTabPage.Controls.Add(this.batterEnableDescriptionLabel);
            this.generalTabPage.Controls.Add(this.enableBatteryIndicatorCheckBox);
            this.generalTabPage.Controls.Add(this.generalBarPanel);
            this.generalTabPage.Controls.Add(this.labelTouchControl);
            this.generalTabPage.Location = new System.Drawing.Point(0, 0);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Size = new System.Drawing.Size(240, 245);
            this.generalTabPage.Text = "General";
            // 
            // batterEnableDescriptionLabel
            // 
            this.batterEnableDescriptionLabel.Location = new System.Drawing.Point(4, 31);
            this.batterEnableDescriptionLabel.Name = "batterEnableDescriptionLabel";
            this.batterEnableDescriptionLabel.Size = new System.Drawing.Size(226, 52);
            this.batterEnableDescriptionLabel.Text = "If checked you will see current battery status at the top of the title bar";
            // 
            // enableBatteryIndicatorCheckBox
            // 
            this.enableBatteryIndicatorCheckBox.Location = new System.Drawing.Point(4, 95);
            this.enableBatteryIndicatorCheckBox.Name = "enableBatteryIndicatorCheckBox";
            this.enableBatteryIndicatorCheckBox.Size = new System.Drawing.Size(229, 23);
            this.enableBatteryIndicatorCheckBox.TabIndex = 4;
            this.enableBatteryIndicatorCheckBox.Text = "Enable Battery Indicator";
            // 
            // generalBarPanel
            // 
            this.generalBarPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.generalBarPanel.BackColor = System.Drawing.SystemColors.ControlText;
            this.generalBarPanel.Location = new System.Drawing.Point(-1, 23);
            this.generalBarPanel.Name = "generalBarPanel";
            this.generalBarPanel.Size = new System.Drawing.Size(240, 1);
            // 
            // labelTouchControl
            // 
            this.labelTouchControl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelTouchControl.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelTouchControl.Location = new System.Drawing.Point(4, 4);
            this.labelTouchControl.Name = "labelTouchControl";
            this.labelTouchControl.Size = new System.Drawing.Size(234, 16);
            this.labelTouchControl.Text = "General";
            // 
            // indicatorTabPage
            // 
            this.indicatorTabPage.AutoScroll = true;
            this.indicatorTabPage.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indicatorTabPage.Controls.Add(this.changeChargingColorButton);
            this.indicatorTabPage.Controls.Add(this.changeBackgroundColorButton);
            this.indicatorTabPage.Controls.Add(this.changePowerMeterColorButton);
            this.indicatorTabPage.Controls.Add(this.chargingColorSelectPanel);
            this.indicatorTabPage.Controls.Add(this.chargingBackgroundColorLabel);
            this.indicatorTabPage.Controls.Add(this.backgroundColorSelectPanel);
            this.indicatorTabPage.Controls.Add(this.powerMeterColorSelectPanel);
            this.indicatorTabPage.Controls.Add(this.backgroundColorLabel);
            this.indicatorTabPage.Controls.Add(this.colorMeterRadioButton);
            this.indicatorTabPage.Controls.Add(this.powerMeterLabel);
            this.indicatorTabPage.Controls.Add(this.red2GreenRadioButton);
            this.indicatorTabPage.Controls.Add(this.indicatorBarPanel);
            this.indicatorTabPage.Controls.Add(this.indicatorLabel);
            this.indicatorTabPage.Location = new System.Drawing.Point(0, 0);
            this.indicatorTabPage.Name = "indicatorTabPage";
            this.indicatorTabPage.Size = new System.Drawing.Size(240, 245);
            this.indicatorTabPage.Text = "Indicator";
            // 
            // changeChargingColorButton
            // 
            this.changeChargingColorButton.Location = new System.Drawing.Point(70, 212);
            this.changeChargingColorButton.Name = "changeChargingColorButton";
            this.changeChargingColorButton.Size = new System.Drawing.Size(72, 20);
            this.changeChargingColorButton.TabIndex = 13;
            this.changeChargingColorButton.Text = "Change";
            this.changeChargingColorButton.Click += new System.EventHandler(this.changeChargingColorButton_Click);
            // 
            // changeBackgroundColorButton
            // 
            this.changeBackgroundColorButton.Location = new System.Drawing.Point(70, 144);
            this.changeBackgroundColorButton.Name = "changeBackgroundColorButton";
            this.changeBackgroundColorButton.Size = new System.Drawing.Size(72, 20);
            this.changeBackgroundColorButton.TabIndex = 12;
            this.changeBackgroundColorButton.Text = "Change";
            this.changeBackgroundColorButton.Click += new System.EventHandler(this.changeBackgroundColorButton_Click);
            // 
            // changePowerMeterColorButton
            // 
            this.changePowerMeterColorButton.Location = new System.Drawing.Point(136, 76);
            this.changePowerMeterColorButton.Name = "changePowerMeterColorButton";
            this.changePowerMeterColorButton.Size = new System.Drawing.Size(72, 20);
            this.changePowerMeterColorButton.TabIndex = 11;
            this.changePowerMeterColorButton.Text = "Change";
            this.changePowerMeterColorButton.Click += new System.EventHandler(this.changePowerMeterColorButton_Click);
            // 
            // chargingColorSelectPanel
            // 
            this.chargingColorSelectPanel.BackColor = System.Drawing.Color.Black;
            this.chargingColorSelectPanel.Controls.Add(this.chargingColorPanel);
            this.chargingColorSelectPanel.Location = new System.Drawing.Point(21, 212);
            this.chargingColorSelectPanel.Name = "chargingColorSelectPanel";
            this.chargingColorSelectPanel.Size = new System.Drawing.Size(34, 20);
            // 
            // chargingColorPanel
            // 
            this.chargingColorPanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.chargingColorPanel.Location = new System.Drawing.Point(1, 1);
            this.chargingColorPanel.Name = "chargingColorPanel";
            this.chargingColorPanel.Size = new System.Drawing.Size(32, 18);
            this.chargingColorPanel.Click += new System.EventHandler(this.chargingColorPanel_Click);
            // 
            // chargingBackgroundColorLabel
            // 
            this.chargingBackgroundColorLabel.Location = new System.Drawing.Point(4, 189);
            this.chargingBackgroundColorLabel.Name = "chargingBackgroundColorLabel";
            this.chargingBackgroundColorLabel.Size = new System.Drawing.Size(229, 20);
            this.chargingBackgroundColorLabel.Text = "Charging background color:";
            // 
            // backgroundColorSelectPanel
            // 
            this.backgroundColorSelectPanel.BackColor = System.Drawing.Color.Black;
            this.backgroundColorSelectPanel.Controls.Add(this.backgroundColorPanel);
            this.backgroundColorSelectPanel.Location = new System.Drawing.Point(20, 144);
            this.backgroundColorSelectPanel.Name = "backgroundColorSelectPanel";
            this.backgroundColorSelectPanel.Size = new System.Drawing.Size(34, 20);
            // 
            // backgroundColorPanel
            // 
            this.backgroundColorPanel.BackColor = System.Drawing.Color.Black;
            this.backgroundColorPanel.Location = new System.Drawing.Point(1, 1);
            this.backgroundColorPanel.Name = "backgroundColorPanel";
            this.backgroundColorPanel.Size = new System.Drawing.Size(32, 18);
            this.backgroundColorPanel.Click += new System.EventHandler(this.backgroundColorPanel_Click);
            // 
            // powerMeterColorSelectPanel
            // 
            this.powerMeterColorSelectPanel.BackColor = System.Drawing.Color.Black;
            this.powerMeterColorSelectPanel.Controls.Add(this.powerMeterColorPanel);
            this.powerMeterColorSelectPanel.Location = new System.Drawing.Point(86, 76);
            this.powerMeterColorSelectPanel.Name = "powerMeterColorSelectPanel";
            this.powerMeterColorSelectPanel.Size = new System.Drawing.Size(34, 20);
            // 
            // powerMeterColorPanel
            // 
            this.powerMeterColorPanel.BackColor = System.Drawing.Color.White;
            this.powerMeterColorPanel.Location = new System.Drawing.Point(1, 1);
            this.powerMeterColorPanel.Name = "powerMeterColorPanel";
            this.powerMeterColorPanel.Size = new System.Drawing.Size(32, 18);
            this.powerMeterColorPanel.Click += new System.EventHandler(this.powerMeterColorPanel_Click);
            // 
            // backgroundColorLabel
            // 
            this.backgroundColorLabel.Location = new System.Drawing.Point(4, 121);
            this.backgroundColorLabel.Name = "backgroundColorLabel";
            this.backgroundColorLabel.Size = new System.Drawing.Size(229, 20);
            this.backgroundColorLabel.Text = "Background color:";
            // 
            // colorMeterRadioButton
            // 
            this.colorMeterRadioButton.Location = new System.Drawing.Point(20, 76);
            this.colorMeterRadioButton.Name = "colorMeterRadioButton";
            this.colorMeterRadioButton.Size = new System.Drawing.Size(61, 20);
            this.colorMeterRadioButton.TabIndex = 7;
            this.colorMeterRadioButton.TabStop = false;
            this.colorMeterRadioButton.Text = "Color:";
            // 
            // powerMeterLabel
            // 
            this.powerMeterLabel.Location = new System.Drawing.Point(4, 27);
            this.powerMeterLabel.Name = "powerMeterLabel";
            this.powerMeterLabel.Size = new System.Drawing.Size(100, 20);
            this.powerMeterLabel.Text = "Power meter:";
            // 
            // red2GreenRadioButton
            // 
            this.red2GreenRadioButton.Checked = true;
            this.red2GreenRadioButton.Location = new System.Drawing.Point(20, 50);
            this.red2GreenRadioButton.Name = "red2GreenRadioButton";
            this.red2GreenRadioButton.Size = new System.Drawing.Size(213, 20);
            this.red2GreenRadioButton.TabIndex = 5;
            this.red2GreenRadioButton.Text = "From green to red";
            // 
            // indicatorBarPanel
            // 
            this.indicatorBarPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.indicatorBarPanel.BackColor = System.Drawing.SystemColors.ControlText;
            this.indicatorBarPanel.Location = new System.Drawing.Point(0, 23);
            this.indicatorBarPanel.Name = "indicatorBarPanel";
            this.indicatorBarPanel.Size = new System.Drawing.Size(262, 1);
            // 
            // indicatorLabel
            // 
            this.indicatorLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.indicatorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.indicatorLabel.Location = new System.Drawing.Point(4, 4);
            this.indicatorLabel.Name = "indicatorLabel";
            this.indicatorLabel.Size = new System.Drawing.Size(234, 16);
            this.indicatorLabel.Text = "Indicator";
            // 
            // aboutTabPage
            // 
            this.aboutTabPage.AutoScroll = true;
            this.aboutTabPage.Controls.Add(this.aboutPanel2);
            this.aboutTabPage.Location = new System.Drawing.Point(0, 0);
            this.aboutTabPage.Name = "aboutTabPage";
            this.aboutTabPage.Size = new System.Drawing.Size(232, 242);
            this.aboutTabPage.Text = "About";
            // 
            // aboutPanel2
            // 
            this.aboutPanel2.Controls.Add(this.aboutControl);
            this.aboutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aboutPanel2.Location = new System.Drawing.Point(0, 0);
            this.aboutPanel2.Name = "aboutPanel2";
            this.aboutPanel2.Size = new System.Drawing.Size(232, 242);
            // 
            // aboutControl
            // 
            this.aboutControl.AutoScroll = true;
            this.aboutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aboutControl.Location = new System.Drawing.Point(0, 0);
            this.aboutControl.Name = "aboutControl";
            this.aboutControl.Size = new System.Drawing.Size(232, 242);
            this.aboutControl.TabIndex = 5;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Battery Indicator Configuration";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.indicatorTabPage.ResumeLayout(false);
            this.chargingColorSelectPanel.ResumeLayout(false);
            this.backgroundColorSelectPanel.ResumeLayout(false);
            this.powerMeterColorSelectPanel.ResumeLayout(false);
            this.aboutTabPage.ResumeLayout(false);
            this.aboutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
