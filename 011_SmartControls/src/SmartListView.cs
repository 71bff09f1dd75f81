using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SmartControls.DataValue;
using SmartControls.Interfaces;

namespace SmartControls
{
	/// <summary>
	/// The owner-drawn grid of cells of the launcher: MaxColumCount by MaxRowCount cells that
	/// share the control's client area. Everything is drawn into BackBuffer, which painting
	/// copies to the screen: the background colour and the picture of BackGroundImageKey
	/// stretched over it, grid lines between the cells, and per cell its colour, its image and
	/// its title, by the cell's state (up, under the mouse, pressed). Images come from
	/// ImageDrawerProvider by the cell's key.
	/// A press of any mouse button on a cell selects it; releasing the left button where it was
	/// pressed raises CellClick, unless the pen moved far enough to make a swipe, which raises
	/// StrokeTouthDetected instead. The arrow keys move the selection and Enter clicks it.
	/// </summary>
	public class SmartListView : Control
	{
		private CellItem[] cells = new CellItem[0];
		private int maxColumCount;
		private int maxRowCount;
		private int selectedColIndx;
		private int selectedRowIndx;
		private int updating;
		private Bitmap backBuffer;

		private int pressedIndex = -1;
		private int overIndex = -1;
		private Point pressPoint;
		private bool tracking;
		private bool showGrid;

		public SmartListView(IContainer container)
		{
			container.Add(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);
			GridLineWidht = 1;
		}

		public event CellClickEventHandler CellClick;
		public event SelectionChangedHandler SelectionChanged;
		public event StrokeTouthHanlder StrokeTouthDetected;

		#region Appearance

		/// <summary>
		/// The key of the background picture, stretched over the whole list.
		/// </summary>
		public object BackGroundImageKey { get; set; }

		public string FirstGridLineKey { get; set; }
		public string SecondGridLineKey { get; set; }
		public Color GridFirstLineColor { get; set; }
		public Color GridSecondLineColor { get; set; }
		public Color GridThirdLineColor { get; set; }

		/// <summary>
		/// The width of each of the (up to three) lines that make one grid line.
		/// </summary>
		public int GridLineWidht { get; set; }

		public bool ShowGrid
		{
			get { return showGrid; }
			set
			{
				showGrid = value;
				Redraw();
			}
		}

		/// <summary>
		/// Frames the selected cell.
		/// </summary>
		public bool ShowFocused { get; set; }

		/// <summary>
		/// Space kept free between a cell's border and its image and title.
		/// </summary>
		public int CellInnerContentSpace { get; set; }

		public IImageProvider ImageProvider { get; set; }

		public IImageDrawerProvider ImageDrawerProvider { get; set; }

		/// <summary>
		/// Set by the layout: the client width shared by the columns.
		/// </summary>
		public int CellWidth { get; set; }

		public int CellHeight { get; set; }

		#endregion

		#region Cells

		/// <summary>
		/// A new count keeps the cells that still fit at their column and row.
		/// </summary>
		public int MaxColumCount
		{
			get { return maxColumCount; }
			set { SetGridSize(value, maxRowCount); }
		}

		public int MaxRowCount
		{
			get { return maxRowCount; }
			set { SetGridSize(maxColumCount, value); }
		}

		public int TotalItemCount
		{
			get { return maxColumCount * maxRowCount; }
		}

		/// <summary>
		/// The cells row by row: index = row * MaxColumCount + column. Outside the grid, get
		/// gives null and set does nothing.
		/// </summary>
		public CellItem this[int index]
		{
			get { return index >= 0 && index < cells.Length ? cells[index] : null; }
			set
			{
				if (index < 0 || index >= cells.Length)
					return;
				cells[index] = value;
				UpdateCell(index);
			}
		}

		public CellItem this[int col, int row]
		{
			get { return this[IndexOf(col, row)]; }
			set { this[IndexOf(col, row)] = value; }
		}

