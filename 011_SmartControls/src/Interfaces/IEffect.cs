using System;
using System.Drawing;
using SmartControls.Effect;

namespace SmartControls.Interfaces
{
	/// <summary>
	/// A transition from one picture to another, drawn frame by frame on the control that its
	/// factory was given.
	/// </summary>
	public interface IEffect : IDisposable
	{
		/// <summary>
		/// Starts a new transition. The pictures are copied, so the caller may change or dispose
		/// them while it runs.
		/// </summary>
		void Init(Image fisrtImage, Image secondImage, AnimateOption option);

		/// <summary>
		/// Draws the next frame; false when no frame is left (the last one showed the second
		/// picture whole).
		/// </summary>
		bool NextFrame();
	}
}
