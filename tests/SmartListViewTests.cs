/*
 * Tests the cell grid control through a subclass fixed at 3 columns by 4 rows in 240 x 268 pixels,
 * so a point falls in column x / 80 and row y / 67. Mouse presses and releases go straight to the
 * protected handlers, images come from a provider that paints solid colours, and drawing is
 * checked in the back buffer.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SmartControls;
using SmartControls.DataValue;
using SmartControls.Interfaces;
using Xunit;

namespace Tests
{
    public class SmartListViewTests
    {
        /// <summary>The list with its mouse handlers callable, as the window system calls them.</summary>
        private class List : SmartListView
        {
            public List() : base(new Container())
            {
                MaxColumCount = 3;
                MaxRowCount = 4;
                Size = new Size(240, 268);   // cells of 80 x 67
            }

            /// <summary>
            /// These call the protected handlers directly, so no window messages are needed; the
            /// click count is always 1 and the wheel delta 0.
            /// </summary>
            public void Press(MouseButtons button, int x, int y) { OnMouseDown(new MouseEventArgs(button, 1, x, y, 0)); }
            public void Release(MouseButtons button, int x, int y) { OnMouseUp(new MouseEventArgs(button, 1, x, y, 0)); }
        }

        /// <summary>Images of one colour by key.</summary>
        private class Drawers : IImageDrawerProvider
        {
            public readonly Dictionary<string, IDrawer> ByKey = new Dictionary<string, IDrawer>();
            /// <summary>
            /// An unknown key gives null, because TryGetValue leaves d at its default.
            /// </summary>
            public IDrawer GetDrawerByKey(string key) { IDrawer d; ByKey.TryGetValue(key, out d); return d; }
        }

        private class SolidDrawer : IDrawer
        {
            private readonly Color color;
            public SolidDrawer(Color color) { this.color = color; }
            /// <summary>
            /// Fills the whole target rectangle; the overload that takes a source rectangle ignores
            /// src.
            /// </summary>
            public void Draw(Graphics g, int x, int y, int w, int h) { using (Brush b = new SolidBrush(color)) g.FillRectangle(b, x, y, w, h); }
            public void Draw(Graphics g, int x, int y, int w, int h, Rectangle src) { Draw(g, x, y, w, h); }
            /// <summary>
            /// Only the Graphics overloads paint; the device-context ones do nothing, and the two
            /// flags report a preference for Graphics.
            /// </summary>
            public void Draw(IntPtr hdc, int x, int y, int w, int h) { }
            public void Draw(IntPtr hdc, int x, int y, int w, int h, Rectangle src) { }
            public bool isGraphicsPrefered { get { return true; } }
            public bool isHandleDeviceContextPrefered { get { return false; } }
            public int Width { get { return 20; } }
            public int Height { get { return 20; } }
            public void Dispose() { }
        }

        [Fact]
        public void LinearAndColumnRowIndexersAgreeAndIgnoreCellsOutsideTheGrid()
        {
            List list = new List();
            CellItem a = new CellItem(), b = new CellItem();
            // The two-index form is column then row, and the linear index is row * 3 + column. So
            // [2, 1] is index 5, and index 7 is row 2, column 1, read back as [1, 2].
            list[2, 1] = a;
            list[7] = b;

            Assert.Same(a, list[1 * 3 + 2]);
            Assert.Same(b, list[1, 2]);
            Assert.Equal(12, list.TotalItemCount);

            // Writes outside the grid are dropped: [3, 0] does not wrap onto index 3, which is why
            // [0, 1] stays null, and index -1 is ignored.
            list[3, 0] = b;   // column 3 of 3: outside
            list[-1] = b;
            Assert.Null(list[3, 0]);
            Assert.Null(list[0, 1]);
            // Index 12 is one past the last cell of the 3 x 4 grid.
            Assert.Null(list[12]);
        }

        [Fact]
        public void PressOfAnyButtonOnACellSelectsItAndRaisesSelectionChanged()
        {
            List list = new List();
            CellItem cell = new CellItem();
            list[2, 1] = cell;
            int changes = 0;
            list.SelectionChanged += delegate { changes++; };

            // (170, 80) lies in column 170 / 80 = 2 and row 80 / 67 = 1; a right-button press
            // selects just as a left one would.
            list.Press(MouseButtons.Right, 170, 80);
            Assert.Equal(1, changes);
            Assert.Equal(2, list.SelectedColIndx);
            Assert.Equal(1, list.SelectedRowIndx);
            Assert.Same(cell, list.SelectedCellItem);

            // A press on an empty cell still changes the selection, leaving no selected item.
            list.Press(MouseButtons.Left, 10, 10);
            Assert.Equal(2, changes);
            Assert.Null(list.SelectedCellItem);
        }

        [Fact]
        public void TapOnACellRaisesCellClick()
        {
            List list = new List();
            list[0, 0] = new CellItem();
            int clicks = 0;
            list.CellClick += delegate { clicks++; };

            list.Press(MouseButtons.Left, 40, 30);
            // A release 3 pixels right of and 2 below the press counts as a tap.
            list.Release(MouseButtons.Left, 43, 32);

            Assert.Equal(1, clicks);
        }

        [Fact]
        public void DragRaisesStrokeInItsDirectionAndNoClick()
        {
            List list = new List();
            list[1, 1] = new CellItem();
            List<StrokeDirection> strokes = new List<StrokeDirection>();
            int clicks = 0;
            list.StrokeTouthDetected += delegate(StrokeDirection d) { strokes.Add(d); };
            list.CellClick += delegate { clicks++; };

            // The first drag moves dx -60 and dy +10, mostly sideways, so it is Left; the second
            // moves dx +5 and dy +80, so it is Down. Neither raises CellClick.
            list.Press(MouseButtons.Left, 120, 100);
            list.Release(MouseButtons.Left, 60, 110);
            list.Press(MouseButtons.Left, 120, 100);
            list.Release(MouseButtons.Left, 125, 180);

            Assert.Equal(new[] { StrokeDirection.Left, StrokeDirection.Down }, strokes.ToArray());
            Assert.Equal(0, clicks);
        }

        [Fact]
        public void RedrawDrawsACellsImageAndTitleIntoBackBuffer()
        {
            List list = new List();
            Drawers drawers = new Drawers();
            drawers.ByKey["red"] = new SolidDrawer(Color.Red);
            list.ImageDrawerProvider = drawers;
            list.BackColor = Color.White;
            list.ForeColor = Color.Black;
            list.Font = new Font(FontFamily.GenericSansSerif, 12f);
            // Both cells show a red image at their top left. Only the first sets
            // ImageDisablingText to false, so only the first keeps its title.
            list[0, 0] = new CellItem { UpImageKey = "red", Title = "Abc", ImageAlign = Align.TopLeft, ImageDisablingText = false };
            list[1, 0] = new CellItem { UpImageKey = "red", Title = "Abc", ImageAlign = Align.TopLeft };

            list.Redraw();

            Bitmap buffer = (Bitmap)list.BackBuffer;
            Assert.Equal(Color.Red.ToArgb(), buffer.GetPixel(10, 10).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), buffer.GetPixel(80 + 10, 10).ToArgb());
            // Black title text on white shows as dark pixels in the lower part of the first cell,
            // below the image.
            Assert.True(DarkPixels(buffer, new Rectangle(0, 45, 80, 22)) > 10, "the title under the first image");
            Assert.Equal(0, DarkPixels(buffer, new Rectangle(80, 45, 80, 20)));   // an image hides the second title
        }

        /// <summary>
        /// Counts pixels with brightness below 0.5 inside the area, excluding its right and bottom
        /// edges.
        /// </summary>
        private static int DarkPixels(Bitmap bitmap, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                        count++;
            return count;
        }
    }
}
