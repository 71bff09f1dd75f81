/*
 * Shows either an image drawn by an IDrawer or, when none is set, the AlterText string, painting
 * both itself from OnPaint. Each property setter stores its value and calls Invalidate, so any
 * change is redrawn on the next paint. ImagePosition.Center draws the drawer at its own size,
 * centred; any other value draws it from the top-left corner, or scales it to fit and centres it
 * when StreichProportional is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SmartControls.Interfaces;

namespace SpeedDial.Controls
{
  public class DrawerViewControl : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;

    private IDrawer _drawer;
    private ImagePosition _ImagePosition;
    private bool _streichProportional;
    private string _AlterText;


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
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DrawerViewControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Name = "DrawerViewControl";
      this.ResumeLayout(false);
    }
    #endregion

    public string AlterText
    {
      get { return _AlterText; }
      set { _AlterText = value; this.Invalidate(); }
    }

    public bool StreichProportional
    {
      get
      {
        return _streichProportional;
      }
      set
      {
        _streichProportional = value;
        this.Invalidate();
      }
    }

    public ImagePosition ImagePosition
    {
      get { return _ImagePosition; }
      set { _ImagePosition = value; this.Invalidate(); }
    }

    public DrawerViewControl()
    {
      InitializeComponent();
    }

    public IDrawer ImageDrawer
    {
      get { return _drawer; }
      set
      {
        _drawer = value;
        this.Invalidate();
      }
    }

    private void pbView_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Takes all input from the control's properties and e.Graphics and never reads sender, which
    /// is why OnPaint can pass null.
    /// </summary>
    private void pbView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      if (ImageDrawer != null)
      {
        if (ImagePosition == SpeedDial.Controls.ImagePosition.Center)
        {
          // Offsets use integer division and go negative when the drawer is larger than the
          // control: a 300-wide drawer in a 200-wide control starts at x = 100 - 150 = -50.
          ImageDrawer.Draw(e.Graphics,
       this.Width / 2 - ImageDrawer.Width / 2, this.Height / 2 - ImageDrawer.Height / 2,
          ImageDrawer.Width, ImageDrawer.Height);

        }
        else
        {
          Rectangle destRect = new Rectangle(0, 0,
            ImageDrawer.Width, ImageDrawer.Height);
          if (StreichProportional)
          {
            // The smaller ratio makes the whole image fit while keeping its aspect: a 50x50 drawer
            // in a 200x100 control gives rw = 4, rh = 2, r = 2, so it is drawn 100x100 at (50, 0).
            float rw = (float)this.Width / destRect.Width;
            float rh = (float)this.Height / destRect.Height;
            float r = rw < rh ? rw : rh;
            destRect.Width = (int)(destRect.Width * r);
            destRect.Height = (int)(destRect.Height * r);
            destRect.X = this.Width / 2 - destRect.Width / 2;
            destRect.Y = this.Height / 2 - destRect.Height / 2;
          }
          ImageDrawer.Draw(e.Graphics, destRect.X, destRect.Y, destRect.Width, destRect.Height);
        }
      }
      else
      {
        // With no drawer, AlterText is centred both ways in the control's bounds using Font and
        // ForeColor; the format and brush are disposed after each paint.
        using (System.Drawing.StringFormat textF = new System.Drawing.StringFormat())
        using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(this.ForeColor))
        {
          textF.Alignment = System.Drawing.StringAlignment.Center;
          textF.LineAlignment = System.Drawing.StringAlignment.Center;

          e.Graphics.DrawString(AlterText, this.Font, textBrush,
            new System.Drawing.RectangleF(0, 0, this.Width, this.Height), textF);
        }
      }
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
      // The custom drawing runs before base.OnPaint, so handlers on the Paint event draw on top of
      // it.
      pbView_Paint(null, e);
      base.OnPaint(e);
    }

  }
}
