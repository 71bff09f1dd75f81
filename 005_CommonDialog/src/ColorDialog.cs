/*
 * Builds thirty colour swatches in a six-column grid, a preview strip and three number fields for
 * values from 0 to 255, and keeps them all in step through the SelectedColor setter. A swatch
 * click or a number change sets SelectedColor, which updates the preview and the fields. The
 * updating flag stops those field writes from feeding back into a second set. The menu items only
 * set DialogResult, so SelectedColor holds the last colour picked however the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonDialog
{
    /// <summary>
    /// Picks a colour: a tap on a swatch of the palette, or its red, green and blue parts. OK gives
    /// the colour in SelectedColor.
    /// </summary>
    public class ColorDialog : Form
    {
        /// <summary>
        /// Thirty colours fill five rows of six swatches.
        /// </summary>
        private static readonly Color[] palette =
        {
            Color.Black, Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.White,
            Color.Maroon, Color.Red, Color.OrangeRed, Color.Orange, Color.Gold, Color.Yellow,
            Color.DarkGreen, Color.Green, Color.Lime, Color.YellowGreen, Color.Olive, Color.Teal,
            Color.Navy, Color.Blue, Color.DeepSkyBlue, Color.Cyan, Color.SteelBlue, Color.SlateBlue,
            Color.Purple, Color.Magenta, Color.HotPink, Color.Pink, Color.Brown, Color.Tan
        };

        private MainMenu mainMenu;
        private MenuItem menuItemCancel;
        private MenuItem menuItemOk;
        private Panel panelPreview;
        private NumericUpDown numRed;
        private NumericUpDown numGreen;
        private NumericUpDown numBlue;
        private Color selectedColor;
        private bool updating;

        public ColorDialog(Color color)
        {
            // The controls must exist before the setter runs, since it writes to the preview and
            // the fields.
            InitializeComponent();
            SelectedColor = color;
        }

        /// <summary>
        /// Swatch i sits at column i % 6 and row i / 6, so swatch 7 is at (44, 30); the last row
        /// ends at 124, just above the preview at 130.
        /// </summary>
        private void InitializeComponent()
        {
            mainMenu = new MainMenu();
            menuItemCancel = new MenuItem("Cancel", menuItemCancel_Click);
            menuItemOk = new MenuItem("OK", menuItemOk_Click);
            mainMenu.MenuItems.Add(menuItemCancel);
            mainMenu.MenuItems.Add(menuItemOk);
            ClientSize = new Size(240, 268);

            for (int i = 0; i < palette.Length; i++)
            {
                Button swatch = new Button();
                swatch.Name = "swatch" + i;
                swatch.BackColor = palette[i];
                swatch.FlatStyle = FlatStyle.Flat;
                swatch.Location = new Point(6 + (i % 6) * 38, 6 + (i / 6) * 24);
                swatch.Size = new Size(36, 22);
                swatch.Click += swatch_Click;
                Controls.Add(swatch);
            }

            panelPreview = new Panel();
            panelPreview.BorderStyle = BorderStyle.FixedSingle;
            panelPreview.Location = new Point(6, 130);
            panelPreview.Size = new Size(226, 24);
            Controls.Add(panelPreview);

            AddPart("labelRed", "Red:", 160, out numRed);
            AddPart("labelGreen", "Green:", 186, out numGreen);
            AddPart("labelBlue", "Blue:", 212, out numBlue);

            AutoScroll = true;
            Menu = mainMenu;
            MinimizeBox = false;
            Name = "ColorDialog";
            Text = "Color";
        }

        private void AddPart(string name, string text, int top, out NumericUpDown part)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.Location = new Point(6, top + 2);
            label.Size = new Size(90, 20);
            Controls.Add(label);

            part = new NumericUpDown();
            // Minimum keeps its default of 0, so each field covers the 0 to 255 range of one
            // colour part.
            part.Maximum = 255;
            part.Location = new Point(100, top);
            part.Size = new Size(70, 21);
            part.ValueChanged += part_ValueChanged;
            Controls.Add(part);
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            private set
            {
                selectedColor = value;
                panelPreview.BackColor = value;
                // Raised while the fields are written, so part_ValueChanged skips them; without
                // it, setting red would rebuild the colour from the still-old green and blue.
                updating = true;
                numRed.Value = value.R;
                numGreen.Value = value.G;
                numBlue.Value = value.B;
                updating = false;
            }
        }

        private void swatch_Click(object sender, EventArgs e)
        {
            // The swatch's own back colour is the colour picked.
            SelectedColor = ((Button)sender).BackColor;
        }

        private void part_ValueChanged(object sender, EventArgs e)
        {
            if (!updating)
            {
                // Builds an opaque colour from the three fields, so a named palette colour such as
                // Red becomes the plain value 255, 0, 0.
                SelectedColor = Color.FromArgb((int)numRed.Value, (int)numGreen.Value, (int)numBlue.Value);
            }
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
