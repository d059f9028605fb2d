using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Отрисовывает бумагу с рамкой с заданными размерами.
	/// Уменьшается автоматически при выходе за границы контейнера.
	/// </summary>
	public partial class PaperPageControl : UserControl
	{
		/// <summary>
		/// Ширина страницы (непараметризованная)
		/// </summary>
		public static DependencyProperty PageWidthProperty = DependencyProperty.Register("PageWidth", typeof(double), typeof(PaperPageControl), new FrameworkPropertyMetadata(450.0));

		/// <summary>
		/// Высота страницы (непараметризованная)
		/// </summary>
		public static DependencyProperty PageHeightProperty = DependencyProperty.Register("PageHeight", typeof(double), typeof(PaperPageControl), new FrameworkPropertyMetadata(450.0));

		/// <summary>
		/// Ширина страницы
		/// </summary>
		public double PageWidth
		{
			// Both sizes default to 450 when not set.
			get { return (double)GetValue(PageWidthProperty); }
			set { SetValue(PageWidthProperty, value); }
		}

		/// <summary>
		/// Высота страницы
		/// </summary>
		public double PageHeight
		{
			get { return (double)GetValue(PageHeightProperty); }
			set { SetValue(PageHeightProperty, value); }
		}

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public PaperPageControl()
		{
			this.InitializeComponent();
		}
	}
}
