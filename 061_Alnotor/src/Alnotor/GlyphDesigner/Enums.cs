using System;

namespace Alnotor.GlyphDesigner
{
	#region Enums

	public enum DesignMode
	{
		Selecting,
		Rotating,
		/// <summary>
		/// The sizing grips' name for Selecting (ShapeSizingGrip's default mode).
		/// </summary>
		Sizing = Selecting,
	}

	public enum LengthUnits
	{
		Pixels,
		Percents,
	}

	public enum PointPosition
	{
		Left,
		Right,
		/// <summary>
		/// The point lies on the line itself.
		/// </summary>
		OnLine, // лежит на прямой
	}

	public enum BaseUnit
	{
		Px, // пиксели
		Mm, // миллиметры
		Inch, // дюймы
		Pnt, // поинты
	}

	public enum SelectionBoxState
	{
		Normal,
		Resizing,
		Moving,
		Scaling,
		Rotating
	}

	/// <summary>
	/// Single sides are bits, so a corner is the OR of two sides.
	/// </summary>
	[Flags]
	public enum Side
	{
		Empty = 0x00,
		Left = 0x01,	// 0001b
		Top = 0x02,		// 0010b
		Right = 0x04,	// 0100b
		Bottom = 0x08,	// 1000b
		/// <summary>
		/// Left | Top = 0x01 | 0x02 = 0x03.
		/// </summary>
		LeftTop = 0x03,
		RightTop = 0x06,
		LeftBottom = 0x09,
		/// <summary>
		/// Right | Bottom = 0x04 | 0x08 = 0x0C.
		/// </summary>
		RightBottom = 0xC,
	}
	#endregion
}
