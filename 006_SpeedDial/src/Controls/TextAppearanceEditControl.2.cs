using System;
using SpeedDial.DataValue;
using System.Windows.Forms;
using System.Drawing;

namespace SpeedDial.Controls
{
    public partial class TextAppearanceEditControl : UserControl
    {
        FontInfo _selectedFontInfo;

        public TextAppearanceEditControl()
        {
            InitializeComponent();
            // The SelectedFontInfo getter writes into this instance, so it starts as a clone
            // rather than FontInfo.Empty itself.
            _selectedFontInfo = FontInfo.Empty.Clone() as FontInfo;
            initTextOption();
        }

        private void initTextOption()
        {
        }

        public string ByDefaultString
        {
            get
            {
                return fontEditControl.ByDefaultObj as string;
            }

            set
            {
                fontEditControl.ByDefaultObj = value;
            }
        }

        protected void SelectByDock(Dock dock, ComboBox comboBox)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                // Each item's text is looked up as a Dock. If several items match, the last one
                // wins; if none match, the selection is left as it was.
                Dock itemDock = DockList.Container[(String)comboBox.Items[i]];
                if (itemDock == dock)
                    comboBox.SelectedIndex = i;
            }
        }

        protected void SelectTextOption(ShowingTextOption showingTextOption)
        {
            // Any option other than DontShowAlways checks the box. Reading back gives only
            // ShowAlways or DontShowAlways, so other values do not round-trip.
            cbShow.Checked = !(showingTextOption ==
                ShowingTextOption.DontShowAlways);
        }

        protected ShowingTextOption GetSelectedTextOption()
        {
            if (cbShow.Checked)
                return ShowingTextOption.ShowAlways;
            return ShowingTextOption.DontShowAlways;
        }

        public Dock SelectedTextDock
        {
            get
            {
                return selectingDockControl.SelectedDock;
            }
            set
            {
                selectingDockControl.SelectedDock = value;
            }
        }

        public ShowingTextOption SelectedTextOption
        {
            get
            {
                return GetSelectedTextOption();
            }

            set
            {
                SelectTextOption(value);
            }
        }

        public FontInfo SelectedFontInfo
        {
            get
            {
                // With the default-font box checked, FontInfo.Empty is returned and the editor's
                // values are ignored. Otherwise the same instance is refilled and returned on
                // every call.
                if (cbDefaultFont.Checked)
                    return FontInfo.Empty;
                _selectedFontInfo.FamilyName = fontEditControl.SelectedFontFamily;
                _selectedFontInfo.FontStyle = fontEditControl.SelectedFontStyle;
                _selectedFontInfo.Size = fontEditControl.SelectedSize;
                return _selectedFontInfo;
            }
        }

        public int SelectedTextInnerSpace
        {
            get
            {
                // The decimal is cast to int. The setter throws if the value lies outside the
                // control's Minimum..Maximum range.
                return (int)nmInnerSpace.Value;
            }
            set
            {
                nmInnerSpace.Value = value;
            }
        }

        public void AssignToFontInfo(FontInfo fontInfo)
        {
            // Setting the box can fire CheckStateChanged, which disables the editor for an empty
            // font. The editor is still filled, so unchecking the box shows these values.
            this.cbDefaultFont.Checked = fontInfo.IsEmpty;
            _selectedFontInfo.AssignTo(fontInfo);
            fontEditControl.SelectedFontFamily = _selectedFontInfo.FamilyName;
            fontEditControl.SelectedFontStyle = _selectedFontInfo.FontStyle;
            fontEditControl.SelectedSize = _selectedFontInfo.Size;
        }

        private void cbDefaultFont_CheckStateChanged(object sender, EventArgs e)
        {
            // The font editor can be edited only while a custom font is chosen.
            fontEditControl.Enabled = !cbDefaultFont.Checked;
        }

        private void TextAppearanceEditControl_Click(object sender, EventArgs e)
        {

        }
    }
}
