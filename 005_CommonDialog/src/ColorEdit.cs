/*
 * Shows a colour as the background of a button that fills the control, so SelectedColor reads and
 * writes that button's BackColor directly. A click opens a colour dialog that starts at the
 * current colour, and the pick is stored back only when the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonDialog
{
    /// <summary>
    /// A colour swatch: a tap opens the colour dialog, and the colour chosen there becomes
    /// SelectedColor.
    /// </summary>
    public class ColorEdit : UserControl
    {
        private Button swatch;

        public ColorEdit()
        {
            swatch = new Button();
            swatch.Dock = DockStyle.Fill;
            swatch.FlatStyle = FlatStyle.Flat;
            swatch.Click += swatch_Click;
            // The 2-pixel padding leaves a thin border of the control's own background around the
            // docked button.
            Padding = new Padding(2);
            Controls.Add(swatch);
        }

        public Color SelectedColor
        {
            get { return swatch.BackColor; }
            set { swatch.BackColor = value; }
        }

        private void swatch_Click(object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog(SelectedColor))
            {
                // Cancel or any other result leaves SelectedColor as it was.
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    SelectedColor = colorDialog.SelectedColor;
                }
            }
        }
    }
}
