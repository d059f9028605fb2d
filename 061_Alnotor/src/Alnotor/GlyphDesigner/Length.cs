/*
 * Holds an integer length tagged as pixels or percents, and converts it to and from text for
 * property grids. Parse reads "25%" as 25 percent and otherwise takes the leading digits as
 * pixels. ToString writes "25%" or "120 px", which Parse reads back. LengthConverter plugs both
 * into the type descriptor, for string conversion only.
 */
using System;
using System.ComponentModel;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	///   Уитлита для описания длины
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(LengthConverter))]
	public struct Length {
		private int value;
		private LengthUnits units;

		/// <summary>
		///   Конструктор 
		/// </summary>
		/// <param name="value">Числовое значение</param>
		/// <param name="units">Единица измерения</param>
		public Length(int value, LengthUnits units) {
			this.value = value;
			this.units = units;
		}

		/// <summary>
		///   Значение длины. Процент или абсолютное значение
		/// </summary>
		public int Value {
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		///   Единица измерения строки
		/// </summary>
		public LengthUnits Units {
			get { return units; }
			set { units = value; }
		}

		/// <summary>
		///   Парсирует длину из строки
		/// </summary>
		/// <param name="str">Строка длины</param>
		/// <returns>Распарсенная длина</returns>
		public static Length Parse(string str) {
			// Null gives the default Length, with value 0 and zero-valued units.
			if (str == null)
				return new Length();

			int value = 0;
			str = str.Trim();
			LengthUnits units;

			if (str.EndsWith("%")) {
				// The part before % may carry a sign, so "-5%" parses as -5 percent.
				value = int.Parse(str.Substring(0, str.Length - 1).Trim());
				units = LengthUnits.Percents;
			} else {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();

				// Digits are read until the first non-digit, so "120 px" gives 120. Text with no
				// leading digit, such as "px" or "-5 px", leaves the builder empty, and int.Parse
				// throws FormatException.
				foreach (char c in str) {
					if (char.IsDigit(c)) builder.Append(c); else break;
				}

				value = int.Parse(builder.ToString());
				units = LengthUnits.Pixels;
			}
			return new Length(value, units);
		}

		public override string ToString() {
			if (units == LengthUnits.Percents) return value.ToString() + "%";

			return value.ToString() + " px";
		}
	}

	/// <summary>
	/// Класс описывает преобразование длины - из строки и обратно
	/// </summary>
	class LengthConverter : TypeConverter {
		public LengthConverter() {
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is string) {
				return Length.Parse(value as string);
			}
			
			// A null value maps to the default Length instead of going to the base converter.
			if (value == null) {
				return new Length();
			}
			
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {
				return ((Length)value).ToString();
			}
			
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
