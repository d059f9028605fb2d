using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Линейка для WPF-контролов
	/// </summary>
	public partial class VerticalRulerControl : UserControl
	{
		/// <summary>
		/// Конструктор по-умолчанию
		/// </summary>
		public VerticalRulerControl()
		{
			// Loads the ruler's XAML before it is shown.
			this.InitializeComponent();
		}
	}
}
