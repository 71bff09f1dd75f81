/*
 * Modal dialog that edits the text, image and grid-size settings of an AppearanceAbstractTreeItem,
 * which it holds by reference. A constructor stores the item. OnLoad pushes the item's values into
 * the text and image edit controls. GenAppearanceAbstractTreeItem writes the control values back
 * into that same object, so the caller's item changes in place. The OK and Cancel menu items only
 * set DialogResult, which ends ShowDialog, and Open shows the dialog and then disposes it. Grid
 * row and column counts live only in two spin boxes, behind clamping properties, and are not
 * copied into the item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;
using l10n;
using SpeedDial.DataValue;
using SpeedDial.Controls;

namespace SpeedDial
{
		public class CallTreeItemAppearanceForm : Form
		{
			/// <summary>
			/// Marked for the l10n translation pass; OnLoad hands this value to
			/// textAppearanceEditControl.ByDefaultString after the translation call has run.
			/// </summary>
			[TranslatableItem]
			protected string ByDefaultValue = "By Default";
        
            /// <summary>
            /// Item under edit, kept by reference: UpdateAppearanceInfByControls writes into this
            /// same object, not into a copy.
            /// </summary>
            protected SpeedDial.DataValue.AppearanceAbstractTreeItem _appearanceAbstractItem;
         
            Localization localization;
            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.MainMenu mainMenu1;
            private System.Windows.Forms.MenuItem menuItemOk;
            private System.Windows.Forms.MenuItem menuItemCancel;
            protected System.Windows.Forms.TabControl tabControl;
            private System.Windows.Forms.TabPage tabPageTextAppearance;
            private SpeedDial.Controls.TextAppearanceEditControl textAppearanceEditControl;
            private System.Windows.Forms.TabPage tabPageImage;
            private System.Windows.Forms.Panel panel3;
            private System.Windows.Forms.Panel panel1;
            private System.Windows.Forms.Panel panel4;
            private System.Windows.Forms.Label labelPageTitle;
            private SpeedDial.Controls.ImageAppearanceEditControl imageAppearanceEditControl;
            private System.Windows.Forms.TabPage tabPageGridSize;
            private System.Windows.Forms.Label labelColumCount;
            private System.Windows.Forms.NumericUpDown ndRowCount;
            private System.Windows.Forms.Label labelRowCount;
            private System.Windows.Forms.NumericUpDown ndColumCount;
    
            #region Constructor
            /// <summary>
            /// Chains to the main constructor with a new AppearanceAbstractTreeItem, so OnLoad has
            /// an item to read.
            /// </summary>
            public CallTreeItemAppearanceForm() : this(new AppearanceAbstractTreeItem()) 
			{
			}
            
            /// <summary>
            /// Only stores the item; the edit controls are created by InitializeComponent and
            /// filled later in OnLoad.
            /// </summary>
            public CallTreeItemAppearanceForm(AppearanceAbstractTreeItem appearanceAbstractItem)
			{
                localization = new Localization("CurrentPagePropertiesForm", MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
				this._appearanceAbstractItem = appearanceAbstractItem;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
            }
			#endregion
            /// <summary>
            /// Order matters: the controls are filled first, then TranslateAllControls runs, then
            /// base.OnLoad raises Load, whose handler copies the selected tab's already translated
            /// text into the header label.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                AssignToApearance(this._appearanceAbstractItem);
           
                localization.TranslateAllControls(this);
                base.OnLoad(e);
                textAppearanceEditControl.ByDefaultString = ByDefaultValue;
            }
            /// <summary>
            /// Replaces the item under edit and copies its dock, option, inner space and font
            /// values into the two edit controls; the control fields must already exist, so this
            /// works only after InitializeComponent.
            /// </summary>
            public void AssignToApearance(AppearanceAbstractTreeItem item)
            {
                this._appearanceAbstractItem = item;
                imageAppearanceEditControl.SelectedImageDock = item.TargetImageDock;
                imageAppearanceEditControl.SelectedImageOption = item.TargetImageOption;
                imageAppearanceEditControl.SelectedImageInnerSpace = item.ImageInnerSpace;

                textAppearanceEditControl.SelectedTextDock = item.TargetTextDock;
                textAppearanceEditControl.SelectedTextOption = item.TargetTextOption;
                textAppearanceEditControl.SelectedTextInnerSpace = item.TextInnerSpace;
                textAppearanceEditControl.AssignToFontInfo(item.FontInfo);
          }
            

		
			
			/// <summary>
			/// Shows a new form for item modally and disposes it once ShowDialog returns, because a
			/// form shown with ShowDialog is not disposed when it closes; the result is the
			/// DialogResult the form closed with.
			/// </summary>
			internal static DialogResult Open(AppearanceAbstractTreeItem item)
            {
                CallTreeItemAppearanceForm propertiysForm = new CallTreeItemAppearanceForm(item);
          
                DialogResult result = propertiysForm.ShowDialog();
                propertiysForm.Dispose();
          
                return result;
            }

			/// <summary>
			/// Setting DialogResult on a modal form closes it and makes ShowDialog return this
			/// value.
			/// </summary>
			private void menuItemOk_Click(object sender, System.EventArgs e)
			{
                DialogResult = DialogResult.OK;
			}

			private void menuItemCancel_Click(object sender, System.EventArgs e)
			{
                DialogResult = DialogResult.Cancel;
			}

            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }


			/// <summary>
			/// Returns true unconditionally, whatever the controls hold.
			/// </summary>
			public bool HasChangedAppearance
			{
                get { return true;}
			}

            /// <summary>
            /// Update AppearanceInfo by User determined values in Controls 
            /// </summary>
            protected void UpdateAppearanceInfByControls()
            {
				#region informations edited in TextFormat
				// Copies the font fields into the item's existing FontInfo object through
				// AssignTo, so every holder of that FontInfo sees the change.
				this._appearanceAbstractItem.FontInfo.AssignTo(textAppearanceEditControl.SelectedFontInfo);
				this._appearanceAbstractItem.TextDock = textAppearanceEditControl.SelectedTextDock;
                this._appearanceAbstractItem.TextOption = textAppearanceEditControl.SelectedTextOption;
				this._appearanceAbstractItem.TextInnerSpace = textAppearanceEditControl.SelectedTextInnerSpace;
				#endregion

				#region imageAppearanceEditControl
                this._appearanceAbstractItem.ImageDock = imageAppearanceEditControl.SelectedImageDock;
                this._appearanceAbstractItem.ImageOption = imageAppearanceEditControl.SelectedImageOption;
                this._appearanceAbstractItem.ImageInnerSpace = imageAppearanceEditControl.SelectedImageInnerSpace;
				#endregion
				

            }

            /// <summary>
            /// Syncs the item from the controls and returns the same reference the form was given,
            /// not a new object.
            /// </summary>
            internal AppearanceAbstractTreeItem GenAppearanceAbstractTreeItem()
            {
                UpdateAppearanceInfByControls();
                return this._appearanceAbstractItem;
            }
        
			/// <summary>
			/// The setter clamps to the spin box range first, because NumericUpDown.Value throws
			/// outside Minimum..Maximum; with the designer's Minimum of 1 and the default Maximum
			/// of 100, setting 0 stores 1 and setting 250 stores 100.
			/// </summary>
			public int SelectedGridRowCount
			{
                get {return (int)ndRowCount.Value;}
				set 
				{
					if (value<ndRowCount.Minimum)
					{
						value = (int)ndRowCount.Minimum;
					}
					else if (value>ndRowCount.Maximum)
					{
						value = (int)ndRowCount.Maximum;
					}
					ndRowCount.Value = value;
				}
			}
			public int SelectedGridColumCount
			{
                get {return (int)ndColumCount.Value;}
				set 
				{
					if (value<ndColumCount.Minimum)
					{
					value = (int)ndColumCount.Minimum;
					}
					else if (value>ndColumCount.Maximum)
					{
						value = (int)ndColumCount.Maximum;
					}
					ndColumCount.Value = value;
				}
			}

          

           
            private void btnClear_Click(object sender, EventArgs e)
          {

         }
    
            private void drawerViewControl_Click(object sender, EventArgs e)
         {

         }
        private void panel3_GotFocus(object sender, EventArgs e)
        {

        }

        private void textAppearanceEditControl1_Click(object sender, System.EventArgs e)
        {
        }

        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
         
        }

        /// <summary>
        /// Wired to tabControl.SelectedIndexChanged in InitializeComponent; keeps the header label
        /// in step with the current tab.
        /// </summary>
        private void tabControl_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            UpdatePageLabel();
        }
        protected virtual void UpdatePageLabel()
        {
            labelPageTitle.Text = 
                SelectedTabPage().Text;

        }
        /// <summary>
        /// Indexes TabPages by SelectedIndex, so a page must be selected; SelectedIndex is -1 when
        /// the control has no pages.
        /// </summary>
        protected virtual TabPage SelectedTabPage()
        {
            return
                tabControl.TabPages[tabControl.SelectedIndex];
        }
        /// <summary>
        /// Load handler; replaces the designer's "Appearance" header text with the selected tab's
        /// text when the form first loads.
        /// </summary>
        private void CallTreeItemAppearanceForm_Load(object sender, EventArgs e)
        {
            UpdatePageLabel();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out a 240-pixel-wide form: panel1 sits docked at the top as a 26-pixel header
        /// holding the page title and a 1-pixel rule (panel4), and tabControl fills the rest with
        /// the Text, Image and Grid size pages; both spin boxes start at their Minimum of 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.menuItemOk = new System.Windows.Forms.MenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageTextAppearance = new System.Windows.Forms.TabPage();
            this.textAppearanceEditControl = new SpeedDial.Controls.TextAppearanceEditControl();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.imageAppearanceEditControl = new SpeedDial.Controls.ImageAppearanceEditControl();
            this.tabPageGridSize = new System.Windows.Forms.TabPage();
            this.ndRowCount = new System.Windows.Forms.NumericUpDown();
            this.labelRowCount = new System.Windows.Forms.Label();
            this.ndColumCount = new System.Windows.Forms.NumericUpDown();
            this.labelColumCount = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelPageTitle = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabPageTextAppearance.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageGridSize.SuspendLayout();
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
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // menuItemOk
            // 
            this.menuItemOk.Text = "Ok";
            this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageTextAppearance);
            this.tabControl.Controls.Add(this.tabPageImage);
            this.tabControl.Controls.Add(this.tabPageGridSize);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 26);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 242);
            this.tabControl.TabIndex = 7;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged_1);
            // 
            // tabPageTextAppearance
            // 
            this.tabPageTextAppearance.AutoScroll = true;
            this.tabPageTextAppearance.Controls.Add(this.textAppearanceEditControl);
            this.tabPageTextAppearance.Location = new System.Drawing.Point(0, 0);
            this.tabPageTextAppearance.Name = "tabPageTextAppearance";
            this.tabPageTextAppearance.Size = new System.Drawing.Size(240, 219);
            this.tabPageTextAppearance.Text = "Text";
            // 
            // textAppearanceEditControl
            // 
            this.textAppearanceEditControl.BackColor = System.Drawing.Color.Transparent;
            this.textAppearanceEditControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.textAppearanceEditControl.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.textAppearanceEditControl.Location = new System.Drawing.Point(0, 0);
            this.textAppearanceEditControl.Name = "textAppearanceEditControl";
            this.textAppearanceEditControl.Size = new System.Drawing.Size(240, 196);
            this.textAppearanceEditControl.TabIndex = 0;
            // 
            // tabPageImage
            // 
            this.tabPageImage.Controls.Add(this.panel3);
            this.tabPageImage.Location = new System.Drawing.Point(0, 0);
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Size = new System.Drawing.Size(232, 216);
            this.tabPageImage.Text = "Image";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.imageAppearanceEditControl);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(232, 216);
            // 
            // imageAppearanceEditControl
            // 
            this.imageAppearanceEditControl.BackColor = System.Drawing.Color.Transparent;
            this.imageAppearanceEditControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.imageAppearanceEditControl.ForeColor = System.Drawing.SystemColors.Window;
            this.imageAppearanceEditControl.Location = new System.Drawing.Point(0, 0);
            this.imageAppearanceEditControl.Name = "imageAppearanceEditControl";
            this.imageAppearanceEditControl.Size = new System.Drawing.Size(232, 115);
            this.imageAppearanceEditControl.TabIndex = 2;
            // 
            // tabPageGridSize
            // 
            this.tabPageGridSize.Controls.Add(this.ndRowCount);
            this.tabPageGridSize.Controls.Add(this.labelRowCount);
            this.tabPageGridSize.Controls.Add(this.ndColumCount);
            this.tabPageGridSize.Controls.Add(this.labelColumCount);
            this.tabPageGridSize.Location = new System.Drawing.Point(0, 0);
            this.tabPageGridSize.Name = "tabPageGridSize";
            this.tabPageGridSize.Size = new System.Drawing.Size(232, 216);
            this.tabPageGridSize.Text = "Grid size";
            // 
            // ndRowCount
            // 
            this.ndRowCount.Location = new System.Drawing.Point(7, 84);
            this.ndRowCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ndRowCount.Name = "ndRowCount";
            this.ndRowCount.Size = new System.Drawing.Size(100, 22);
            this.ndRowCount.TabIndex = 4;
            this.ndRowCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelRowCount
            // 
            this.labelRowCount.Location = new System.Drawing.Point(7, 61);
            this.labelRowCount.Name = "labelRowCount";
            this.labelRowCount.Size = new System.Drawing.Size(226, 20);
            this.labelRowCount.Text = "Row count";
            // 
            // ndColumCount
            // 
            this.ndColumCount.Location = new System.Drawing.Point(7, 30);
            this.ndColumCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ndColumCount.Name = "ndColumCount";
            this.ndColumCount.Size = new System.Drawing.Size(100, 22);
            this.ndColumCount.TabIndex = 2;
            this.ndColumCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelColumCount
            // 
            this.labelColumCount.Location = new System.Drawing.Point(7, 7);
            this.labelColumCount.Name = "labelColumCount";
            this.labelColumCount.Size = new System.Drawing.Size(226, 20);
            this.labelColumCount.Text = "Colum count";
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
            // CallTreeItemAppearanceForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "CallTreeItemAppearanceForm";
            this.Text = "Current page properties";
            this.Load += new System.EventHandler(this.CallTreeItemAppearanceForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageTextAppearance.ResumeLayout(false);
            this.tabPageImage.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPageGridSize.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
