/*
 * Drag protocol: BeginMoving, then Moving with each offset, then EndMoving.
 */
using System.Drawing;

namespace Alnotor.GlyphDesigner
{
	#region IMoveable

	public interface IMoveable
	{
		void BeginMoving();
		void Moving(Size currentDelta);
		void EndMoving();
	}
	#endregion
}
