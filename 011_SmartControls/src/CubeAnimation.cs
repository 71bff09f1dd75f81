/*
 * Slides one image out of a fixed rectangle while a second image follows it edge to edge, and the
 * caller advances and paints frames in turn. InintAnimation first releases the previous images,
 * then takes the rectangle size from the source image, resets offsets and speed, and takes the
 * first step. Each NextFrame moves by a speed that grows by accel every call, and
 * checkEndAnimation sets the stopped flag once the source has moved a full width or height. Paint
 * draws both images at their current offsets.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SmartControls
{
	public enum CubeAnimateOption {
		SlideTop,
		SlideDown,
		SlideRight,
		SlideLeft 
	}
	
	public enum SlideAnimateOption {
		SlideTop,
		SlideDown,
		SlideRight,
		SlideLeft
	} 

	public class CubeAnimator: IDisposable, IAnimateDrawer 
	{		
		protected Image sourceImage;
		protected bool _autoDisposeSourceImage;
		protected Image  secondImage;
		protected bool _autoDisposeSecondImage;
		protected SlideAnimateOption animOption;
		
		protected int destWidth;
		protected int destHeight;
		
		protected float destX;
		protected float destY;
		protected float destSecondX;
		protected float destSecondY;
		
		protected float startSteed = 5;
		protected float speed = 1;	
		protected float accel = 2.8f;
		
		protected bool _isSopped = false;
		
		public CubeAnimator()
		{
		}

		public void InintAnimation( Image sourceImage, bool autoDisposeSourceImage, Image secondImage, bool autoDisposeSecondImage, SlideAnimateOption animOption)
		{
			// This runs before the new images are stored, so it disposes the previous pair if they
			// were flagged, never the new ones.
			BreakAnimation();
			
			// The source image must not be null, because its size becomes the rectangle for both
			// images.
			SetDrawRectSize(sourceImage.Width, sourceImage.Height);
						
			this.sourceImage = sourceImage;
			this._autoDisposeSourceImage = autoDisposeSourceImage;
			this.secondImage = secondImage;
			this._autoDisposeSecondImage = autoDisposeSecondImage;
			
			this.animOption = animOption;
			
			
			destX =  0f ;
			destY =  0f ;
			destSecondX =  0f ;
			destSecondY =  0f ;
			speed = startSteed;
			
			this._isSopped = false;
			
			// Taking one step here means the first Paint already shows movement.
			NextFrame();
		}
		
        /// <summary>
		/// Moves the source picture on by the current speed, in the direction of the option, with
		/// the second picture edge to edge behind it; the speed then grows by accel.
		/// </summary>
        public void NextFrame()
		{
			switch (animOption)
			{
				case SlideAnimateOption.SlideLeft:
					destX -= speed;
					destSecondX = destX + destWidth;
					break;
				case SlideAnimateOption.SlideRight:
					destX += speed;
					destSecondX = destX - destWidth;
					break;
				case SlideAnimateOption.SlideTop:
					destY -= speed;
					destSecondY = destY + destHeight;
					break;
				case SlideAnimateOption.SlideDown:
					destY += speed;
					destSecondY = destY - destHeight;
					break;
			}
			// With the defaults and a width of 100, the speeds are 5, 7.8, 10.6 and so on, and the
			// totals are 5, 12.8, 23.4, 36.8, 53, 72, 93.8 and 118.4, so the eighth step stops it.
			speed += accel;
			checkEndAnimation();
		}
		
		/// <summary>
		/// Once the source picture is out of the rectangle, the second one stands in it whole and
		/// the animation stops.
		/// </summary>
		public void checkEndAnimation()
		{
			// Only one of the two offsets moves, so one test covers all four directions. A
			// zero-sized rectangle stops on the first step.
			if (Math.Abs(destX) >= destWidth || Math.Abs(destY) >= destHeight)
			{
				// Snapping removes the overshoot. At 118.4 the second image would otherwise sit
				// 18.4 pixels past the edge.
				destSecondX = 0f;
				destSecondY = 0f;
				this._isSopped = true;
			}
		}

	    public void Paint(Graphics g)
		{
			if (sourceImage != null)
				g.DrawImage(sourceImage, destX, destY, destWidth, destHeight);
			if (secondImage != null)
				g.DrawImage(secondImage, destSecondX, destSecondY, destWidth, destHeight);
		}
		
		public void BreakAnimation()
		{
			this._isSopped = true;
			ClearImages();
		}
		
		private void ClearImages()
		{
			// Each image is disposed in its own try, so a failure on the first still lets the
			// second be tried. An image that is not flagged keeps its reference and can still be
			// painted.
			try{
				if(this.sourceImage != null && this._autoDisposeSourceImage)
				{					
					this.sourceImage.Dispose();
					this.sourceImage = null;
				}
			}
			catch(Exception){}
			
			try{
				if(this.secondImage != null && this._autoDisposeSecondImage)
				{					
					this.secondImage.Dispose();
					this.secondImage = null;
				}
			}
			catch(Exception){}
		}


        public void Dispose()
		{
			ClearImages();
		}
		
		public bool IsStopped()
		{
			return this._isSopped;
		}

		#region Члены IAnimateDrawer

		public void Draw(Graphics graphics)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		public void SetDrawRectSize(int widht, int height)
		{
			this.destWidth = widht;
			this.destHeight = height;		
		}

		#endregion
	}
}
