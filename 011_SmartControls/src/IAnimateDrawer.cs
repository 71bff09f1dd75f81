using System.Drawing;

namespace SmartControls
{
	/// <summary>
	/// Something that draws an animation into a rectangle of a given size.
	/// </summary>
	public interface IAnimateDrawer
	{
		void Draw(Graphics graphics);

		void SetDrawRectSize(int widht, int height);
	}
}
