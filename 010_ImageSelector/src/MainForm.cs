/*
 * Forwards every paint, mouse and menu event of the window to the Selector it was given and holds
 * no picture state itself. The three tool items act as one radio group mirrored into
 * selector.tool. The zoom steps multiply or divide selector.ZoomIs by 1.25 within fixed bounds,
 * and only Cancel sets DialogResult here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;

namespace Image_Selector
{
    /// <summary>
    /// The editor window: the picture in a SmartBox, whose mouse and paint events go to the
    /// Selector. "Menu" picks the tool the mouse drives (frame, pan, zoom), zooms by steps,
    /// rotates, opens another picture or cancels; "OK" shows the preview (Selector.Prew), which
    /// ends the dialog with Yes when the preview is accepted.
    /// </summary>
    internal class MainForm : Form
    {
        private Selector selector;

        public MainForm(Selector selector)
        {
            this.selector = selector;
            // InitializeComponent creates smartBox, so it has to run before the box is handed to
            // the Selector.
            InitializeComponent();
            // The Selector needs the box before Exec loads a picture, which reads its size.
            selector.SetFormElement(smartBox, this);
        }

        #region Windows Form Designer generated code

        private SmartBox smartBox;
        private MainMenu mainMenu;
        private MenuItem menuItemMenu;
        private MenuItem menuItemOpen;
        private MenuItem menuItemFrame;
        private MenuItem menuItemPan;
        private MenuItem menuItemZoom;
        private MenuItem menuItemZoomIn;
        private MenuItem menuItemZoomOut;
        private MenuItem menuItemRotateLeft;
        private MenuItem menuItemRotateRight;
        private MenuItem menuItemCancel;
        private MenuItem menuItemOk;

        private void InitializeComponent()
        {
            this.smartBox = new SmartBox();
            this.mainMenu = new MainMenu();
            this.menuItemMenu = new MenuItem();
            this.menuItemOpen = new MenuItem();
            this.menuItemFrame = new MenuItem();
            this.menuItemPan = new MenuItem();
            this.menuItemZoom = new MenuItem();
            this.menuItemZoomIn = new MenuItem();
            this.menuItemZoomOut = new MenuItem();
            this.menuItemRotateLeft = new MenuItem();
            this.menuItemRotateRight = new MenuItem();
            this.menuItemCancel = new MenuItem();
            this.menuItemOk = new MenuItem();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItemMenu);
            this.mainMenu.MenuItems.Add(this.menuItemOk);
            // 
            // menuItemMenu
            // 
            this.menuItemMenu.Text = "Menu";
            this.menuItemMenu.MenuItems.AddRange(new MenuItem[] {
                this.menuItemOpen, new MenuItem("-"),
                this.menuItemFrame, this.menuItemPan, this.menuItemZoom, new MenuItem("-"),
                this.menuItemZoomIn, this.menuItemZoomOut, new MenuItem("-"),
                this.menuItemRotateLeft, this.menuItemRotateRight, new MenuItem("-"),
                this.menuItemCancel });
            this.menuItemOpen.Text = "Open...";
            this.menuItemOpen.Click += new EventHandler(this.menuItemOpen_Click);
            this.menuItemFrame.Text = "Frame";
            this.menuItemFrame.RadioCheck = true;
            this.menuItemFrame.Checked = true;
            this.menuItemFrame.Click += new EventHandler(this.menuItemTool_Click);
            this.menuItemPan.Text = "Pan";
            this.menuItemPan.RadioCheck = true;
            this.menuItemPan.Click += new EventHandler(this.menuItemTool_Click);
            this.menuItemZoom.Text = "Zoom";
            this.menuItemZoom.RadioCheck = true;
            this.menuItemZoom.Click += new EventHandler(this.menuItemTool_Click);
            this.menuItemZoomIn.Text = "Zoom in";
            this.menuItemZoomIn.Click += new EventHandler(this.menuItemZoomIn_Click);
            this.menuItemZoomOut.Text = "Zoom out";
            this.menuItemZoomOut.Click += new EventHandler(this.menuItemZoomOut_Click);
            this.menuItemRotateLeft.Text = "Rotate left";
            this.menuItemRotateLeft.Click += new EventHandler(this.menuItemRotate_Click);
            this.menuItemRotateRight.Text = "Rotate right";
            this.menuItemRotateRight.Click += new EventHandler(this.menuItemRotate_Click);
            this.menuItemCancel.Text = "Cancel";
            this.menuItemCancel.Click += new EventHandler(this.menuItemCancel_Click);
            // 
            // menuItemOk
            // 
            this.menuItemOk.Text = "OK";
            this.menuItemOk.Click += new EventHandler(this.menuItemOk_Click);
            // 
            // smartBox
            // 
            this.smartBox.Dock = DockStyle.Fill;
            this.smartBox.Size = new Size(240, 268);
            this.smartBox.Paint += new PaintEventHandler(this.smartBox_Paint);
            this.smartBox.MouseDown += new MouseEventHandler(this.smartBox_MouseDown);
            this.smartBox.MouseMove += new MouseEventHandler(this.smartBox_MouseMove);
            this.smartBox.MouseUp += new MouseEventHandler(this.smartBox_MouseUp);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.smartBox);
            this.Menu = this.mainMenu;
            this.Text = "Image Selector";
        }

        #endregion

        /// <summary>
        /// Drawing is left wholly to the Selector, which paints onto the box's Graphics.
        /// </summary>
        private void smartBox_Paint(object sender, PaintEventArgs e)
        {
            selector.Paint(e.Graphics);
        }

        private void smartBox_MouseDown(object sender, MouseEventArgs e)
        {
            selector.MouseDown(e);
        }

        private void smartBox_MouseMove(object sender, MouseEventArgs e)
        {
            selector.MouseMove(e);
        }

        private void smartBox_MouseUp(object sender, MouseEventArgs e)
        {
            selector.MouseUp(e);
        }

        private void menuItemOpen_Click(object sender, EventArgs e)
        {
            selector.LoadImage();
        }

        /// <summary>
        /// Frame, Pan and Zoom are Selector's tools 0, 1 and 2.
        /// </summary>
        private void menuItemTool_Click(object sender, EventArgs e)
        {
            // The order here gives each item its tool number: clicking Pan checks only Pan and
            // sets tool to 1.
            MenuItem[] tools = { menuItemFrame, menuItemPan, menuItemZoom };
            for (int i = 0; i < tools.Length; i++)
            {
                tools[i].Checked = tools[i] == sender;
                if (tools[i] == sender)
                    selector.tool = i;
            }
        }

        /// <summary>
        /// Zooms by a step about the frame's centre, within the bounds of the zoom tool.
        /// </summary>
        private void menuItemZoomIn_Click(object sender, EventArgs e)
        {
            // For example, ZoomIs 4.5 gives 5.625, which is capped to 5.
            selector.Zoming(Math.Min(5f, selector.ZoomIs * 1.25f));
        }

        private void menuItemZoomOut_Click(object sender, EventArgs e)
        {
            // For example, ZoomIs 0.045 gives 0.036, which is raised to 0.04.
            selector.Zoming(Math.Max(0.04f, selector.ZoomIs / 1.25f));
        }

        /// <summary>
        /// Turns the picture by 90 degrees, read as 32 bits a pixel.
        /// </summary>
        private void menuItemRotate_Click(object sender, EventArgs e)
        {
            // Does nothing until a picture is loaded; the last argument is true only for Rotate
            // left.
            if (selector.img != null)
                selector.Rotate(4, sender == menuItemRotateLeft);
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.Cancel;
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            // OK leaves DialogResult unset here.
            selector.Prew();
        }
    }
}
