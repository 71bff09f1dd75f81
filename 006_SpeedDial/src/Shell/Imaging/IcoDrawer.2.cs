using System;
using SmartControls.Interfaces;
using System.Drawing;


namespace SpeedDial.Shell.Imaging
{
    /// <summary>
    /// Draws an icon at its own size, centred in the destination rectangle; it is never scaled.
    /// </summary>
    public class IcoDrawer : IDrawer, IDisposable
    {
        protected Icon icon;

        public IcoDrawer(Icon icon)
        {
            this.icon = icon;
            
        }

        public void Draw(Graphics graphics, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(graphics, destX, destY, destWidht, destHeigth, System.Drawing.Rectangle.Empty);
        }


        /// <summary>
        /// The source rectangle is ignored. Example: a 32 by 32 icon in a 100 by 60 cell at (0,0)
        /// is drawn at (34,14).
        /// </summary>
        public void Draw(Graphics graphics, int destX, int destY, int destWidht, int destHeigth, Rectangle scrRect)
        {
            graphics.DrawIcon(icon,
                                 destX + (destWidht / 2) - (this.Width / 2),
                                 destY + (destHeigth / 2) - (this.Height / 2));
            
        }

        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth)
        {
            Draw(handleDeviceContext, destX, destY, destWidht, destHeigth, System.Drawing.Rectangle.Empty);

        }

        /// <summary>
        /// The Graphics made from the handle is disposed here; the device context itself stays with
        /// the caller.
        /// </summary>
        public void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth, Rectangle scrRect)
        {
            Graphics graphics = Graphics.FromHdc(handleDeviceContext);
            Draw(graphics, destX, destY, destWidht, destHeigth, System.Drawing.Rectangle.Empty);
            graphics.Dispose(); 

        }

        public bool isGraphicsPrefered
        {

            get {  return true;}
            
        }


        public bool isHandleDeviceContextPrefered
        {
            get { return false; }
        }

        public int Width
        {
            get { return icon.Width; }
            
        }

        public int Height
        {
            get { return icon.Height; }
        }

        /// <summary>
        /// Disposes the icon passed to the constructor, so the caller must not use it afterwards.
        /// </summary>
        public void Dispose()
        {
           icon.Dispose();
        }
    }
}
