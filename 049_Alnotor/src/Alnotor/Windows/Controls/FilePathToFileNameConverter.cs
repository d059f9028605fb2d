/*
 * Binding converter that shows only the file name of a path. Names starting with "[translit]" have
 * their name part passed through TranslitToRU with leading whitespace trimmed, and keep the
 * original extension; ConvertBack returns the value unchanged.
 */
using System;
using System.Windows.Data;
using System.IO;

namespace Alnotor.Windows.Controls
{
	public sealed class FilePathToFileNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return "";

			string file = Path.GetFileName(value as string);
			if (file.StartsWith("[translit]"))
				return Path.ChangeExtension(Path.GetFileNameWithoutExtension(file).TranslitToRU().TrimStart(), Path.GetExtension(file));
			return file;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value;
		}
	}
}
