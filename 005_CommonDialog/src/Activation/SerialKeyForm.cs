/*
 * Lets the user enter a registration key and shows the activation code that the locker reports. On
 * load it translates the form, subscribes to the locker's change event and fills both boxes from
 * the locker, refilling them whenever that event fires; Dispose removes the subscription. Activate
 * hands the typed text to the locker and shows a success or error message, and the button pressed
 * there decides whether the dialog closes. Context menus copy, paste and clear the key, and a
 * key-info item lists the locker's state.
 */
using System;
using l10n;
using System.Windows.Forms;
using EnvironmentConfig.License;
using EnvironmentConfig.DataValue;

namespace CommonDialog.Activation
{
    public class SerialKeyForm : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private StandartFooterPanel headTitlePanel;
        private MenuItem menuItemCancel;
        private MenuItem menuItemOk;
        private TextBox tbSerialNumber;
        private Label labelEnterRegKey;
        private Button btnEditOwner;
        private TextBox tbActivationCode;
        private Label labelDiscription;
        private ContextMenu ctxMenuSerial;
        private MenuItem menuItemPasteFromClipboard;
        private MenuItem menuItemCopySerialToClipBoard;
        private MenuItem menuItemClear;
        private ContextMenu ctxMenuDeviceId;
        private MenuItem menuItemCopyToClipBoard;
        private MenuItem menuItemSeparator;
        private MenuItem menuItemKeyInfo;
        private ActivationController activationController;
        private ILocker locker;

        [TranslatableItem]
        protected string RegisterTitle = "Registration";
        [TranslatableItem]
        protected string SuccessedRegisterMessage = "Product is successfully registered. Thank you!";
        [TranslatableItem]
        protected string FalledRegisterMessage = "Registration Key you entered is not valid.";
        
        


        protected Localization localization;
        private ProductInfo suiteInfo;

