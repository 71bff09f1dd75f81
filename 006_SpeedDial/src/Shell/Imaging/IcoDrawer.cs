/*
 * Draws an Icon at its own size, centered in the destination rectangle. The source rectangle is
 * ignored and nothing is scaled. The device-context overloads wrap the handle in a temporary
 * Graphics and call the Graphics overload. The drawer disposes the icon along with itself.
 */
using System;
using SmartControls.Interfaces;
using System.Drawing;

namespace SpeedDial.Shell.Imaging
{
    public class IcoDrawer : IDrawer
    {
        protected Icon icon;

        public IcoDrawer(Icon icon)
        {
            this.icon = icon;
        }

        #region IDrawer Members

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(graphics, destX, destY, destWidht, destHeigth, Rectangle.Empty);
        }

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            // Centering uses integer halves. A 32x32 icon in a 48x48 destination at (0,0) lands at
            // (24-16, 24-16) = (8,8). An icon larger than the destination spills past its edges.
            graphics.DrawIcon(icon, destX + destWidht / 2 - Width / 2, destY + destHeigth / 2 - Height / 2);
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(handleDeviceContext, destX, destY, destWidht, destHeigth, Rectangle.Empty);
        }


        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            System.Drawing.Graphics graphics = Graphics.FromHdc(handleDeviceContext);
            // The source rectangle is not passed on, which matches the Graphics overload ignoring
            // it anyway.
            Draw(graphics, destX, destY, destWidht, destHeigth, Rectangle.Empty);
            graphics.Dispose();
        }

        public bool isGraphicsPrefered
        {
            get
            {
                return true;
            }
        }

        public bool isHandleDeviceContextPrefered
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IDisposable Members

        public int Width
        {
            get
            {
                return icon.Width;
            }
        }

        public int Height
        {
            get
            {
                return icon.Height;
            }
        }

        /// <summary>
        /// Disposes the icon given to the constructor, so the caller must not use that icon
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            icon.Dispose();
        }

        #endregion
    }
}
