using System.Windows.Controls;
using System.Printing;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Контрол, который позволяет выбрать формат бумаги и ориентацию
	/// </summary>
	public partial class PaperPreferencesControl : UserControl
	{
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public PaperPreferencesControl()
		{
			// Loads the control's XAML; it must run before any named element is used.
			InitializeComponent();
		}
	}
}
