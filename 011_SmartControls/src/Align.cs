namespace SmartControls
{
	/// <summary>
	/// Where a cell's image or title sits in the cell. CenterCenter and Bottom_Center are the
	/// names some callers use for MiddleCenter and BottomCenter.
	/// </summary>
	public enum Align
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
		CenterCenter = MiddleCenter,
		Bottom_Center = BottomCenter
	}
}
