using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for Toolbar.xaml
	/// </summary>
	public partial class Toolbar : UserControl
	{
		public Toolbar()
		{
			// No logic beyond loading the XAML.
			this.InitializeComponent();
		}
	}
}
