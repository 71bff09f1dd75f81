namespace SmartControls.Interfaces
{
	/// <summary>
	/// Hands images to a list by key. The list keeps the provider it is given.
	/// </summary>
	public interface IImageProvider
	{
	}
}
