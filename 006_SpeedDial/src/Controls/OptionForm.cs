/*
 * Edits the general settings held by SettingsProvider and offers buttons that hand restoring over
 * to an IRestoreManager. The constructor builds the controls, fills the delay list and copies the
 * current settings into the controls. Nothing is written back until OK, which copies the controls
 * into the settings, updates the startup entry and saves. Cancel leaves the settings untouched,
 * but restore actions already run are not undone. Translation happens in OnLoad, just before the
 * form first shows.
 */
using System;
using System.Windows.Forms;
using SpeedDial.Interfaces;
using SpeedDial.Model.Setting;
using SpeedDial.Shell;
using l10n;

namespace SpeedDial.Controls
{
    /// <summary>
    /// The settings no other dialog edits: tap or double tap, minimizing on deactivation,
    /// auto-hide and its delay, starting with the device; and the restore buttons. OK writes the
    /// settings and saves them.
    /// </summary>
    public class OptionForm : Form
    {
        /// <summary>
        /// Used only by the restore buttons.
        /// </summary>
        protected IRestoreManager restoreManager;
        protected Localization localization;

        private MainMenu mainMenu1;
        private MenuItem menuItemOk;
        private MenuItem menuItemCancel;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private CheckBox cbDoubleTap;
        private CheckBox cbHideOnDeactivate;
        private CheckBox cbAutoHide;
        private ComboBox cmbAutoHideDelay;
        private CheckBox cbAutoStart;
        private TabPage tabPageRestore;
        private Button btnRestoreApplications;
        private Button btnRestoreContacts;
        private Button btnRestoreGrid;
        private Button btnRestoreAll;

