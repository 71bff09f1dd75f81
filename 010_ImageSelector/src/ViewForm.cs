/*
 * Shows a preview bitmap at its own size, centred in a picture box that fills the form. The OK and
 * Cancel menu items only set DialogResult, which closes the form when it is shown modally.
 * Disposing the form also disposes the bitmap it was given, so the caller hands it over.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Image_Selector
{
    /// <summary>
    /// The preview of the framed picture, at its own size. OK ends with DialogResult.OK, Cancel
    /// with Cancel. The form owns the picture and disposes it.
    /// </summary>
    internal class ViewForm : Form
    {
        private PictureBox pictureBox;
        private MainMenu mainMenu;
        private MenuItem menuItemCancel;
        private MenuItem menuItemOk;

        public ViewForm(Bitmap preview)
        {
            InitializeComponent();
            // This must come after InitializeComponent, because pictureBox is created there.
            pictureBox.Image = preview;
        }

        private void InitializeComponent()
        {
            this.pictureBox = new PictureBox();
            this.mainMenu = new MainMenu();
            this.menuItemCancel = new MenuItem();
            this.menuItemOk = new MenuItem();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemCancel);
            this.mainMenu.MenuItems.Add(this.menuItemOk);
            this.menuItemCancel.Text = "Cancel";
            this.menuItemCancel.Click += new EventHandler(this.menuItemCancel_Click);
            this.menuItemOk.Text = "OK";
            this.menuItemOk.Click += new EventHandler(this.menuItemOk_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = DockStyle.Fill;
            this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // ViewForm
            // 
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.pictureBox);
            this.Menu = this.mainMenu;
            this.Text = "Preview";
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // The null check covers a form built with a null preview.
            if (disposing && pictureBox.Image != null)
                pictureBox.Image.Dispose();
            base.Dispose(disposing);
        }
    }
}
