/*
 * Stores a column and row count and passes them, column first, to the supplied callback when Size
 * is called.
 */
namespace SpeedDial
{
	internal class Resizer
	{
		public int Row;
		public int Col;
		
		public delegate void SetSizeHandler(int col, int row);
		
		public SetSizeHandler SizeHandler;
		
		public Resizer(int col, int row, SetSizeHandler sizeHandler)
		{
			Row =row;
			Col = col;
			SizeHandler = sizeHandler;
		}
		
		public void Size()
		{
			SizeHandler(Col, Row);
		}
	}
}
