/*
 * Lets a user edit an appearance record through two child editors, one for image settings and one
 * for text settings. AssignToApearance keeps a clone of the given item and copies its image dock,
 * option and inner space, text dock, option and inner space, and font info into the editors.
 * GenAppearanceAbstractTreeItem writes the editors' current selections back into that clone and
 * returns it. The constructor loads a fresh default appearance, so a clone exists before any
 * caller assigns one.
 */
using System;
using System.Windows.Forms;
using SpeedDial.DataValue;

namespace SpeedDial.Controls {
    public partial class ApereanceEditControl : UserControl {
        protected AppearanceAbstractTreeItem _appearance;
        private bool _hasChanged;

        public bool HasChangedAppearance {
            get {
                return true;
            }
        }

        public ApereanceEditControl() {
            InitializeComponent();
            AssignToApearance(new AppearanceAbstractTreeItem());
            _hasChanged = false;
        }

        /// <summary>
        /// Returns the held clone rather than a new object, so calls made between two assignments
        /// return the same instance, each refreshed from the editors.
        /// </summary>
        public AppearanceAbstractTreeItem GenAppearanceAbstractTreeItem() {
            UpdateApeareanceByCtrl();
            return _appearance;
        }

        private void UpdateApeareanceByCtrl() {
            _appearance.TargetImageDock = imageAppearanceEditControl.SelectedImageDock;
            _appearance.TargetImageOption = imageAppearanceEditControl.SelectedImageOption;
            _appearance.ImageInnerSpace = imageAppearanceEditControl.SelectedImageInnerSpace;
            _appearance.TargetTextDock = textAppearanceEditControl.SelectedTextDock;
            _appearance.TargetTextOption = textAppearanceEditControl.SelectedTextOption;
            _appearance.TextInnerSpace = textAppearanceEditControl.SelectedTextInnerSpace;
            _appearance.FontInfo.AssignTo(textAppearanceEditControl.SelectedFontInfo);
        }

        public void AssignToApearance(AppearanceAbstractTreeItem item) {
            // Works on a clone so that later calls to GenAppearanceAbstractTreeItem write into the
            // copy rather than into item itself; the editors are then filled from item, whose
            // values the clone matches at this point.
            _appearance = item.Clone() as AppearanceAbstractTreeItem;
            imageAppearanceEditControl.SelectedImageDock = item.TargetImageDock;
            imageAppearanceEditControl.SelectedImageOption = item.TargetImageOption;
            imageAppearanceEditControl.SelectedImageInnerSpace = item.ImageInnerSpace;
            textAppearanceEditControl.SelectedTextDock = item.TargetTextDock;
            textAppearanceEditControl.SelectedTextOption = item.TargetTextOption;
            textAppearanceEditControl.SelectedTextInnerSpace = item.TextInnerSpace;
            textAppearanceEditControl.AssignToFontInfo(item.FontInfo);
        }

        private void label2_ParentChanged(object sender, EventArgs e) {
        }

        private void label3_ParentChanged(object sender, EventArgs e) {

        }

        private void label10_ParentChanged(object sender, EventArgs e) {

        }

        private void cbDock_SelectedIndexChanged(object sender, EventArgs e) {

        }

        private void cbShowImage_SelectedIndexChanged(object sender, EventArgs e) {

        }
    }
}
