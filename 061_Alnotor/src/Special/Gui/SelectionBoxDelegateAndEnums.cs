using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Special.Drawing;
using Special.Design;


namespace Special.Gui
{
	/// <summary>
	/// currentDelta is the offset in the current move of the selection box.
	/// </summary>
	public delegate void SelectionBoxMovingHangler(object sender, System.Drawing.Size currentDelta);

	#region Enums

	/// <summary>
	/// Same members as Alnotor.GlyphDesigner.SelectionBoxState, but a separate type.
	/// </summary>
	public enum SelectionBoxState
	{
		Normal,
		Resizing,
		Moving,
	}

	/// <summary>
	/// Direction of a horizontal selection drag.
	/// </summary>
	public enum SelectionHorizontal
	{
		LeftToRight = 0,
		RightToLeft = 1
	}
	/// <summary>
	/// Direction of a vertical selection drag.
	/// </summary>
	public enum SelectionVertical
	{
		UpDown = 0,
		DownUp = 1,
		/// <summary>
		/// A drag upwards (DownUp), as the framework's page designer names it.
		/// </summary>
		Up = DownUp
	}

	#endregion
}
