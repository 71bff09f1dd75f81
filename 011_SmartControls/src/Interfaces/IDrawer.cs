using System;
using System.Drawing;

namespace SmartControls.Interfaces
{
	/// <summary>
	/// Draws one picture stretched into a destination rectangle, through a Graphics or a device
	/// context. An empty source rectangle means the whole picture.
	/// </summary>
	public interface IDrawer : IDisposable
	{
		void Draw(Graphics graphics, int destX, int destY, int destWidht, int destHeigth);

		void Draw(Graphics graphics, int destX, int destY, int destWidht, int destHeigth, Rectangle scrRect);

		void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth);

		void Draw(IntPtr handleDeviceContext, int destX, int destY, int destWidht, int destHeigth, Rectangle scrRect);

		bool isGraphicsPrefered { get; }

		bool isHandleDeviceContextPrefered { get; }

		/// <summary>
		/// The picture's own size in pixels.
		/// </summary>
		int Width { get; }

		int Height { get; }
	}
}
