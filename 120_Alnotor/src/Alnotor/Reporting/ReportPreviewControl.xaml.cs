/*
 * Preview panel that lays out the pages of a FlowDocumentPrintedReport and prints them. Setting
 * Report or PrintTicket re-renders: RenderDocumentPages makes sure a ticket exists, copies
 * Report.DocumentPages into the read-only DocumentPages property and sizes the view through
 * ArrangeDocumentView. Printing picks a queue from the command parameter, the PrintQueue property
 * or a dialog. If SetDataForReport was called, the report is rebuilt from the stored template and
 * data for that queue's ticket instead of printing the one shown. A mouse click toggles between
 * two zoom levels.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections;
using System.Printing;
using System.Windows.Markup;
using Alnotor.IoC;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Панель предварительного просмотра отчета на печать
	/// </summary>
	public partial class ReportPreviewControl
	{
		/// <summary>
		/// Курсор для масштабирования
		/// </summary>
		public static readonly System.Windows.Input.Cursor ZoomInCursor = new System.Windows.Input.Cursor(System.Windows.Application.GetResourceStream(new System.Uri("pack://application:,,,/Alnotor.Reporting;Component/Cursors/zoomin.cur", System.UriKind.Absolute)).Stream);

        /// <summary>
        /// Курсор для ремасштабирования 
        /// </summary>
        public static readonly System.Windows.Input.Cursor ZoomOutCursor = new System.Windows.Input.Cursor(System.Windows.Application.GetResourceStream(new System.Uri("pack://application:,,,/Alnotor.Reporting;Component/Cursors/zoomout.cur", System.UriKind.Absolute)).Stream);

        /// <summary>
        /// Свойство зависимости, хранящее отчет
        /// </summary>
        public static DependencyProperty DocumentProperty = DependencyProperty.Register("Report", typeof(FlowDocumentPrintedReport), typeof(ReportPreviewControl),
			new FrameworkPropertyMetadata(null,OnDocumentPropertyChanged));
		/// <summary>
		/// Шаблон и источники данных для перестроения отчета
		/// </summary>
		FlowDocumentReportTemplate template { get; set; }
		/// <summary>
		/// Data bags used only together with template in Print_Executed; when template is null, the
		/// shown Report is printed as it is.
		/// </summary>
		ValuesBag[] dataSources { get; set; }
		/// <summary>
		/// Метод для сохранения в модели данных пользовательского контроллера всего необходимого,
		/// чтобы можно было заново перестроить отчет
		/// </summary>
		/// <param name="template"></param>
		/// <param name="dataSources"></param>
		public void SetDataForReport(FlowDocumentReportTemplate template, ValuesBag[] dataSources)
        {
            this.template = template;
            this.dataSources = dataSources;
        }

        /// <summary>
        /// Свойство зависимости очереди печати
        /// </summary>
        public static DependencyProperty PrintQueueProperty = DependencyProperty.Register("PrintQueue", typeof(PrintQueue), typeof(ReportPreviewControl),
            new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Свойство зависимости режимов печати
        /// </summary>
        public static DependencyProperty PrintTicketProperty = DependencyProperty.Register("PrintTicket", typeof(PrintTicket), typeof(ReportPreviewControl),
            new FrameworkPropertyMetadata(null, OnPrintTicketChanged));
        /// <summary>
        /// Свойство зависимости режима автоматического выбора режимов печати
        /// </summary>
        public static DependencyProperty AutoSelectPrintTicketProperty = DependencyProperty.Register("AutoSelectPrintTicket", typeof(bool), typeof(ReportPreviewControl),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Конструктор
        /// </summary>
        public ReportPreviewControl()
		{
			InitializeComponent();

            // Setting PrintTicket here already fires OnPrintTicketChanged, which returns at once
            // because Report is still null.
            if (PrintSettings.DefaultPrintQueue != null)
                PrintTicket = PrintSettings.DefaultPrintQueue.DefaultPrintTicket;
        }

        /// <summary>
        /// Forces the static constructor of RoutedUICommandEx to run when this control type is
        /// initialized; static field initializers such as the cursors run before this body.
        /// </summary>
        static ReportPreviewControl()
        {
            RoutedUICommandEx.CallStaticConstructor();
        }

        /// <summary>
        /// Отчет для печати 
        /// </summary>
        public FlowDocumentPrintedReport Report
		{
			get { return GetValue(DocumentProperty) as FlowDocumentPrintedReport; }
            set { SetValue(DocumentProperty, value); }
		}

		static void OnDocumentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (( ReportPreviewControl)d).OnDocumentChanged();
        }

		/// <summary>
		/// Сработает при изменении документа
		/// </summary>
		protected virtual void OnDocumentChanged()
		{
			// Clearing Report leaves the pages and zoom that were rendered before in place.
			if (Report == null)
				return;

			AdjustPaperToPrintTicket();

			RenderDocumentPages();
		}

        /// <summary>
        /// Очередь печати.
        /// </summary>
        public PrintQueue PrintQueue
        {
            get { return GetValue(PrintQueueProperty) as PrintQueue; }
            set { SetValue(PrintQueueProperty, value); }
        }

        /// <summary>
        /// Режимы печати
        /// </summary>
        public PrintTicket PrintTicket
        {
            get { return GetValue(PrintTicketProperty) as PrintTicket; }
            set { SetValue(PrintTicketProperty, value); }
        }

        /// <summary>
        /// Режим предварительного просмотра или обычный
        /// </summary>
        public bool PreviewMode
        {
            get
            {
                // PreviewMode has no field of its own: it mirrors the toolbar's visibility, so
                // InitializeComponent must have run before it is used.
                return topToolbar.Visibility == Visibility.Collapsed;
            }
            set
            {
                topToolbar.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        static void OnPrintTicketChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ReportPreviewControl)d).OnPrintTicketChanged();
        }

        /// <summary>
        /// Сработает при изменении режимов печати
        /// </summary>
        protected virtual void OnPrintTicketChanged()
		{            
            RenderDocumentPages();
		}

        /// <summary>
        /// Режим автоматического выбора режимов печати без диалога перед формированием отчета для печати
        /// </summary>
        public bool AutoSelectPrintTicket
        {
            get { return (bool)GetValue(AutoSelectPrintTicketProperty); }
            set { SetValue(AutoSelectPrintTicketProperty, value); }
        }


        private void AdjustPaperToPrintTicket()
        {


        }

        /// <summary>
        /// Набор страниц отчета
        /// </summary>
        public static DependencyPropertyKey DocumentPagesPropertyKey = DependencyProperty.RegisterReadOnly("DocumentPages", typeof(IList<DocumentPage>), typeof(ReportPreviewControl),
            new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Набор страниц отчета
        /// </summary>
        public IList<DocumentPage> DocumentPages
        {
            get { return GetValue(DocumentPagesPropertyKey.DependencyProperty) as IList<DocumentPage>; }
        }

        private void RenderDocumentPages()
        {
            if (Report == null)
                return;
            // If no ticket is set, one is requested: silently when AutoSelectPrintTicket is true,
            // which is its default, and through the print dialog otherwise. Assigning a non-null
            // ticket fires OnPrintTicketChanged, which runs this method again nested, so pages are
            // set and arranged twice. A cancelled dialog leaves the ticket null, and rendering
            // goes on without it.
            if (PrintTicket == null)
            {
                if(AutoSelectPrintTicket)
                    PrintTicket = PrintSettings.RequestPrintTicket();
                else
                    PrintTicket = PrintSettings.SelectPrintTicket();
            }
            IList<DocumentPage> pages = Report.DocumentPages;
            SetValue(DocumentPagesPropertyKey, pages);
            // Preview mode opens zoomed in, and normal mode opens zoomed out.
            ArrangeDocumentView(PreviewMode);
        }

        private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Report != null;
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PrintQueue print;
            if (Report == null)
                return;
            // Queue choice order: a PrintQueue passed as the command parameter, then the
            // PrintQueue property, then the dialog. Cancelling the dialog ends printing with
            // e.Handled still false.
            if (e.Parameter is PrintQueue)
                print = e.Parameter as PrintQueue;
            else
                if (PrintQueue != null)                
                    print = PrintQueue;
                else
                {                
                    print = PrintSettings.SelectPrintQueue();
                    if (print == null)
                        return;
                }
            // The rebuild uses the queue's user ticket, or its default ticket if there is none,
            // and copies that ticket's orientation into the template first. The local Report hides
            // the property, so the preview on screen is not replaced.
            if (template != null)
            {
                PrintTicket ticket = print.UserPrintTicket == null ? print.DefaultPrintTicket : print.UserPrintTicket;
                if (ticket.PageOrientation.HasValue)
                    template.PageOrientation = ticket.PageOrientation.Value;

                FlowDocumentPrintedReport Report = template.BuildAndPrepareReports(ticket, dataSources);

                // The ticket used for building is stored on the queue as its user ticket before
                // printing.
                print.UserPrintTicket = ticket;
                Report.Print(print);
            }
            else
                Report.Print(print);
            
            e.Handled = true;
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks before any pages exist are ignored, since ArrangeDocumentView reads both
            // Report and DocumentPages.
            if (Report == null || DocumentPages == null)
                return;
            ArrangeDocumentView(!zoomedIn);
        }

        /// <summary>
        /// Zoomed in fits one page to the screen width less the margin, never above 100%; zoomed
        /// out uses half that scale. Example: screen 1920, page 800 gives (1920-40)/800 = 2.35,
        /// capped to 1; zoomed out gives half of that, 0.5.
        /// </summary>
        private void ArrangeDocumentView(bool zoomedIn)
        {
            if (zoomedIn)
            {
                documentView.Cursor = ZoomOutCursor;
                double s = (SystemParameters.PrimaryScreenWidth - DocumentViewMargin) / Report.PageSize.Width;
                if (s > 1) s = 1;
                zoomTransform.ScaleX = s;
                zoomTransform.ScaleY = s;
            }
            else
            {
                documentView.Cursor = ZoomInCursor;
                double s = (SystemParameters.PrimaryScreenWidth - DocumentViewMargin) / 2 / Report.PageSize.Width;
                if (s > 0.5) s = 0.5;
                zoomTransform.ScaleX = s;
                zoomTransform.ScaleY = s;
            }
            // The width is the scaled page width plus the margin; the height allows a 20-unit gap
            // per page plus 20, all scaled. For example, three 800×1100 pages at scale 0.5 give a
            // width of 440 and a height of ((1100+20)*3+20)*0.5 = 1690.
            documentViewPlaceholder.Width = Report.PageSize.Width * zoomTransform.ScaleX + DocumentViewMargin;
            documentViewPlaceholder.Height = ((Report.PageSize.Height + 20) * DocumentPages.Count + 20) * zoomTransform.ScaleX;

            // This is stored so that the next click switches to the other zoom level.
            this.zoomedIn = zoomedIn;
        }

        /// <summary>
        /// Space, in device-independent units, subtracted from the screen width when computing the
        /// scale and added to the placeholder width.
        /// </summary>
        private const int DocumentViewMargin = 40;
        private bool zoomedIn;
    }
}
