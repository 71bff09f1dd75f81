namespace SmartControls
{
	/// <summary>
	/// The way the pen moved in a swipe over the list.
	/// </summary>
	public enum StrokeDirection
	{
		Up,
		Down,
		Left,
		Right
	}

	public delegate void StrokeTouthHanlder(StrokeDirection direction);
}
