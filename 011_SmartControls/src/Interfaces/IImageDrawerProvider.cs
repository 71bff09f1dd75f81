namespace SmartControls.Interfaces
{
	/// <summary>
	/// Hands the drawer of a loaded image by its key; null for an unknown or unloaded key.
	/// </summary>
	public interface IImageDrawerProvider
	{
		IDrawer GetDrawerByKey(string key);
	}
}
