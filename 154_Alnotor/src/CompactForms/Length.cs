using System;
using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// A size of the client's markup and lists: a number in pixels, percents of a reference size or device-independent
	/// pixels (1/96 inch). Written from its callers (ItemsColumn, TableBlock, ImageBlock, ButtonBlock, the markup parser,
	/// DocumentType.DefaultMainButtonHeight); a missing size is null.
	/// </summary>
	public class Length
	{
		public Length(int value, LengthUnits units)
		{
			Value = value;
			Units = units;
		}

		/// <summary> A share of the reference size in percents (the RFID read action's full-width column: new Length(100)). </summary>
		public Length(int value)
			: this(value, LengthUnits.Percents)
		{
		}

		/// <summary> A plain number is pixels (050's configurations set DefaultMainButtonHeight so). </summary>
		public static implicit operator Length(int value)
		{
			return new Length(value, LengthUnits.Pixels);
		}

		public int Value { get; set; }

		public LengthUnits Units { get; set; }

		/// <summary>
		/// The size in pixels; hundredPercent is the reference size a percent value is taken of.
		/// </summary>
		public int ConvertToPixels(int hundredPercent)
		{
			switch (Units)
			{
				case LengthUnits.Percents:
					return hundredPercent * Value / 100;
				case LengthUnits.Dips:
					using (Bitmap bitmap = new Bitmap(1, 1))
					using (Graphics g = Graphics.FromImage(bitmap))
						return (int)Math.Round(Value * g.DpiY / 96f);
				default:
					return Value;
			}
		}

		/// <summary>
		/// "30%" is 30 percents, a plain number (an optional "px" after it) pixels; null or empty text is null.
		/// </summary>
		public static Length Parse(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			text = text.Trim();
			if (text.EndsWith("%")) return new Length(int.Parse(text.Substring(0, text.Length - 1).Trim()), LengthUnits.Percents);
			if (text.EndsWith("px")) text = text.Substring(0, text.Length - 2).Trim();
			return new Length(int.Parse(text), LengthUnits.Pixels);
		}
	}
}
