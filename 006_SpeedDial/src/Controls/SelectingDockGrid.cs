/*
 * Lets the user pick one of nine dock positions from a 3x3 grid of 16x16 buttons, placed in
 * columns x = 1, 17, 33 and rows y = 0, 16, 32. The selection is one Dock object: each button's
 * click handler writes its Vertical and Horizontal values into that object, then UpdateControls
 * recomputes every button's Checked state from it. Assigning SelectedDock replaces the object and
 * refreshes the buttons the same way.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using SmartControls;

namespace SpeedDial.Controls
{
  public class SelectingDockGrid : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;


    private SmartControls.MyButton cbTopLeft;
    private SmartControls.MyButton cbTopCenter;
    private SmartControls.MyButton cbTopRight;
    private SmartControls.MyButton cbCenterRight;
    private SmartControls.MyButton cbCenter;
    private SmartControls.MyButton cbCenterLeft;
    private SmartControls.MyButton cbBottomRight;
    private SmartControls.MyButton cbBottomCenter;
    private SmartControls.MyButton cbBottomLeft;
    /// <summary>
    /// Nothing here assigns null to it, but if a caller does, UpdateControls dereferences it and
    /// throws NullReferenceException.
    /// </summary>
    protected SpeedDial.DataValue.Dock _selectedDock;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// Images are loaded from resources keyed by the button name, such as "cbTopLeft.Image", so
    /// name must match the resource keys.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectingDockGrid));
      this.cbBottomRight = new SmartControls.MyButton(this.components);
      this.cbBottomCenter = new SmartControls.MyButton(this.components);
      this.cbBottomLeft = new SmartControls.MyButton(this.components);
      this.cbCenterRight = new SmartControls.MyButton(this.components);
      this.cbCenter = new SmartControls.MyButton(this.components);
      this.cbCenterLeft = new SmartControls.MyButton(this.components);
      this.cbTopRight = new SmartControls.MyButton(this.components);
      this.cbTopCenter = new SmartControls.MyButton(this.components);
      this.cbTopLeft = new SmartControls.MyButton(this.components);
      this.SuspendLayout();
      // 
      // cbBottomRight
      // 
      this.cbBottomRight.BackColor = System.Drawing.Color.White;
      this.cbBottomRight.BordurColor = System.Drawing.Color.Empty;
      this.cbBottomRight.CheckColor = System.Drawing.Color.Empty;
      this.cbBottomRight.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbBottomRight.CheckImage")));
      this.cbBottomRight.Fixed = true;
      this.cbBottomRight.Image = ((System.Drawing.Image)(resources.GetObject("cbBottomRight.Image")));
      this.cbBottomRight.Location = new System.Drawing.Point(33, 32);
      this.cbBottomRight.Name = "cbBottomRight";
      this.cbBottomRight.Size = new System.Drawing.Size(16, 16);
      this.cbBottomRight.TabIndex = 8;
      this.cbBottomRight.Click += new System.EventHandler(this.cbBottomRight_Click);
      // 
      // cbBottomCenter
      // 
      this.cbBottomCenter.BackColor = System.Drawing.Color.White;
      this.cbBottomCenter.BordurColor = System.Drawing.Color.Empty;
      this.cbBottomCenter.CheckColor = System.Drawing.Color.Empty;
      this.cbBottomCenter.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbBottomCenter.CheckImage")));
      this.cbBottomCenter.Fixed = true;
      this.cbBottomCenter.Image = ((System.Drawing.Image)(resources.GetObject("cbBottomCenter.Image")));
      this.cbBottomCenter.Location = new System.Drawing.Point(17, 32);
      this.cbBottomCenter.Name = "cbBottomCenter";
      this.cbBottomCenter.Size = new System.Drawing.Size(16, 16);
      this.cbBottomCenter.TabIndex = 7;
      this.cbBottomCenter.Click += new System.EventHandler(this.cbBottomCenter_Click);
      // 
      // cbBottomLeft
      // 
      this.cbBottomLeft.BackColor = System.Drawing.Color.White;
      this.cbBottomLeft.BordurColor = System.Drawing.Color.Empty;
      this.cbBottomLeft.CheckColor = System.Drawing.Color.Empty;
      this.cbBottomLeft.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbBottomLeft.CheckImage")));
      this.cbBottomLeft.Fixed = true;
      this.cbBottomLeft.Image = ((System.Drawing.Image)(resources.GetObject("cbBottomLeft.Image")));
      this.cbBottomLeft.Location = new System.Drawing.Point(1, 32);
      this.cbBottomLeft.Name = "cbBottomLeft";
      this.cbBottomLeft.Size = new System.Drawing.Size(16, 16);
      this.cbBottomLeft.TabIndex = 6;
      this.cbBottomLeft.Click += new System.EventHandler(this.cbBottomLeft_Click);
      // 
      // cbCenterRight
      // 
      this.cbCenterRight.BackColor = System.Drawing.Color.White;
      this.cbCenterRight.BordurColor = System.Drawing.Color.Empty;
      this.cbCenterRight.CheckColor = System.Drawing.Color.Empty;
      this.cbCenterRight.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbCenterRight.CheckImage")));
      this.cbCenterRight.Fixed = true;
      this.cbCenterRight.Image = ((System.Drawing.Image)(resources.GetObject("cbCenterRight.Image")));
      this.cbCenterRight.Location = new System.Drawing.Point(33, 16);
      this.cbCenterRight.Name = "cbCenterRight";
      this.cbCenterRight.Size = new System.Drawing.Size(16, 16);
      this.cbCenterRight.TabIndex = 5;
      this.cbCenterRight.Click += new System.EventHandler(this.cbCenterRight_Click);
      // 
      // cbCenter
      // 
      this.cbCenter.BackColor = System.Drawing.Color.White;
      this.cbCenter.BordurColor = System.Drawing.Color.Empty;
      this.cbCenter.CheckColor = System.Drawing.Color.Empty;
      this.cbCenter.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbCenter.CheckImage")));
      this.cbCenter.Fixed = true;
      this.cbCenter.Image = ((System.Drawing.Image)(resources.GetObject("cbCenter.Image")));
      this.cbCenter.Location = new System.Drawing.Point(17, 16);
      this.cbCenter.Name = "cbCenter";
      this.cbCenter.Size = new System.Drawing.Size(16, 16);
      this.cbCenter.TabIndex = 4;
      this.cbCenter.Click += new System.EventHandler(this.cbCenter_Click);
      // 
      // cbCenterLeft
      // 
      this.cbCenterLeft.BackColor = System.Drawing.Color.White;
      this.cbCenterLeft.BordurColor = System.Drawing.Color.Empty;
      this.cbCenterLeft.CheckColor = System.Drawing.Color.Empty;
      this.cbCenterLeft.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbCenterLeft.CheckImage")));
      this.cbCenterLeft.Fixed = true;
      this.cbCenterLeft.Image = ((System.Drawing.Image)(resources.GetObject("cbCenterLeft.Image")));
      this.cbCenterLeft.Location = new System.Drawing.Point(1, 16);
      this.cbCenterLeft.Name = "cbCenterLeft";
      this.cbCenterLeft.Size = new System.Drawing.Size(16, 16);
      this.cbCenterLeft.TabIndex = 3;
      this.cbCenterLeft.Click += new System.EventHandler(this.cbCenterLeft_Click);
      // 
      // cbTopRight
      // 
      this.cbTopRight.BackColor = System.Drawing.Color.White;
      this.cbTopRight.BordurColor = System.Drawing.Color.Empty;
      this.cbTopRight.CheckColor = System.Drawing.Color.Empty;
      this.cbTopRight.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbTopRight.CheckImage")));
      this.cbTopRight.Fixed = true;
      this.cbTopRight.Image = ((System.Drawing.Image)(resources.GetObject("cbTopRight.Image")));
      this.cbTopRight.Location = new System.Drawing.Point(33, 0);
      this.cbTopRight.Name = "cbTopRight";
      this.cbTopRight.Size = new System.Drawing.Size(16, 16);
      this.cbTopRight.TabIndex = 2;
      this.cbTopRight.Click += new System.EventHandler(this.cbTopRight_Click);
      // 
      // cbTopCenter
      // 
      this.cbTopCenter.BackColor = System.Drawing.Color.White;
      this.cbTopCenter.BordurColor = System.Drawing.Color.Empty;
      this.cbTopCenter.CheckColor = System.Drawing.Color.Empty;
      this.cbTopCenter.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbTopCenter.CheckImage")));
      this.cbTopCenter.Fixed = true;
      this.cbTopCenter.Image = ((System.Drawing.Image)(resources.GetObject("cbTopCenter.Image")));
      this.cbTopCenter.Location = new System.Drawing.Point(17, 0);
      this.cbTopCenter.Name = "cbTopCenter";
      this.cbTopCenter.Size = new System.Drawing.Size(16, 16);
      this.cbTopCenter.TabIndex = 1;
      this.cbTopCenter.Click += new System.EventHandler(this.cbTopCenter_Click);
      // 
      // cbTopLeft
      // 
      this.cbTopLeft.BackColor = System.Drawing.Color.White;
      this.cbTopLeft.BordurColor = System.Drawing.Color.Empty;
      this.cbTopLeft.CheckColor = System.Drawing.Color.Empty;
      this.cbTopLeft.CheckImage = ((System.Drawing.Image)(resources.GetObject("cbTopLeft.CheckImage")));
      this.cbTopLeft.Fixed = true;
      this.cbTopLeft.Image = ((System.Drawing.Image)(resources.GetObject("cbTopLeft.Image")));
      this.cbTopLeft.Location = new System.Drawing.Point(1, 0);
      this.cbTopLeft.Name = "cbTopLeft";
      this.cbTopLeft.Size = new System.Drawing.Size(16, 16);
      this.cbTopLeft.TabIndex = 0;
      this.cbTopLeft.Click += new System.EventHandler(this.cbTopLeft_Click);
      // 
      // SelectingDockGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.Transparent;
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
      this.Size = new System.Drawing.Size(51, 49);
      this.ResumeLayout(false);
    }
    #endregion

    public SelectingDockGrid()
    {
      InitializeComponent();
      // The default Dock must exist before UpdateControls runs, because that method reads
      // SelectedDock's members.
      _selectedDock = new SpeedDial.DataValue.Dock();
      UpdateControls();
    }


    /// <summary>
    /// The getter hands out the held object itself, and the click handlers change its members in
    /// place, so a caller that passed in a Dock sees later clicks on that same object without
    /// reading the property again; assigning members through this getter compiles only because Dock
    /// is a reference type.
    /// </summary>
    public SpeedDial.DataValue.Dock SelectedDock
    {
      get { return _selectedDock; }
      set 
      { 
        _selectedDock = value;
        UpdateControls();
      }
    }


    /// <summary>
    /// At most one button ends up checked, since each tests a distinct Vertical/Horizontal pair:
    /// Vertical = Center with Horizontal = Right checks only cbCenterRight, while ByParent = true
    /// unchecks all nine.
    /// </summary>
    protected void UpdateControls()
    {

      cbTopLeft.Checked = ! SelectedDock.ByParent &&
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

      // Processes pending window messages before returning, so the new Checked states can be
      // painted at once, also when called from the constructor.
      System.Windows.Forms.Application.DoEvents();
    }

    /// <summary>
    /// The click handlers never touch ByParent, so while it is true a click stores the new position
    /// but no button shows as checked.
    /// </summary>
    private void cbTopLeft_Click(object sender, EventArgs e)
    {
      SelectedDock.Vertical = DataValue.DockVertical.Top;
      SelectedDock.Horizontal = DataValue.DockHorizontal.Left;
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
  }
}
