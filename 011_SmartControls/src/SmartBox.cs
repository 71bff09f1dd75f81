using System.Drawing;
using System.Windows.Forms;

namespace SmartControls
{
	/// <summary>
	/// A box that shows a picture at a zoom and an offset. DrawZoomImage draws into a buffer of
	/// the box's size; painting copies the buffer and then raises Paint, so a handler can draw
	/// over the picture. DrawZoomImage called from such a handler does not ask for another
	/// paint.
	/// </summary>
	public class SmartBox : Control
	{
		private Bitmap buffer;
		private bool painting;

		public SmartBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Draws img scaled by zoom with its top left corner at (dx, dy); a null img leaves the
		/// box empty.
		/// </summary>
		public void DrawZoomImage(Bitmap img, float zoom, int dx, int dy)
		{
			if (Width <= 0 || Height <= 0)
				return;
			if (buffer == null || buffer.Width != Width || buffer.Height != Height)
			{
				if (buffer != null)
					buffer.Dispose();
				buffer = new Bitmap(Width, Height);
			}
			using (Graphics g = Graphics.FromImage(buffer))
			{
				g.Clear(BackColor);
				if (img != null)
					g.DrawImage(img, dx, dy, img.Width * zoom, img.Height * zoom);
			}
			if (!painting)
				Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (buffer != null)
				e.Graphics.DrawImage(buffer, 0, 0);
			else
				e.Graphics.Clear(BackColor);
			painting = true;
			try
			{
				base.OnPaint(e);
			}
			finally
			{
				painting = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && buffer != null)
			{
				buffer.Dispose();
				buffer = null;
			}
			base.Dispose(disposing);
		}
	}
}
