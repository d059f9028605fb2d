/*
 * Maps a BrokenRuleType to a relative icon path for WPF bindings, and maps it back. Error and
 * Warning each get their own image path, while null, other enum values and non-enum input give an
 * empty string.
 */
using System;
using System.Windows.Data;
using Alnotor.Eaf;
using Alnotor.Collections;
using Alnotor.Localization;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Конвертер типа информации об ошибке в информацию об иконке ошибки
	/// </summary>
	[ValueConversion(typeof(BrokenRuleType), typeof(string))]
	public class BrokenRuleTypeToImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return "";
			else
			{
				if (value is BrokenRuleType)
				{
					switch((BrokenRuleType)value)
					{
						case BrokenRuleType.Error:
							return "Icons\\error.png";
						case BrokenRuleType.Warning:
							return "Icons\\warning.png";
                        default:
                            return "";
					}
				}
				return "";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(value==null) value="";
			// The reverse mapping compares against the exact strings Convert produces; null is
			// turned into "" first, so null and any unknown path both yield BrokenRuleType.Other.
			if(value.ToString()=="Icons\\error.png") return BrokenRuleType.Error;
			else if(value.ToString()=="Icons\\warning.png") return BrokenRuleType.Warning;
			else return BrokenRuleType.Other;
		}
	}
}
