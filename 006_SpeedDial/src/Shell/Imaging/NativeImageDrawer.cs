/*
 * Draws an image held by the imaging IImage interface straight onto a device context. The
 * constructor reads the pixel size, the DPI and the physical size once. The DPI gives the factors
 * that turn a pixel source rectangle into the physical units that IImage.Draw takes as its source.
 * The Graphics overloads borrow the Graphics' device context, draw through the handle overloads
 * and release it, which is why the handle path is reported as preferred.
 */
using System;

namespace SpeedDial.Shell.Imaging
{
    using SmartControls.Interfaces;
    using PInvokeCS.Imaging.WMImaging;
    using PInvokeCS.Imaging;

    public class NativeImageDrawer : IDrawer
    {
        protected IImage image;

        /// <summary>
        /// Holds the pixel width, height and DPI of the image. It is filled in the constructor and
        /// read by Width, Height and the scale factors.
        /// </summary>
        protected ImageInfo imgInfo;

        #region IDrawer Members
        /// <summary>
        /// Source rectangle covering the whole image in physical units, used whenever no source
        /// rectangle is given.
        /// </summary>
        private RECT fitScrRect;

        private System.Drawing.Size szPhysical;

        public NativeImageDrawer(IImage image)
        {
            scaleX = 1; scaleY = 1;
            this.image = image;
            image.GetImageInfo(ref imgInfo);

            image.GetPhysicalDimension(ref szPhysical);

            fitScrRect.top = 0;
            fitScrRect.left = 0;
            fitScrRect.right = szPhysical.Width;
            fitScrRect.bottom = szPhysical.Height;

            // 2540 physical units per inch divided by the DPI gives units per pixel. At 96 DPI
            // that is about 26.46, so a 100-pixel edge becomes 2645.
            scaleX = 1d / imgInfo.Xdpi * 2540;
            scaleY = 1d / imgInfo.Ydpi * 2540;
        }

        protected double scaleX;

        protected double scaleY;

        #endregion
        #region IDrawer Members

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth)
        {
            // The device context has to be released before the Graphics is used again, so it is
            // released right after drawing.
            IntPtr dc = graphics.GetHdc();
            Draw(dc, destX, destY, destWidht, destHeigth);
            graphics.ReleaseHdc(dc);
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth)
        {
            RECT destRect;
            destRect.left = destX;
            destRect.top = destY;
            destRect.right = destX + destWidht;
            destRect.bottom = destY + destHeigth;
            image.Draw(handleDeviceContext, ref destRect, ref fitScrRect);
        }

        public void Draw(System.Drawing.Graphics graphics, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            IntPtr dc = graphics.GetHdc();
            Draw(dc, destX, destY, destWidht, destHeigth, scrRect);
            graphics.ReleaseHdc(dc);
        }

        /// <summary>
        /// Converts a pixel source rectangle to physical units by scaling each edge and truncating.
        /// At 96 DPI, (10,10,20,20) gives 264 for left and top and 793 for right and bottom.
        /// </summary>
        private RECT LogicalRectToPhycRect(System.Drawing.Rectangle scrRect)
        {
            RECT phycRect;

            phycRect.left = scrRect.X;
            phycRect.right = scrRect.X + scrRect.Width;
            phycRect.top = scrRect.Y;
            phycRect.bottom = scrRect.Y + scrRect.Height;

            phycRect.left = (int)(phycRect.left * scaleX);
            phycRect.top = (int)(phycRect.top * scaleY);
            phycRect.right = (int)(phycRect.right * scaleX);
            phycRect.bottom = (int)(phycRect.bottom * scaleY);

            return phycRect;
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth, System.Drawing.Rectangle scrRect)
        {
            RECT destRect;
            destRect.left = destX;
            destRect.top = destY;
            destRect.right = destX + destWidht;
            destRect.bottom = destY + destHeigth;

            // A non-empty source is converted and drawn. An empty one falls through to the whole
            // image.
            if (!scrRect.IsEmpty)
            {
                RECT phycRect = LogicalRectToPhycRect(scrRect);
                image.Draw(handleDeviceContext, ref destRect, ref phycRect);
                return;
            }
            image.Draw(handleDeviceContext, ref destRect, ref fitScrRect);
        }

        public int Width
        {
            // Pixel size, as opposed to the physical units used for source rectangles.
            get { return (int)imgInfo.Width; }
        }

        public int Height
        {
            get { return (int)imgInfo.Height; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IDrawer Members


        public bool isGraphicsPrefered
        {
            get
            {
                return false;
            }
        }

        public bool isHandleDeviceContextPrefered
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