		public int SelectedColIndx
		{
			get { return selectedColIndx; }
			set { SelectCell(value, selectedRowIndx, false); }
		}

		public int SelectedRowIndx
		{
			get { return selectedRowIndx; }
			set { SelectCell(selectedColIndx, value, false); }
		}

		public CellItem SelectedCellItem
		{
			get { return this[selectedColIndx, selectedRowIndx]; }
		}

		/// <summary>
		/// Empties every cell.
		/// </summary>
		public void Clear()
		{
			Array.Clear(cells, 0, cells.Length);
			Redraw();
		}

		private int IndexOf(int col, int row)
		{
			if (col < 0 || col >= maxColumCount || row < 0 || row >= maxRowCount)
				return -1;
			return row * maxColumCount + col;
		}

		private void SetGridSize(int colCount, int rowCount)
		{
			colCount = Math.Max(0, colCount);
			rowCount = Math.Max(0, rowCount);
			if (colCount == maxColumCount && rowCount == maxRowCount)
				return;
			CellItem[] resized = new CellItem[colCount * rowCount];
			for (int row = 0; row < Math.Min(rowCount, maxRowCount); row++)
				for (int col = 0; col < Math.Min(colCount, maxColumCount); col++)
					resized[row * colCount + col] = cells[row * maxColumCount + col];
			cells = resized;
			maxColumCount = colCount;
			maxRowCount = rowCount;
			pressedIndex = -1;
			overIndex = -1;
			selectedColIndx = Math.Max(0, Math.Min(selectedColIndx, colCount - 1));
			selectedRowIndx = Math.Max(0, Math.Min(selectedRowIndx, rowCount - 1));
			UpdateSize();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// The list as last drawn, kept at the client size until the size changes.
		/// </summary>
		public Image BackBuffer
		{
			get
			{
				if (backBuffer == null)
					UpdateSize();
				return backBuffer;
			}
		}

		/// <summary>
		/// Holds every redraw until the matching EndUpdating, which then draws the whole list.
		/// </summary>
		public void BeginUpdating()
		{
			updating++;
		}

		public void EndUpdating()
		{
			if (updating > 0)
				updating--;
			if (updating == 0)
				Redraw();
		}

		public void UpdateCell(int index)
		{
			if (index < 0 || index >= cells.Length)
				return;
			Render(CellBounds(index % maxColumCount, index / maxColumCount));
		}

		public void UpdateCell(int col, int row)
		{
			UpdateCell(IndexOf(col, row));
		}

		/// <summary>
		/// Redraws the cells that show this item.
		/// </summary>
		public void Update(CellItem cell)
		{
			for (int i = 0; i < cells.Length; i++)
			{
				if (cells[i] == cell)
					UpdateCell(i);
			}
		}

		public void UpdateBackGround()
		{
			Redraw();
		}

		/// <summary>
		/// Shares the client area out among the cells again, makes BackBuffer the client's size
		/// and draws the list.
		/// </summary>
		public void UpdateSize()
		{
			Size size = ClientSize;
			if (maxColumCount > 0 && maxRowCount > 0 && size.Width > 0 && size.Height > 0)
			{
				CellWidth = size.Width / maxColumCount;
				CellHeight = size.Height / maxRowCount;
			}
			if (size.Width > 0 && size.Height > 0 &&
			    (backBuffer == null || backBuffer.Size != size))
			{
				if (backBuffer != null)
					backBuffer.Dispose();
				backBuffer = new Bitmap(size.Width, size.Height);
			}
			Redraw();
		}

		/// <summary>
		/// Draws the whole list into BackBuffer now.
		/// </summary>
		public void Redraw()
		{
			Render(ClientRectangle);
		}

		/// <summary>
		/// Copies the list as last drawn to g.
		/// </summary>
		public void DrawTo(Graphics g)
		{
			if (BackBuffer != null)
				g.DrawImage(backBuffer, 0, 0);
		}

		private void Render(Rectangle area)
		{
			if (updating > 0 || backBuffer == null || area.Width <= 0 || area.Height <= 0)
				return;
			using (Graphics g = Graphics.FromImage(backBuffer))
			{
				g.SetClip(area);
				using (Brush brush = new SolidBrush(BackColor))
				{
					g.FillRectangle(brush, area);
				}
				IDrawer back = GetDrawer(BackGroundImageKey);
				if (back != null)
					DrawBackGround(g, back, area);

				for (int i = 0; i < cells.Length; i++)
				{
					Rectangle bounds = CellBounds(i % maxColumCount, i / maxColumCount);
					if (cells[i] != null && bounds.IntersectsWith(area))
						DrawCell(g, cells[i], i, bounds);
				}
				if (ShowGrid)
					DrawGrid(g);
				if (ShowFocused && IndexOf(selectedColIndx, selectedRowIndx) >= 0)
				{
					using (Pen pen = new Pen(ForeColor, 2))
					{
						Rectangle frame = CellBounds(selectedColIndx, selectedRowIndx);
						frame.Inflate(-1, -1);
						g.DrawRectangle(pen, frame);
					}
				}
			}
			Invalidate(area);
		}

		/// <summary>
		/// The picture stretched over the list, drawn for the area alone. A drawer that paints
		/// through a device context does not keep to the clip, so it paints into a bitmap of the
		/// area.
		/// </summary>
		private void DrawBackGround(Graphics g, IDrawer back, Rectangle area)
		{
			using (Bitmap part = new Bitmap(area.Width, area.Height))
			{
				using (Graphics partGraphics = Graphics.FromImage(part))
				{
					back.Draw(partGraphics, -area.X, -area.Y, backBuffer.Width, backBuffer.Height);
				}
				g.DrawImage(part, area);
			}
		}

		private Rectangle CellBounds(int col, int row)
		{
			return new Rectangle(col * CellWidth, row * CellHeight, CellWidth, CellHeight);
		}

		private IDrawer GetDrawer(object key)
		{
			string name = key as string;
			if (ImageDrawerProvider == null || string.IsNullOrEmpty(name))
				return null;
			return ImageDrawerProvider.GetDrawerByKey(name);
		}

		/// <summary>
		/// A pressed cell shows its down image and colour, one under the mouse its over ones; a
		/// state without its own falls back to the over, then the up one.
		/// </summary>
		private void DrawCell(Graphics g, CellItem cell, int index, Rectangle bounds)
		{
			Color color = cell.upColor;
			object imageKey = cell.UpImageKey;
			if (index == pressedIndex)
			{
				color = !cell.downColor.IsEmpty ? cell.downColor : cell.overColor;
				imageKey = cell.DownImageKey ?? cell.OverImageKey ?? cell.UpImageKey;
			}
			else if (index == overIndex)
			{
				color = cell.overColor;
				imageKey = cell.OverImageKey ?? cell.UpImageKey;
			}
			if (!color.IsEmpty)
			{
				using (Brush brush = new SolidBrush(color))
				{
					g.FillRectangle(brush, bounds);
				}
			}

			Rectangle content = bounds;
			content.Inflate(-CellInnerContentSpace, -CellInnerContentSpace);
			IDrawer drawer = GetDrawer(imageKey);
			if (drawer != null && drawer.Width > 0 && drawer.Height > 0)
			{
				// Larger images shrink to fit, keeping their shape; smaller ones keep their size.
				float scale = Math.Min(1f, Math.Min((float)content.Width / drawer.Width, (float)content.Height / drawer.Height));
				Size size = new Size((int)(drawer.Width * scale), (int)(drawer.Height * scale));
				Point at = AlignIn(content, size, cell.ImageAlign);
				drawer.Draw(g, at.X, at.Y, size.Width, size.Height);
			}

			if (!string.IsNullOrEmpty(cell.Title) && !(cell.ImageDisablingText && drawer != null))
			{
				using (Brush brush = new SolidBrush(ForeColor))
				using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					format.Trimming = StringTrimming.EllipsisCharacter;
					format.Alignment = ToStringAlignment(ColumnOf(cell.TextAlign));
					format.LineAlignment = ToStringAlignment(RowOf(cell.TextAlign));
					g.DrawString(cell.Title, cell.Font ?? Font, brush, content, format);
				}
			}
		}

