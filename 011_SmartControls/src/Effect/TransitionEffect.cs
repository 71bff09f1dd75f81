using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControls.Interfaces;

namespace SmartControls.Effect
{
	/// <summary>
	/// What the effects share: copies of both pictures at the size of the destination control,
	/// a frame buffer that each frame is drawn into, and the copy of that frame to the control.
	/// By default a transition takes FrameCount frames, each drawn by DrawProgress.
	/// </summary>
	public abstract class TransitionEffect : IEffect
	{
		internal const int FrameCount = 12;

		protected readonly Control destControl;
		protected Bitmap fisrtImage;
		protected Bitmap secondImage;
		protected AnimateOption option;
		private int frameIndex;

		private Bitmap frame;
		private bool finished = true;

		protected TransitionEffect(Control destControl)
		{
			this.destControl = destControl;
		}

		/// <summary>
		/// The frame drawn last.
		/// </summary>
		public Image Frame
		{
			get { return frame; }
		}

		protected Size FrameSize
		{
			get { return frame.Size; }
		}

		/// <summary>
		/// A missing picture gives a transition without frames.
		/// </summary>
		public void Init(Image fisrtImage, Image secondImage, AnimateOption option)
		{
			ReleaseImages();
			this.option = option;
			frameIndex = 0;
			finished = fisrtImage == null || secondImage == null;
			if (finished)
				return;

			Size size = destControl != null && destControl.ClientSize.Width > 0 && destControl.ClientSize.Height > 0
				? destControl.ClientSize
				: fisrtImage.Size;
			frame = new Bitmap(size.Width, size.Height);
			this.fisrtImage = CopyAtFrameSize(fisrtImage);
			this.secondImage = CopyAtFrameSize(secondImage);
			OnInit();
		}

		public bool NextFrame()
		{
			if (finished)
				return false;

			using (Graphics g = Graphics.FromImage(frame))
			{
				finished = !DrawFrame(g);
			}
			if (destControl != null && destControl.IsHandleCreated)
			{
				using (Graphics g = destControl.CreateGraphics())
				{
					g.DrawImage(frame, 0, 0);
				}
			}
			return true;
		}

		protected virtual void OnInit()
		{
		}

		/// <summary>
		/// Draws the next frame into g; false when it was the last.
		/// </summary>
		protected virtual bool DrawFrame(Graphics g)
		{
			frameIndex++;
			DrawProgress(g, (float)frameIndex / FrameCount);
			return frameIndex < FrameCount;
		}

		/// <param name="progress">From above 0 (just begun) to 1 (the second picture whole).</param>
		protected virtual void DrawProgress(Graphics g, float progress)
		{
		}

		/// <summary>
		/// The picture at its own scale, cut or padded to the frame.
		/// </summary>
		private Bitmap CopyAtFrameSize(Image image)
		{
			Bitmap copy = new Bitmap(frame.Width, frame.Height);
			using (Graphics g = Graphics.FromImage(copy))
			{
				g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
			}
			return copy;
		}

		private void ReleaseImages()
		{
			if (fisrtImage != null)
				fisrtImage.Dispose();
			if (secondImage != null)
				secondImage.Dispose();
			if (frame != null)
				frame.Dispose();
			fisrtImage = null;
			secondImage = null;
			frame = null;
		}

		public virtual void Dispose()
		{
			finished = true;
			ReleaseImages();
		}
	}
}
