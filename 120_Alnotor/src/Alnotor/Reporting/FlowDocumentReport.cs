using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Bridge between VB.NET/COM and FlowDocument printing
	/// </summary>
	public class FlowDocumentReport
	{
		private FlowDocument document;

		/// <summary>
		/// Create new report from FlowDocument instance
		/// </summary>
		/// <param name="name">Friendly name for the report being printed</param>
		/// <param name="document">FlowDocument instance</param>
		public FlowDocumentReport(string name, FlowDocument document)
		{
			this.document = document;
			this.Name = name;
		}

		public string Name { get; set; }

		/// <summary>
		/// FlowDocument used in the report
		/// </summary>
		public FlowDocument Document
		{
			get { return this.document; }
		}

		/// <summary>
		/// PagePadding used for FlowDocument element. Makes 
		/// the document printable in all printers - some XPS 
		/// printers can not print on the paper edge. (Settable in report preferences)
		/// </summary>
		public Thickness PagePadding { get; set; }

		/// <summary>
		/// Document navigator borders width (Settable in report preferences)
		/// </summary>
		public Thickness PageBorders { get; set; }

		/// <summary>
		/// Document navigator page orientation (Settable in report preferences)
		/// </summary>
		public PageOrientation PageOrientation { get; set; }

		/// <summary>
		/// Use full attached paper size instead of paper printable area when layouting
		/// </summary>
		public bool UseFullPaperSize { get; set; }

		/// <summary>
		/// Print pages tiled when wider than printed paper
		/// </summary>
		public bool TilePrintedPages { get; set; }

		/// <summary>
		/// Convenient method to print document on default printer
		/// </summary>
		public void Print()
		{
			this.Prepare().Print();
		}

		/// <summary>
		/// Prints this document
		/// </summary>
		/// <param name="pq">Printer to print on</param>
		public void Print(System.Printing.PrintQueue pq)
		{
			this.Prepare().Print(pq);
		}

		/// <summary>
		/// Prepare final pages of the report
		/// </summary>
		/// <returns></returns>
		public FlowDocumentPrintedReport Prepare()
		{
			// Reads the print ticket from the print settings and applies the report's own
			// full-paper and tiling flags.
			var printTicket = PrintSettings.RequestPrintTicket();

			return this.Prepare(printTicket, UseFullPaperSize, TilePrintedPages);
		}

		/// <summary>
		/// Prepare final pages of the report
		/// </summary>
		/// <param name="printTicket">Selected print ticket used to determine the report paper size</param>
		/// <returns></returns>
		public FlowDocumentPrintedReport Prepare(PrintTicket printTicket)
		{
			return this.Prepare(printTicket, UseFullPaperSize, TilePrintedPages);
		}

		/// <summary>
		/// Prepare final pages of the report
		/// </summary>
		/// <param name="printTicket">Selected print ticket used to determine the report paper size</param>
		/// <param name="useFullPaperSize">True to use full paper size for printing, false to use paper printable area.</param>
		/// <param name="tilePrintedPages">True to tile document pages (useful when wider than paper).</param>
		/// <returns></returns>
		public FlowDocumentPrintedReport Prepare(PrintTicket printTicket, bool useFullPaperSize, bool tilePrintedPages)
		{
			this.document.PagePadding = this.PagePadding;

			// This is the same instance, not a copy: the width, height, column width and padding set
			// here stay on the caller's document after printing.
			FlowDocument docCopy = this.document;

			// Set page width from the PrintTicket
			if (useFullPaperSize)
			{
				// Both the width and the height follow the paper.
				docCopy.PageWidth = printTicket.PageMediaSize.Width.Value;
				docCopy.PageHeight = printTicket.PageMediaSize.Height.Value;
			}
			// One column as wide as the page, so the paginator never splits content into
			// side-by-side columns.
			docCopy.ColumnWidth = docCopy.PageWidth;

			// Paginate the document
			IDocumentPaginatorSource source = docCopy;
			// Pagination must finish before PageCount is read; otherwise the count may not yet
			// cover the whole document.
			source.DocumentPaginator.ComputePageCount();

			// Create final pages for printing
			IList<DocumentPage> pages = new List<DocumentPage>(source.DocumentPaginator.PageCount);
			for (int i = 0; i < source.DocumentPaginator.PageCount; i++)
			{
				// Pages are materialized up front so tiling or printing works from a fixed list
				// after layout.
				pages.Add(source.DocumentPaginator.GetPage(i));
			}

			if (tilePrintedPages)
			{
				return FlowDocumentPrintedReport.Tile(this.Name, printTicket, this.PageOrientation, pages);
			}

			return new FlowDocumentPrintedReport(this.Name, this.PageOrientation, pages);
		}

		public override string ToString()
		{
			return this.Name.SafeToString();
		}
	}
}
