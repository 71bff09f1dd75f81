/*
 * Registration dialog that shows the product header from a ProductInfo, the device's read-only
 * activation code and a registration-key box, and lets the user register or keep using the trial.
 * The ILocker passed in holds all licensing state. OnLoad subscribes to its ChangedRegisterInfo
 * event, refreshes it, hides controls to suit the trial and lock state, and then fills in the
 * labels. The Register/Continue menu item either stores a valid key through SetSerialKey and
 * StoreInf or closes the trial with OK, and Close returns Cancel. Context menus move the key and
 * the activation code to and from the clipboard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Diagnostics;

using PInvokeCS.Imaging;
using EnvironmentConfig.DataValue;
using EnvironmentConfig.License;
using l10n;

namespace CommonDialog
{
    public class RegisterForm : Form
	{
        /// <summary>
        /// Localization keys passed to TryTranslate, each paired at its call with an English
        /// fallback used when no translation exists.
        /// </summary>
        protected static string TLANG_NUM_DAYS_LEFT = "daysleft";
        protected static string TLANG_NUM_DAY_LEFT = "dayleft";
        protected static string TLANG_EXPIRED = "expired";
        protected static string TLANG_REGISTRATION= "registration";
        protected static string TLANG_REGISTER_SUCCESSED= "RegisterSuccessed";
        protected static string TLANG_PRODUCT_REGISTER_SUCCESSED= "ProductRegisterSuccessed";
        protected static string TLANG_REGISTERATIONKEY_IS_EMPTY= "registrationKeyIsEmpty";
        protected static string TLANG_REGISTERATIONKEY_IS_NOT_VALID= "registrationKeyIsNotValid";
        protected static string TLANG_REGISTER= "Register";
        protected static string TLANG_CONTINUE= "Continue";

        private System.ComponentModel.IContainer components;
		private MainMenu mainMenu;
		private MenuItem menuItemReg;
		private MenuItem menuItemCancel;
		private TextBox tbActivationCode;
		private Label labelOwnerName;
		private Label labelEnterRegKey;
		private Label labelTrial;
		private Label labelWebLinkTitle;
		private LinkLabel linkLabelWebLink;
		private TextBox tbSerialNumber;
		private Label labelEdTitle;
		private ContextMenu ctxMenuSerial;
		private MenuItem menuItemPasteFromClipboard;
		private MenuItem menuItemClear;
		private ContextMenu ctxMenuDeviceId;
		private MenuItem menuItemCopyToClipBoard;
		private MenuItem menuItemCopySerialToClipBoard;
		private Panel panelLine;
        public Label labelSuiteTitle;
        private PictureBox pbSuiteIcon;
        public Label labelSuiteVersion;
		private Button btnEditOwner;
		private LinkLabel linkLabelGetRegKey;
        
        /// <summary>
        /// Source of the title, version, icon and web link; UpdateSiteInfo leaves the header
        /// untouched when this is null.
        /// </summary>
        protected ProductInfo SuiteInfo = null;
        /// <summary>
        /// Licensing state that is read for every label and button decision and is updated when a
        /// key is accepted.
        /// </summary>
        protected ILocker locker;
        Localization formLocalization;
        /// <summary>
        /// Refers to the same instance as formLocalization (see the constructor), so both translate
        /// from the "RegisterForm" table.
        /// </summary>
        Localization constantLocalization;
        
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.menuItemReg = new System.Windows.Forms.MenuItem();
			this.tbActivationCode = new System.Windows.Forms.TextBox();
			this.ctxMenuDeviceId = new System.Windows.Forms.ContextMenu();
			this.menuItemCopyToClipBoard = new System.Windows.Forms.MenuItem();
			this.labelOwnerName = new System.Windows.Forms.Label();
			this.labelEnterRegKey = new System.Windows.Forms.Label();
			this.labelTrial = new System.Windows.Forms.Label();
			this.labelWebLinkTitle = new System.Windows.Forms.Label();
			this.linkLabelWebLink = new System.Windows.Forms.LinkLabel();
			this.tbSerialNumber = new System.Windows.Forms.TextBox();
			this.ctxMenuSerial = new System.Windows.Forms.ContextMenu();
			this.menuItemPasteFromClipboard = new System.Windows.Forms.MenuItem();
			this.menuItemCopySerialToClipBoard = new System.Windows.Forms.MenuItem();
			this.menuItemClear = new System.Windows.Forms.MenuItem();
			this.labelEdTitle = new System.Windows.Forms.Label();
			this.panelLine = new System.Windows.Forms.Panel();
			this.labelSuiteTitle = new System.Windows.Forms.Label();
			this.pbSuiteIcon = new System.Windows.Forms.PictureBox();
			this.labelSuiteVersion = new System.Windows.Forms.Label();
			this.btnEditOwner = new System.Windows.Forms.Button();
			this.linkLabelGetRegKey = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItemCancel);
			this.mainMenu.MenuItems.Add(this.menuItemReg);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Close";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// menuItemReg
			// 
			this.menuItemReg.Text = "Continue";
			this.menuItemReg.Click += new System.EventHandler(this.menuItemOK_Click);
			// 
			// tbActivationCode
			// 
			this.tbActivationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbActivationCode.ContextMenu = this.ctxMenuDeviceId;
			this.tbActivationCode.Location = new System.Drawing.Point(10, 60);
			this.tbActivationCode.Name = "tbActivationCode";
			this.tbActivationCode.ReadOnly = true;
			this.tbActivationCode.Size = new System.Drawing.Size(192, 21);
			this.tbActivationCode.TabIndex = 1;
			// 
			// ctxMenuDeviceId
			// 
			this.ctxMenuDeviceId.MenuItems.Add(this.menuItemCopyToClipBoard);
			this.ctxMenuDeviceId.Popup += new System.EventHandler(this.ctxMenuDeviceId_Popup);
			// 
			// menuItemCopyToClipBoard
			// 
			this.menuItemCopyToClipBoard.Text = "Copy to clipboard";
			this.menuItemCopyToClipBoard.Click += new System.EventHandler(this.menuItemCopyActiveCode_Click);
			// 
			// labelOwnerName
			// 
			this.labelOwnerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelOwnerName.Location = new System.Drawing.Point(10, 41);
			this.labelOwnerName.Name = "labelOwnerName";
			this.labelOwnerName.Size = new System.Drawing.Size(219, 19);
			this.labelOwnerName.Text = "Your Device Owner Name:";
			// 
			// labelEnterRegKey
			// 
			this.labelEnterRegKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelEnterRegKey.Location = new System.Drawing.Point(10, 85);
			this.labelEnterRegKey.Name = "labelEnterRegKey";
			this.labelEnterRegKey.Size = new System.Drawing.Size(219, 20);
			this.labelEnterRegKey.Text = "Enter Your registration key:";
			// 
			// labelTrial
			// 
			this.labelTrial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTrial.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.labelTrial.ForeColor = System.Drawing.Color.Red;
			this.labelTrial.Location = new System.Drawing.Point(3, 245);
			this.labelTrial.Name = "labelTrial";
			this.labelTrial.Size = new System.Drawing.Size(234, 22);
			this.labelTrial.Text = "15 DAYS LEFT";
			this.labelTrial.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelWebLinkTitle
			// 
			this.labelWebLinkTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelWebLinkTitle.Location = new System.Drawing.Point(10, 146);
			this.labelWebLinkTitle.Name = "labelWebLinkTitle";
			this.labelWebLinkTitle.Size = new System.Drawing.Size(219, 26);
			this.labelWebLinkTitle.Text = "You may register Your copy at";
			this.labelWebLinkTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// linkLabelWebLink
			// 
			this.linkLabelWebLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelWebLink.Location = new System.Drawing.Point(10, 175);
			this.linkLabelWebLink.Name = "linkLabelWebLink";
			this.linkLabelWebLink.Size = new System.Drawing.Size(219, 43);
			this.linkLabelWebLink.TabIndex = 4;
			this.linkLabelWebLink.Text = "www.product-site.example";
			this.linkLabelWebLink.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.linkLabelWebLink.Click += new System.EventHandler(this.linkLabelWebLink_Click);
			// 
			// tbSerialNumber
			// 
			this.tbSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSerialNumber.ContextMenu = this.ctxMenuSerial;
			this.tbSerialNumber.Location = new System.Drawing.Point(10, 104);
			this.tbSerialNumber.Name = "tbSerialNumber";
			this.tbSerialNumber.Size = new System.Drawing.Size(219, 21);
			this.tbSerialNumber.TabIndex = 0;
			this.tbSerialNumber.TextChanged += new System.EventHandler(this.tbSerialNumber_TextChanged);
			// 
			// ctxMenuSerial
			// 
			this.ctxMenuSerial.MenuItems.Add(this.menuItemPasteFromClipboard);
			this.ctxMenuSerial.MenuItems.Add(this.menuItemCopySerialToClipBoard);
			this.ctxMenuSerial.MenuItems.Add(this.menuItemClear);
			this.ctxMenuSerial.Popup += new System.EventHandler(this.ctxMenuEditBox_Popup);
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
			// labelEdTitle
			// 
			this.labelEdTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelEdTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.labelEdTitle.ForeColor = System.Drawing.Color.Red;
			this.labelEdTitle.Location = new System.Drawing.Point(3, 218);
			this.labelEdTitle.Name = "labelEdTitle";
			this.labelEdTitle.Size = new System.Drawing.Size(234, 20);
			this.labelEdTitle.Text = "EVALUATION VERSION";
			this.labelEdTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panelLine
			// 
			this.panelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelLine.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(127)), ((System.Byte)(0)));
			this.panelLine.Location = new System.Drawing.Point(10, 38);
			this.panelLine.Name = "panelLine";
			this.panelLine.Size = new System.Drawing.Size(219, 2);
			// 
			// labelSuiteTitle
			// 
			this.labelSuiteTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSuiteTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelSuiteTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(127)), ((System.Byte)(0)));
			this.labelSuiteTitle.Location = new System.Drawing.Point(52, 3);
			this.labelSuiteTitle.Name = "labelSuiteTitle";
			this.labelSuiteTitle.Size = new System.Drawing.Size(176, 20);
			this.labelSuiteTitle.Text = "MivaTro Suite";
			// 
			// pbSuiteIcon
			// 
			this.pbSuiteIcon.Image = ((System.Drawing.Image)(resources.GetObject("pbSuiteIcon.Image")));
			this.pbSuiteIcon.Location = new System.Drawing.Point(16, 3);
			this.pbSuiteIcon.Name = "pbSuiteIcon";
			this.pbSuiteIcon.Size = new System.Drawing.Size(32, 32);
			// 
			// labelSuiteVersion
			// 
			this.labelSuiteVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSuiteVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelSuiteVersion.Location = new System.Drawing.Point(52, 22);
			this.labelSuiteVersion.Name = "labelSuiteVersion";
			this.labelSuiteVersion.Size = new System.Drawing.Size(176, 20);
			this.labelSuiteVersion.Text = "v 3.0 (2008.02.04)";
			// 
			// btnEditOwner
			// 
			this.btnEditOwner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEditOwner.Location = new System.Drawing.Point(207, 60);
			this.btnEditOwner.Name = "btnEditOwner";
			this.btnEditOwner.Size = new System.Drawing.Size(21, 21);
			this.btnEditOwner.TabIndex = 17;
			this.btnEditOwner.Text = "...";
			this.btnEditOwner.Click += new System.EventHandler(this.btnEditOwner_Click);
			// 
			// linkLabelGetRegKey
			// 
			this.linkLabelGetRegKey.Location = new System.Drawing.Point(10, 128);
			this.linkLabelGetRegKey.Name = "linkLabelGetRegKey";
			this.linkLabelGetRegKey.Size = new System.Drawing.Size(219, 20);
			this.linkLabelGetRegKey.TabIndex = 18;
			this.linkLabelGetRegKey.Text = "Your Key";
			this.linkLabelGetRegKey.Click += new System.EventHandler(this.linkLabelGetRegKey_Click);
			// 
			// RegisterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnEditOwner);
			this.Controls.Add(this.panelLine);
			this.Controls.Add(this.pbSuiteIcon);
			this.Controls.Add(this.tbActivationCode);
			this.Controls.Add(this.labelEdTitle);
			this.Controls.Add(this.tbSerialNumber);
			this.Controls.Add(this.linkLabelWebLink);
			this.Controls.Add(this.labelWebLinkTitle);
			this.Controls.Add(this.labelTrial);
			this.Controls.Add(this.linkLabelGetRegKey);
			this.Controls.Add(this.labelSuiteTitle);
			this.Controls.Add(this.labelSuiteVersion);
			this.Controls.Add(this.labelOwnerName);
			this.Controls.Add(this.labelEnterRegKey);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "RegisterForm";
			this.ResumeLayout(false);
		}
        #endregion
        public RegisterForm(ProductInfo suiteInfo, ILocker locker) : base()
        {
            SuiteInfo = suiteInfo;
            this.locker = locker;
            // The localization is created before the controls exist; it is applied to them in
            // OnLoad, after InitializeComponent has built them.
            formLocalization = new Localization("RegisterForm", SuiteInfo);
            constantLocalization = formLocalization;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Translation runs first, so the texts set later by the Update methods replace the
            // translated designer texts.
            formLocalization.TranslateAllControls(this);

            // The handler is attached before Refresh, so any change the refresh reports reaches
            // this form.
            locker.ChangedRegisterInfo += new ChangedRegisterInfoHandler(onChangedRegisterInfoHandler);
            locker.Refresh();

            // A trial-only product cannot take a key, so every key and owner control is hidden. If
            // it is also locked, the Register item is blanked and disabled, which leaves Close as
            // the only action.
            if (locker.IsTrialOnly())
            {
                labelOwnerName.Visible = false; 
		        tbActivationCode.Visible = false;
                labelEnterRegKey.Visible = false; 
		        tbSerialNumber.Visible = false;
                labelWebLinkTitle.Visible = false;				
                linkLabelWebLink.Visible = false;
                linkLabelGetRegKey.Visible = false;

                if (locker.IsLocked())
                {
                    menuItemReg.Text = "";
                    menuItemReg.Enabled = false;
                }

                btnEditOwner.Visible = false;
            }
            
            // With no trial period, the evaluation banners and the key entry are hidden, but the
            // web link stays.
            if (!locker.HasTrialPeriod())
            {
                labelOwnerName.Visible = false;
                tbActivationCode.Visible = false;
                labelEnterRegKey.Visible = false;
                tbSerialNumber.Visible = false;
                labelEdTitle.Visible = false;
                labelTrial.Visible = false;
            }

            UpdateSiteInfo();
            UpdateRegisterInfo();
            UpdateRegisterBtnLabel();

            base.OnLoad(e);
        }

        /// <summary>
        /// Reads the current key and activation code from the locker and rewrites the trial banner.
        /// This is rerun on every ChangedRegisterInfo event.
        /// </summary>
        private void UpdateRegisterInfo()
        {
            tbSerialNumber.Text = locker.GetSerialKey();
            tbActivationCode.Text = locker.ActivationKey;
            // Highlights the read-only code so it can be copied at once.
            tbActivationCode.SelectAll();
            
            if (!locker.IsUnLocked() )
            {
                // The sign is discarded, so a count of -3 and a count of 3 both read " 3 DAYS
                // LEFT". Counts of 0 and 1 take the singular form.
                int days = Math.Abs(locker.TrialDaysCount());
                if (days > 1)
                {
                    labelTrial.Text = string.Format(constantLocalization.TryTranslate(TLANG_NUM_DAYS_LEFT, " {0} days left"), days).ToUpper();
                }
                else
                {
                    labelTrial.Text = string.Format(constantLocalization.TryTranslate(TLANG_NUM_DAY_LEFT, " {0} day left"), days).ToUpper();
                }
            }
            else
            {
                labelEdTitle.Text = "";
                labelTrial.Text = "";
            }
            
            // Runs after the day count, so a locked, not-unlocked state overwrites the days text
            // with the expired text.
            if (locker.IsLocked() && !locker.IsUnLocked())
            {
                labelTrial.Text = constantLocalization.TryTranslate(TLANG_EXPIRED, "EXPIRED");
            }										
        }

        public void onChangedRegisterInfoHandler(object sender, EventArgs evtArgs)
        {
            UpdateRegisterInfo();
        }

        /// <summary>
        /// Copies the ProductInfo fields into the header through the properties below.
        /// </summary>
        public void UpdateSiteInfo()
        {
            if(SuiteInfo!=null)
            {
                SuiteTitle = SuiteInfo.Title;
                SuiteVersion = SuiteInfo.ComponentVersionDateToStr();
                if(!string.IsNullOrEmpty(SuiteInfo.IconFilePath))
                {
                    Icon icon = WinGDI.ExtractIconFromFile(SuiteInfo.IconFilePath);
                    // The icon is drawn onto an Image over the form's background colour. Only that
                    // image is kept, so the icon is disposed straight away.
                    SuiteIcon = WinGDI.CreateImageFromIcon(icon,this.BackColor);
                    icon.Dispose();
                }  
                WebLink = SuiteInfo.WebLink;
            }
        }

        public string WebLink
        {
	        get
	        {
		        return linkLabelWebLink.Text;
	        }
            set
            {
                linkLabelWebLink.Text = value;
            }
        }

        public Image SuiteIcon
        {
	        get
	        {
                return pbSuiteIcon.Image;
	        }
            set
            {
                pbSuiteIcon.Image = value;
      
            }
        }
        
        public string SuiteTitle
        {
	        get
	        {
                return labelSuiteTitle.Text;
	        }
            set
            {
                labelSuiteTitle.Text = value;
            }
        }

        public string SuiteVersion
        {
	        get
	        {
                return labelSuiteVersion.Text;
	        }
            set
            {
                labelSuiteVersion.Text = value;
            }
        }

        /// <summary>
        /// Same picture box as SuiteIcon; either property replaces the header image.
        /// </summary>
        public Image ComponentIcon
        {
	        get
	        {
                return pbSuiteIcon.Image;
	        }
            set
            {
                pbSuiteIcon.Image = value;
      
            }
        }

		/// <summary>
		/// Enters the registration branch when the product is locked or a key has been typed. An
		/// empty key can reach that branch only while locked and is rejected. An invalid key is
		/// rejected and the dialog stays open. Success shows a thanks message and closes with OK.
		/// </summary>
		private void menuItemOK_Click(object sender, EventArgs e)
		{
			string formTitle = constantLocalization.TryTranslate(TLANG_REGISTRATION, "Registration");
            if( locker.IsLocked() || !string.IsNullOrEmpty(tbSerialNumber.Text) )
            {
				if(string.IsNullOrEmpty(tbSerialNumber.Text))
				{
					MessageBox.Show(
						constantLocalization.TryTranslate(TLANG_REGISTERATIONKEY_IS_EMPTY, "Registration Key is empty."), 
						formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
					return;
				}
                
                if(!TryEnterSerial())
				{
					MessageBox.Show(
						constantLocalization.TryTranslate(TLANG_REGISTERATIONKEY_IS_NOT_VALID, "Registration Key you entered is not valid."), 
						formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
					return;
				}
                
                
                // The product title is put into the thanks message when one is present; otherwise
                // the generic text is shown.
                if (!string.IsNullOrEmpty(SuiteInfo.Title))
                {
                    string fmtMsg = constantLocalization.TryTranslate(TLANG_PRODUCT_REGISTER_SUCCESSED, "{0} is successfully registered. Thank you!");
                    MessageBox.Show(string.Format(fmtMsg, SuiteInfo.Title),
                        formTitle, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show(constantLocalization.TryTranslate(TLANG_REGISTER_SUCCESSED, "Product is successfully registered. Thank you!"),
                        formTitle, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                }

                this.DialogResult = DialogResult.OK;
            }
            else if(locker.IsTrialVersion())
            {
                this.DialogResult = DialogResult.OK;
            }
			
		}

		/// <summary>
		/// Saves the registration through StoreInf only after the locker accepts the key. A
		/// rejected key changes nothing in storage here.
		/// </summary>
		bool TryEnterSerial()
        {
            if(locker.SetSerialKey(tbSerialNumber.Text))
            {
                locker.StoreInf();
                return true;
            }
            return false;
        }

		private void menuItemCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void linkLabelWebLink_Click(object sender, EventArgs e)
		{
            Process.Start("http://"+linkLabelWebLink.Text,string.Empty);
		}

		private void tbSerialNumber_TextChanged(object sender, EventArgs e)
		{
			UpdateRegisterBtnLabel();	
		}

		/// <summary>
		/// Shows Register once any key text is present or when the product is not a trial. It shows
		/// Continue only for a trial with an empty box, matching the trial branch of
		/// menuItemOK_Click.
		/// </summary>
		void UpdateRegisterBtnLabel()
		{
			if(tbSerialNumber.Text.Length > 0 || !locker.IsTrialVersion())
			    menuItemReg.Text = constantLocalization.TryTranslate(TLANG_REGISTER, "Register");
			else
			    menuItemReg.Text = constantLocalization.TryTranslate(TLANG_CONTINUE, "Continue");
		}
		
		private void ctxMenuEditBox_Popup(object sender, EventArgs e)
		{
		}

		private void menuItemCopyActiveCode_Click(object sender, EventArgs e)
		{
			if(!string.IsNullOrEmpty(tbActivationCode.Text))
			{
                Clipboard.SetDataObject(tbActivationCode.Text);
			}
		}

		private void menuItemPasteSerial_Click(object sender, EventArgs e)
		{
            IDataObject data = Clipboard.GetDataObject();
            if( data == null ) return;
			// Only text-format clipboard data is used. An empty or non-text clipboard leaves the
			// current key in place.
			string text = data.GetData(DataFormats.Text) as string;
			if(!string.IsNullOrEmpty(text))
			{
				// Setting Text raises TextChanged, which updates the Register/Continue label.
				tbSerialNumber.Text = text;
			}

		}

		private void menuItemCopySerial_Click(object sender, EventArgs e)
		{
            if(!string.IsNullOrEmpty(tbSerialNumber.Text))
			{
				Clipboard.SetDataObject(tbSerialNumber.Text);
			}
		}

		private void menuItemClear_Click(object sender, EventArgs e)
		{
			// This also raises TextChanged, so for a trial version the menu item returns to
			// Continue.
			tbSerialNumber.Text = "";
		}

		private void ctxMenuDeviceId_Popup(object sender, EventArgs e)
		{
			// Selects the whole code when its menu opens, so the selection covers the full code.
			tbActivationCode.SelectAll();
		}

		private void linkLabelGetRegKey_Click(object sender, EventArgs e)
		{
			string url = "http://www.product-site.example/keys/";
			// Adds the activation code as a deviceid query value. For example, a 30-character code
			// gives a URI of roughly 70 characters.
			Uri uri = new Uri(url + "?deviceid=" + tbActivationCode.Text);
			
            // When the full URI is 250 characters or longer, the bare key page is opened without
            // the device id.
            if(uri.AbsoluteUri.Length < 250)
			{
				Process.Start(uri.AbsoluteUri, string.Empty);
			}else
			{
				Process.Start(url, string.Empty);
			}
		}

		private void btnEditOwner_Click(object sender, EventArgs e)
		{
			// Starts the control panel program with the cplmain.cpl,2 argument and does not wait
			// for it to finish. The form re-reads nothing when it closes.
			Process.Start(@"\windows\ctlpnl.exe", "cplmain.cpl,2");
		}
	}
}
