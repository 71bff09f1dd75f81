using System;

namespace SmartControls
{
	/// <summary>
	/// A tap on a cell of the list; the cell is the list's SelectedCellItem.
	/// </summary>
	public class CellClickEventArgs : EventArgs
	{
	}

	public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);
}
