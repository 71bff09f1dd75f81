/*
 * Shows the configuration dialog with three tabs: autorun and footer settings, X button behaviour
 * with the exclusion list, and product information. The exclusion list is loaded from the registry
 * when the form is created and is then edited only in memory, with the list box kept in step.
 * Nothing reaches the registry until the form closes. On close, unless Cancel was chosen, every
 * setting and the exclusions are saved, and the tool is either put in autorun and started or
 * removed from autorun and stopped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using PInvokeCS.TopLevelUtil;
using CommonDialog;
using EnvironmentConfig;
using EnvironmentConfig.DataValue;
using MivaTroEnviromentConfig;
using l10n;
using SelectDialog;

namespace TouchTaskManager_Configuration
{
  public class MainForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage generalTabPage;
    private System.Windows.Forms.Label descriptionLabel;
    private System.Windows.Forms.RadioButton disableRadioButton;
    private System.Windows.Forms.RadioButton enableRadioButton;
    private System.Windows.Forms.Panel generalBarPanel;
    private System.Windows.Forms.Label touchTaskManagerLabel;
    private System.Windows.Forms.TabPage xButtonTabPage;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem cancelMenuItem;
    private System.Windows.Forms.MenuItem okMenuItem;
    private System.Windows.Forms.CheckBox showFooterCheckBox;
    private System.Windows.Forms.TabPage aboutTabPage;
    private CommonDialog.AboutControl aboutControl;
    private System.Windows.Forms.Panel xButtonBarPanel;
    private System.Windows.Forms.Label xBehavioourLabel;
    private System.Windows.Forms.CheckBox closeOnClickCheckBox;
    private System.Windows.Forms.Label excludeLabel;
    private System.Windows.Forms.ListBox excludeListBox;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button deleteButton;
    private System.Windows.Forms.Button byTitleButton;

    /// <summary>
    /// Starts true, so closing the form any way other than through Cancel saves the settings.
    /// </summary>
    private bool _saveChanges = true;
    /// <summary>
    /// This initializer runs before the constructor body, so GetExcludeList has already created the
    /// exclusions subkey before SaveExcludeList can run on close.
    /// </summary>
    private TouchControl_configuration.ExcludedApplications _exApps = Configuration.GetExcludeList();

    public MainForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // fill excludelistbox
      foreach( TouchControl_configuration.ExcludedApplication ea in _exApps.ExApps )
      {
        excludeListBox.Items.Add( ea.Path );
      }

      Localization localization = new Localization( "TouchTaskManager-Configuration", MivaTroSuiteEnviroments.CreateSuiteInfo() );
      localization.TranslateAllControls( this );

      // The inner assignment sets Enable from whether the Startup shortcut exists, and Disable
      // receives the opposite value.
      disableRadioButton.Checked = !( enableRadioButton.Checked = Configuration.IsAppInAutorun() );

      ProductInfo suiteProdInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
      ProductInfo componentProdInfo = MivaTroSuiteRegistryConfigInfo.CreateComponentProductInfo( TouchTaskManagerRegistryInfo.SubKey );
      aboutControl.UpdateSiteInfo( suiteProdInfo );
      aboutControl.UpdateComponentInfo( componentProdInfo );
      // Changing the language on the about tab updates the suite setting and translates every
      // control on the form again.
      aboutControl.ChangedCurrentLanguage += new ChangedCurrentLanguageHandler( OnChangeCurrentLanguage );

      showFooterCheckBox.Checked = Configuration.ShowFooter();
      closeOnClickCheckBox.Checked = Configuration.IsCloseOnXButtonClick();
    }

    private void OnChangeCurrentLanguage( string lang )
    {
      MivaTroSuiteEnviroments.UpdateCurrentLanguage( lang );
      ReloadLocalization();
    }

    private void ReloadLocalization()
    {
      ProductInfo suiteProdInfo = MivaTroSuiteEnviroments.CreateSuiteInfo();
      Localization localization = new Localization( "TouchTaskManager-Configuration", suiteProdInfo );
      localization.TranslateAllControls( this );
    }

    private void MainForm_Closing( object sender, System.ComponentModel.CancelEventArgs e )
    {
      if( _saveChanges )
      {
        Configuration.SetShowFooter( showFooterCheckBox.Checked );
        Configuration.SetCloseOnXButtonClick( closeOnClickCheckBox.Checked );

        Configuration.SaveExcludeList( _exApps );

        // put or remove app from autorun
        if( enableRadioButton.Checked )
        {
          // Enable both writes the shortcut and starts the tool right away. Disable removes the
          // shortcut and sends the stop message.
          Configuration.PutAppInAutorun();
          Configuration.RunApp();
        }
        else
        {
          Configuration.RemoveAppFromAutorun();
          Configuration.StopApp();
        }
      }
    }

    private void cancelMenuItem_Click( object sender, System.EventArgs e )
    {
      _saveChanges = false;
      Close();
    }

    private void okMenuItem_Click( object sender, System.EventArgs e )
    {
      _saveChanges = true;
      Close();
    }

    /// <summary>
    /// Returns the chosen name, or null when the dialog does not end with OK. The dialog opens in
    /// the Programs folder and shows all files.
    /// </summary>
    private string browse()
    {
      SelectDialog.SelectDialog sd = new SelectDialog.SelectDialog();
      sd.OpenDialog = true;
      sd.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Programs );
      sd.Filters = new string[] { "*.*" };
      if( sd.ShowDialog() == DialogResult.OK )
        return sd.SelectedName;
      else
        return null;
    }

    private void AddByFilename( string filename )
    {
      // Only the bare file name is kept, so \Windows\calc.exe is stored as calc. The list box
      // gains the entry only when Add accepts it as new.
      string path = Path.GetFileNameWithoutExtension( filename );
      if( _exApps.Add( path, "" ) )
        excludeListBox.Items.Add( path );
    }

    private void addButton_Click( object sender, System.EventArgs e )
    {
      string filename = browse();
      if( filename != null )
        AddByFilename( filename );
    }

    private void byTitleButton_Click( object sender, System.EventArgs e )
    {
      TaskListForm tlf = new TaskListForm();
      tlf.ShowDialog();
      // Nothing is added when Result is null. Otherwise the task's Path is reduced to a bare name
      // in the same way as a browsed file.
      if( tlf.Result != null )
        AddByFilename( tlf.Result.Path );
      tlf.Dispose();
    }

    private void deleteButton_Click( object sender, System.EventArgs e )
    {
      if( excludeListBox.SelectedIndex != -1 )
      {
        string path = (excludeListBox.Items[excludeListBox.SelectedIndex] as string);
        // The list box text equals the stored Path, so FindByPath finds the matching entry and
        // both collections drop the same item.
        _exApps.Remove( _exApps.FindByPath( path ) );
        excludeListBox.Items.Remove( path );
      }
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.tabControl = new System.Windows.Forms.TabControl();
      this.generalTabPage = new System.Windows.Forms.TabPage();
      this.showFooterCheckBox = new System.Windows.Forms.CheckBox();
      this.descriptionLabel = new System.Windows.Forms.Label();
      this.disableRadioButton = new System.Windows.Forms.RadioButton();
      this.enableRadioButton = new System.Windows.Forms.RadioButton();
      this.generalBarPanel = new System.Windows.Forms.Panel();
      this.touchTaskManagerLabel = new System.Windows.Forms.Label();
      this.xButtonTabPage = new System.Windows.Forms.TabPage();
      this.deleteButton = new System.Windows.Forms.Button();
      this.byTitleButton = new System.Windows.Forms.Button();
      this.addButton = new System.Windows.Forms.Button();
      this.excludeLabel = new System.Windows.Forms.Label();
      this.excludeListBox = new System.Windows.Forms.ListBox();
      this.closeOnClickCheckBox = new System.Windows.Forms.CheckBox();
      this.xButtonBarPanel = new System.Windows.Forms.Panel();
      this.xBehavioourLabel = new System.Windows.Forms.Label();
      this.aboutTabPage = new System.Windows.Forms.TabPage();
      this.aboutControl = new CommonDialog.AboutControl();
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.cancelMenuItem = new System.Windows.Forms.MenuItem();
      this.okMenuItem = new System.Windows.Forms.MenuItem();
      this.tabControl.SuspendLayout();
      this.generalTabPage.SuspendLayout();
      this.xButtonTabPage.SuspendLayout();
      this.aboutTabPage.SuspendLayout();
      this.SuspendLayout();
      //
      // tabControl
      //
      this.tabControl.Controls.Add( this.generalTabPage );
      this.tabControl.Controls.Add( this.xButtonTabPage );
      this.tabControl.Controls.Add( this.aboutTabPage );
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point( 0, 0 );
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size( 240, 268 );
      this.tabControl.TabIndex = 1;
      //
      // generalTabPage
      //
      this.generalTabPage.AutoScroll = true;
      this.generalTabPage.Controls.Add( this.showFooterCheckBox );
      this.generalTabPage.Controls.Add( this.descriptionLabel );
      this.generalTabPage.Controls.Add( this.disableRadioButton );
      this.generalTabPage.Controls.Add( this.enableRadioButton );
      this.generalTabPage.Controls.Add( this.generalBarPanel );
      this.generalTabPage.Controls.Add( this.touchTaskManagerLabel );
      this.generalTabPage.Location = new System.Drawing.Point( 0, 0 );
      this.generalTabPage.Name = "generalTabPage";
      this.generalTabPage.Size = new System.Drawing.Size( 240, 245 );
      this.generalTabPage.Text = "General";
      //
      // showFooterCheckBox
      //
      this.showFooterCheckBox.Location = new System.Drawing.Point( 38, 162 );
      this.showFooterCheckBox.Name = "showFooterCheckBox";
      this.showFooterCheckBox.Size = new System.Drawing.Size( 195, 20 );
      this.showFooterCheckBox.TabIndex = 6;
      this.showFooterCheckBox.Text = "Show footer";
      //
      // descriptionLabel
      //
      this.descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.descriptionLabel.Font = new System.Drawing.Font( "Tahoma", 8F, System.Drawing.FontStyle.Regular );
      this.descriptionLabel.Location = new System.Drawing.Point( 4, 31 );
      this.descriptionLabel.Name = "descriptionLabel";
      this.descriptionLabel.Size = new System.Drawing.Size( 229, 76 );
      this.descriptionLabel.Text = "Enable or disable Task Bar Button in top-right corner of Today screen which activate Touch Task Manager. Or you can tap and hold on \"X\" button to activate it.\r\n";
      //
      // disableRadioButton
      //
      this.disableRadioButton.Location = new System.Drawing.Point( 21, 110 );
      this.disableRadioButton.Name = "disableRadioButton";
      this.disableRadioButton.Size = new System.Drawing.Size( 203, 20 );
      this.disableRadioButton.TabIndex = 3;
      this.disableRadioButton.TabStop = false;
      this.disableRadioButton.Text = "Disable";
      //
      // enableRadioButton
      //
      this.enableRadioButton.Checked = true;
      this.enableRadioButton.Location = new System.Drawing.Point( 22, 136 );
      this.enableRadioButton.Name = "enableRadioButton";
      this.enableRadioButton.Size = new System.Drawing.Size( 202, 20 );
      this.enableRadioButton.TabIndex = 2;
      this.enableRadioButton.Text = "Enable";
      //
      // generalBarPanel
      //
      this.generalBarPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.generalBarPanel.BackColor = System.Drawing.SystemColors.ControlText;
      this.generalBarPanel.Location = new System.Drawing.Point( 0, 23 );
      this.generalBarPanel.Name = "generalBarPanel";
      this.generalBarPanel.Size = new System.Drawing.Size( 240, 1 );
      //
      // touchTaskManagerLabel
      //
      this.touchTaskManagerLabel.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
      this.touchTaskManagerLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.touchTaskManagerLabel.Location = new System.Drawing.Point( 4, 4 );
      this.touchTaskManagerLabel.Name = "touchTaskManagerLabel";
      this.touchTaskManagerLabel.Size = new System.Drawing.Size( 234, 16 );
      this.touchTaskManagerLabel.Text = "Touch Task Manager";
      //
      // xButtonTabPage
      //
      this.xButtonTabPage.AutoScroll = true;
      this.xButtonTabPage.Controls.Add( this.deleteButton );
      this.xButtonTabPage.Controls.Add( this.byTitleButton );
      this.xButtonTabPage.Controls.Add( this.addButton );
      this.xButtonTabPage.Controls.Add( this.excludeLabel );
      this.xButtonTabPage.Controls.Add( this.excludeListBox );
      this.xButtonTabPage.Controls.Add( this.closeOnClickCheckBox );
      this.xButtonTabPage.Controls.Add( this.xButtonBarPanel );
      this.xButtonTabPage.Controls.Add( this.xBehavioourLabel );
      this.xButtonTabPage.Location = new System.Drawing.Point( 0, 0 );
      this.xButtonTabPage.Name = "xButtonTabPage";
      this.xButtonTabPage.Size = new System.Drawing.Size( 232, 242 );
      this.xButtonTabPage.Text = "X button";
      //
      // deleteButton
      //
      this.deleteButton.Location = new System.Drawing.Point( 177, 222 );
      this.deleteButton.Name = "deleteButton";
      this.deleteButton.Size = new System.Drawing.Size( 56, 20 );
      this.deleteButton.TabIndex = 11;
      this.deleteButton.Text = "Delete";
      this.deleteButton.Click += new System.EventHandler( this.deleteButton_Click );
      //
      // byTitleButton
      //
      this.byTitleButton.Location = new System.Drawing.Point( 110, 222 );
      this.byTitleButton.Name = "byTitleButton";
      this.byTitleButton.Size = new System.Drawing.Size( 61, 20 );
      this.byTitleButton.TabIndex = 10;
      this.byTitleButton.Text = "By title";
      this.byTitleButton.Click += new System.EventHandler( this.byTitleButton_Click );
      //
      // addButton
      //
      this.addButton.Location = new System.Drawing.Point( 7, 222 );
      this.addButton.Name = "addButton";
      this.addButton.Size = new System.Drawing.Size( 97, 20 );
      this.addButton.TabIndex = 9;
      this.addButton.Text = "Add program";
      this.addButton.Click += new System.EventHandler( this.addButton_Click );
      //
      // excludeLabel
      //
      this.excludeLabel.Location = new System.Drawing.Point( 4, 53 );
      this.excludeLabel.Name = "excludeLabel";
      this.excludeLabel.Size = new System.Drawing.Size( 100, 20 );
      this.excludeLabel.Text = "Exclusions:";
      //
      // excludeListBox
      //
      this.excludeListBox.Location = new System.Drawing.Point( 7, 76 );
      this.excludeListBox.Name = "excludeListBox";
      this.excludeListBox.Size = new System.Drawing.Size( 226, 142 );
      this.excludeListBox.TabIndex = 7;
      //
      // closeOnClickCheckBox
      //
      this.closeOnClickCheckBox.Location = new System.Drawing.Point( 4, 30 );
      this.closeOnClickCheckBox.Name = "closeOnClickCheckBox";
      this.closeOnClickCheckBox.Size = new System.Drawing.Size( 229, 20 );
      this.closeOnClickCheckBox.TabIndex = 4;
      this.closeOnClickCheckBox.Text = "Close on click";
      //
      // xButtonBarPanel
      //
      this.xButtonBarPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.xButtonBarPanel.BackColor = System.Drawing.SystemColors.ControlText;
      this.xButtonBarPanel.Location = new System.Drawing.Point( -1, 23 );
      this.xButtonBarPanel.Name = "xButtonBarPanel";
      this.xButtonBarPanel.Size = new System.Drawing.Size( 240, 1 );
      //
      // xBehavioourLabel
      //
      this.xBehavioourLabel.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
      this.xBehavioourLabel.ForeColor = System.Drawing.SystemColors.GrayText;
      this.xBehavioourLabel.Location = new System.Drawing.Point( 4, 4 );
      this.xBehavioourLabel.Name = "xBehavioourLabel";
      this.xBehavioourLabel.Size = new System.Drawing.Size( 234, 16 );
      this.xBehavioourLabel.Text = "X button behaviour";
      //
      // aboutTabPage
      //
      this.aboutTabPage.Controls.Add( this.aboutControl );
      this.aboutTabPage.Location = new System.Drawing.Point( 0, 0 );
      this.aboutTabPage.Name = "aboutTabPage";
      this.aboutTabPage.Size = new System.Drawing.Size( 232, 242 );
      this.aboutTabPage.Text = "About";
      //
      // aboutControl
      //
      this.aboutControl.AutoScroll = true;
      this.aboutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.aboutControl.Location = new System.Drawing.Point( 0, 0 );
      this.aboutControl.Name = "aboutControl";
      this.aboutControl.Size = new System.Drawing.Size( 232, 242 );
      this.aboutControl.TabIndex = 1;
      //
      // mainMenu
      //
      this.mainMenu.MenuItems.Add( this.cancelMenuItem );
      this.mainMenu.MenuItems.Add( this.okMenuItem );
      //
      // cancelMenuItem
      //
      this.cancelMenuItem.Text = "Cancel";
      this.cancelMenuItem.Click += new System.EventHandler( this.cancelMenuItem_Click );
      //
      // okMenuItem
      //
      this.okMenuItem.Text = "OK";
      this.okMenuItem.Click += new System.EventHandler( this.okMenuItem_Click );
      //
      // MainForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size( 240, 268 );
      this.Controls.Add( this.tabControl );
      this.Menu = this.mainMenu;
      this.MinimizeBox = false;
      this.Name = "MainForm";
      this.Text = "Touch Task Manager Configuration";
      this.Closing += new System.ComponentModel.CancelEventHandler( this.MainForm_Closing );
      this.tabControl.ResumeLayout( false );
      this.generalTabPage.ResumeLayout( false );
      this.xButtonTabPage.ResumeLayout( false );
      this.aboutTabPage.ResumeLayout( false );
      this.ResumeLayout( false );
    }
  }
}
