/*
 * Window that hosts a ReportPreviewControl from its markup and exposes it through ReportPreview.
 */
using System.Windows;
using Alnotor.Reporting;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Interaction logic for ReportPreviewWindow.xaml
	/// </summary>
	public partial class ReportPreviewWindow : Window
	{
		public ReportPreviewWindow()
		{
			this.InitializeComponent();
		}
		public ReportPreviewControl ReportPreview
		{ get { return reportPreview; } }
	}
}
