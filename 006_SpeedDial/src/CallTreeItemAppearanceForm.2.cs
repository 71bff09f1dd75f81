using System;
using System.Drawing.Imaging;
using System.Windows.Forms;


using SpeedDial.DataValue;
using SpeedDial.Shell;
using SpeedDial.Model.Storage;
using SpeedDial.Controls;
using SpeedDial.Shell.DataValue;


namespace SpeedDial
{
    public partial class CallTreeItemAppearanceForm : System.Windows.Forms.Form
    {
        protected AppearanceAbstractTreeItem _appearanceAbstractItem;


        /// <summary>
        /// Opens with a fresh default appearance item.
        /// </summary>
        public CallTreeItemAppearanceForm() :
            this(new AppearanceAbstractTreeItem())
        {
                        
        }

        /// <summary>
        /// Marked for translation so localization can replace the default label text.
        /// </summary>
        [l10n.TranslatableItem]
        protected string ByDefaultValue = "By Default";

        l10n.Localization localization;
        /// <summary>
        /// Localization is created before InitializeComponent; controls are translated later in
        /// OnLoad.
        /// </summary>
        public CallTreeItemAppearanceForm(AppearanceAbstractTreeItem appearanceAbstractItem)
        {
            localization = new l10n.Localization("CurrentPagePropertiesForm",
                MivaTroEnviromentConfig.MivaTroSuiteEnviroments.CreateSuiteInfo());
            _appearanceAbstractItem = appearanceAbstractItem;
            InitializeComponent();
        }

        

        /// <summary>
        /// Values are copied into the controls before translation so translated text is not
        /// overwritten; ByDefaultString is set after the base load handlers run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            AssignToApearance(_appearanceAbstractItem);
            localization.TranslateAllControls(this);
            base.OnLoad(e);
            textAppearanceEditControl.ByDefaultString = ByDefaultValue;
        }



        /// <summary>
        /// Reads the Target* values of the item into the controls. UpdateAppearanceInfByControls
        /// writes to the plain properties.
        /// </summary>
        public void AssignToApearance(AppearanceAbstractTreeItem item)
        {
            _appearanceAbstractItem = item;
            imageAppearanceEditControl.SelectedImageDock = item.TargetImageDock;
            imageAppearanceEditControl.SelectedImageOption = item.TargetImageOption;
            imageAppearanceEditControl.SelectedImageInnerSpace = item.ImageInnerSpace;

            textAppearanceEditControl.SelectedTextDock = item.TargetTextDock;
            textAppearanceEditControl.SelectedTextOption = item.TargetTextOption;
            textAppearanceEditControl.SelectedTextInnerSpace = item.TextInnerSpace;

            textAppearanceEditControl.AssignToFontInfo(item.FontInfo);
        }


        /// <summary>
        /// Shows the form modally and disposes it; values read afterwards must come through
        /// GenAppearanceAbstractTreeItem on a kept instance.
        /// </summary>
        internal static System.Windows.Forms.DialogResult Open(AppearanceAbstractTreeItem item)
        {
            DialogResult res = DialogResult.None;
            CallTreeItemAppearanceForm frm = new CallTreeItemAppearanceForm(item);
            res = frm.ShowDialog();
            frm.Dispose();
            return res;
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
           
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
         }



        /// <summary>
        /// Always reports a change, so callers apply the settings every time.
        /// </summary>
        public bool HasChangedAppearance
        {
            get { return true; }
        }

        /// <summary>
        /// Font info is copied into the existing object, not replaced, so other holders of it see
        /// the change.
        /// </summary>
        protected void UpdateAppearanceInfByControls()
        {                 
            _appearanceAbstractItem.FontInfo.AssignTo(textAppearanceEditControl.SelectedFontInfo);
            _appearanceAbstractItem.TextDock = textAppearanceEditControl.SelectedTextDock;
            _appearanceAbstractItem.TextOption = textAppearanceEditControl.SelectedTextOption;
            _appearanceAbstractItem.TextInnerSpace = textAppearanceEditControl.SelectedTextInnerSpace;

            _appearanceAbstractItem.ImageDock = imageAppearanceEditControl.SelectedImageDock;
            _appearanceAbstractItem.ImageOption = imageAppearanceEditControl.SelectedImageOption;
            _appearanceAbstractItem.ImageInnerSpace = imageAppearanceEditControl.SelectedImageInnerSpace;
        }


     
        /// <summary>
        /// Returns the same instance passed in or created, now updated from the controls.
        /// </summary>
        internal AppearanceAbstractTreeItem GenAppearanceAbstractTreeItem()
        {
            UpdateAppearanceInfByControls();

            return _appearanceAbstractItem;
        }

        /// <summary>
        /// Out-of-range values are clamped to the control limits, because NumericUpDown throws on
        /// them. With Minimum 1, a 0 becomes 1.
        /// </summary>
        public int SelectedGridRowCount
        {
            get
            {
                return (int)ndRowCount.Value;
            }
            set
            {
                if (value < ndRowCount.Minimum)
                {
                    value = (int)ndRowCount.Minimum;
                }
                else if (value > ndRowCount.Maximum)
                {
                    value = (int)ndRowCount.Maximum;
                }
                ndRowCount.Value = value;
            }
        }

        public int SelectedGridColumCount
        {
            get
            {
                return (int)ndColumCount.Value;
            }
            set
            {
                if (value < ndColumCount.Minimum)
                {
                    value = (int)ndColumCount.Minimum;
                }
                else if (value > ndColumCount.Maximum)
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

    
        private void textAppearanceEditControl1_Click(object sender, EventArgs e)
        {
          
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabControl_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            UpdatePageLabel();
        }

        /// <summary>
        /// Shows the selected tab's text as the page heading; called on load and on tab change.
        /// </summary>
        protected virtual void UpdatePageLabel()
        {
            labelPageTitle.Text = SelectedTabPage().Text;
        }

        protected virtual TabPage SelectedTabPage()
        {
           return tabControl.TabPages[tabControl.SelectedIndex];
        }

        private void CallTreeItemAppearanceForm_Load(object sender, EventArgs e)
        {
            UpdatePageLabel();
        }

       

    }
}
