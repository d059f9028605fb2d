using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Расположение разрыва страницы в документе
	/// </summary>
	public class PageBreakInline : InlineUIContainer
	{
		private Border border = new Border();

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public PageBreakInline()
		{
			// A 400-wide default border makes the inline fill enough of the line to force the
			// following content onward.
			border.Width = 400;
			Child = border;
		}

		/// <summary>
		/// Ширина обертывающего по умолчанию
		/// </summary>
		public double Width
		{
			get { return border.Width; }
			set { border.Width = value; }
		}

		/// <summary>
		/// Высота обертывающего элемента по умолчанию
		/// </summary>
		public double Height
		{
			get { return border.Height; }
			set { border.Height = value; }
		}
	}
}
