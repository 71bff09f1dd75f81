using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Image_Selector
{
    /// <summary>
    /// Рамка: the frame that Selector draws and moves, in the box's coordinates. SetLocation
    /// starts it at a point with no size; Resaze stretches it from that point to another, in
    /// any direction. xc, yc is its centre, the pivot of zooming and rotating. It is drawn dashed
    /// black on white, to be seen on any picture.
    /// </summary>
    internal class Ramka : IDisposable
    {
        public Rectangle rectangle;
        public float xc, yc;
        private Point start;
        private Pen light = new Pen(Color.White);
        private Pen dark = new Pen(Color.Black) { DashStyle = DashStyle.Dash };

        public void SetLocation(int x, int y)
        {
            start = new Point(x, y);
            rectangle = new Rectangle(x, y, 0, 0);
            xc = x;
            yc = y;
        }

        public void Resaze(int x, int y)
        {
            rectangle = Rectangle.FromLTRB(Math.Min(start.X, x), Math.Min(start.Y, y), Math.Max(start.X, x), Math.Max(start.Y, y));
            xc = rectangle.X + rectangle.Width / 2f;
            yc = rectangle.Y + rectangle.Height / 2f;
        }

        public void Paint(Graphics gr)
        {
            gr.DrawRectangle(light, rectangle);
            gr.DrawRectangle(dark, rectangle);
        }

        public void Dispose()
        {
            light.Dispose();
            dark.Dispose();
        }
    }
}
