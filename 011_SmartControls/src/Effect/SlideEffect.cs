using System.Drawing;
using System.Windows.Forms;
using SmartControls.Interfaces;

namespace SmartControls.Effect
{
	/// <summary>
	/// "Slide": the second picture pushes the first out, both moving faster each frame
	/// (CubeAnimator does the moving).
	/// </summary>
	public class SlideEffect : TransitionEffect
	{
		private readonly CubeAnimator animator = new CubeAnimator();

		public SlideEffect(Control destControl)
			: base(destControl)
		{
		}

		protected override void OnInit()
		{
			// The copies belong to this effect, so the animator must not dispose them.
			animator.InintAnimation(fisrtImage, false, secondImage, false, ToSlideOption(option));
		}

		protected override bool DrawFrame(Graphics g)
		{
			bool last = animator.IsStopped();
			animator.Paint(g);
			if (!last)
				animator.NextFrame();
			return !last;
		}

		private static SlideAnimateOption ToSlideOption(AnimateOption option)
		{
			switch (option)
			{
				case AnimateOption.LeftToRight:
					return SlideAnimateOption.SlideRight;
				case AnimateOption.RightToLeft:
					return SlideAnimateOption.SlideLeft;
				case AnimateOption.OutToIn:
					return SlideAnimateOption.SlideTop;
				default:
					return SlideAnimateOption.SlideDown;
			}
		}

		public override void Dispose()
		{
			animator.Dispose();
			base.Dispose();
		}
	}

	public class SlideEffectFactory : IEffectFactory
	{
		public IEffect Create(Control destControl)
		{
			return new SlideEffect(destControl);
		}
	}
}
