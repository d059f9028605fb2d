/*
 * Holds the style values of a CSS-like block. Padding and font size are nullable, so unset ones
 * stay null, while Color records whether it was set through a separate flag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Common part of _css:begin blocks
	/// </summary>
	public class CommonCssBlockProperties
	{
		Color _color;
		bool _hasColor;
	
		public Color Color
		{
			get { return _color; }
			// Assigning any value, even the default color, marks the color as set, and nothing
			// resets HasColor to false.
			set { _color = value; _hasColor = true; }
		}

		public bool HasColor
		{
			get { return _hasColor; }
		}
	
		public double? PaddingLeft { get; set; }
		public double? PaddingTop { get; set; }
		public double? PaddingRight { get; set; }
		public double? PaddingBottom { get; set; }
		public double? FontSize { get; set; }
		public double Width { get; set; }
		public string FontWeight { get; set; }
		public HorizontalAlignment TextAlign { get; set; }
	}
}
