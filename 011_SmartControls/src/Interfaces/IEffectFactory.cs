using System.Windows.Forms;

namespace SmartControls.Interfaces
{
	/// <summary>
	/// Makes an effect that draws on the given control.
	/// </summary>
	public interface IEffectFactory
	{
		IEffect Create(Control destControl);
	}
}