		/// <summary>
		/// Between neighbouring cells: a line in the first colour (or the first key's picture)
		/// before the border, one in the second after it and one in the third after that; an
		/// empty colour draws no line.
		/// </summary>
		private void DrawGrid(Graphics g)
		{
			int lineWidth = Math.Max(1, GridLineWidht);
			int width = CellWidth * maxColumCount;
			int height = CellHeight * maxRowCount;
			for (int col = 1; col < maxColumCount; col++)
			{
				int x = col * CellWidth;
				DrawLine(g, FirstGridLineKey, GridFirstLineColor, new Rectangle(x - lineWidth, 0, lineWidth, height));
				DrawLine(g, SecondGridLineKey, GridSecondLineColor, new Rectangle(x, 0, lineWidth, height));
				DrawLine(g, null, GridThirdLineColor, new Rectangle(x + lineWidth, 0, lineWidth, height));
			}
			for (int row = 1; row < maxRowCount; row++)
			{
				int y = row * CellHeight;
				DrawLine(g, FirstGridLineKey, GridFirstLineColor, new Rectangle(0, y - lineWidth, width, lineWidth));
				DrawLine(g, SecondGridLineKey, GridSecondLineColor, new Rectangle(0, y, width, lineWidth));
				DrawLine(g, null, GridThirdLineColor, new Rectangle(0, y + lineWidth, width, lineWidth));
			}
		}

