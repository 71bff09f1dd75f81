using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SmartControls
{
	/// <summary>
	/// An owner-drawn button showing Image, or CheckImage while checked, centred on its
	/// background, with its Text laid out by TextFormat. A Fixed button toggles Checked on each
	/// click before Click is raised, so a Click handler reads the new state. Empty colours and a
	/// border height of 0 draw no colour and no border; a checked button without a check image
	/// or check colour is framed in ForeColor.
	/// </summary>
	public class MyButton : Control
	{
		private bool isChecked;
		private bool pressed;

		public MyButton(IContainer container)
		{
			container.Add(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			TextFormat = new StringFormat();
			TextFormat.Alignment = StringAlignment.Center;
			TextFormat.LineAlignment = StringAlignment.Center;
		}

		// The callers set the look up before the button shows.
		public Image Image { get; set; }
		public Image CheckImage { get; set; }

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value)
					return;
				isChecked = value;
				Invalidate();
			}
		}

		/// <summary>
		/// True makes the button a toggle.
		/// </summary>
		public bool Fixed { get; set; }

		public Color BordurColor { get; set; }
		public int BordurHeight { get; set; }
		public Color CheckColor { get; set; }
		public Color UnCheckColor { get; set; }
		public StringFormat TextFormat { get; set; }

		public StringAlignment TextAlignment
		{
			get { return TextFormat.Alignment; }
			set { TextFormat.Alignment = value; }
		}

		public StringAlignment TextLineAlignment
		{
			get { return TextFormat.LineAlignment; }
			set { TextFormat.LineAlignment = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			if (Fixed)
				Checked = !Checked;
			base.OnClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			pressed = true;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		// A translation may set Text while the button shows.
		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// A plain button looks checked while it is held down.
			bool showChecked = isChecked || (pressed && !Fixed);
			Color back = showChecked ? CheckColor : UnCheckColor;
			g.Clear(back.IsEmpty ? BackColor : back);

			Image shown = showChecked && CheckImage != null ? CheckImage : Image;
			if (shown != null)
			{
				g.DrawImage(shown, new Rectangle((Width - shown.Width) / 2, (Height - shown.Height) / 2,
					shown.Width, shown.Height));
			}

			if (!string.IsNullOrEmpty(Text))
			{
				using (Brush brush = new SolidBrush(ForeColor))
				{
					g.DrawString(Text, Font, brush, new RectangleF(0, 0, Width, Height), TextFormat);
				}
			}

			if (BordurHeight > 0 && !BordurColor.IsEmpty)
			{
				using (Pen pen = new Pen(BordurColor, BordurHeight))
				{
					int half = BordurHeight / 2;
					g.DrawRectangle(pen, half, half, Width - BordurHeight, Height - BordurHeight);
				}
			}
			else if (showChecked && CheckImage == null && CheckColor.IsEmpty)
			{
				using (Pen pen = new Pen(ForeColor))
				{
					g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
				}
			}
			base.OnPaint(e);
		}
	}
}
