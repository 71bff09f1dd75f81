using System;
using System.Windows.Forms;
using SpeedDial.DataValue;

namespace SpeedDial.Controls
{
    public partial class ApereanceEditControl : UserControl 
    {
        protected AppearanceAbstractTreeItem _appearance;

        bool _hasChanged;

        public bool HasChangedAppearance
        {
            get
            {
                return true;
            }
        }

        public ApereanceEditControl()
        {
            InitializeComponent();
            // Starting from a fresh default item means _appearance is set before any caller
            // assigns one.
            AssignToApearance(new AppearanceAbstractTreeItem());
            _hasChanged = false;
        }

        public AppearanceAbstractTreeItem GenAppearanceAbstractTreeItem()
        {
            // The control's own instance is returned after the current selections are copied into
            // it. Later calls overwrite that same object, so a caller holding it sees those
            // changes.
            UpdateApeareanceByCtrl();
            return _appearance;
        }

        private void UpdateApeareanceByCtrl()
        {
            _appearance.TargetImageDock = imageAppearanceEditControl.SelectedImageDock;
            _appearance.TargetImageOption = imageAppearanceEditControl.SelectedImageOption;
            _appearance.ImageInnerSpace = imageAppearanceEditControl.SelectedImageInnerSpace;
            _appearance.TargetTextDock = textAppearanceEditControl.SelectedTextDock;
            _appearance.TargetTextOption = textAppearanceEditControl.SelectedTextOption;
            _appearance.TextInnerSpace = textAppearanceEditControl.SelectedTextInnerSpace;
            _appearance.FontInfo.AssignTo(textAppearanceEditControl.SelectedFontInfo);
        }

        public void AssignToApearance(AppearanceAbstractTreeItem item)
        {
            // A clone is kept rather than the caller's item, while the controls are filled from
            // item itself.
            _appearance = item.Clone() as AppearanceAbstractTreeItem;          
            imageAppearanceEditControl.SelectedImageDock = item.TargetImageDock;
            imageAppearanceEditControl.SelectedImageOption = item.TargetImageOption;
            imageAppearanceEditControl.SelectedImageInnerSpace = item.ImageInnerSpace;
            textAppearanceEditControl.SelectedTextDock = item.TargetTextDock;
            textAppearanceEditControl.SelectedTextOption = item.TargetTextOption;
            textAppearanceEditControl.SelectedTextInnerSpace = item.TextInnerSpace;
            // The font goes last. AssignToFontInfo also sets the default-font box from whether the
            // font is empty.
            textAppearanceEditControl.AssignToFontInfo(item.FontInfo);
        }

        private void label2_ParentChanged(object sender, EventArgs e)
        {

        }

        private void label3_ParentChanged(object sender, EventArgs e)
        {

        }

        private void label10_ParentChanged(object sender, EventArgs e)
        {

        }

        private void cbDock_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void cbShowImage_SelectedIndexChanged(object sender, EventArgs e)
        {

        }        
    }
}
