namespace SmartControls
{
	/// <summary>
	/// Where a cell's image or title sits in the cell. CenterCenter is the name CellItem uses for
	/// MiddleCenter.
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
		CenterCenter = MiddleCenter
	}
}
