using System;

namespace SmartControls
{
	/// <summary>
	/// The list's selected cell changed; the new one is the list's SelectedCellItem.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
	}

	public delegate void SelectionChangedHandler(object sender, SelectionChangedEventArgs e);
}
