using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;

namespace SpeedDial.Controls
{
	/// <summary>
	/// Three-by-three picker for a DataValue.Dock; at most one of the nine buttons is checked at a
	/// time.
	/// </summary>
	public class SelectingDockGrid : UserControl
	{
		protected DataValue.Dock _selectedDock;
		private IContainer components;
		private MyButton cbTopLeft;
		private MyButton cbTopCenter;
		private MyButton cbTopRight;
		private MyButton cbCenterRight;
		private MyButton cbCenter;
		private MyButton cbCenterLeft;
		private MyButton cbBottomRight;
		private MyButton cbBottomCenter;
		private MyButton cbBottomLeft;

		public SelectingDockGrid()
		{
			InitializeComponent();
			// UpdateControls reads SelectedDock, so a default Dock must exist before it runs.
			_selectedDock = new SpeedDial.DataValue.Dock();

			UpdateControls();
		}

		public SpeedDial.DataValue.Dock SelectedDock
		{
			get { return _selectedDock; }
			// The grid keeps this same object and the click handlers change it in place, so the
			// caller's reference sees every pick. A null value throws in UpdateControls.
			set { _selectedDock = value; UpdateControls(); }
		}
		protected void UpdateControls()
		{
			// A button is checked only when ByParent is false and both axes match, so with
			// ByParent true every button shows unchecked.
			cbTopLeft.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Top &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Left;

			cbTopCenter.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Top &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Center;

			cbTopRight.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Top &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Right;

			cbCenterLeft.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Center &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Left;

			cbCenter.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Center &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Center;

			cbCenterRight.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Center &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Right;

			cbBottomLeft.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Bottom &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Left;

			cbBottomCenter.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Bottom &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Center;

			cbBottomRight.Checked = !SelectedDock.ByParent &&
							SelectedDock.Vertical == DataValue.DockVertical.Bottom &&
							SelectedDock.Horizontal == DataValue.DockHorizontal.Right;

			// Processes pending messages so the new check states paint before the handler returns.
			Application.DoEvents();
		}
		/// <summary>
		/// The click handlers never touch ByParent, so while it is true a click changes the axes
		/// but still leaves every button unchecked.
		/// </summary>
		private void cbTopLeft_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Top;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Left;


			// The Dock is changed directly rather than through the setter, so the buttons must be
			// refreshed here.
			UpdateControls();
		}


		private void cbTopCenter_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Top;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Center;

			UpdateControls();
		}

		private void cbTopRight_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Top;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Right;

			UpdateControls();
		}

		private void cbCenterLeft_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Center;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Left;

			UpdateControls();
		}

		private void cbCenter_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Center;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Center;

			UpdateControls();
		}

		private void cbCenterRight_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Center;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Right;

			UpdateControls();
		}

		private void cbBottomLeft_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Bottom;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Left;

			UpdateControls();
		}

		private void cbBottomCenter_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Bottom;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Center;

			UpdateControls();
		}

		private void cbBottomRight_Click(object sender, EventArgs e)
		{
			SelectedDock.Vertical = DataValue.DockVertical.Bottom;
			SelectedDock.Horizontal = DataValue.DockHorizontal.Right;

			UpdateControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Images are loaded from resources keyed by the button name, such as "cbTopLeft.Image", so
		/// name must match the resource keys.
		/// </summary>
		private void SetupGridButton(ComponentResourceManager resources, MyButton button, string name, Point location, int tabIndex, EventHandler clickHandler)
		{
			button.BackColor = Color.White;
			button.BordurColor = Color.Empty;
			button.CheckColor = Color.Empty;
			button.CheckImage = ((Image)(resources.GetObject(name + ".CheckImage")));
			button.Fixed = true;
			button.Image = ((Image)(resources.GetObject(name + ".Image")));
			button.Location = location;
			button.Name = name;
			// 16-pixel cells at x 1, 17, 33 and y 0, 16, 32 fill the 51 by 49 control; tab order
			// runs 0 to 8 row by row from top left.
			button.Size = new Size(16, 16);
			button.TabIndex = tabIndex;
			button.Click += clickHandler;
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectingDockGrid));
			this.cbBottomRight = new MyButton(this.components);
			this.cbBottomCenter = new MyButton(this.components);
			this.cbBottomLeft = new MyButton(this.components);
			this.cbCenterRight = new MyButton(this.components);
			this.cbCenter = new MyButton(this.components);
			this.cbCenterLeft = new MyButton(this.components);
			this.cbTopRight = new MyButton(this.components);
			this.cbTopCenter = new MyButton(this.components);
			this.cbTopLeft = new MyButton(this.components);
			this.SuspendLayout();
			// 
			// grid buttons
			// 
			SetupGridButton(resources, this.cbBottomRight, "cbBottomRight", new Point(33, 32), 8, new EventHandler(this.cbBottomRight_Click));
			SetupGridButton(resources, this.cbBottomCenter, "cbBottomCenter", new Point(17, 32), 7, new EventHandler(this.cbBottomCenter_Click));
			SetupGridButton(resources, this.cbBottomLeft, "cbBottomLeft", new Point(1, 32), 6, new EventHandler(this.cbBottomLeft_Click));
			SetupGridButton(resources, this.cbCenterRight, "cbCenterRight", new Point(33, 16), 5, new EventHandler(this.cbCenterRight_Click));
			SetupGridButton(resources, this.cbCenter, "cbCenter", new Point(17, 16), 4, new EventHandler(this.cbCenter_Click));
			SetupGridButton(resources, this.cbCenterLeft, "cbCenterLeft", new Point(1, 16), 3, new EventHandler(this.cbCenterLeft_Click));
			SetupGridButton(resources, this.cbTopRight, "cbTopRight", new Point(33, 0), 2, new EventHandler(this.cbTopRight_Click));
			SetupGridButton(resources, this.cbTopCenter, "cbTopCenter", new Point(17, 0), 1, new EventHandler(this.cbTopCenter_Click));
			SetupGridButton(resources, this.cbTopLeft, "cbTopLeft", new Point(1, 0), 0, new EventHandler(this.cbTopLeft_Click));
			// 
			// SelectingDockGrid
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.cbBottomRight);
			this.Controls.Add(this.cbBottomCenter);
			this.Controls.Add(this.cbBottomLeft);
			this.Controls.Add(this.cbCenterRight);
			this.Controls.Add(this.cbCenter);
			this.Controls.Add(this.cbCenterLeft);
			this.Controls.Add(this.cbTopRight);
			this.Controls.Add(this.cbTopCenter);
			this.Controls.Add(this.cbTopLeft);
			this.Name = "SelectingDockGrid";
			this.Size = new Size(51, 49);
			this.ResumeLayout(false);
		}
	}
}
