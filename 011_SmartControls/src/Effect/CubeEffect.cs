using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SmartControls.Interfaces;

namespace SmartControls.Effect
{
	/// <summary>
	/// "Cube": the two pictures are two faces of a turning cube. The face that leaves narrows
	/// towards the side it turns to while the new face widens from the other side; with
	/// perspective, each face is lower at its outer edge than at the edge they share.
	/// </summary>
	public class CubeEffect : TransitionEffect
	{
		private readonly bool perspective;

		public CubeEffect(Control destControl, bool perspective)
			: base(destControl)
		{
			this.perspective = perspective;
		}

		protected override void DrawProgress(Graphics g, float progress)
		{
			g.Clear(Color.Black);
			DrawFaces(g, fisrtImage, secondImage, FrameSize, option, progress, perspective);
		}

		/// <summary>
		/// Draws the cube at the given progress; a null outgoing picture leaves that face's part
		/// of g as it was.
		/// </summary>
		internal static void DrawFaces(Graphics g, Image outgoing, Image incoming, Size size,
			AnimateOption option, float progress, bool perspective)
		{
			g.InterpolationMode = InterpolationMode.Bilinear;
			bool horizontal = option == AnimateOption.LeftToRight || option == AnimateOption.RightToLeft;
			// The new face comes in on the low side (left or top) when the pictures move right or down.
			bool incomingLow = option == AnimateOption.LeftToRight || option == AnimateOption.InToOut;
			int length = horizontal ? size.Width : size.Height;
			int border = (int)Math.Round(length * (1 - Math.Cos(progress * Math.PI)) / 2);
			if (incomingLow)
			{
				DrawFace(g, incoming, 0, border, true, horizontal, size, perspective);
				DrawFace(g, outgoing, border, length, false, horizontal, size, perspective);
			}
			else
			{
				DrawFace(g, outgoing, 0, length - border, true, horizontal, size, perspective);
				DrawFace(g, incoming, length - border, length, false, horizontal, size, perspective);
			}
		}

		/// <summary>
		/// Squeezes the whole picture between lo and hi along the turning axis. With perspective
		/// it is drawn in strips whose height (or width) falls towards the outer edge.
		/// </summary>
		private static void DrawFace(Graphics g, Image image, int lo, int hi, bool outerAtLo,
			bool horizontal, Size size, bool perspective)
		{
			int faceLength = hi - lo;
			if (image == null || faceLength <= 0)
				return;
			int length = horizontal ? size.Width : size.Height;
			int across = horizontal ? size.Height : size.Width;
			if (!perspective)
			{
				DrawPart(g, image, horizontal, lo, faceLength, 0, across, new Rectangle(0, 0, size.Width, size.Height));
				return;
			}

			float outerScale = 1f - 0.4f * (1f - (float)faceLength / length);
			int strips = Math.Max(1, faceLength / 2);
			for (int i = 0; i < strips; i++)
			{
				float destFrom = lo + faceLength * (float)i / strips;
				float destTo = lo + faceLength * (float)(i + 1) / strips;
				int srcFrom = length * i / strips;
				int srcTo = length * (i + 1) / strips;
				float fromOuter = (i + 0.5f) / strips;
				if (!outerAtLo)
					fromOuter = 1f - fromOuter;
				float stripAcross = across * (outerScale + (1f - outerScale) * fromOuter);
				Rectangle src = horizontal
					? new Rectangle(srcFrom, 0, srcTo - srcFrom, across)
					: new Rectangle(0, srcFrom, across, srcTo - srcFrom);
				DrawPart(g, image, horizontal, destFrom, destTo - destFrom, (across - stripAcross) / 2, stripAcross, src);
			}
		}

		/// <summary>
		/// Draws src of the image into the rectangle given along and across the turning axis;
		/// the image's edges are mirrored, not faded, where the scaling reaches past them.
		/// </summary>
		private static void DrawPart(Graphics g, Image image, bool horizontal, float along, float alongLength,
			float acrossFrom, float acrossLength, Rectangle src)
		{
			RectangleF dest = horizontal
				? new RectangleF(along, acrossFrom, alongLength, acrossLength)
				: new RectangleF(acrossFrom, along, acrossLength, alongLength);
			PointF[] corners = { dest.Location, new PointF(dest.Right, dest.Top), new PointF(dest.Left, dest.Bottom) };
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetWrapMode(WrapMode.TileFlipXY);
				g.DrawImage(image, corners, src, GraphicsUnit.Pixel, attributes);
			}
		}
	}

	public class CudeEffectFactory : IEffectFactory
	{
		public IEffect Create(Control destControl)
		{
			return new CubeEffect(destControl, true);
		}
	}

	/// <summary>
	/// "Virtual Cube": the cube without perspective, each face only squeezed.
	/// </summary>
	public class PseudoCudeEffectFactory : IEffectFactory
	{
		public IEffect Create(Control destControl)
		{
			return new CubeEffect(destControl, false);
		}
	}
}
