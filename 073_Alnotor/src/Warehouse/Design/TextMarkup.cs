/*
 * Turns marked-up text into a flat array of styled characters, then measures or draws that array
 * with word wrapping. A static Markup call parses the text into nested TextBlocks. It walks them
 * depth-first to give each character a font, color, height and a width from a per-font width
 * cache, and wraps the result in a TextMarkup. MeasureText and DrawText run the same line-breaking
 * loop over that array: one only adds up sizes, the other paints each finished line through the
 * private DrawText. Width caches are static and keyed by font name, size and style, so all
 * controls share them. ColorConverter turns #RRGGBB, #AARRGGBB or named color strings into Color
 * values and back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization; 

namespace Alnotor.Warehouse.Design
{
	public class ColorConverter
	{
		public ColorConverter()
		{ }
		/// <summary>
		/// Strings starting with # must be seven or nine characters long and are read as hex RRGGBB
		/// or AARRGGBB; anything else goes to Color.FromName. Example: "#FF8000" gives r=255,
		/// g=128, b=0 with full alpha. A non-hex digit makes byte.Parse throw FormatException.
		/// </summary>
		public static Color ConvertFromString(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			if(value.StartsWith("#"))
			{
				if (value.Length != 7 && value.Length != 9)
					throw new ArgumentException(string.Format("Undefined color format '{0}'.", value), "value");
			}
			else
				return Color.FromName(value);
			value = value.Substring(1);

			if (value.Length == 6)
			{
				byte r = byte.Parse(value.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte g = byte.Parse(value.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte b = byte.Parse(value.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return Color.FromArgb(r, g, b);
			}
			else
			{
				byte a = byte.Parse(value.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte r = byte.Parse(value.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte g = byte.Parse(value.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte b = byte.Parse(value.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return Color.FromArgb(a,r, g, b);
			}
		}
		/// <summary>
		/// Produces input that ConvertFromString accepts: named colors keep their name, opaque
		/// colors get six hex digits, and translucent ones get eight with alpha first.
		/// </summary>
		public string ConvertToString(Color value)
		{
			if(value.IsNamedColor)
				return value.Name;
			if(value.A == 255)
				return "#" + value.R.ToString("X2") + value.G.ToString("X2")+ value.B.ToString("X2");
			return "#" + value.A.ToString("X2") + value.R.ToString("X2") + value.G.ToString("X2")+ value.B.ToString("X2");
		}
	}
	public class TextMarkup
	{
		private string text;
		private CharStyle[] chars;
		/// <summary>
		/// GDI device-context and text-extent functions imported from coredll, the Windows CE
		/// system library.
		/// </summary>
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[StructLayout(LayoutKind.Sequential)]
		public struct SIZE
		{
			public int width; public int height;
		};
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern int GetTextExtentExPoint(IntPtr hdc,
			 string lpszStr,
			 int cchString,
			 int nMaxExtent,
			 out int lpnFit,
			 int[] alpDx,
			 ref SIZE lpSize);
		[DllImport("coredll", SetLastError=true)]
		public static extern IntPtr SelectObject (
		   IntPtr hDC, // handle to DC
		   IntPtr hObject // handle to object
		   );
		[DllImport("coredll.dll", SetLastError = true)]
		public static extern void ReleaseDC(IntPtr hDC);
		/// <summary>
		/// Builds Text from the characters in order, so Text[i] matches chars[i]; the single-call
		/// drawing path takes substrings of Text by those same indices.
		/// </summary>
		internal TextMarkup(CharStyle[] chars)
		{
			this.chars = chars;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(this.chars.Length);
			for(int i = 0; i < this.chars.Length; i++)
				sb.Append(this.chars[i].c);
			text = sb.ToString();
		}

		public string Text { get { return text; } }

		public CharStyle this[int index] { get { return chars[index]; } }

		/// <summary>
		/// Parses and styles the text against the control, then measures it; width 0 means no
		/// wrapping.
		/// </summary>
		public static SizeF MeasureText(string text, Font font, Control control, int width)
		{
			return Markup(text, font, control).MeasureText(width);
		}
		/// <summary>
		/// A line ends at a newline, at a character carrying a special block tag, or when the next
		/// character would pass width after a word break has been seen on the line; a single
		/// over-long word therefore never wraps. Height is the sum of each line's tallest character
		/// plus extra space for tagged blocks, and one more unit is added at the end.
		/// </summary>
		public SizeF MeasureText(int width)
		{
			if(width == 0)
				width = int.MaxValue;
			float h = 0;
			float w = 0;
			float maxLineWidth = 0;
			float maxHeight = 0;
			int startOfLastLine = 0;
			// Index of the last non-whitespace character before the latest word break, and the
			// line width up to it; a width of zero means the line has no break point yet.
			int lastWhitespaceInLine = 0;
			float widthOfLastWhitespaceInLine = 0;
			CharStyle prevChar = new CharStyle(' ');

			for (int i = 0; i < chars.Length; i++)
			{
				CharStyle ch = chars[i];
				if (ch.height > maxHeight)
					maxHeight = ch.height;
				// A whitespace character right after a non-whitespace one marks the end of a word,
				// a possible wrap point.
				if (!char.IsWhiteSpace(prevChar.c) && char.IsWhiteSpace(ch.c))
				{
					lastWhitespaceInLine = i - 1;
					widthOfLastWhitespaceInLine = w;
				}
				prevChar = ch;
				if ((w + ch.width > width && widthOfLastWhitespaceInLine > 0) || ch.c == '\n' || ch.tag != null)
				{
					#region Если строка закончилась...
					if (maxLineWidth < w) maxLineWidth = w;
					if (w + ch.width > width && widthOfLastWhitespaceInLine > 0)
					{
						// Steps past the end of the last word over the spaces that follow,
						// stopping at a newline, at the next non-whitespace character or at the
						// last character; the new line index and the loop counter are reset from
						// where this scan stops.
						do { lastWhitespaceInLine++; }
						while (lastWhitespaceInLine < chars.Length - 1 && char.IsWhiteSpace(chars[lastWhitespaceInLine].c) && chars[lastWhitespaceInLine].c != '\n');
						startOfLastLine = lastWhitespaceInLine + 1;
						i = lastWhitespaceInLine;
						if (startOfLastLine < chars.Length - 1)
							prevChar = chars[startOfLastLine];
						w = prevChar.width;
					}
					else
					{
						startOfLastLine = i + 1;
						w = 0;
					}
					// A tagged character ends the line and adds its block's extra height; spaces
					// and one newline after it are then skipped so they do not start an empty
					// line.
					if (ch.tag != null)
					{
                        // MeasureObject must add the same space as DrawObject (6 for a horizontal
                        // rule), or measured and drawn heights will differ.
                        h = this.MeasureObject(ch, h);
						while (startOfLastLine < chars.Length - 1 && char.IsWhiteSpace(chars[startOfLastLine].c) && chars[startOfLastLine].c != '\n')
							startOfLastLine++;
						if (startOfLastLine < chars.Length && chars[startOfLastLine].c == '\n') startOfLastLine++;
						if (startOfLastLine < chars.Length - 1)
							prevChar = chars[startOfLastLine];
						i = startOfLastLine - 1;
					}

					// Each finished line adds the height of its tallest character, including the
					// character that ended it.
					h += maxHeight;
					maxHeight = 0;
					widthOfLastWhitespaceInLine = 0;
					#endregion
				}
				else
				{
					w += ch.width;
				}
			} // for
			// Accounts for the last line, which no break closes.
			if (maxLineWidth < w) maxLineWidth = w;
			h += maxHeight;
			return new SizeF(maxLineWidth, h + 1.0f);
		}

        /// <summary>
        /// Only TextBlocks marked Hr take space, 6 units below the current y.
        /// </summary>
        private float MeasureObject(CharStyle ch, float y) 
        {
            TextBlock block = ch.tag as TextBlock;
            if (block == null) return y;
            if(block.Hr)
                return y + 6.0f;
            return y;
        }
		public static void DrawText(string str, Control control, Graphics g, Font font, Color foreColor, Rectangle rect, ContentAlignment sf)
		{
			Markup(str, font, control).DrawText(g, foreColor, rect, sf);
		}
		/// <summary>
		/// Uses the same break rules as MeasureText, starting at rect.Top and wrapping at
		/// rect.Width, but paints each line as soon as it ends. On a wrap only the characters up to
		/// the end of the last word are drawn, with widthOfLastWhitespaceInLine as the width used
		/// for alignment. On a newline or tagged character, everything before it is drawn.
		/// </summary>
		public void DrawText(Graphics g, Color foreColor, Rectangle rect, ContentAlignment sf)
		{
			float h = rect.Top;
			float w = 0;
			float maxHeight = 0;
			int startOfLastLine = 0;
			int lastWhitespaceInLine = 0;
			float widthOfLastWhitespaceInLine = 0;
			CharStyle prevChar = new CharStyle(' ');

			for (int i = 0; i < chars.Length; i++)
			{
				CharStyle ch = chars[i];
				if (ch.height > maxHeight)
					maxHeight = ch.height;
				if (!char.IsWhiteSpace(prevChar.c) && char.IsWhiteSpace(ch.c))
				{
					lastWhitespaceInLine = i - 1;
					widthOfLastWhitespaceInLine = w;
				}
				prevChar = ch;
				if ((w + ch.width > rect.Width && widthOfLastWhitespaceInLine > 0) || ch.c == '\n' || ch.tag != null)
				{
					#region Если строка закончилась...
					if (w + ch.width > rect.Width && widthOfLastWhitespaceInLine > 0)
					{
						DrawText(g, foreColor, rect, startOfLastLine, lastWhitespaceInLine, (int)h, widthOfLastWhitespaceInLine, sf);
						do { lastWhitespaceInLine++; }
						while (lastWhitespaceInLine < chars.Length - 1 && char.IsWhiteSpace(chars[lastWhitespaceInLine].c) && chars[lastWhitespaceInLine].c != '\n');
						startOfLastLine = lastWhitespaceInLine;
						i = lastWhitespaceInLine;
						if (startOfLastLine < chars.Length - 1)
							prevChar = chars[lastWhitespaceInLine];
						w = prevChar.width;
					}
					else
					{
						DrawText(g, foreColor, rect, startOfLastLine, i - 1, (int)h, w, sf);

						startOfLastLine = i + 1;
						if (startOfLastLine < chars.Length - 1)
							prevChar = chars[startOfLastLine];
						w = 0;
					}
					h += maxHeight;
					maxHeight = 0;
					widthOfLastWhitespaceInLine = 0;
					#endregion
					// The rule is drawn after the line before it has been painted and h advanced,
					// so it sits below that line.
					if (ch.tag != null)
					{
						h = this.DrawObject(g, ch, foreColor, rect, h, sf);
						while (startOfLastLine < chars.Length - 1 && char.IsWhiteSpace(chars[startOfLastLine].c) && chars[startOfLastLine].c != '\n')
							startOfLastLine++;
						if (startOfLastLine < chars.Length && chars[startOfLastLine].c == '\n') startOfLastLine++;
						if (startOfLastLine < chars.Length - 1)
							prevChar = chars[startOfLastLine + 1];
						i = startOfLastLine - 1;
					}
				}
				else
					w += ch.width;
			} // for
			// Draws what is left after the last break; if nothing is left, the private DrawText
			// returns without drawing.
			DrawText(g, foreColor, rect, startOfLastLine, chars.Length - 1, (int)h, w, sf);
		}
		/// <summary>
		/// Draws a horizontal rule across the full rectangle in the block's color, or in foreColor
		/// when the block has none, and returns y moved down by the same 6 that MeasureObject adds.
		/// Example: y=40 and height 14 put the line at (int)(40+7)-4 = 43.
		/// </summary>
		private float DrawObject(Graphics g, CharStyle ch, Color foreColor, Rectangle rect, float y, ContentAlignment sf)
		{
			TextBlock block = ch.tag as TextBlock;
			if (block == null) return y;
			if (block.Hr)
			{
				int lineY = (int)(y + ch.height / 2.0f) - 4;
				Color lineColor = block.Color;
				if (lineColor.Equals(emptyColor))
					lineColor = foreColor;
				g.DrawLine(new Pen(lineColor), rect.Left, lineY, rect.Right, lineY);
				return y + 6.0f;
			}
			return y;
		}
		/// <summary>
		/// Draws chars[startIndex..endIndex] as one line at y, with x taken from the alignment:
		/// TopLeft starts at rect.Left, TopCenter centers linewidth, and any other value
		/// right-aligns. Example: Left 10, Width 100, linewidth 40 gives x=40 centered and x=70
		/// otherwise.
		/// </summary>
		private void DrawText(Graphics g, Color foreColor, Rectangle rect, int startIndex, int endIndex, int y, float linewidth, ContentAlignment sf)
		{
			if (startIndex >= chars.Length || startIndex > endIndex)
				return;
			float x;
			if (sf == ContentAlignment.TopLeft)
				x = rect.Left;
			else if (sf == ContentAlignment.TopCenter)
				x = rect.Left + (rect.Width - linewidth) / 2.0f;
			else
				x = rect.Right - linewidth;
			// When every character shares color and font, the run is drawn with one DrawString
			// call. Otherwise each character is drawn separately, x advances by its cached width,
			// and a new brush is made only when the color changes.
			if (IsSimpleRenderPossible(startIndex, endIndex))
			{
				Color color1 = chars[startIndex].color;
				// The default Color value means the block set no color, so the caller's foreColor
				// is used.
				using (SolidBrush brush = (color1.Equals(emptyColor))
                    ? new SolidBrush(foreColor) : new SolidBrush(color1))
				g.DrawString(text.Substring(startIndex, endIndex - startIndex + 1), chars[startIndex].font, brush, x, y - 2);
			}
			else
			{
				Color color = chars[startIndex].color;
				SolidBrush brush = (color.Equals(emptyColor))
                    ? new SolidBrush(foreColor) : new SolidBrush(color);
                for (int i = startIndex; i <= endIndex; i++)
                {
                    CharStyle ch = chars[i];
                
                    if (ch.color != color)
                    {
                        brush.Dispose();
                        brush = (ch.color.Equals(emptyColor))
                            ? new SolidBrush(foreColor) : new SolidBrush(ch.color);
                        color = ch.color;
                    }
                    g.DrawString(ch.c.ToString(), ch.font, brush, (int)x, y-2);
                	
                    x += ch.width;
                }
                brush.Dispose();
            }
        }
        /// <summary>
        /// Color is compared by value and font by reference against the first character. Markup
        /// creates a new Font object for each block that changes style, so two such blocks with
        /// equal styles still count as different fonts and take the per-character path.
        /// </summary>
        private bool IsSimpleRenderPossible(int startIndex, int endIndex) 
        {
            Color color = chars[startIndex].color;
            Font font = chars[startIndex].font;

            // Includes endIndex, so every char's style is compared.
            for(int i = startIndex; i <= endIndex; i++) 
            {
                CharStyle ch = chars[i];
                if (!ch.color.Equals(color)) return false;
                if (ch.font != font) return false;

                color = ch.color;
                font = ch.font;
            }
            return true;
        }
		/// <summary>
		/// One character with the font, color, measured width and line height it was given during
		/// Markup; tag holds its TextBlock when that block is special, which makes the character
		/// end a line.
		/// </summary>
		public struct CharStyle
		{
			public char c;
			public Font font;
			public Color color;
			public float width;
			public float height;
			public object tag;

			public CharStyle(char c)
			{
				this.c = c;
				font = null;
				color = new Color();
				width = 0;
				height = 0;
				tag = null;
			}
		}

		/// <summary>
		/// The default Color value; a character whose color equals it is drawn in the caller's
		/// foreColor.
		/// </summary>
		static Color emptyColor = new Color();

		/// <summary>
		/// Mutable state carried down the block tree during Markup: the current font and its
		/// height, the width table for that font, and the next free slot in chars.
		/// </summary>
		private class TextSplittingArgs
		{
			public Control control;
			public Graphics g;
			public CharStyle[] chars;
			public Font font;
			public Hashtable measureTable;
			public float fontHeight;
			public int index;
			public TextSplittingArgs()
			{ }
		}

		#region Static functions for markup text
		static Hashtable controlToGraphics = new Hashtable();
		static Hashtable fontToFontEx = new Hashtable();
		/// <summary>
		/// Width tables keyed by font name, size and style text; each maps a char to its width and
		/// also holds the font height under the string key "height".
		/// </summary>
		static Hashtable measureTable = new Hashtable();


		public static TextMarkup Markup(string text, Font font, Control control)
		{
			return Markup(text, font, control, true);
		}
		public static TextMarkup Markup(string text, Font font, Control control, bool trim)
		{
			using (Graphics g = control.CreateGraphics())
                return Markup(text, font, control, g, trim);
		}
        public static TextMarkup Markup(string text, Font font, Control control, Graphics g)
        {
            return Markup(text, font, control, g, true);
        }
        /// <summary>
        /// The char array is sized from block.GetCharsCount(), so that count must equal the number
        /// of characters the recursive Markup writes; a smaller count makes the writes run past the
        /// array's end.
        /// </summary>
        public static TextMarkup Markup(string text, Font font, Control control, Graphics g, bool trim) 
        {
			TextBlock block = TextBlock.Parse(text, trim);
			TextSplittingArgs args = new TextSplittingArgs();
			args.control = control;
			args.chars = new CharStyle[block.GetCharsCount()];
			args.font = font;

            args.fontHeight = args.font.GetHeight(g);
			args.measureTable = GetMeasureTable(args.font, control);
			args.g = g;
			args.index = 0;

			Markup(block, args);
			return new TextMarkup(args.chars);
		}

		/// <summary>
		/// Writes the block's own characters first and then recurses into its child blocks, so
		/// chars follows document order. Bold, italic and underline are added to the inherited
		/// style and never removed, and a nonzero Size replaces the size. args.font is put back
		/// after the children so siblings do not inherit this block's font.
		/// </summary>
		private static void Markup(TextBlock block, TextSplittingArgs args)
		{
			Font oldFont = args.font;
			// Each clause is true when the block does not ask for that style or the current font
			// already has it; the test is negated, so a new Font is built only if some clause
			// fails.
			if (!((!block.Italic || ((args.font.Style | FontStyle.Italic) == args.font.Style))
				&& (!block.Bold || ((args.font.Style | FontStyle.Bold) == args.font.Style))
				&& (!block.Underline || ((args.font.Style | FontStyle.Underline) == args.font.Style))
                && (block.Size == 0.0f || block.Size == args.font.Size))
				)
			{
				FontStyle style = args.font.Style;
				if (block.Bold) style |= FontStyle.Bold;
				if (block.Italic) style |= FontStyle.Italic;
                if (block.Underline) style |= FontStyle.Underline;
                float fontsize = (block.Size != 0.0f ? block.Size : args.font.Size);
				args.font = new Font(args.font.Name, fontsize, style);
                args.fontHeight = args.font.GetHeight(args.g);
			}
			args.measureTable = GetMeasureTable(args.font, args.control);
			foreach (char c in block.Text)
			{
				CharStyle ch = new CharStyle(c);
				ch.font = args.font;
				ch.color = block.Color;
				ch.height = args.fontHeight;

				// Widths come from the cached table; a character not in it is passed to
				// ExpandMeasureTable.
				object o = args.measureTable[c];
				if (o == null)
					ch.width = ExpandMeasureTable(c, args.control, args.font, args.measureTable);
				else
                    ch.width = (float)o;
				if (block.IsSpecial) ch.tag = block;
				args.chars[args.index] = ch;
				args.index++;
			}
			foreach (TextBlock b in block.TextBlocks)
				Markup(b, args);
			args.font = oldFont;
		}

		private static float ExpandMeasureTable(char symbol, Control control, Font font, Hashtable symbolToWidth)
			// Устаревшая политика: все измеряется сразу!
		{
			return 0;
		}


		/// <summary>
		/// Returns the cached table for this font or builds and stores one; the key leaves out the
		/// control, so widths measured on the first control's Graphics are reused for all controls.
		/// </summary>
		private static Hashtable GetMeasureTable(Font font, Control control)
		{
			Hashtable t = measureTable[font.Name + font.Size.ToString() + font.Style.ToString()] as Hashtable;
			if (t == null)
				t = CreateMeasureTable(font, control);
		  return t;
		}
		/// <summary>
		/// Measures two fixed code point ranges, 1–255 and 0x410–0x451, plus the font height, and
		/// stores the table under the key GetMeasureTable looks up.
		/// </summary>
		private static Hashtable CreateMeasureTable(Font font, Control control)
		{
			Hashtable symbolToWidth = new Hashtable();
			using (Graphics g = control.CreateGraphics())
			{
				CreateMeasureTable(g, font, symbolToWidth, 1, 255);
				CreateMeasureTable(g, font, symbolToWidth, 0x410, 0x451);
				symbolToWidth["height"] = font.GetHeight(g);
			}
			measureTable[font.Name + font.Size.ToString() + font.Style.ToString()] = symbolToWidth;
			return symbolToWidth;
		}
		/// <summary>
		/// Splits ch1..ch2 into chunks of at most eleven characters, which keeps each
		/// MeasureCharacterRanges call within the GDI+ limit of 32 ranges. Neighboring chunks share
		/// one end code point, and the last chunk starts at i+1. For 1..255 the calls cover 1–11,
		/// 11–21, …, 241–251 and then 252–255, so every code point is measured.
		/// </summary>
		private static void CreateMeasureTable(Graphics g, Font font, Hashtable symbolToWidth, int ch1, int ch2)
		{
			int i = ch1;

			for (; ; )
			{
				if(i + 10 < ch2)
				{
					CreateMeasureTable_i(g, font, symbolToWidth, i, i + 10);
					i+=10;
					continue;
				}
				break;
			}
			if(i < ch2)
				CreateMeasureTable_i(g, font, symbolToWidth, i+1, ch2);
		}
		/// <summary>
		/// Measures each character as its own one-character range in a single call and stores the
		/// width of its bounding region under that char.
		/// </summary>
		private static void CreateMeasureTable_i(Graphics g, Font font, Hashtable symbolToWidth, int ch1, int ch2)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = ch1; i <= ch2; i++)
				sb.Append((char)i);
			using (StringFormat sf = new StringFormat())
			{
				sf.SetMeasurableCharacterRanges(new CharacterRange[] {new CharacterRange(0, sb.Length)});
				sf.FormatFlags = StringFormatFlags.NoClip;

				CharacterRange[] ranges = new CharacterRange[sb.Length];
				for (int i = 0; i < sb.Length; i++)
					ranges[i] = new CharacterRange(i, 1);

				sf.SetMeasurableCharacterRanges(ranges);
				Region[] regions = g.MeasureCharacterRanges(sb.ToString(), font, new RectangleF(), sf);
				for (int i = ch1; i <= ch2; i++)
					symbolToWidth[(char)i] = regions[i - ch1].GetBounds(g).Width;
			}
		}
		#endregion
	}
}
