/*
 * Draws one frame of a slide transition: the first image stays at the origin while the second is
 * offset along one axis by an ease-out curve. The factory makes the effect for a given control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControls.Interfaces;

namespace SmartControls.Effect
{
	/// <summary>
	/// "NewSlide": the second picture slides in over the first, which stays; it slows down as it
	/// arrives.
	/// </summary>
	public class NewSlideEffect : TransitionEffect
	{
		public NewSlideEffect(Control destControl)
			: base(destControl)
		{
		}

		protected override void DrawProgress(Graphics g, float progress)
		{
			// Ease-out: eased = 1 - (1 - p)², so p = 0.5 gives 0.75, and the motion slows as p
			// nears 1.
			float eased = 1f - (1f - progress) * (1f - progress);
			int w = FrameSize.Width;
			int h = FrameSize.Height;
			int x = 0, y = 0;
			switch (option)
			{
				case AnimateOption.LeftToRight:
					// With w = 240 and eased = 0.75, x = -240 + 180 = -60. The picture enters from
					// the left and reaches 0 at progress 1.
					x = (int)Math.Round(-w + eased * w);
					break;
				case AnimateOption.RightToLeft:
					x = (int)Math.Round(w - eased * w);
					break;
				case AnimateOption.InToOut:
					y = (int)Math.Round(-h + eased * h);
					break;
				case AnimateOption.OutToIn:
					y = (int)Math.Round(h - eased * h);
					break;
			}
			// Any option outside these four leaves x and y at 0, so the second image covers the
			// first at once.
			g.DrawImage(fisrtImage, 0, 0, w, h);
			g.DrawImage(secondImage, x, y, w, h);
		}
	}

	public class NewSlideEffectFactory : IEffectFactory
	{
		public IEffect Create(Control destControl)
		{
			return new NewSlideEffect(destControl);
		}
	}
}
