using System;
using System.Drawing;

namespace SmartControls.Effect
{
	/// <summary>
	/// The start-up turn of the cube: the list's picture turns in from the right, as a cube face
	/// with perspective, over what the device context already shows, frame after frame, and ends
	/// covering it.
	/// </summary>
	public class CubeStartUpEffect
	{
		private Image listImage;
		private IntPtr destHdc;

		public void Reset()
		{
			listImage = null;
			destHdc = IntPtr.Zero;
		}

		/// <param name="listBackBuffer">The picture that turns in.</param>
		/// <param name="desktopHdc">The device context drawn into.</param>
		public void Init(Image listBackBuffer, IntPtr desktopHdc)
		{
			listImage = listBackBuffer;
			destHdc = desktopHdc;
		}

		/// <summary>
		/// Draws every frame at once; does nothing before Init.
		/// </summary>
		public void OnDraw()
		{
			if (listImage == null || destHdc == IntPtr.Zero)
				return;
			using (Graphics g = Graphics.FromHdc(destHdc))
			{
				for (int i = 1; i <= TransitionEffect.FrameCount; i++)
				{
					CubeEffect.DrawFaces(g, null, listImage, listImage.Size, AnimateOption.RightToLeft,
						(float)i / TransitionEffect.FrameCount, true);
					g.Flush();
				}
			}
		}
	}
}
