/*
 * Draws a System.Drawing Image through GDI+ Graphics, scaling a source region of it into a
 * destination rectangle. Every overload ends in the Graphics overload that takes a source
 * rectangle. The shorter overloads pass Rectangle.Empty, which stands for the whole image. The
 * device-context overloads wrap the handle in a temporary Graphics. The drawer owns the image and
 * disposes it along with itself.
 */
using SmartControls.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SpeedDial.Shell.Imaging
{
    /// <summary>
    /// 使用.Net CF 原生绘图机制绘制
    /// </summary>
    public class GDIImageDrawer : IDrawer
    {
        public GDIImageDrawer(Image image)
        {
            this.image = image;
        }

        protected Image image;

        #region IDrawer Members

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(graphics, destX, destY, destWidht, destHeigth, Rectangle.Empty);
        }

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            // An empty source means the full image. Drawing a 100x50 image into a 50x25
            // destination therefore halves it.
            if (scrRect.IsEmpty)
                scrRect = new Rectangle(0, 0, image.Width, image.Height);

            graphics.DrawImage(image, new Rectangle(destX, destY, destWidht, destHeigth), scrRect, GraphicsUnit.Pixel);
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(handleDeviceContext, destX, destY, destWidht, destHeigth, Rectangle.Empty);
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            Graphics dest = Graphics.FromHdc(handleDeviceContext);
            Draw(dest, destX, destY, destWidht, destHeigth, scrRect);
            dest.Dispose();
        }

        /// <summary>
        /// Reports the Graphics overloads as the direct path, since the handle overloads only
        /// convert to them.
        /// </summary>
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
        #region IDrawer Members

        public int Width
        {
            get
            {
                return image.Width;
            }
        }

        public int Height
        {
            get
            {
                return image.Height;
            }
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the image given to the constructor, so the caller must not use that image
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            image.Dispose();
        }

        #endregion
   }
}