        protected override void Dispose(bool disposing)
        {
            // Removes the handler added in OnLoad, so the locker, which may outlive this form,
            // stops calling into it.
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
            this.menuItemCancel = new MenuItem();
            this.menuItemOk = new MenuItem();
            this.tbSerialNumber = new TextBox();
            this.ctxMenuSerial = new ContextMenu();
            this.menuItemPasteFromClipboard = new MenuItem();
            this.menuItemCopySerialToClipBoard = new MenuItem();
            this.menuItemClear = new MenuItem();
            this.menuItemSeparator = new MenuItem();
            this.menuItemKeyInfo = new MenuItem();
            this.labelEnterRegKey = new Label();
            this.btnEditOwner = new Button();
            this.tbActivationCode = new TextBox();
            this.ctxMenuDeviceId = new ContextMenu();
            this.menuItemCopyToClipBoard = new MenuItem();
            this.labelDiscription = new Label();
            this.headTitlePanel = new StandartFooterPanel();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemCancel);
            this.mainMenu.MenuItems.Add(this.menuItemOk);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Back";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // menuItemOk
            // 
            this.menuItemOk.Text = "Activate";
            this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);
            // 
            // tbSerialNumber
            // 
            this.tbSerialNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.tbSerialNumber.ContextMenu = this.ctxMenuSerial;
            this.tbSerialNumber.Location = new System.Drawing.Point(7, 133);
            this.tbSerialNumber.Name = "tbSerialNumber";
            this.tbSerialNumber.Size = new System.Drawing.Size(224, 21);
            this.tbSerialNumber.TabIndex = 40;
            // 
            // ctxMenuSerial
            // 
            this.ctxMenuSerial.MenuItems.Add(this.menuItemPasteFromClipboard);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemCopySerialToClipBoard);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemClear);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemSeparator);
            this.ctxMenuSerial.MenuItems.Add(this.menuItemKeyInfo);
            // 
            // menuItemPasteFromClipboard
            // 
            this.menuItemPasteFromClipboard.Text = "Paste from clipboard";
            this.menuItemPasteFromClipboard.Click += new System.EventHandler(this.menuItemPasteSerial_Click);
            // 
            // menuItemCopySerialToClipBoard
            // 
            this.menuItemCopySerialToClipBoard.Text = "Copy to clipboard";
            this.menuItemCopySerialToClipBoard.Click += new System.EventHandler(this.menuItemCopySerial_Click);
            // 
            // menuItemClear
            // 
            this.menuItemClear.Text = "Clear";
            this.menuItemClear.Click += new System.EventHandler(this.menuItemClear_Click);
            // 
            // menuItemSeparator
            // 
            this.menuItemSeparator.Text = "-";
            // 
            // menuItemKeyInfo
            // 
            this.menuItemKeyInfo.Text = "Get key info";
            this.menuItemKeyInfo.Click += new System.EventHandler(this.menuItemKeyInfo_Click);
            // 
            // labelEnterRegKey
            // 
            this.labelEnterRegKey.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.labelEnterRegKey.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelEnterRegKey.Location = new System.Drawing.Point(8, 74);
            this.labelEnterRegKey.Name = "labelEnterRegKey";
            this.labelEnterRegKey.Size = new System.Drawing.Size(223, 56);
            this.labelEnterRegKey.Text = "After online purchasing  you will receive an email with your personal registratio" +
                "n key. Please enter it into the field below and press ‘Activate`:";
            // 
            // btnEditOwner
            // 
            this.btnEditOwner.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnEditOwner.Location = new System.Drawing.Point(167, 46);
            this.btnEditOwner.Name = "btnEditOwner";
            this.btnEditOwner.Size = new System.Drawing.Size(64, 21);
            this.btnEditOwner.TabIndex = 39;
            this.btnEditOwner.Text = "Edit";
            this.btnEditOwner.Click += new System.EventHandler(this.btnEditOwner_Click);
            // 
            // tbActivationCode
            // 
            this.tbActivationCode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.tbActivationCode.ContextMenu = this.ctxMenuDeviceId;
            this.tbActivationCode.Location = new System.Drawing.Point(8, 46);
            this.tbActivationCode.Name = "tbActivationCode";
            this.tbActivationCode.ReadOnly = true;
            this.tbActivationCode.Size = new System.Drawing.Size(153, 21);
            this.tbActivationCode.TabIndex = 38;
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
            // labelDiscription
            // 
            this.labelDiscription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.labelDiscription.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelDiscription.Location = new System.Drawing.Point(8, 28);
            this.labelDiscription.Name = "labelDiscription";
            this.labelDiscription.Size = new System.Drawing.Size(228, 16);
            this.labelDiscription.Text = "Device Owner Name (DeviceID):";
            // 
            // headTitlePanel
            // 
            this.headTitlePanel.BackColor = System.Drawing.SystemColors.Window;
            this.headTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headTitlePanel.LabelText = "Enter Your Key";
            this.headTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.headTitlePanel.Name = "headTitlePanel";
            this.headTitlePanel.Size = new System.Drawing.Size(240, 25);
            this.headTitlePanel.TabIndex = 1;
            // 
            // SerialKeyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tbSerialNumber);
            this.Controls.Add(this.labelEnterRegKey);
            this.Controls.Add(this.btnEditOwner);
            this.Controls.Add(this.tbActivationCode);
            this.Controls.Add(this.headTitlePanel);
            this.Controls.Add(this.labelDiscription);
            this.Menu = this.mainMenu;
            this.Name = "SerialKeyForm";
            this.Text = "Registration";
            this.ResumeLayout(false);

        }

        public SerialKeyForm(ProductInfo suiteInfo, ILocker locker, ActivationController activationController)
        {
            this.suiteInfo = suiteInfo;
            this.activationController = activationController;
            this.locker = locker;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Translation happens at load, before any click, so the translatable message fields
            // are already in the chosen language when Register shows them.
            localization = new Localization("SerialKeyForm", suiteInfo);
            localization.TranslateAllControls(this);

          
            // While the form is open, any registration change the locker reports refills both
            // boxes.
            locker.ChangedRegisterInfo += onChangedRegisterInfoHandler;

            UpdateRegisterInfo();

            base.OnLoad(e);
        }

        public void onChangedRegisterInfoHandler(object sender, EventArgs evtArgs)
        {
            UpdateRegisterInfo();
        }


        private void UpdateRegisterInfo()
        {
            tbSerialNumber.Text = locker.GetSerialKey();
            tbActivationCode.Text = locker.ActivationKey;
           // Selecting the read-only code leaves it ready to copy.
           tbActivationCode.SelectAll();
        }

        private void Register()
        {
            bool needExit = false;
            DialogResult exitResult = DialogResult.OK;

            // On success the dialog closes with OK only if the success box returns OK. On failure
            // it closes with Cancel only if the error box returns Cancel; otherwise the form stays
            // open for another try.
            if (locker.SetSerialKey(tbSerialNumber.Text))
            {
                needExit = MessageBoxHelper.ShowSuccessed(this.SuccessedRegisterMessage, this.RegisterTitle) == DialogResult.OK;
                
            }
            else
            {
                needExit = MessageBoxHelper.ShowError(this.FalledRegisterMessage, this.RegisterTitle) == DialogResult.Cancel;
                exitResult = DialogResult.Cancel;
            }

            if (needExit)
            {
                this.DialogResult = exitResult;
            }
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }



        private void btnEditOwner_Click(object sender, System.EventArgs e)
        {
            // Starts the control panel with the argument cplmain.cpl,2 and returns at once; the
            // form does not wait for it to close.
            System.Diagnostics.Process.Start(@"\windows\ctlpnl.exe", "cplmain.cpl,2");
        }

        private void menuItemCopyActiveCode_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbActivationCode.Text))
            {
                Clipboard.SetDataObject(tbActivationCode.Text);
            }
        }

        private void menuItemPasteSerial_Click(object sender, EventArgs e)
        {
            // GetDataObject can return null; non-text data becomes null through the as cast, and
            // the box is then left unchanged.
            IDataObject dataObject = Clipboard.GetDataObject();

            if (dataObject == null)
                return;

            string data = dataObject.GetData(DataFormats.Text) as string;

            if (!string.IsNullOrEmpty(data))
            {
                tbSerialNumber.Text = data;
            }
        }

        private void menuItemCopySerial_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbSerialNumber.Text))
            {
                Clipboard.SetDataObject(tbSerialNumber.Text);
            }
        }

        private void ctxMenuDeviceId_Popup(object sender, EventArgs e)
        {
            tbActivationCode.SelectAll();
        }

        private void menuItemClear_Click(object sender, EventArgs e)
        {
            this.tbSerialNumber.Text = "";
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            Register();
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void menuItemKeyInfo_Click(object sender, EventArgs e)
        {
            // Runs only when some key text is present, although every value shown comes from the
            // locker, not from the box.
            if (!string.IsNullOrEmpty(tbSerialNumber.Text))
            {
                
                // Placeholders are used out of order: {3} is printed first, then {0}, {1}, {2},
                // {4} and {5}.
                MessageBox.Show(
                    string.Format(
                                  "IsSubscriptionState: {3}\n" +
                                  "SubscriptionEndDateTime: {0}\n" 
                                    + "HasTrialPeriod: {1}\n" 
                                    + "IsLocked: {2}\n" 
                                    + "TrialDaysCount:{4}\n" 
                                    + "UsingDaysCount: {5}",
                                  locker.SubscriptionEndDateTime.ToShortDateString(),
                                  locker.HasTrialPeriod(),
                                  locker.IsLocked(),
                                  locker.IsSubscriptionState(),
                                  locker.TrialDaysCount(),
                                  locker.UsingDaysCount()
                                  ));


                
            }
        }
    }
}
