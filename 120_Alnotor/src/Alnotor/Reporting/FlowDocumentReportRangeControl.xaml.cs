/*
 * A WPF user control that stores a report range in a dependency property and, on a button click,
 * raises SetNewReportRange so the host can supply a new range; the control's own code does not
 * change the range.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
    /// <summary>
    /// Interaction logic for FlowDocumentReportRangeControl.xaml
    /// </summary>
    public partial class FlowDocumentReportRangeControl : UserControl
    {
        public FlowDocumentReportRangeControl()
        {
            InitializeComponent();
        }

        // Свойство:
        public static DependencyProperty ReportRangeProperty =
            DependencyProperty.Register("ReportRange", typeof(FlowDocumentReportRange), typeof(FlowDocumentReportRangeControl),
                new FrameworkPropertyMetadata(null, OnReportRangePropertyChanged));

        public FlowDocumentReportRange ReportRange
        {
            // Yields null when nothing is set, since as returns null rather than throwing on a
            // missing or mismatched value.
            get { return this.GetValue(ReportRangeProperty) as FlowDocumentReportRange; }
            set { this.SetValue(ReportRangeProperty, value); }
        }

        /// <summary>
        /// The cast holds because the property is registered with this control as its owner type.
        /// </summary>
        private static void OnReportRangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FlowDocumentReportRangeControl)d).OnReportRangePropertyChanged(e);
        }

        private void OnReportRangePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public event EventHandler SetNewReportRange;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Skips raising when there are no subscribers; the sender is this control and no data
            // is passed.
            if (SetNewReportRange != null) SetNewReportRange.Invoke(this, EventArgs.Empty);
        }
    }
}
