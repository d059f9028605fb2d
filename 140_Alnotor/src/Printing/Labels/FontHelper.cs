/*
 * Turns a font description string into a Font, first making sure a private font file named by the
 * glyph is registered. ConvertFrom splits the text on the current culture's list separator into a
 * name, a size and a style= list. It then calls CheckFont, which registers the file from the label
 * templates directory through AddFontResource and records it in a lazily created, shared
 * FontInstaller.
 */
using System.Globalization;
using System.Drawing;
using System.Drawing.Text;
using Alnotor.Warehouse;
using System.IO;
using System;
using System.Runtime.InteropServices;


namespace Alnotor.Printing.Labels
{
	public class FontHelper
	{
		private static IntPtr HWND_BROADCAST = new IntPtr(0xffff);
		const int WM_Fontchange = 0x1d;

		public static string FontsDir
		{
			get { return PathConfiguration.LabelTemplatesPath; }
		}

		[DllImport("Coredll.dll")]
		private static extern int AddFontResource(string lpszFilename);

		[DllImport("Coredll.dll", SetLastError = true)]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Splits a size part at its first letter, trimming separators and spaces. For "10pt;" it
		/// returns "10" and "pt". Either entry is null when its part is empty.
		/// </summary>
		private static string[] ParseSizeTokens(string text, char separator)
		{
			string sizeStr = null;
			string unitToken = null;
			text = text.Trim();
			int length = text.Length;
			if (length > 0)
			{
				int index = 0;
				while ((index < length) && !char.IsLetter(text[index]))
				{
					index++;
				}
				char[] trimChars = new char[] { separator, ' ' };
				if (index > 0)
				{
					sizeStr = text.Substring(0, index).Trim(trimChars);
				}
				if (index < length)
				{
					unitToken = text.Substring(index).TrimEnd(trimChars);
				}
			}
			return new string[] { sizeStr, unitToken };
		}

		private static ArgumentException GetFormatException(string text, char separator)
		{
			string.Format(CultureInfo.CurrentCulture, "name{0} " + "size[units[{0} style=style1[{0} style2{0} ...]]]", new object[] { separator });
			return new ArgumentException("TextParseFailedFormat");
		}

		/// <summary>
		/// Returns null for a non-string or blank value. With ';' as the separator, "Arial; 10pt;
		/// style=Bold; Italic" gives the name Arial, size 10 and Bold | Italic. When the text has
		/// no separator after the name, the whole text is the name, with the defaults 8.25 and
		/// Regular.
		/// </summary>
		public static Font ConvertFrom(object value, Glyph glyph)
		{
			Font font;
			string str = value as string;
			if (str == null)
			{
				return null;
			}
			string s = str.Trim();
			if (s.Length == 0)
			{
				return null;
			}

			CultureInfo invariantCulture = CultureInfo.CurrentCulture;
			char ch = invariantCulture.TextInfo.ListSeparator[0];
			string text = s;
			string sty = null;
			float emSize = 8.25f;
			FontStyle regular = FontStyle.Regular;
			int index = s.IndexOf(ch);
			if (index > 0)
			{
				text = s.Substring(0, index);
				if (index < (s.Length - 1))
				{
					//проверяем что токен style есть в строке
					int styleIndex = s.IndexOf("style=");
					string size;
					if (styleIndex != -1)
					{
						sty = s.Substring(styleIndex, s.Length - styleIndex);

						if (!sty.StartsWith("style="))
						{
							// token=value - style token should start immideatelly.
							throw new Exception("Должен начинаться на 'style=' " + s);
						}
						size = s.Substring(index + 1, (styleIndex - index) - 1);
					}
					else
					{
						size = s.Substring(index + 1, (s.Length - index) - 1);
					}


					string[] strArray = ParseSizeTokens(size, ch);
					string p = strArray[0];
					if (p != null)
					{
						try
						{
							// Parsed with the current culture, so the decimal mark follows that
							// culture. A bad number becomes the ArgumentException from
							// GetFormatException.
							emSize = (float)float.Parse(p, invariantCulture);
						}
						catch
						{
							throw GetFormatException(s, ch);
						}
					}
					if (sty != null)
					{
						int startIndex = sty.IndexOf("=");
						string text5 = sty.Substring(startIndex + 1, sty.Length - "style=".Length);
						char[] separator = new char[] { ch };

						foreach (string t2 in text5.Split(separator))
						{
							string text6 = t2.Trim();
							try
							{
								// Names match FontStyle members case-insensitively and are ORed
								// together. An empty item, such as one left by a trailing
								// separator, makes Enum.Parse throw.
								regular |= (FontStyle)Enum.Parse(typeof(FontStyle), text6, true);
							}
							catch (Exception)
							{
								throw;
							}
							FontStyle style2 = FontStyle.Regular | FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout;
							// Rejects any value with bits outside the five named styles, such as a
							// number that Enum.Parse accepted.
							if ((((FontStyle)((uint)style2)) | regular) != style2)
							{
								throw new Exception("style");
							}
						}
					}
				}
			}

			// The font file is registered before the Font is built, so the Font constructor can
			// see a family supplied by that file.
			glyph.FontName = text;

			CheckFont(text, glyph.FontFileName);

			font = new Font(text, emSize, regular);
			return font;
		}



		public static bool RegisterFont(string aTargetFontPath)
		{
			IntPtr wParam = IntPtr.Zero;
			IntPtr lParam = IntPtr.Zero;

			string fontPath = System.IO.Path.Combine(FontsDir, aTargetFontPath);

			// make sure the file exists
			if (!File.Exists(fontPath))
			{
				return false;
			}

			// install the font 
			int result = AddFontResource(fontPath);

			// AddFontResource returns the number of fonts added, or 0 on failure. WM_FONTCHANGE is
			// broadcast only on success.
			if (result != 0)
			{
				SendMessage(HWND_BROADCAST, WM_Fontchange, wParam, lParam);
			}

			return result == 0 ? false : true;
		}

		private static FontInstaller fontInstaller = null;

		public static void CheckFont(string fontFamily, string aTargetFontPath)
		{
			// A file already known to FontInstaller is skipped. A name is recorded only after a
			// successful registration, so a failed file is tried again on the next call.
			if (!string.IsNullOrEmpty(aTargetFontPath))
			{
				if (!FontInstaller.FontFileNameExists(aTargetFontPath))
				{
					if (RegisterFont(aTargetFontPath))
					{
						FontInstaller.AddFontFileName(aTargetFontPath);
					}
				}
			}
		}




		private static FontInstaller FontInstaller
		{
			get
			{
				if (fontInstaller == null)
				{
					fontInstaller = new FontInstaller();
				}

				return fontInstaller;
			}
		}

		/// <summary>
		/// Builds the installer if none exists; otherwise reloads its font list.
		/// </summary>
		public static void UpdateFontInstaller()
		{
			if (fontInstaller == null)
			{
				fontInstaller = new FontInstaller();
			}
			else
			{
				fontInstaller.RefreshFontList();
			}
		}
	}
}
