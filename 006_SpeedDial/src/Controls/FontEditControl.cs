/*
 * Lets a user pick a font family, a size and bold, italic and underline flags, and exposes the
 * choice through properties. When the default-item option is on, both combo boxes share one
 * placeholder object at index 0, and selecting it means no explicit choice. For size, that choice
 * is marked by -1. Style bits sit in a field that is rebuilt from the three buttons on each click
 * and on each read, while setters push values back into the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpeedDial.Controls
{
    public class FontEditControl : UserControl
    {
        /// <summary>
        /// Only Bold, Italic and Underline are synced with the buttons, so other bits passed to
        /// SelectedFontStyle, such as Strikeout, survive a read.
        /// </summary>
        protected FontStyle _selectedFontStyle;
        /// <summary>
        /// Holds the last size picked from the list or set by code; -1 marks the placeholder entry.
        /// </summary>
        protected float _selectedFontSize;
        private IContainer components;
        private Label labelFamily;
        private ComboBox cbFontFamily;
        private Label labelSize;
        private ComboBox cbFontSize;
        private SmartControls.MyButton btnBold;
        private SmartControls.MyButton btnItalic;
        private SmartControls.MyButton btnUnderline;
        public object ByDefaultObj
        {
            get
            {
                return byDefaultObj;
            }
            set
            {
                byDefaultObj = value;
                // While disabled, the new object is only stored, and it gets inserted on the next
                // enable.
                if (EnableDefaultItem)
                {
                    UpdateDefaultItems();
                }
            }
        }
        protected bool _enableDefaultItem = true;
        /// <summary>
        /// One object is inserted into both lists, and RemoveDefaultItems finds it by this same
        /// reference.
        /// </summary>
        private object byDefaultObj = "By Default";

        public FontEditControl()
        {
            InitializeComponent();
            this.cbFontFamily.Items.Add(FontFamily.GenericMonospace.Name);
            this.cbFontFamily.Items.Add(FontFamily.GenericSansSerif.Name);
            this.cbFontFamily.Items.Add(FontFamily.GenericSerif.Name);
            this.cbFontFamily.SelectedIndex = 0;
            // Sizes 4 through 49, 46 entries, stored as ints, so the index handler parses their
            // text.
            for (int i = 4; i < 50; i++)
            {
                this.cbFontSize.Items.Add(i);
            }
            this.cbFontSize.SelectedIndex = 0;
            // Field initializers have already set the flag to true, so a new control starts with
            // the placeholder inserted.
            if(EnableDefaultItem)
            {
                AddDefaultItems();
            }
        }

        protected void AddDefaultItems()
        {
            if (!EnableDefaultItem)
            {
                return;
            }
            this.cbFontFamily.Items.Insert(0, byDefaultObj);
            this.cbFontSize.Items.Insert(0, byDefaultObj);
        }

        private void UpdateDefaultItems()
        {
            if (!EnableDefaultItem)
            {
                return;
            }
            this.cbFontFamily.Items[0] = byDefaultObj;
            this.cbFontSize.Items[0] = byDefaultObj;
            
        }

        protected void RemoveDefaultItems()
        {
            if (EnableDefaultItem)
            {
                return;
            }
            // Each list is searched by the stored reference and left alone if it no longer holds
            // it.
            if (this.cbFontFamily.Items.IndexOf(byDefaultObj) > -1)
            {
                this.cbFontFamily.Items.Remove(byDefaultObj);
            }
            if (this.cbFontSize.Items.IndexOf(byDefaultObj) > -1)
            {
                this.cbFontSize.Items.Remove(byDefaultObj);
            }
        }

        public string SelectedFontFamily
        {
            // With the placeholder selected, this returns its text, "By Default" unless
            // ByDefaultObj was replaced.
            get { return this.cbFontFamily.Text; }
            set
            {
                // Null or empty selects index 0, which is the placeholder when enabled and
                // otherwise the first generic family name.
                if (string.IsNullOrEmpty(value))
                {
                    this.cbFontFamily.SelectedIndex = 0;
                }
                else
                {
                    this.cbFontFamily.Text = value;
                }
            }
        }
        public FontStyle SelectedFontStyle
        {
            get
            {
                // The buttons are read first, so the result matches their checked state even if no
                // click handler ran.
                UpdateSelectedFontStyle();
                return _selectedFontStyle;
            }
            set
            {
                _selectedFontStyle = value;
                UpdateFontStyleControls();
            }
        }
        public float SelectedSize
        {
            get
            {
                // While typing, SelectedItem can be null, and Convert.ToString(null) gives an
                // empty string, so typing 13.5 returns 13.5f; text that matches the selected entry
                // or fails to parse falls back to the field.
                float typedSize;
                // A size typed into the box, not picked from the list, counts as well.
                if (cbFontSize.Text != Convert.ToString(cbFontSize.SelectedItem) &&
                    float.TryParse(cbFontSize.Text, out typedSize))
                {
                    return typedSize;
                }
                return _selectedFontSize;
            }
            set
            {
                _selectedFontSize = value;
                UpdateFontSizeControls();
            }
        }
        private void UpdateFontSizeControls()
        {
            // Setting -1 selects index 0, which restores the placeholder when it exists.
            if (_selectedFontSize > 0f)
            {
                this.cbFontSize.Text = _selectedFontSize.ToString();
            }
            else
            {
                this.cbFontSize.SelectedIndex = 0;
            }
        }
        private void UpdateFontStyleControls()
        {
            this.btnBold.Checked = (_selectedFontStyle & FontStyle.Bold) == FontStyle.Bold;
            this.btnItalic.Checked = (_selectedFontStyle & FontStyle.Italic) == FontStyle.Italic;
            this.btnUnderline.Checked = (_selectedFontStyle & FontStyle.Underline) == FontStyle.Underline;
        }
        private void UpdateSelectedFontStyle()
        {
            // Each bit is set or cleared from its own button, and bits without a button are
            // untouched.
            if (this.btnBold.Checked)
            {
                _selectedFontStyle |= FontStyle.Bold;
            }
            else
            {
                _selectedFontStyle &= (~FontStyle.Bold);
            }

            if (this.btnItalic.Checked)
            {
                _selectedFontStyle |= FontStyle.Italic;
            }
            else
            {
                _selectedFontStyle &= (~FontStyle.Italic);
            }

            if (this.btnUnderline.Checked)
            {
                _selectedFontStyle |= FontStyle.Underline;
            }
            else
            {
                _selectedFontStyle &= (~FontStyle.Underline);
            }
        }

        /// <summary>
        /// Wired to each button's Click, so the field tracks the buttons between reads.
        /// </summary>
        private void cbStyle_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateSelectedFontStyle();
        }
        private void cbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With the default item, index 0 maps to -1, the "by default" marker. Any other entry
            // is parsed from its text, so "12" gives 12f.
            if (this.cbFontSize.SelectedIndex > (EnableDefaultItem ? 0 : -1))
            {
                _selectedFontSize = float.Parse(cbFontSize.Text);
            }
            else
            {
                _selectedFontSize = -1;
            }
        }
        [DefaultValue(true)]
        public bool EnableDefaultItem
        {
            set
            {
                // The early return keeps the placeholder from being inserted twice.
                if (_enableDefaultItem == value)
                {
                    return;
                }
                _enableDefaultItem = value;
                // Only a change of value inserts or removes the entry at index 0.
                if (_enableDefaultItem)
                {
                    AddDefaultItems();
                }
                else
                {
                    RemoveDefaultItems();
                }
            }
            get
            {
                return _enableDefaultItem;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The three buttons were registered with components when created, so disposing it
            // releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The size box uses DropDown style so a size can be typed, which is the case SelectedSize
        /// parses. All three buttons send Click to the one style handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FontEditControl));
            StringFormat boldFormat = new StringFormat();
            StringFormat italicFormat = new StringFormat();
            StringFormat underlineFormat = new StringFormat();
            this.labelFamily = new Label();
            this.cbFontFamily = new ComboBox();
            this.labelSize = new Label();
            this.cbFontSize = new ComboBox();
            this.btnBold = new SmartControls.MyButton(this.components);
            this.btnItalic = new SmartControls.MyButton(this.components);
            this.btnUnderline = new SmartControls.MyButton(this.components);
            this.SuspendLayout();
            // 
            // labelFamily
            // 
            this.labelFamily.Location = new Point(4, 6);
            this.labelFamily.Name = "labelFamily";
            this.labelFamily.Size = new Size(58, 20);
            this.labelFamily.Text = "Family:";
            // 
            // cbFontFamily
            // 
            this.cbFontFamily.Location = new Point(57, 3);
            this.cbFontFamily.Name = "cbFontFamily";
            this.cbFontFamily.Size = new Size(143, 22);
            this.cbFontFamily.TabIndex = 1;
            // 
            // labelSize
            // 
            this.labelSize.Location = new Point(4, 37);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new Size(48, 20);
            this.labelSize.Text = "Size:";
            // 
            // cbFontSize
            // 
            this.cbFontSize.DropDownStyle = ComboBoxStyle.DropDown;
            this.cbFontSize.Location = new Point(57, 34);
            this.cbFontSize.Name = "cbFontSize";
            this.cbFontSize.Size = new Size(69, 22);
            this.cbFontSize.TabIndex = 4;
            this.cbFontSize.SelectedIndexChanged += new EventHandler(this.cbFontSize_SelectedIndexChanged);
            // 
            // btnBold
            // 
            this.btnBold.BordurColor = Color.Empty;
            this.btnBold.BordurHeight = 0;
            this.btnBold.CheckColor = Color.Empty;
            this.btnBold.Checked = false;
            this.btnBold.CheckImage = (Image)resources.GetObject("btnBold.CheckImage");
            this.btnBold.Fixed = true;
            this.btnBold.Image = (Image)resources.GetObject("btnBold.Image");
            this.btnBold.Location = new Point(135, 34);
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new Size(23, 22);
            this.btnBold.TabIndex = 10;
            this.btnBold.TextAlignment = StringAlignment.Center;
            boldFormat.Alignment = StringAlignment.Center;
            boldFormat.LineAlignment = StringAlignment.Far;
            this.btnBold.TextFormat = boldFormat;
            this.btnBold.TextLineAlignment = StringAlignment.Far;
            this.btnBold.UnCheckColor = Color.Empty;
            this.btnBold.Click += new EventHandler(this.cbStyle_CheckStateChanged);
            // 
            // btnItalic
            // 
            this.btnItalic.BordurColor = Color.Empty;
            this.btnItalic.BordurHeight = 0;
            this.btnItalic.CheckColor = Color.Empty;
            this.btnItalic.Checked = false;
            this.btnItalic.CheckImage = (Image)resources.GetObject("btnItalic.CheckImage");
            this.btnItalic.Fixed = true;
            this.btnItalic.Image = (Image)resources.GetObject("btnItalic.Image");
            this.btnItalic.Location = new Point(158, 34);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new Size(23, 22);
            this.btnItalic.TabIndex = 11;
            this.btnItalic.TextAlignment = StringAlignment.Center;
            italicFormat.Alignment = StringAlignment.Center;
            italicFormat.LineAlignment = StringAlignment.Far;
            this.btnItalic.TextFormat = italicFormat;
            this.btnItalic.TextLineAlignment = StringAlignment.Far;
            this.btnItalic.UnCheckColor = Color.Empty;
            this.btnItalic.Click += new EventHandler(this.cbStyle_CheckStateChanged);
            // 
            // btnUnderline
            // 
            this.btnUnderline.BordurColor = Color.Empty;
            this.btnUnderline.BordurHeight = 0;
            this.btnUnderline.CheckColor = Color.Empty;
            this.btnUnderline.Checked = false;
            this.btnUnderline.CheckImage = (Image)resources.GetObject("btnUnderline.CheckImage");
            this.btnUnderline.Fixed = true;
            this.btnUnderline.Image = (Image)resources.GetObject("btnUnderline.Image");
            this.btnUnderline.Location = new Point(181, 34);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new Size(23, 22);
            this.btnUnderline.TabIndex = 12;
            this.btnUnderline.TextAlignment = StringAlignment.Center;
            underlineFormat.Alignment = StringAlignment.Center;
            underlineFormat.LineAlignment = StringAlignment.Far;
            this.btnUnderline.TextFormat = underlineFormat;
            this.btnUnderline.TextLineAlignment = StringAlignment.Far;
            this.btnUnderline.UnCheckColor = Color.Empty;
            this.btnUnderline.Click += new EventHandler(this.cbStyle_CheckStateChanged);
            // 
            // FontEditControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.btnUnderline);
            this.Controls.Add(this.btnItalic);
            this.Controls.Add(this.btnBold);
            this.Controls.Add(this.cbFontSize);
            this.Controls.Add(this.cbFontFamily);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.labelFamily);
            this.Name = "FontEditControl";
            this.Size = new Size(210, 65);
            this.ResumeLayout(false);
        }
    }
}