        public OptionForm(IRestoreManager restoreManager)
        {
            this.restoreManager = restoreManager;
            localization = new Localization("OptionForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            InitializeComponent();
            // Each entry pairs a display title with a delay in milliseconds; the Format handler
            // shows the title.
            cmbAutoHideDelay.Items.Add(new TimeDelay("10 sec", 10000));
            cmbAutoHideDelay.Items.Add(new TimeDelay("30 sec", 30000));
            cmbAutoHideDelay.Items.Add(new TimeDelay("1 min", 60000));
            cmbAutoHideDelay.Items.Add(new TimeDelay("5 min", 300000));
            AssignToControls();
        }

        public static DialogResult ExecDialog(IRestoreManager restoreManager)
        {
            using (OptionForm optionForm = new OptionForm(restoreManager))
            {
                // The form is disposed after the dialog closes; only the result leaves this
                // method.
                return optionForm.ShowDialog();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            localization.TranslateAllControls(this);
            base.OnLoad(e);
        }

        protected void AssignToControls()
        {
            cbDoubleTap.Checked = SettingsProvider.GridActions.ActionByDoubleClick;
            cbHideOnDeactivate.Checked = SettingsProvider.GridActions.AutoHide;
            cbAutoHide.Checked = SettingsProvider.AutoHide.Enable;
            // Index 0 is the fallback: a saved delay that matches no entry, e.g. 20000, shows as
            // 10 sec, and saving with OK then writes 10000.
            cmbAutoHideDelay.SelectedIndex = 0;
            for (int i = 0; i < cmbAutoHideDelay.Items.Count; i++)
            {
                // The loop does not stop at a match, so if delays repeat, the last matching entry
                // wins.
                if (((TimeDelay)cmbAutoHideDelay.Items[i]).MilSec == SettingsProvider.AutoHide.MilSeconds)
                {
                    cmbAutoHideDelay.SelectedIndex = i;
                }
            }
            cbAutoStart.Checked = SettingsProvider.PreloadTC;
        }

        protected void UpdateSettingsByControls()
        {
            SettingsProvider.GridActions.ActionByDoubleClick = cbDoubleTap.Checked;
            SettingsProvider.GridActions.AutoHide = cbHideOnDeactivate.Checked;
            SettingsProvider.AutoHide.Enable = cbAutoHide.Checked;
            // SelectedItem is set here because the list is filled before AssignToControls selects
            // an index, and the drop-down list style allows no free text.
            SettingsProvider.AutoHide.MilSeconds = ((TimeDelay)cmbAutoHideDelay.SelectedItem).MilSec;
            SettingsProvider.PreloadTC = cbAutoStart.Checked;
            // The startup entry is set or removed on every OK to match the check box, even if the
            // box did not change.
            if (cbAutoStart.Checked)
            {
                Enviroment.SetMivaTroAsStartUp();
            }
            else
            {
                Enviroment.RemoveMivaTroFromStartUp();
            }
            // Saved only after all values and the startup entry have been updated.
            SettingsProvider.Save();
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            UpdateSettingsByControls();
            DialogResult = DialogResult.OK;
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void cmbAutoHideDelay_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the entry's title instead of the object's default string.
            e.Value = ((TimeDelay)e.ListItem).Title;
        }

        private void btnRestoreApplications_Click(object sender, EventArgs e)
        {
            restoreManager.ResotoreApplicationSettings();
        }

        private void btnRestoreContacts_Click(object sender, EventArgs e)
        {
            restoreManager.RestoreContactsSettings();
        }

        private void btnRestoreGrid_Click(object sender, EventArgs e)
        {
            restoreManager.RestoreCallStructSettings();
        }

        /// <summary>
        /// The settings come back too, so the controls show them again.
        /// </summary>
        private void btnRestoreAll_Click(object sender, EventArgs e)
        {
            restoreManager.ResotoreAllDefaultSettings();
            // The other restore buttons do not reload the controls.
            AssignToControls();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.menuItemOk = new System.Windows.Forms.MenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.cbDoubleTap = new System.Windows.Forms.CheckBox();
            this.cbHideOnDeactivate = new System.Windows.Forms.CheckBox();
            this.cbAutoHide = new System.Windows.Forms.CheckBox();
            this.cmbAutoHideDelay = new System.Windows.Forms.ComboBox();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.tabPageRestore = new System.Windows.Forms.TabPage();
            this.btnRestoreApplications = new System.Windows.Forms.Button();
            this.btnRestoreContacts = new System.Windows.Forms.Button();
            this.btnRestoreGrid = new System.Windows.Forms.Button();
            this.btnRestoreAll = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageRestore.SuspendLayout();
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
            // tabControl
            //
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageRestore);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            //
            // tabPageGeneral
            //
            this.tabPageGeneral.Controls.Add(this.cbDoubleTap);
            this.tabPageGeneral.Controls.Add(this.cbHideOnDeactivate);
            this.tabPageGeneral.Controls.Add(this.cbAutoHide);
            this.tabPageGeneral.Controls.Add(this.cmbAutoHideDelay);
            this.tabPageGeneral.Controls.Add(this.cbAutoStart);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Text = "General";
            //
            // cbDoubleTap
            //
            this.cbDoubleTap.Location = new System.Drawing.Point(3, 5);
            this.cbDoubleTap.Name = "cbDoubleTap";
            this.cbDoubleTap.Size = new System.Drawing.Size(232, 20);
            this.cbDoubleTap.Text = "Open tiles by double tap";
            //
            // cbHideOnDeactivate
            //
            this.cbHideOnDeactivate.Location = new System.Drawing.Point(3, 30);
            this.cbHideOnDeactivate.Name = "cbHideOnDeactivate";
            this.cbHideOnDeactivate.Size = new System.Drawing.Size(232, 20);
            this.cbHideOnDeactivate.Text = "Minimize when deactivated";
            //
            // cbAutoHide
            //
            this.cbAutoHide.Location = new System.Drawing.Point(3, 55);
            this.cbAutoHide.Name = "cbAutoHide";
            this.cbAutoHide.Size = new System.Drawing.Size(120, 20);
            this.cbAutoHide.Text = "Auto-hide after";
            //
            // cmbAutoHideDelay
            //
            this.cmbAutoHideDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAutoHideDelay.FormattingEnabled = true;
            this.cmbAutoHideDelay.Location = new System.Drawing.Point(128, 54);
            this.cmbAutoHideDelay.Name = "cmbAutoHideDelay";
            this.cmbAutoHideDelay.Size = new System.Drawing.Size(100, 22);
            this.cmbAutoHideDelay.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbAutoHideDelay_Format);
            //
            // cbAutoStart
            //
            this.cbAutoStart.Location = new System.Drawing.Point(3, 80);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(232, 20);
            this.cbAutoStart.Text = "Start with the device";
            //
            // tabPageRestore
            //
            this.tabPageRestore.Controls.Add(this.btnRestoreApplications);
            this.tabPageRestore.Controls.Add(this.btnRestoreContacts);
            this.tabPageRestore.Controls.Add(this.btnRestoreGrid);
            this.tabPageRestore.Controls.Add(this.btnRestoreAll);
            this.tabPageRestore.Name = "tabPageRestore";
            this.tabPageRestore.Text = "Restore";
            //
            // btnRestoreApplications
            //
            this.btnRestoreApplications.Location = new System.Drawing.Point(10, 10);
            this.btnRestoreApplications.Name = "btnRestoreApplications";
            this.btnRestoreApplications.Size = new System.Drawing.Size(210, 24);
            this.btnRestoreApplications.Text = "Restore applications";
            this.btnRestoreApplications.Click += new System.EventHandler(this.btnRestoreApplications_Click);
            //
            // btnRestoreContacts
            //
            this.btnRestoreContacts.Location = new System.Drawing.Point(10, 40);
            this.btnRestoreContacts.Name = "btnRestoreContacts";
            this.btnRestoreContacts.Size = new System.Drawing.Size(210, 24);
            this.btnRestoreContacts.Text = "Restore contacts";
            this.btnRestoreContacts.Click += new System.EventHandler(this.btnRestoreContacts_Click);
            //
            // btnRestoreGrid
            //
            this.btnRestoreGrid.Location = new System.Drawing.Point(10, 70);
            this.btnRestoreGrid.Name = "btnRestoreGrid";
            this.btnRestoreGrid.Size = new System.Drawing.Size(210, 24);
            this.btnRestoreGrid.Text = "Restore pages";
            this.btnRestoreGrid.Click += new System.EventHandler(this.btnRestoreGrid_Click);
            //
            // btnRestoreAll
            //
            this.btnRestoreAll.Location = new System.Drawing.Point(10, 100);
            this.btnRestoreAll.Name = "btnRestoreAll";
            this.btnRestoreAll.Size = new System.Drawing.Size(210, 24);
            this.btnRestoreAll.Text = "Restore all settings";
            this.btnRestoreAll.Click += new System.EventHandler(this.btnRestoreAll_Click);
            //
            // OptionForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "OptionForm";
            this.Text = "Settings";
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageRestore.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
