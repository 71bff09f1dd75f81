/*
 * Maps three image settings onto designer-built controls: a three-state check box for
 * ShowingImageOption, a SelectingDockGrid for the dock, and a numeric box for the inner space. The
 * properties read and write these controls directly and hold no state of their own.
 */
using System.Windows.Forms;
using SpeedDial.DataValue;

namespace SpeedDial.Controls
{
    /// <summary>
    /// Edits how a tile shows its image: whether it shows (the third state of the box takes it
    /// from the parent), its dock and the inner space around it.
    /// </summary>
    public class ImageAppearanceEditControl : UserControl
    {
        private CheckBox cbShowImage;
        private Label labelAlign;
        private SelectingDockGrid selectingDockControl;
        private Label labelInnerSpace;
        private NumericUpDown nmInnerSpace;

        public ImageAppearanceEditControl()
        {
            InitializeComponent();
        }

        public Dock SelectedImageDock
        {
            get { return selectingDockControl.SelectedDock; }
            set { selectingDockControl.SelectedDock = value; }
        }

        public ShowingImageOption SelectedImageOption
        {
            get
            {
                // The indeterminate state is tested first because the platform check box also
                // reports Checked as true when it is indeterminate.
                if (cbShowImage.CheckState == CheckState.Indeterminate)
                {
                    return ShowingImageOption.Parent;
                }
                return cbShowImage.Checked ? ShowingImageOption.Show : ShowingImageOption.DontShowAlways;
            }
            set
            {
                if (value == ShowingImageOption.Parent)
                {
                    cbShowImage.CheckState = CheckState.Indeterminate;
                }
                else
                {
                    // Any value other than Show or Parent, including DontShowAlways, unchecks the
                    // box.
                    cbShowImage.CheckState = value == ShowingImageOption.Show ? CheckState.Checked : CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Throws outside 0 to 100.
        /// </summary>
        public int SelectedImageInnerSpace
        {
            get { return (int)nmInnerSpace.Value; }
            // No range is set in InitializeComponent, so NumericUpDown's default range of 0 to 100
            // applies.
            set { nmInnerSpace.Value = value; }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.cbShowImage = new System.Windows.Forms.CheckBox();
            this.labelAlign = new System.Windows.Forms.Label();
            this.selectingDockControl = new SpeedDial.Controls.SelectingDockGrid();
            this.labelInnerSpace = new System.Windows.Forms.Label();
            this.nmInnerSpace = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            //
            // cbShowImage
            //
            this.cbShowImage.Location = new System.Drawing.Point(3, 1);
            this.cbShowImage.Name = "cbShowImage";
            this.cbShowImage.Size = new System.Drawing.Size(229, 20);
            this.cbShowImage.Text = "Show image";
            this.cbShowImage.ThreeState = true;
            //
            // labelAlign
            //
            this.labelAlign.Location = new System.Drawing.Point(8, 27);
            this.labelAlign.Name = "labelAlign";
            this.labelAlign.Size = new System.Drawing.Size(108, 18);
            this.labelAlign.Text = "Align:";
            //
            // selectingDockControl
            //
            this.selectingDockControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectingDockControl.BackColor = System.Drawing.Color.Transparent;
            this.selectingDockControl.Location = new System.Drawing.Point(122, 27);
            this.selectingDockControl.Name = "selectingDockControl";
            this.selectingDockControl.Size = new System.Drawing.Size(72, 49);
            //
            // labelInnerSpace
            //
            this.labelInnerSpace.Location = new System.Drawing.Point(8, 45);
            this.labelInnerSpace.Name = "labelInnerSpace";
            this.labelInnerSpace.Size = new System.Drawing.Size(108, 18);
            this.labelInnerSpace.Text = "Inner Space:";
            //
            // nmInnerSpace
            //
            this.nmInnerSpace.Location = new System.Drawing.Point(8, 63);
            this.nmInnerSpace.Name = "nmInnerSpace";
            this.nmInnerSpace.Size = new System.Drawing.Size(88, 22);
            //
            // ImageAppearanceEditControl
            //
            this.Controls.Add(this.cbShowImage);
            this.Controls.Add(this.labelAlign);
            this.Controls.Add(this.selectingDockControl);
            this.Controls.Add(this.labelInnerSpace);
            this.Controls.Add(this.nmInnerSpace);
            this.Name = "ImageAppearanceEditControl";
            this.Size = new System.Drawing.Size(235, 86);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
