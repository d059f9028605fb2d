/*
 * Empty user control whose only code loads its XAML-defined content.
 */
namespace Alnotor.Windows.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;

	public partial class UserControl1 : UserControl
	{
		public UserControl1 ()
		{
			this.InitializeComponent ();
		}
	}
}
