using System;
using System.Windows.Forms;
using SmartControls.Interfaces;

namespace SmartControls.Effect
{
	/// <summary>
	/// Plays an effect frame by frame on a timer of the UI thread. AnimationFinished always comes
	/// from a later tick or from Stop, never from inside Start, so a caller can finish its own
	/// set-up after Start even for an effect that has no frame.
	/// </summary>
	public class EffectAnimator
	{
		private readonly Timer timer;
		private bool running;

		/// <param name="interval">Milliseconds between two frames.</param>
		public EffectAnimator(int interval)
		{
			timer = new Timer();
			timer.Interval = interval;
			timer.Tick += new EventHandler(OnTick);
		}

		public event EventHandler AnimationStarted;
		public event EventHandler AnimationFinished;

		public IEffect Effect { get; set; }

		/// <summary>
		/// A run still going is finished first.
		/// </summary>
		public void Start()
		{
			Stop();
			running = true;
			if (AnimationStarted != null)
				AnimationStarted(this, EventArgs.Empty);
			timer.Enabled = true;
		}

		/// <summary>
		/// Ends a running animation where it is and raises AnimationFinished; does nothing when
		/// none runs.
		/// </summary>
		public void Stop()
		{
			if (!running)
				return;
			timer.Enabled = false;
			running = false;
			if (AnimationFinished != null)
				AnimationFinished(this, EventArgs.Empty);
		}

		private void OnTick(object sender, EventArgs e)
		{
			if (Effect == null || !Effect.NextFrame())
				Stop();
		}
	}
}
