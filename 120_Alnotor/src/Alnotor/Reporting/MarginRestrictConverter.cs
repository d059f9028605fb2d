using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Отрезает заданные края у значения отступа. Нужен для страниц внутренних отчетов, чтобы подогнать их к странице всего печатного отчета
	/// </summary>
	public class MarginRestrictConverter : IValueConverter
	{
		/// <summary>
		/// Отрезать левый отступ - сделать его 0
		/// </summary>
		public bool CutLeft { get; set; }

		/// <summary>
		/// Отрезать правый отступ - сделать его 0
		/// </summary>
		public bool CutRight { get; set; }

		/// <summary>
		/// Отрезать верхний отступ - сделать его 0
		/// </summary>
		public bool CutTop { get; set; }

		/// <summary>
		/// Отрезать нижний отступ - сделать его 0
		/// </summary>
		public bool CutBottom { get; set; }

		/// <summary>
		/// Выполняет преобрзовыание - отрезает ограничения отступов
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A value that is not a Thickness, including null, gives a zero Thickness rather than
			// an error.
			if (value is Thickness == false)
				return new Thickness();

			Thickness margin = (Thickness)value;

			// Each Cut flag zeroes only its own side; the other three sides keep the incoming
			// values.
			double left = this.CutLeft ? 0 : margin.Left;
			double right = this.CutRight ? 0 : margin.Right;
			double top = this.CutTop ? 0 : margin.Top;
			double bottom = this.CutBottom ? 0 : margin.Bottom;

			Thickness result = new Thickness(left, top, right, bottom);

			return result;
		}

		/// <summary>
		/// Обратное преобразование. Не используется
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value is handed back unchanged, so a two-way binding writes the trimmed
			// Thickness to the source as is.
			return value;
		}
	}
}
