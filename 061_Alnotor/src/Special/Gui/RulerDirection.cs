/*
 * Four ruler directions with fixed numbers 0 to 3, two horizontal and two vertical.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using Special.Design;
using Special.Drawing;


namespace Special.Gui
{
	/// <summary>
	/// Provides ruler direction.
	/// </summary>
	public enum RulerDirection
	{
		LeftToRight = 0,
		RightToLeft = 1,
		BottomToUp = 2,
		UpToBottom = 3
	}

}
