using System;
using System.ComponentModel.Design;
using Special.Gui;

namespace Special.Design
{
	/// <summary>
	/// Provides control to select. There are two kind of selection,
	/// substitutional and optional. In substitutional selection,
	/// new value deselect old selection. In optional selection,
	/// method add to selection new selection.
	/// </summary>
	/// <remarks>
	/// It is a replacement of the IDesignerHost interface
	/// without unnecessary facility (like method Activate etc.)
	/// plus optional selection. Used when external control outside
	/// IDesignerHost needed.
	/// </remarks>
	public enum SelectionMode
	{
		/// <summary>
		/// Arguments replace selection.
		/// </summary>
		Substitutional,
		/// <summary>
		/// Arguments adds to or subtract from selection.
		/// </summary>
		Optional,
		/// <summary>
		/// The designers' other names of the two modes (one member, several names).
		/// </summary>
		Exclusive = Substitutional,
		Replace = Substitutional,
		Multiple = Optional,
	}

	/// <summary>
	/// Indicates selection rules for designer's objects. Used
	/// to configure selection adorners.
	/// </summary>
	[Flags]
	public enum SelectionRules
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0,
		/// <summary>
		/// Can be resizable from top.
		/// </summary>
		TopSizeable = 0x1,
		/// <summary>
		/// Can be resizable from bottom.
		/// </summary>
		BottomSizeable = 0x2,
		/// <summary>
		/// Can be resizable from left.
		/// </summary>
		LeftSizeable = 0x4,
		/// <summary>
		/// Can be resizable from right.
		/// </summary>
		RightSizeable = 0x8,
		/// <summary>
		/// Can be resized in all directions.
		/// </summary>
		AllSizeable = LeftSizeable | TopSizeable | BottomSizeable | RightSizeable,
		/// <summary>
		/// Can be moved.
		/// </summary>
		Moveable = 0x1000,
		/// <summary>
		/// Is visible (visualService can add settings).
		/// </summary>
		Visible = 0x2000,
		/// <summary>
		/// Can be resized and moved.
		/// </summary>
		All = Moveable | AllSizeable,
		/// <summary>
		/// LockedService designer components cannot be activated, selected, resized or moved.
		/// For more info, see <see cref="Special.Design.LockService"/>.
		/// </summary>
		Locked = 0xf000,
	}


	/// <summary>
	/// Provides selection control.
	/// </summary>
	/// <remarks>
	/// There are two kind of selection,
	/// substitutional and optional. In substitutional selection,
	/// new value deselect old selection. In optional selection,
	/// method add to selection new selection.
	/// </remarks>
	public delegate void SelectionServiceEventHandler(SelectionService service, object sender, 
		SelectionServiceEventArgs e);

}