		private void DrawLine(Graphics g, string key, Color color, Rectangle line)
		{
			IDrawer drawer = GetDrawer(key);
			if (drawer != null)
			{
				drawer.Draw(g, line.X, line.Y, line.Width, line.Height);
				return;
			}
			if (color.IsEmpty)
				return;
			using (Brush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, line);
			}
		}

		/// <summary>0, 1 or 2 for left, centre or right.</summary>
		private static int ColumnOf(Align align)
		{
			return (int)align % 3;
		}

		/// <summary>0, 1 or 2 for top, middle or bottom.</summary>
		private static int RowOf(Align align)
		{
			return (int)align / 3;
		}

		private static StringAlignment ToStringAlignment(int place)
		{
			return place == 0 ? StringAlignment.Near : place == 1 ? StringAlignment.Center : StringAlignment.Far;
		}

		private static Point AlignIn(Rectangle area, Size size, Align align)
		{
			int x = area.X + (area.Width - size.Width) * ColumnOf(align) / 2;
			int y = area.Y + (area.Height - size.Height) * RowOf(align) / 2;
			return new Point(x, y);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (backBuffer != null)
				e.Graphics.DrawImage(backBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
			else
				e.Graphics.Clear(BackColor);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			UpdateSize();
			base.OnResize(e);
		}

		// The colours and the font are drawn into BackBuffer: a new one draws the list anew.
		protected override void OnBackColorChanged(EventArgs e)
		{
			Redraw();
			base.OnBackColorChanged(e);
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			Redraw();
			base.OnForeColorChanged(e);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			Redraw();
			base.OnFontChanged(e);
		}

		#endregion

		#region Selection and input

		private void SelectCell(int col, int row, bool notify)
		{
			if (IndexOf(col, row) < 0 || (col == selectedColIndx && row == selectedRowIndx))
				return;
			Rectangle old = CellBounds(selectedColIndx, selectedRowIndx);
			selectedColIndx = col;
			selectedRowIndx = row;
			if (ShowFocused)
			{
				Render(old);
				Render(CellBounds(col, row));
			}
			if (notify && SelectionChanged != null)
				SelectionChanged(this, new SelectionChangedEventArgs());
		}

		private int IndexAt(Point point)
		{
			if (CellWidth <= 0 || CellHeight <= 0 || point.X < 0 || point.Y < 0)
				return -1;
			return IndexOf(point.X / CellWidth, point.Y / CellHeight);
		}

		/// <summary>
		/// Selects the cell under the mouse, as a press there would.
		/// </summary>
		public void SelectByCurrentMousePosition()
		{
			int index = IndexAt(PointToClient(Control.MousePosition));
			if (index >= 0)
				SelectCell(index % maxColumCount, index / maxColumCount, true);
		}

		/// <summary>
		/// Forgets the pressed cell and the one under the mouse, and the swipe under way.
		/// </summary>
		public void OnMousePointDisapered()
		{
			tracking = false;
			SetPressedAndOver(-1, -1);
		}

		private void SetPressedAndOver(int pressed, int over)
		{
			int oldPressed = pressedIndex;
			int oldOver = overIndex;
			pressedIndex = pressed;
			overIndex = over;
			foreach (int index in new int[] { oldPressed, oldOver, pressed, over })
				UpdateCell(index);
		}

		/// <summary>
		/// The distance the pen must move between press and release to make a swipe.
		/// </summary>
		private int StrokeLength
		{
			get { return Math.Max(10, Math.Min(CellWidth, CellHeight) / 2); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			int index = IndexAt(e.Location);
			tracking = true;
			pressPoint = e.Location;
			if (index >= 0)
				SelectCell(index % maxColumCount, index / maxColumCount, true);
			SetPressedAndOver(index, -1);
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			int index = IndexAt(e.Location);
			if (tracking)
			{
				// The pressed look stays only while the pen is on the cell it pressed.
				if (pressedIndex >= 0 && index != pressedIndex)
					SetPressedAndOver(-1, -1);
			}
			else if (e.Button == MouseButtons.None && index != overIndex)
			{
				SetPressedAndOver(-1, index);
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (overIndex >= 0)
				SetPressedAndOver(pressedIndex, -1);
			base.OnMouseLeave(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool wasTracking = tracking;
			tracking = false;
			int index = IndexAt(e.Location);
			bool onPressedCell = pressedIndex >= 0 && index == pressedIndex;
			SetPressedAndOver(-1, -1);
			base.OnMouseUp(e);
			if (!wasTracking)
				return;

			int dx = e.X - pressPoint.X;
			int dy = e.Y - pressPoint.Y;
			if (Math.Max(Math.Abs(dx), Math.Abs(dy)) >= StrokeLength)
			{
				StrokeDirection direction = Math.Abs(dx) >= Math.Abs(dy)
					? (dx > 0 ? StrokeDirection.Right : StrokeDirection.Left)
					: (dy > 0 ? StrokeDirection.Down : StrokeDirection.Up);
				if (StrokeTouthDetected != null)
					StrokeTouthDetected(direction);
			}
			else if (e.Button == MouseButtons.Left && onPressedCell)
			{
				OnCellClick();
			}
		}

		private void OnCellClick()
		{
			if (CellClick != null)
				CellClick(this, new CellClickEventArgs());
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			switch (e.KeyCode)
			{
				case Keys.Up:
					SelectCell(selectedColIndx, selectedRowIndx - 1, true);
					break;
				case Keys.Down:
					SelectCell(selectedColIndx, selectedRowIndx + 1, true);
					break;
				case Keys.Left:
					SelectCell(selectedColIndx - 1, selectedRowIndx, true);
					break;
				case Keys.Right:
					SelectCell(selectedColIndx + 1, selectedRowIndx, true);
					break;
				case Keys.Enter:
					if (SelectedCellItem != null)
						OnCellClick();
					break;
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && backBuffer != null)
			{
				backBuffer.Dispose();
				backBuffer = null;
			}
			base.Dispose(disposing);
		}
	}
}
