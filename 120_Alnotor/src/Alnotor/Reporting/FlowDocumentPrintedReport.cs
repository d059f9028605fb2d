using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Printing;
using System.IO;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Отчет, подготовленный для печати
	/// </summary>
	public class FlowDocumentPrintedReport : DocumentPaginator, IDocumentPaginatorSource
	{
		static Thickness nullThickness = new Thickness(0);

		/// <summary>
		/// Аргументы события напечатан документ
		/// </summary>
		public class PrintEventArgs
		{
			PrintQueue queue;

			/// <summary>
			/// Конструктор по умолчанию, аргумент - очередь печати
			/// </summary>
			/// <param name="queue"></param>
			public PrintEventArgs(PrintQueue queue)
			{
				this.queue = queue;
			}

			/// <summary>
			/// Очередь печати. Минимай данные о принтере - сервер, имя принтера
			/// </summary>
			public PrintQueue Queue
			{
				get { return queue; }
			}
		}

		/// <summary>
		/// Обработчик события напечатан
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void PrintEventHandler(Object sender, PrintEventArgs e);

		/// <summary>
		/// Объект, генерирующий событие печата документа
		/// </summary>
		public event PrintEventHandler Printed;

		IList<DocumentPage> documentPages;

		/// <summary>
		/// Conctructor by default object with name, list of pages and pace orientation type
		/// </summary>
		/// <param name="name"></param>
		/// <param name="pageOrientation"></param>
		/// <param name="documentPages"></param>
		public FlowDocumentPrintedReport(string name, PageOrientation? pageOrientation, IList<DocumentPage> documentPages)
		{
			this.documentPages = documentPages;
			this.Name = name;
			this.PageOrientation = pageOrientation;
		}

		/// <summary>
		/// Констурктор по-умолчанию, создает нулевую ссылку на страницы печати
		/// </summary>
		/// <param name="name"></param>
		/// <param name="documentPages"></param>
		public FlowDocumentPrintedReport(string name, IList<DocumentPage> documentPages)
			: this(name, null, documentPages)
		{
		}

		/// <summary>
		/// Конструктор по умолчанию. Имя, уже созданный объект, определяющий страницы отчета
		/// </summary>
		/// <param name="name"></param>
		/// <param name="pageOrientation"></param>
		/// <param name="paginator"></param>
		public FlowDocumentPrintedReport(string name, PageOrientation? pageOrientation, DocumentPaginator paginator)
		{
			// All pages are realised at construction, so later edits to the source paginator are
			// not reflected here.
			this.documentPages = new List<DocumentPage>(GetPages(paginator));
			this.Name = name;
			this.PageOrientation = pageOrientation;
		}

		/// <summary>
		/// Конструктор по умолчанию, без указания ориентации страниц
		/// </summary>
		/// <param name="name"></param>
		/// <param name="paginator"></param>
		public FlowDocumentPrintedReport(string name, DocumentPaginator paginator)
			: this(name, null, paginator)
		{
		}

		/// <summary>
		/// Название отчета
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// С какой страницы печатать
		/// </summary>
		public int PageFrom { get; set; }
		/// <summary>
		/// По какую страницу печатать
		/// </summary>
		public int PageTo { get; set; }

		/// <summary>
		/// Тип ориентации страницы печати
		/// </summary>
		public PageOrientation? PageOrientation { get; set; }

		/// <summary>
		/// Страницы документа
		/// </summary>
		public IList<DocumentPage> DocumentPages { get { return documentPages; } }

		/// <summary>
		/// Набор источников данных для ManagedDataProvider
		/// </summary>
		public System.Collections.IEnumerable DataSources { get; set; }

		static IEnumerable<DocumentPage> GetPages(DocumentPaginator paginator)
		{
			// ComputePageCount must run before PageCount is read, or the count may still be
			// incomplete.
			paginator.ComputePageCount();
			for (int i = 0; i < paginator.PageCount; i++)
			{
				yield return paginator.GetPage(i);
			}
		}

		static IEnumerable<DocumentPage> GetPages(IEnumerable<DocumentPaginator> paginators)
		{
			foreach (var paginator in paginators)
			{
				paginator.ComputePageCount();
				for (int i = 0; i < paginator.PageCount; i++)
				{
					yield return paginator.GetPage(i);
				}
			}
		}

		static IEnumerable<Thickness> GetPageBorders(IEnumerable<FlowDocumentReport> reports)
		{
			foreach (var rep in reports)
			{
				var paginator = ((IDocumentPaginatorSource)rep.Document).DocumentPaginator;
				paginator.ComputePageCount();
				for (int i = 0; i < paginator.PageCount; i++)
				{
					// One border per page of each report, in the same order as GetPages, so Tile
					// can pair pages with borders by position.
					yield return rep.PageBorders;
				}
			}
		}

		/// <summary>
		/// Размер страницы. Не поддерживается при записи.
		/// </summary>
		public override Size PageSize
		{
			get
			{
				// An empty report reports Size.Empty; otherwise every page is taken to share the
				// size of the first page.
				if (this.documentPages.Count == 0)
					return Size.Empty;

				return documentPages[0].Size;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Выполняет печать документа c запросом на выбор принтера
		/// </summary>
		/// <returns></returns>
		public bool Print()
		{
			return Print(null);
		}

		/// <summary>
		/// Выполняет печать документа
		/// </summary>
		/// <returns></returns>
		public bool Print(PrintQueue pq)
		{
			PrintTicket printTicket = null;
			if (pq == null)
			{
				PrintDialog dialog = new PrintDialog();
				dialog.UserPageRangeEnabled = true;
				var dialogResult = dialog.ShowDialog();

				if (dialogResult != true)
					return false;

				// The dialog's page range is 1-based and is kept in PageFrom and PageTo so GetPage
				// and PageCount print only that range.
				if (dialog.PageRangeSelection == System.Windows.Controls.PageRangeSelection.UserPages)
				{
					this.PageFrom = dialog.PageRange.PageFrom;
					this.PageTo = dialog.PageRange.PageTo;
				}
				else
				{
					this.PageFrom = 1;
					this.PageTo = this.documentPages.Count;
				}

				pq = dialog.PrintQueue;
				printTicket = dialog.PrintTicket;
			}
			else
			{
				// With a given queue no dialog is shown, and PageFrom and PageTo keep whatever
				// values they already had.
				printTicket = pq.UserPrintTicket;
			}

			//Запоминаем, чтобы вернуть назад, если кто-то снова захочет использовать модель
			var oldPageOrientation = printTicket.PageOrientation;
			if (this.PageOrientation != null)
				printTicket.PageOrientation = this.PageOrientation;

			try
			{
				XpsDocumentWriter xpsw = PrintQueue.CreateXpsDocumentWriter(pq);
				pq.CurrentJobSettings.Description = this.Name;

				// A clone is written so the job settings do not alias the ticket whose orientation
				// is restored in finally.
				PrintTicket pt2 = printTicket.Clone();
				pq.UserPrintTicket = pt2;

				xpsw.Write(this, pt2);

				// Printed fires only after Write returns; an exception skips it but still restores
				// the orientation.
				if (Printed != null)
					Printed(this, new PrintEventArgs(pq));

				return true;
			}
			finally
			{
				printTicket.PageOrientation = oldPageOrientation;
			}
		}

		/// <summary>
		/// Статическая функция, которая собирает из нескольких отчетов один набор страниц
		/// </summary>
		/// <param name="description">Наименование будущего объекта</param>
		/// <param name="pageOrientation">Тип ориентации страницы</param>
		/// <param name="reports">Объект, который содержит отчеты</param>
		/// <returns></returns>
		public static FlowDocumentPrintedReport Collect(string description, PageOrientation? pageOrientation, IEnumerable<FlowDocumentReport> reports)
		{
			IEnumerable<DocumentPaginator> paginators = from r in reports select ((IDocumentPaginatorSource)r.Document).DocumentPaginator;
			return new FlowDocumentPrintedReport(description, pageOrientation, new List<DocumentPage>(FlowDocumentPrintedReport.GetPages(paginators)));
		}

		public static FlowDocumentPrintedReport Tile(string description, PrintTicket printTicket, PageOrientation? pageOrientation, IEnumerable<FlowDocumentReport> reports)
		{
			var paginators = from r in reports select ((IDocumentPaginatorSource)r.Document).DocumentPaginator;
			return Tile(description, printTicket, pageOrientation, GetPages(paginators), GetPageBorders(reports));
		}

		public static FlowDocumentPrintedReport Tile(string description, PrintTicket printTicket, PageOrientation? pageOrientation, IEnumerable<DocumentPage> pagesToTile)
		{
			return Tile(description, printTicket, pageOrientation, pagesToTile, null);
		}

		public static FlowDocumentPrintedReport Tile(string description, PrintTicket printTicket, PageOrientation? pageOrientation, IEnumerable<DocumentPage> pagesToTile, IEnumerable<Thickness> pageBorders)
		{
			IList<DocumentPage> docPages = new List<DocumentPage>();

			// Either side may be null when the ticket does not state a media size; later steps
			// fall back to the tiled pages.
			double? pageWidth = printTicket.PageMediaSize.Width;
			double? pageHeight = printTicket.PageMediaSize.Height;

			//Определились с ориентацией на входе
			if (pageOrientation == null)
			{
				pageOrientation = printTicket.PageOrientation;
			}

			//Меняем местами на выходе
			if (pageOrientation == System.Printing.PageOrientation.Landscape)
			{
				var oldWidth = pageWidth;
				pageWidth = pageHeight;
				pageHeight = oldWidth;
			}

			double maxWidth;
			if (pageHeight != null)
			{
				// Despite its name this is the sheet height after the landscape swap; tiles stop
				// when the stacked rows would exceed it.
				maxWidth = pageHeight.Value;
			}
			else
			{
				maxWidth = double.MaxValue;
			}

			bool finished = false;
			bool repeatCurrent = false;

			var enumerator = pagesToTile.GetEnumerator();
			IEnumerator<Thickness> marginEnumerator = null;

			if (pageBorders != null)
				marginEnumerator = pageBorders.GetEnumerator();

			// A page that did not fit the previous sheet is still Current, so repeatCurrent reuses
			// it instead of advancing.
			Thickness margin = new Thickness(0);
			while (repeatCurrent || enumerator.MoveNext())
			{
				// Pages get no border unless a border sequence was supplied; a shorter sequence
				// leaves the remaining pages unbordered. A carried page keeps the border already
				// fetched for it.
				if (marginEnumerator != null && !repeatCurrent)
				{
					if (marginEnumerator.MoveNext())
					{
						margin = marginEnumerator.Current;
					}
					else
					{
						margin = new Thickness(0);
					}
				}

				repeatCurrent = false;

				double totalHeight = 0;
				double totalWidth = 0;
				double nowWidth = 0;
				double lineHeight = 0;

				WrapPanel collectCanvas = new WrapPanel();
				if (pageWidth != null)
				{
					collectCanvas.Width = pageWidth.Value;
				}
				else if (pagesToTile.Count() > 0)
				{
					// Without a known sheet width the sheet is as wide as the widest page, with
					// 1024 as the width when there are no pages.
					collectCanvas.Width = pagesToTile.Max(dp => dp.Size.Width);
				}
				else
				{
					collectCanvas.Width = 1024;
				}

				finished = false;

				do
				{
					DocumentPage dp = enumerator.Current;

					// A page that overflows the row width starts a new row below the tallest page
					// of the current row.
					if (nowWidth + dp.Size.Width > collectCanvas.Width)
					{
						nowWidth = 0;
						totalHeight += lineHeight;
					}

					// A page that would pass the sheet height closes this sheet if it already holds
					// pages; it is placed on the next one.
					if (collectCanvas.Children.Count > 0 && totalHeight + dp.Size.Height > maxWidth)
					{
						finished = true;
						break;
					}

					if (lineHeight < dp.Size.Height)
					{
						lineHeight = dp.Size.Height;
					}

					nowWidth += dp.Size.Width;

					if (nowWidth > totalWidth)
						totalWidth = nowWidth;

					Canvas itemCanvas = new Canvas();

					itemCanvas.Width = dp.Size.Width;
					itemCanvas.Height = dp.Size.Height;

					itemCanvas.HorizontalAlignment = HorizontalAlignment.Left;
					itemCanvas.VerticalAlignment = VerticalAlignment.Top;

					// The page is drawn through a VisualBrush, so it is shown but not moved from
					// its own visual parent.
					itemCanvas.Background = new VisualBrush(dp.Visual);

					if (!margin.Equals(nullThickness))
					{
						System.Windows.Controls.Border border = new System.Windows.Controls.Border();
						border.BorderBrush = Brushes.Black;
						// The border draws the report's page margins as black lines over the tiled
						// page.
						border.BorderThickness = margin;
						border.SetValue(Canvas.LeftProperty, 0.0);
						border.SetValue(Canvas.TopProperty, 0.0);
						border.SetValue(Border.WidthProperty, dp.Size.Width);
						border.SetValue(Border.HeightProperty, dp.Size.Height);
						itemCanvas.Children.Add(border);
					}

					collectCanvas.Children.Add(itemCanvas);
					collectCanvas.Background = Brushes.White;

					if (marginEnumerator != null)
					{
						if (marginEnumerator.MoveNext())
						{
							margin = marginEnumerator.Current;
						}
						else
						{
							margin = new Thickness(0);
						}
					}
				}
				while (enumerator.MoveNext());

				double collectCanvasWidth;
				double collectCanvasHeight;

				if (pageWidth != null)
				{
					collectCanvasWidth = pageWidth.Value;
				}
				else
				{
					collectCanvasWidth = totalWidth;
				}

				if (pageHeight != null)
				{
					collectCanvasHeight = pageHeight.Value;
				}
				else
				{
					collectCanvasHeight = totalHeight;
				}

				collectCanvas.Height = collectCanvasHeight;
				// Arranging now gives the panel a layout before it is printed or rendered outside
				// any window.
				collectCanvas.Arrange(new Rect(1, 1, collectCanvasWidth, collectCanvasHeight));

				docPages.Add(new DocumentPage(collectCanvas, new Size(collectCanvasWidth, collectCanvasHeight), Rect.Empty, Rect.Empty));

				//Не поместившаяся страница переносится на следующий лист
				repeatCurrent = finished;
			}

			return new FlowDocumentPrintedReport(description, pageOrientation, docPages);
		}

		/// <summary>
		/// Функция приводит объект отчета к текстовому виду
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name.SafeToString();
		}

		/// <summary>
		/// Функция возвращает DocumentPage типа страницы по индексу
		/// </summary>
		/// <param name="pageNumber"></param>
		/// <returns></returns>
		public override DocumentPage GetPage(int pageNumber)
		{
			if (PageFrom > 0)
			{
				// When a range is set, index 0 maps to page PageFrom; for example PageFrom 3 makes
				// GetPage(0) return the third page.
				return documentPages[pageNumber + PageFrom - 1];
			}

			return documentPages[pageNumber];
		}

		/// <summary>
		/// Возвращает истинное действие, если количество страниц определено
		/// </summary>
		public override bool IsPageCountValid
		{
			get { return true; }
		}

		/// <summary>
		/// Возвращает количество страниц
		/// </summary>
		public override int PageCount
		{
			get
			{
				if (PageFrom > 0)
				{
					// The range length is capped by the pages remaining from PageFrom to the end.
					return Math.Min(PageTo - PageFrom + 1, documentPages.Count - PageFrom + 1);
				}

				return documentPages.Count;
			}
		}

		/// <summary>
		/// Возвращает источник страниц
		/// </summary>
		public override IDocumentPaginatorSource Source
		{
			get { return this; }
		}

		/// <summary>
		/// Возвращает объект класса ДокументПаджинатор для IDocumentPaginatorSource
		/// </summary>
		public DocumentPaginator DocumentPaginator
		{
			get { return this; }
		}

		/// <summary>
		/// Распечатывает отчет с аргументами печати. Если поля пустые - запрашиваем в диалоге
		/// </summary>
		/// <param name="candidatePrintArgs"></param>
		/// <returns></returns>
		public PrintArgs PrintArgs(PrintArgs candidatePrintArgs)
		{
			PrintArgs printArgs = candidatePrintArgs;

			// Saved arguments missing a server, printer or ticket are replaced by a fresh dialog
			// choice, and cancelling returns null.
			if (IsInvalidPrintArgs(candidatePrintArgs))
			{
				PrintDialog dialog;
				printArgs = CreatePrintArgs(out dialog);

				if (printArgs == null)
					return null;

				if (dialog.PageRangeSelection == System.Windows.Controls.PageRangeSelection.UserPages)
				{
					this.PageFrom = dialog.PageRange.PageFrom;
					this.PageTo = dialog.PageRange.PageTo;
				}
				else
				{
					this.PageFrom = 1;
					this.PageTo = this.documentPages.Count;
				}
			}

			PrintQueue printQueue = new PrintQueue(new PrintServer(printArgs.ServerName), printArgs.PrinterName);
			var doc = new System.Xml.XmlDocument();
			// The stored ticket XML is parsed and passed as a stream because PrintTicket is built
			// from XML in that form.
			doc.LoadXml(printArgs.PrintTicketXml);

			using (var ms = new MemoryStream())
			{
				doc.Save(ms);
				ms.Position = 0;
				PrintTicket pt = new PrintTicket(ms);
				printQueue.UserPrintTicket = pt;
			}

			// The queue is passed in, so Print shows no second dialog and uses the ticket set just
			// above.
			Print(printQueue);

			return printArgs;
		}

		bool IsInvalidPrintArgs(PrintArgs args)
		{
			if (args == null)
				return true;

			if (String.IsNullOrEmpty(args.ServerName))
				return true;

			if (String.IsNullOrEmpty(args.PrinterName))
				return true;

			if (String.IsNullOrEmpty(args.PrintTicketXml))
				return true;

			return false;
		}

		/// <summary>
		/// Вызывает диалог настройки печати и возвращает аргументы печати
		/// </summary>
		/// <returns></returns>
		public static PrintArgs CreatePrintArgs()
		{
			PrintDialog dialog;
			return FlowDocumentPrintedReport.CreatePrintArgs(out dialog);
		}

		static PrintArgs CreatePrintArgs(out PrintDialog dialog)
		{
			dialog = new PrintDialog();
			var dialogResult = dialog.ShowDialog();
			// Only an explicit false cancels; a null result falls through and reads the dialog's
			// queue.
			if (dialogResult == false)
				return null;


			string serverName = dialog.PrintQueue.HostingPrintServer.Name;
			string printerName = dialog.PrintQueue.FullName;
			var printTicketDoc = new System.Xml.XmlDocument();
			using (var printTicketStream = dialog.PrintTicket.GetXmlStream())
			{
				printTicketDoc.Load(printTicketStream);
			}

			PrintTicket pt = dialog.PrintTicket;

			PrintArgs printArgs = new PrintArgs(serverName, printerName, printTicketDoc.OuterXml);
			// The display name joins server, printer, orientation and media size in that order.
			printArgs.Name = String.Format("{0}; {1}; {2}; {3}.", serverName, printerName, pt.PageOrientation.ToString(), pt.PageMediaSize.PageMediaSizeName.ToString());

			return printArgs;
		}

		/// <summary>
		/// Печатает страницы отчетов в картинки 
		/// </summary>
		/// <param name="dirPath"></param>
		/// <param name="fileName"></param>
		public void PrintToImages(string dirPath, string fileName)
		{
			if (String.IsNullOrEmpty(dirPath)) return;

			IDocumentPaginatorSource document = this;

			if (!Directory.Exists(dirPath))
				return;

			try
			{
				int count = document.DocumentPaginator.PageCount;
				for (int idx = 0; idx < count; ++idx)
				{
					DocumentPage page = document.DocumentPaginator.GetPage(idx);
					Size size = new Size(page.Size.Width, page.Size.Height);

					// Pixel size equals the page size at 96 dpi; the fractional part of the size
					// is truncated.
					RenderTargetBitmap bitmap = new RenderTargetBitmap((Int32)page.Size.Width, (Int32)page.Size.Height, /*dpi*/96, /*dpi*/96, PixelFormats.Pbgra32);
					DrawingVisual visual = new DrawingVisual();

					using (DrawingContext dc = visual.RenderOpen())
					{
						dc.DrawRectangle(Brushes.White, null, new Rect(size));
					}

					// The page visual is rendered over the white background without being attached
					// to a new visual parent.
					bitmap.Render(visual);
					bitmap.Render(page.Visual);

					string path = "";

					if (count == 1)
					{
						path = Path.Combine(dirPath, fileName + @".png");
					}
					else
					{
						path = Path.Combine(dirPath, fileName + @"_" + (idx + 1) + @".png");
					}

					// CreateNew throws if the file already exists, so earlier output is never
					// overwritten.
					using (FileStream stream = new FileStream(path, FileMode.CreateNew))
					{
						PngBitmapEncoder encoder = new PngBitmapEncoder();
						encoder.Interlace = PngInterlaceOption.On;
						encoder.Frames.Clear();
						encoder.Frames.Add(BitmapFrame.Create(bitmap));
						encoder.Save(stream);
					}
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with throw ex replaces the exception's original stack trace.
				throw ex;
			}
		}
	}
}
