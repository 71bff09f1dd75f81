using System.Drawing;
using System.Windows.Forms;

namespace CommonDialog
{
    /// <summary>
    /// The title strip of a dialog page: its caption in bold over an orange line. The caption is
    /// also the panel's Text, so a translation by the panel's name sets it.
    /// </summary>
    public class StandartFooterPanel : Panel
    {
        private Label label;
        private Panel line;

        public StandartFooterPanel()
        {
            label = new Label();
            label.Dock = DockStyle.Fill;
            label.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            label.ForeColor = Color.FromArgb(255, 127, 0);
            label.TextAlign = ContentAlignment.MiddleLeft;

            line = new Panel();
            line.Dock = DockStyle.Bottom;
            line.Height = 2;
            line.BackColor = Color.FromArgb(255, 127, 0);

            Controls.Add(label);
            Controls.Add(line);
        }

        public string LabelText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public override string Text
        {
            get { return LabelText; }
            set { LabelText = value; }
        }
    }
}
