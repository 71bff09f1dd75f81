/*
 * Holds the picture being edited and lets the user pan, zoom, rotate and frame it inside a
 * SmartBox, then crops the framed part and scales it to fit a target size. Mouse handlers change
 * the frame, the offset dx/dy or the zoom, depending on tool, and Paint redraws the picture and
 * refreshes kontur, its on-screen rectangle. SetFormElement must run before SetImage or any mouse,
 * rotate or preview call, as they draw through SB. Prew shows the crop from GetPictue and, when it
 * is accepted, replaces img with it and closes the main form with DialogResult.Yes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Microsoft.WindowsMobile.Forms;
using SmartControls;

namespace Image_Selector
{
	internal class Selector:IDisposable
	{
	    #region FormElement
		/// <summary>
		/// Owned here: SetImage, Rotate and Prew dispose the old bitmap before replacing it, and
		/// Dispose frees it unless the shell has taken it and set it to null.
		/// </summary>
		public Bitmap img;
		/// <summary>
		/// Screen position of the picture's top-left corner in the box; negative when the picture
		/// is larger than the box or panned off the left or top.
		/// </summary>
		private int dx=0;
		private int dy = 0;
		private int oldx=0, oldy=0;
		private int h=0,w=0;
		private int targetW;
		private int targetH;
		/// <summary>
		/// Scratch values written and read within ZoomingDxDy and within Rotate; neither call
		/// relies on what the other left.
		/// </summary>
		private float dx2, dy2;

        /// <summary>
        /// The picture's on-screen rectangle at the current zoom, used to test and compute its
        /// overlap with the frame.
        /// </summary>
        private Rectangle kontur;
		/// <summary>
		/// 0 draws the frame, 1 pans, 2 zooms while dragging.
		/// </summary>
		public int tool = 0;

        private SmartBox SB;
        private MainForm MF;
        public void SetFormElement(SmartBox box, MainForm form)
		{
			SB = box;
            MF = form;
        }

        #endregion
        /// <summary>
        /// Загрузка изображения.
        /// </summary>
        public void LoadImage()
        {
            SelectPictureDialog OFD = new SelectPictureDialog();
            OFD.Filter = "Images files (*.*)";
            if (OFD.ShowDialog() == DialogResult.OK)
                SetImage(new Bitmap(OFD.FileName));
            OFD.Dispose(); OFD = null;
        }
        /// <summary>
        /// Shows the picture unscaled, centred in the box, with the frame over the whole box.
        /// </summary>
        public void SetImage(Bitmap bmp)
        {
            if (img!=null)
                img.Dispose();
            // Rotate locks the pixels in a 32-bit format, which a palette picture cannot give.
            img = new Bitmap(bmp);
            // The argument is disposed here, so the caller gives it up.
            bmp.Dispose();
            zoom = 1;

            w = img.Width;
            h = img.Height;

            // Centres the unscaled picture: a 400-pixel-wide picture in a 240-pixel box gives dx =
            // -80.
            dx = (SB.Width - w) / 2;
            dy = (SB.Height - h) / 2;

            // The frame is placed at -1,-1 and sized one pixel past the box, so it covers the
            // whole visible area.
            ramka.SetLocation(-1, -1);

            ramka.rectangle.Width = SB.Width + 1;
            ramka.rectangle.Height = SB.Height + 1;
            ramka.xc = SB.Width / 2;
            ramka.yc = SB.Height / 2;
            kontur = new Rectangle(dx, dy,w,h);
            SB.DrawZoomImage(img, zoom, dx, dy);
        }

        #region РИСОВКА
		public void Paint(Graphics gr)
		{
            // An empty frame is centred on the picture, so zooming then pivots around the
            // picture's centre.
            if (ramka.rectangle.Width == 0 || ramka.rectangle.Height == 0)
            {
                ramka.xc = dx + w*zoom / 2;
                ramka.yc = dy + h*zoom / 2;
            }
            if (img != null)
            {
                SB.DrawZoomImage(img, zoom, dx, dy);           
                kontur.X = dx; kontur.Y = dy; kontur.Width = (int)(w * zoom); kontur.Height = (int)(h * zoom);
            }
            ramka.Paint(gr);
		}
        #endregion

        #region СОБЫТИЯ МЫШИ И ИХ ОБРАБОТКА

        Ramka ramka = new Ramka();

        /// <summary>
        /// Обработка Mouse Down.
        /// </summary>
        public void MouseDown(MouseEventArgs e)
        {
            isEnable = true;
            oldx = e.X; oldy = e.Y;
            if (tool == 0) ramka.SetLocation(e.X, e.Y);
        }

        float zoom=1; bool isEnable=false;
        /// <summary>
        /// Обработка Mouse Move
        /// </summary>
        public void MouseMove(MouseEventArgs e)
        {
            if (isEnable)
            {
                switch (tool)
                {
                    case 0:
                        {
                            ramka.Resaze(e.X, e.Y);
                            break;
                        }
                    case 1:
                        {
                            // Panning moves the picture by the drag distance since the last event,
                            // then takes the current point as the new reference.
                            dx += e.X - oldx; dy += e.Y - oldy;
                            oldx = e.X; oldy = e.Y; 
                            break;
                        }
                    case 2:
                        {
                            float oldzoom = zoom;
                            // Dragging down lowers the zoom by 0.02 per pixel and dragging up
                            // raises it: from zoom 1, ten pixels up gives 1.2. The result is then
                            // clamped to 0.04..5.
                            if (zoom >= 0.04 && e.Y - oldy > 0) zoom -= (e.Y - oldy)*0.02f;
                            if (zoom <= 5 && e.Y - oldy < 0) zoom -= (e.Y - oldy)*0.02f;
                            if (zoom > 5) zoom = 5;
                            if (zoom < 0.04) zoom = 0.04f;
                            oldx = e.X; oldy = e.Y;
                            // Recomputes dx and dy so the frame centre stays over the same picture
                            // point.
                            ZoomingDxDy(oldzoom,zoom);
                            break;
                        }
                }
                SB.DrawZoomImage(img, zoom, dx, dy);
                SB.Invalidate();
            }
		}
        /// <summary>
        /// Высчитываем коардинаты для обеспечения увеличения в месте зажатия.
        /// </summary>
        private void ZoomingDxDy(float oldzoom, float newzoom)
        {
                if (oldzoom != newzoom)
                {
                    zoom = oldzoom;
                    // The scaled size divided by the distance from the picture edge to the frame
                    // centre fixes the centre's relative place in the picture. With w = 100, zoom
                    // 1, dx = 0 and xc = 50, dx2 = 2, and zoom 2 then gives dx = 50 - 200 / 2 =
                    // -50.
                    dx2 = (w * zoom / (ramka.xc-dx));
                    dy2 = (h * zoom / (ramka.yc - dy));
                    zoom = newzoom;
                    dx = (int)(ramka.xc - w * zoom / dx2);
                    dy = (int)(ramka.yc - h * zoom / dy2);
                    SB.DrawZoomImage(img, zoom, dx, dy);
                }
        }
        /// <summary>
        /// Изменить зум. 
        /// </summary>
        public void Zoming(float _zoom)
        {
            ZoomingDxDy(zoom, _zoom);
        }
        /// <summary>
        /// Свойство для считывания коэфициента изменения изображения.
        /// </summary>
        public float ZoomIs { get { return zoom; } }
        /// <summary>
        /// Обработка Mouse Up
        /// </summary>
        public void MouseUp(MouseEventArgs e)
        {
            isEnable = false;
        }
        #endregion

        #region Tool BAR
        #region Rotate
        /// <summary>
        /// Повернуть картинку на 90
        /// </summary>
        /// <param name="bit">битность 2,3,4</param>
        /// <param name="CCW">true-против часовой, false - по часовой</param>
        public void Rotate(int bit, bool CCW)
        {
            // The result swaps the sides: h wide and w high.
            Bitmap rotated = new Bitmap(h,w);
            PixelFormat pixF = PixelFormat.Undefined;
            if (bit == 2) pixF = PixelFormat.Format16bppRgb565;
            if (bit == 3) pixF = PixelFormat.Format24bppRgb;
            if (bit == 4) pixF = PixelFormat.Format32bppRgb;
            Rectangle R = new Rectangle(0, 0, img.Width, img.Height);
            BitmapData bm_data = img.LockBits(R, ImageLockMode.ReadWrite, pixF);
            IntPtr scan0 = bm_data.Scan0;
            // Packed buffer with no row padding and bit bytes per pixel; bit also picks the locked
            // format: 2 for 16-bit, 3 for 24-bit, 4 for 32-bit.
            int size = img.Width * img.Height * bit;
            byte[] rgbval = new byte[size];
            byte[] rgbval2 = new byte[size];
            // Rows are copied one by one, as a locked row is padded to a multiple of four bytes.
            for (int row = 0; row < img.Height; row++)
                Marshal.Copy(new IntPtr(scan0.ToInt64() + row * bm_data.Stride), rgbval, row * img.Width * bit, img.Width * bit);
            img.UnlockBits(bm_data);
            // The source is freed as soon as its pixels are copied; img is set to the rotated
            // bitmap below.
            img.Dispose();
            for (int i = 0; i < rgbval.Length; i += bit)
            {
                // With CCW true (a turn to the left), row r, column c goes to row w-1-c, column r
                // of the h-wide result; with CCW false it goes to row c, column h-1-r.
                int fromRow = i / bit / w;
                int fromCol = i / bit % w;
                int toPixel;
                // Example with w = 3, h = 2 and CCW: the pixel at row 0, column 0 lands at index
                // (3 - 1 - 0) * 2 + 0 = 4, which is row 2, column 0.
                if (CCW)
                    toPixel = w * h - fromCol * h - (h - fromRow);
                else
                    toPixel = fromCol * h + (h-1-fromRow);
                for (int k = 0; k < bit; k++) rgbval2[toPixel * bit + k] = rgbval[i + k];
            }
            R = new Rectangle(0, 0, rotated.Width, rotated.Height);
            bm_data = rotated.LockBits(R, ImageLockMode.ReadWrite, pixF);
            scan0 = bm_data.Scan0;
            for (int row = 0; row < rotated.Height; row++)
                Marshal.Copy(rgbval2, row * rotated.Width * bit, new IntPtr(scan0.ToInt64() + row * bm_data.Stride), rotated.Width * bit);
            rotated.UnlockBits(bm_data);
            img = rotated;

            // dx2 and dy2 take the screen distances the frame centre will have from the new top
            // and left edges, so the frame centre stays on the same picture point after the turn.
            if (CCW)
            {
                dx2 = w * zoom-(ramka.xc - dx);
                dy2 = (ramka.yc - dy);
            }
            else
            {
                dx2 = ramka.xc - dx;
                dy2 = h * zoom - (ramka.yc - dy);
            }
            // Swaps w and h without a temporary.
            h += w; w = h - w; h -= w;
            dy = (int)(ramka.yc - dx2);
            dx = (int)(ramka.xc - dy2);
            SB.DrawZoomImage(img, zoom, dx, dy);
        }
        #endregion

        #endregion
        /// <summary>
        /// Кнопка ОК просмотр результата.
        /// </summary>
        public void Prew()
        {
            if (ramka.rectangle.Width != 0 && ramka.rectangle.Height != 0)
            {
                // kontur is refreshed only in SetImage and Paint, so the test uses the picture's
                // place as of the last of these.
                if (kontur.IntersectsWith(ramka.rectangle))
                {
                    ViewForm VF = new ViewForm(GetPictue());

                    VF.ShowDialog();
                    if (VF.DialogResult == DialogResult.OK)
                    {
                        // The preview bitmap is separate; a second crop is made to replace img.
                        Bitmap picture = GetPictue();
                        img.Dispose();
                        img = picture;

                        // Closes the main form; ImageEditorShell.Exec treats Yes as accepted and
                        // takes img.
                        MF.DialogResult = DialogResult.Yes;
                    }
                    VF.Dispose();
                }
                else
                    MessageBox.Show("Выделение и картинка не пересекаются!");
            }
            else
                MessageBox.Show("Вы не выделили область!");
        }
       /// <summary>
       /// Получить изображение.
       /// </summary>
        public Bitmap GetPictue()
        {
            if (ramka.rectangle.Width != 0 && ramka.rectangle.Height != 0)
                if (kontur.IntersectsWith(ramka.rectangle))
                {
                    // The on-screen overlap of picture and frame is converted to picture pixels
                    // below and clamped to the picture's size.
                    Rectangle region =
                        new Rectangle(kontur.X,kontur.Y,kontur.Width,kontur.Height);
                    region.Intersect(ramka.rectangle);
                    // Maps the overlap from screen to image pixels: kontur.X = -80, frame X = 10
                    // and zoom 2 give region.X = 45.
                    region.X = (int)(-(kontur.X - region.X) / zoom);
                    region.Y = (int)(-(kontur.Y - region.Y) / zoom);
                    region.Width = (int)(region.Width / zoom);
                    region.Height = (int)(region.Height / zoom);
                    region.X = region.X < 0 ? 0 : region.X;
                    region.Y = region.Y < 0 ? 0 : region.Y;
                    region.Width = region.Width > w ? w : region.Width;
                    region.Height = region.Height > h ? h : region.Height;

                    double scale = 0;
                    // The smaller ratio makes the result fit inside the target while keeping its
                    // aspect. A 200 by 100 region with a 250 by 250 target gives ratios 1.25 and
                    // 2.5, so the scale is 1.25 and the result is 250 by 125.
                    if ((float)targetW / region.Width < (float)targetH / region.Height)
                        scale = (float)targetW / region.Width;
                    else
                        scale = (float)targetH / region.Height;
                    
                    Bitmap imgtemp = new Bitmap((int)(scale * region.Width), (int)(scale * region.Height));
                    Graphics g = Graphics.FromImage(imgtemp);

                    g.DrawImage(img, new Rectangle(0, 0, imgtemp.Width, imgtemp.Height), region, GraphicsUnit.Pixel);
                    g.Dispose();
                    return imgtemp;
                }
            return null;
        }
        /// <summary>
        /// Сетод устанавливает рамеры выходной картинки.
        /// </summary>
        public void setTagetSize(int targetWidht, int targetHeight)
        {
            targetW = targetWidht;
            targetH = targetHeight;
        }
        public void Dispose()
        {            
            // img is null here when the shell has already handed it to the caller.
            if (this.img != null)
                this.img.Dispose();
            ramka.Dispose();
        }
	}
}
