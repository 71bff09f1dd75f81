/*
 * Shows a Windows CE purchase dialog with the device's activation key and a web link, so the user
 * can buy a license from a PC. The constructor stores the product info, locker and controller.
 * OnLoad translates the controls, fills in the version text and subscribes to the locker's change
 * event. Dispose removes that subscription. Continue hands off to the controller's serial entry.
 * Back closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using l10n;
using EnvironmentConfig.License;
using EnvironmentConfig.DataValue;

namespace CommonDialog.Activation
{
    public class OnlinePurshaseForm : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private MenuItem menuItemClose;
        private StandartFooterPanel headTitlePanel;
        private MenuItem menuItemRegister;
        private ContextMenu ctxMenuDeviceId;
        private MenuItem menuItemCopyToClipBoard;
        private ContextMenu ctxMenuSerial;
        private MenuItem menuItemPasteFromClipboard;
        private MenuItem menuItemCopySerialToClipBoard;
        private MenuItem menuItemClear;

        /// <summary>
        /// Format string whose {0} OnLoad fills with the version text; it replaces the fixed
        /// designer text of labelRegistrDescription.
        /// </summary>
        [TranslatableItem]
        protected string RegistrationDescription =
                "To purchase not the time-limited version license for version {0}, please open  from your PC the page below :";

        private Panel panelContens;
        private Button btnEditOwner;
        private TextBox tbActivationCode;
        private Label labelDiscription;
        private LinkLabel linkLabelWebLink;
        private Label labelRegistrDescription;
        private InputPanel inputPanel;
        private ActivationController activationController;
        private ILocker locker;

        protected Localization localization;
        private ProductInfo suiteInfo;

        protected override void Dispose(bool disposing)
        {
            // Unhooks the handler added in OnLoad, so the locker no longer calls into this form
            // after it is disposed.
            locker.ChangedRegisterInfo -= onChangedRegisterInfoHandler;
            
            if (disposing && (components != null))
            {
                components.Dispose();
            }
           
            
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.mainMenu = new MainMenu();
            this.menuItemClose = new MenuItem();
            this.menuItemRegister = new MenuItem();
            this.headTitlePanel = new StandartFooterPanel();
            this.ctxMenuDeviceId = new ContextMenu();
            this.menuItemCopyToClipBoard = new MenuItem();
            this.ctxMenuSerial = new ContextMenu();
            this.menuItemPasteFromClipboard = new MenuItem();
            this.menuItemCopySerialToClipBoard = new MenuItem();
            this.menuItemClear = new MenuItem();
            this.panelContens = new Panel();
            this.btnEditOwner = new Button();
            this.tbActivationCode = new TextBox();
            this.labelDiscription = new Label();
            this.linkLabelWebLink = new LinkLabel();
            this.labelRegistrDescription = new Label();
            this.inputPanel = new InputPanel();
            this.panelContens.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemClose);
            this.mainMenu.MenuItems.Add(this.menuItemRegister);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Text = "Back";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // menuItemRegister
            // 
            this.menuItemRegister.Text = "Continue";
            this.menuItemRegister.Click += new System.EventHandler(this.menuItemRegister_Click);
            // 
            // headTitlePanel
            // 
            this.headTitlePanel.BackColor = System.Drawing.SystemColors.Window;
            this.headTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headTitlePanel.LabelText = "Purchase online";
            this.headTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.headTitlePanel.Name = "headTitlePanel";
            this.headTitlePanel.Size = new System.Drawing.Size(240, 25);
            this.headTitlePanel.TabIndex = 0;
            // 
            // ctxMenuDeviceId
            // 
            this.ctxMenuDeviceId.MenuItems.Add(this.menuItemCopyToClipBoard);
            // 
            // menuItemCopyToClipBoard
            // 
            this.menuItemCopyToClipBoard.Text = "Copy to clipboard";
            this.menuItemCopyToClipBoard.Click += new System.EventHandler(this.menuItemCopyActiveCode_Click);
            // 
            // ctxMenuSerial
            // 
            this.ctxMenuSerial.MenuItems.Add(this.menuItemPasteFromClipboard);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemCopySerialToClipBoard);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemClear);
            // 
            // menuItemPasteFromClipboard
            // 
            this.menuItemPasteFromClipboard.Text = "Paste from clipboard";
            // 
            // menuItemCopySerialToClipBoard
            // 
            this.menuItemCopySerialToClipBoard.Text = "Copy to clipboard";
            // 
            // menuItemClear
            // 
            this.menuItemClear.Text = "Clear";
            // 
            // panelContens
            // 
            this.panelContens.AutoScroll = true;
            this.panelContens.Controls.Add(this.btnEditOwner);
            this.panelContens.Controls.Add(this.tbActivationCode);
            this.panelContens.Controls.Add(this.labelDiscription);
            this.panelContens.Controls.Add(this.linkLabelWebLink);
            this.panelContens.Controls.Add(this.labelRegistrDescription);
            this.panelContens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContens.Location = new System.Drawing.Point(0, 25);
            this.panelContens.Name = "panelContens";
            this.panelContens.Size = new System.Drawing.Size(240, 243);
            // 
            // btnEditOwner
            // 
            this.btnEditOwner.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnEditOwner.Location = new System.Drawing.Point(165, 119);
            this.btnEditOwner.Name = "btnEditOwner";
            this.btnEditOwner.Size = new System.Drawing.Size(69, 21);
            this.btnEditOwner.TabIndex = 34;
            this.btnEditOwner.Text = "Edit";
            this.btnEditOwner.Click += new System.EventHandler(this.btnEditOwner_Click);
            // 
            // tbActivationCode
            // 
            this.tbActivationCode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.tbActivationCode.ContextMenu = this.ctxMenuDeviceId;
            this.tbActivationCode.Location = new System.Drawing.Point(6, 119);
            this.tbActivationCode.Name = "tbActivationCode";
            this.tbActivationCode.ReadOnly = true;
            this.tbActivationCode.Size = new System.Drawing.Size(153, 21);
            this.tbActivationCode.TabIndex = 33;
            // 
            // labelDiscription
            // 
            this.labelDiscription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.labelDiscription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelDiscription.Location = new System.Drawing.Point(6, 87);
            this.labelDiscription.Name = "labelDiscription";
            this.labelDiscription.Size = new System.Drawing.Size(228, 29);
            this.labelDiscription.Text = "To Device Owner Name (DeviceID) field please enter the next text (as is):";
            // 
            // linkLabelWebLink
            // 
            this.linkLabelWebLink.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.linkLabelWebLink.Location = new System.Drawing.Point(6, 62);
            this.linkLabelWebLink.Name = "linkLabelWebLink";
            this.linkLabelWebLink.Size = new System.Drawing.Size(232, 24);
            this.linkLabelWebLink.TabIndex = 32;
            this.linkLabelWebLink.Text = "www.product-site.example";
            this.linkLabelWebLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabelWebLink.Click += new System.EventHandler(this.linkLabelWebLink_Click);
            // 
            // labelRegistrDescription
            // 
            this.labelRegistrDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.labelRegistrDescription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelRegistrDescription.Location = new System.Drawing.Point(6, 3);
            this.labelRegistrDescription.Name = "labelRegistrDescription";
            this.labelRegistrDescription.Size = new System.Drawing.Size(228, 59);
            this.labelRegistrDescription.Text = "To purchase not the time-limited version license for version 3, please open  from your PC the page below ";
            // 
            // OnlinePurshaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelContens);
            this.Controls.Add(this.headTitlePanel);
            this.Menu = this.mainMenu;
            this.Name = "OnlinePurshaseForm";
            this.Text = "Register";
            this.panelContens.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public OnlinePurshaseForm(ProductInfo suiteInfo, ILocker locker, ActivationController activationController)
        {
            this.suiteInfo = suiteInfo;
            this.activationController = activationController;
            this.locker = locker;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            localization = new Localization("OnlinePurshaseForm", suiteInfo);
            localization.TranslateAllControls(this);

            // Major version 4 gives "4.x"; a null suiteInfo or a null Version falls back to "3.x".
            string versionToPurchase = suiteInfo != null ?
                                suiteInfo.Version != null ? suiteInfo.Version.Major + ".x" : "3.x" : "3.x" ;

            labelRegistrDescription.Text = string.Format
                    (RegistrationDescription, versionToPurchase); 

            // Keeps the shown key and link current whenever the locker reports changed
            // registration info.
            locker.ChangedRegisterInfo += onChangedRegisterInfoHandler;
            
            // Fills the key and link once at load, since the event fires only on later changes.
            UpdateRegisterInfo();

            base.OnLoad(e);
        }

        void menuItemClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnEditOwner_Click(object sender, System.EventArgs e)
        {
            // Opens the control panel with an applet argument, so the user can type the key into
            // the owner name field, as the label above asks.
            System.Diagnostics.Process.Start(@"\windows\ctlpnl.exe", "cplmain.cpl,2");
        }

        private void menuItemRegister_Click(object sender, EventArgs e)
        {
            // Closes with OK only when serial entry succeeds; otherwise the form stays open.
            if(activationController.ExecEnterSerial())
                this.DialogResult = DialogResult.OK;
        }

        private void menuItemCopyActiveCode_Click(object sender, EventArgs e)
        {
            // Copies only when a key is shown.
            if (!string.IsNullOrEmpty(tbActivationCode.Text))
            {
                Clipboard.SetDataObject(tbActivationCode.Text);
            }
        }

        public void onChangedRegisterInfoHandler(object sender, EventArgs evtArgs)
        {
            UpdateRegisterInfo();
        }

        private void UpdateRegisterInfo()
        {
            tbActivationCode.Text = locker.ActivationKey;
            // Highlights the whole key so it is ready to copy.
            tbActivationCode.SelectAll();

            linkLabelWebLink.Text = suiteInfo.WebLink;
        }

        private void linkLabelWebLink_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(@"http://" + linkLabelWebLink.Text, String.Empty);
        }
    }
}
