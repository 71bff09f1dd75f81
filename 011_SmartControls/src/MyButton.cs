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
		private Image image;
		private Image checkImage;
		private bool isChecked;
		private bool pressed;
		private Color bordurColor = Color.Empty;
		private int bordurHeight;
		private Color checkColor = Color.Empty;
		private Color unCheckColor = Color.Empty;
		private StringFormat textFormat = new StringFormat();

		public MyButton(IContainer container)
		{
			container.Add(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public Image CheckImage
		{
			get { return checkImage; }
			set { checkImage = value; Invalidate(); }
		}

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

		public Color BordurColor
		{
			get { return bordurColor; }
			set { bordurColor = value; Invalidate(); }
		}

		public int BordurHeight
		{
			get { return bordurHeight; }
			set { bordurHeight = value; Invalidate(); }
		}

		public Color CheckColor
		{
			get { return checkColor; }
			set { checkColor = value; Invalidate(); }
		}

		public Color UnCheckColor
		{
			get { return unCheckColor; }
			set { unCheckColor = value; Invalidate(); }
		}

		public StringFormat TextFormat
		{
			get { return textFormat; }
			set { textFormat = value; Invalidate(); }
		}

		public StringAlignment TextAlignment
		{
			get { return textFormat.Alignment; }
			set { textFormat.Alignment = value; Invalidate(); }
		}

		public StringAlignment TextLineAlignment
		{
			get { return textFormat.LineAlignment; }
			set { textFormat.LineAlignment = value; Invalidate(); }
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
			Color back = showChecked ? checkColor : unCheckColor;
			g.Clear(back.IsEmpty ? BackColor : back);

			Image shown = showChecked && checkImage != null ? checkImage : image;
			if (shown != null)
			{
				g.DrawImage(shown, new Rectangle((Width - shown.Width) / 2, (Height - shown.Height) / 2,
					shown.Width, shown.Height));
			}

			if (!string.IsNullOrEmpty(Text))
			{
				using (Brush brush = new SolidBrush(ForeColor))
				{
					g.DrawString(Text, Font, brush, new RectangleF(0, 0, Width, Height), textFormat);
				}
			}

			if (bordurHeight > 0 && !bordurColor.IsEmpty)
			{
				using (Pen pen = new Pen(bordurColor, bordurHeight))
				{
					int half = bordurHeight / 2;
					g.DrawRectangle(pen, half, half, Width - bordurHeight, Height - bordurHeight);
				}
			}
			else if (showChecked && checkImage == null && checkColor.IsEmpty)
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
