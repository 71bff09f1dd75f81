/*
 * A user control that edits how an item's text is shown: whether it is always visible, where it
 * docks through the dock grid, its inner spacing and its font. Font values live in a private
 * FontInfo that AssignToFontInfo loads into the font editor and that SelectedFontInfo fills back
 * from the editor. While "Font by default" is checked, SelectedFontInfo returns FontInfo.Empty and
 * the check-state handler keeps the font editor disabled.
 */
using System;
using System.Windows.Forms;
using SpeedDial.DataValue;

namespace SpeedDial.Controls
{
    public partial class TextAppearanceEditControl : UserControl
    {
        public TextAppearanceEditControl()
        {
            InitializeComponent();
            // The control keeps its own FontInfo, taken from FontInfo.Empty through Clone, and
            // both SelectedFontInfo and AssignToFontInfo then write into that object in place.
            _selectedFontInfo = FontInfo.Empty.Clone() as FontInfo;
            initTextOption();
        }

        private void initTextOption()
        {
        }

        public string ByDefaultString {
            get {
                return fontEditControl.ByDefaultObj as string;
            }
            set {
                fontEditControl.ByDefaultObj = value;
            }
        }

        /// <summary>
        /// Each item must be a string key of DockList.Container. Every item is checked, so the last
        /// match wins, and if none matches, SelectedIndex is left as it was.
        /// </summary>
        protected void SelectByDock(Dock dock, ComboBox comboBox) {
            for (int i=0;i<comboBox.Items.Count;i++) {
                Dock d = DockList.Container[(string)comboBox.Items[i]];
                if (d == dock) comboBox.SelectedIndex = i;
            }
        }

        protected void SelectTextOption(ShowingTextOption showingTextOption) {
            // Any option other than DontShowAlways checks the box, so reading SelectedTextOption
            // back yields only ShowAlways or DontShowAlways.
            cbShow.Checked = (showingTextOption != ShowingTextOption.DontShowAlways);
        }

        protected ShowingTextOption GetSelectedTextOption() {
                if (cbShow.Checked) return ShowingTextOption.ShowAlways;
                else return ShowingTextOption.DontShowAlways;
        }

        public Dock SelectedTextDock {
            get {
                return selectingDockControl.SelectedDock; 
            }
            set { selectingDockControl.SelectedDock = value; }
        }

        public ShowingTextOption SelectedTextOption {
            get { return GetSelectedTextOption(); }
            set { SelectTextOption(value); }
        }

        /// <summary>
        /// The same _selectedFontInfo object is overwritten and returned on every call, so a caller
        /// holding an earlier result sees it change.
        /// </summary>
        public FontInfo SelectedFontInfo {
            get {
                if (cbDefaultFont.Checked)
                    return FontInfo.Empty;
                _selectedFontInfo.FamilyName    = fontEditControl.SelectedFontFamily;
                _selectedFontInfo.FontStyle = fontEditControl.SelectedFontStyle;
                _selectedFontInfo.Size = fontEditControl.SelectedSize;    
                
                return _selectedFontInfo;
            }
        }

        public int SelectedTextInnerSpace {
            // NumericUpDown.Value is a decimal, so the cast drops any fraction. Setting a value
            // outside the control's Minimum..Maximum throws ArgumentOutOfRangeException.
            get { return (int)nmInnerSpace.Value; }
            set { nmInnerSpace.Value = value; }
        }

        public void AssignToFontInfo(FontInfo fontInfo) {
            // Setting Checked raises CheckStateChanged, which enables or disables the font editor
            // before its values are loaded.
            cbDefaultFont.Checked = fontInfo.IsEmpty;
            // The editor is still filled, so unchecking the box shows these values.
            _selectedFontInfo.AssignTo(fontInfo);
            fontEditControl.SelectedFontFamily = _selectedFontInfo.FamilyName;
            fontEditControl.SelectedFontStyle = _selectedFontInfo.FontStyle;
            fontEditControl.SelectedSize = _selectedFontInfo.Size;
        }

        private FontInfo _selectedFontInfo;

        private void cbDefaultFont_CheckStateChanged(object sender, EventArgs e)
        {
            // The font editor is usable only while the default font is not chosen.
            fontEditControl.Enabled = !this.cbDefaultFont.Checked;
        }

        private void TextAppearanceEditControl_Click(object sender, EventArgs e)
        {

        }
    }
}
