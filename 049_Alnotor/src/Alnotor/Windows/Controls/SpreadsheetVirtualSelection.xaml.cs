/*
 * A border that records the rect passed to its Arrange method and exposes it through Bounds.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for SpreadsheetVirtualSelection.xaml
	/// </summary>
	public partial class SpreadsheetVirtualSelection : Border {
		public SpreadsheetVirtualSelection() {
			this.InitializeComponent();
		}

		/// <summary>
		/// This hides the base method, so only calls made through this type update Bounds.
		/// </summary>
		public new void Arrange(Rect rect)
		{
			bounds = rect;
			base.Arrange(rect);
		}

		private Rect bounds;

		public Rect Bounds
		{
			get { return bounds; }
		}
	}
}
