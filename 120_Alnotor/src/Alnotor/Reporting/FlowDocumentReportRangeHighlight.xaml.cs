/*
 * User control that exposes a single bindable FlowDocumentReportRange through the ReportRange
 * dependency property. A change to that property goes from the static metadata callback to the
 * instance handler OnReportRangePropertyChanged, which receives the change arguments.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
    /// <summary>
    /// Контрол подсветки интервала отчета в режиме печати
    /// </summary>
    public partial class FlowDocumentReportRangeHighlight : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FlowDocumentReportRangeHighlight()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Свойство зависимости "интервал"
        /// </summary>
        public static DependencyProperty ReportRangeProperty = DependencyProperty.Register("ReportRange", typeof(FlowDocumentReportRange), typeof(FlowDocumentReportRangeHighlight),
            new FrameworkPropertyMetadata(null, OnReportRangePropertyChanged));

        /// <summary>
        /// Интервал отчета.
        /// </summary>
        public FlowDocumentReportRange ReportRange
        {
            // The 'as' cast yields null both for an unset property, whose registered default is
            // null, and for a value of another type.
            get { return GetValue(ReportRangeProperty) as FlowDocumentReportRange; }
            set { SetValue(ReportRangeProperty, value); }
        }

        /// <summary>
        /// This is the static callback named in the property metadata. The cast holds because the
        /// property is registered only for this control type and its subclasses.
        /// </summary>
        static void OnReportRangePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FlowDocumentReportRangeHighlight)d).OnReportRangePropertyChanged(e);
        }

        private void OnReportRangePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
