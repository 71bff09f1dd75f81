using System.Drawing;

namespace SmartControls.DataValue
{
	/// <summary>
	/// Caption, per-state image keys and colours, a value and alignment for one clickable cell.
	/// </summary>
	public class CellItem
	{
		public string Title;

		public object UpImageKey;
		public object DownImageKey;
		public object OverImageKey;

		public object Value;

		public Color upColor;
		public Color downColor;
		public Color overColor;

		public Align ImageAlign = Align.CenterCenter;
		public Align TextAlign = Align.BottomCenter;

		/// <summary>
		/// Defaults to true.
		/// </summary>
		public bool ImageDisablingText = true;

		/// <summary>
		/// The title's font; null draws it in the list's font.
		/// </summary>
		public Font Font;
	}
}
