namespace SmartControls.Effect
{
	/// <summary>
	/// The direction of a transition. LeftToRight and RightToLeft move the pictures that way;
	/// InToOut moves them down and OutToIn up, as the swipes that start them do.
	/// </summary>
	public enum AnimateOption
	{
		InToOut,
		OutToIn,
		LeftToRight,
		RightToLeft
	}
}
