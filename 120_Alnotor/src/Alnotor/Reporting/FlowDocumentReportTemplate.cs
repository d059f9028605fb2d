/*
 * Fills a FlowDocument report template with data to produce printable reports, and saves and loads
 * such templates as XAML. BuildReport works on a XAML clone of the template. It first expands each
 * repetitive range once per item of its source collection, with nested ranges expanded inside
 * every copy of their parent. It then replaces the remaining bracketed expressions in text and in
 * barcode controls with values from GetPathValue. Text-change handlers keep the stored offsets
 * valid while content is inserted. Saving moves images into base64 strings in Tag and restores
 * them afterwards, and every load path except LoadFromResource restores them from Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using Alnotor.Evaluate;
using Formatter = Alnotor.CompactForms.Formatter;
using NotFoundObject = Alnotor.Warehouse.NotFoundObject;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Класс реализует механизм формирования печатной формы по ее шаблону (FlowDocument) и набору данных.
	/// Первоначально предназначен для использования в качестве печатной формы во внешнем отчете (Report Designer).
	/// </summary>
	public class FlowDocumentReportTemplate
	{
		/// <summary>
		/// Evaluation state shared between range expansion and expression lookup: CurrentItems is
		/// the section being expanded, Caret is the position used for "&amp;page", and Variables
		/// maps each range's VariableName to its current item. DefaultParseMember reads Variables
		/// through the evaluation frame.
		/// </summary>
		private class Environment
		{
			public FlowDocument Document;
			public RepetitiveSection CurrentItems;
			public RepetitiveSection CurrentSection;
			public TextPointer Caret;
            /// <summary>
            /// Always the static DefaultEvaluator; when it is set, GetPathValue hands it the whole
            /// path and the prefixes, variables and sum handling below are bypassed.
            /// </summary>
            public IPathEvaluate PathEvaluator { get { return DefaultEvaluator; } }
            /// <summary>
            /// On a match, obj and path are rewritten so evaluation continues from the new root
            /// with the remaining path, and true is returned; on false both stay unchanged.
            /// Example: "items::Count" sets obj to CurrentItems and path to "Count".
            /// </summary>
            public bool CheckForGlobalVariables(ref object obj, ref string path)
            {
                if (path.StartsWith("items::"))
                {
                    obj = CurrentItems;
                    path = path.Substring("items::".Length);
                    return true;
                }
                if (path.StartsWith("section::"))
                {
                    obj = CurrentSection;
                    path = path.Substring("section::".Length);
                    return true;
                }
                // "№" yields the one-based item number and "#" the zero-based index, both only
                // inside a range. Example: CurrentIndex 2 gives 3 and 2. With no current section,
                // "№" returns false and falls through to normal evaluation.
                if (path == "№")
                {
                    if (CurrentItems != null)
                    {
                        obj = CurrentItems.CurrentIndex + 1;
                        // An empty path makes GetPathValue return obj itself as the result.
                        path = string.Empty;
                        return true;
                    }
                }
                else if (path == "#" && CurrentItems != null)
                {
                    obj = CurrentItems.CurrentIndex;
                    path = string.Empty;
                    return true;
                }
                else if (path == "&page")
                {
                    // Gives -1 when no caret is set, for example after ProcessRepetitiveRange has
                    // cleared it.
                    if (Caret!=null)
                        obj = Caret.GetPageNumber();
                    else obj = -1;
                    path = string.Empty;
                    return true;
                }
                
                return false;
            }
			public Dictionary<string, object> Variables = new Dictionary<string, object>();
		}

		/// <summary>
		/// Items holds the evaluated source collection and CurrentIndex the zero-based position of
		/// the item being expanded; paths prefixed with items:: are evaluated against this object.
		/// </summary>
		private class RepetitiveSection
		{
			public object Items;
			public int CurrentIndex;
			public object Count;
		}

		/// <summary>
		/// Working record for one repetitive range during BuildReport: the XAML snapshot taken
		/// before any expansion, which is what later copies are inserted from; the nesting links;
		/// and the page number and paragraph formatting found at the range end.
		/// </summary>
		private class Fdrr_Bunch
		{
			public FlowDocumentReportRange fdrr;
			public List<Fdrr_Bunch> innerRanges;
			public Fdrr_Bunch parentBunch;
			/// <summary>
			/// Offsets measured from the parent range's start, so the inner range can be relocated
			/// inside each copy of the parent. Example: parent at 100, inner at 120..150 gives 20
			/// and 50.
			/// </summary>
			public int parentRelatedStart, parentRelatedEnd;
			public byte[] xamlData;
			public int pageNumber;
			public bool rollback;
			public bool breakPage;		// Если этот параметр установлен, то перед вставкой мы делаем следующую ячейку
			                            // разрывом страницы. В противном случае вам придется делать ее руками, GIGO.
			public bool breakRange;
			public int breakRange_PageNumber;
			public TextAlignment textAlignment;
		}

		/// <summary>
		/// Static and shared by every template; when non-null it replaces the built-in path
		/// evaluation for all expressions.
		/// </summary>
		public static Alnotor.Evaluate.IPathEvaluate DefaultEvaluator = null;

		/// <summary>
		/// Grows a type name from the dot-separated parts until some loaded assembly has a type of
		/// that name. The next part is then looked up case-insensitively as a public static
		/// property, or otherwise as a public static method called without arguments. On success
		/// obj holds the value and path keeps the rest from its dot. Example: "Ns.Cls.Now.Year"
		/// finds type Ns.Cls and property Now, leaving ".Year".
		/// </summary>
		public static bool FindGlobalObject(ref object obj, ref string path)
		{
			Type type = null;
			StringBuilder typeName = new StringBuilder();
			foreach (string part in path.Split('.'))
			{
				if (typeName.Length != 0)
					typeName.Append('.');
				typeName.Append(part);
				if (type == null)
				{
					string name = typeName.ToString();
					// Assemblies are tried in the order the domain returns them and the first
					// match wins.
					foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						type = assembly.GetType(name);
						if (type != null)
							break;
					}
				}
				else
				{
					PropertyInfo property = type.GetProperty(part, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
					if (property != null)
					{
						obj = property.GetValue(null, null);
						path = path.Substring(typeName.Length);
						return true;
					}
					MethodInfo method = type.GetMethod(part, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
					if (method != null)
					{
						obj = method.Invoke(null, null);
						path = path.Substring(typeName.Length);
						return true;
					}
					// Once a type is found, a member that doesn't match ends the search with
					// false; longer type names are not tried.
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// The given document is used directly, not copied. PagePadding is assigned after document
		/// because its setter also writes the padding into the document.
		/// </summary>
		public FlowDocumentReportTemplate(FlowDocument document)
		{
			this.document = document;
			this.repetitiveRanges = new FlowDocumentReportRangeCollection(this);
			this.UseFullPaperSize = true;
			this.TilePrintedPages = false;
			this.PageMediaSizeName = PageMediaSizeName.ISOA4;
			this.PagePadding = new Thickness(20);

			// The same width and height are applied together with ISOA4 by LoadFromFile and
			// LoadWithOutBracket.
			this.document.PageWidth = 793.7;
			this.document.PageHeight = 1122.52;
			this.PageOrientation = PageOrientation.Portrait;
		}

		public FlowDocumentReportTemplate() : this(new FlowDocument())
		{
		}

		#region Properties
		public string Name { get; set; }

		private string fileName;
		/// <summary>
		/// Read-only from outside; only LoadFromFile and LoadWithOutBracket set it.
		/// </summary>
		public string FileName { get { return fileName; } }
		public string ReportNameTemplate { get;set; }

		public PageMediaSizeName PageMediaSizeName { get; set; }
		/// <summary>
		/// Built fresh on each read from the size name and the document's current page width and
		/// height.
		/// </summary>
		public PageMediaSize PageMediaSize { get { return new PageMediaSize(PageMediaSizeName, document.PageWidth, document.PageHeight); } }
		public PageOrientation PageOrientation { get; set; }
		public bool UseFullPaperSize { get; set; }
		public bool TilePrintedPages { get; set; }

		private Thickness pagePadding;
		/// <summary>
		/// The setter mirrors the value into the current document; assigning a new Document later
		/// doesn't reapply it.
		/// </summary>
		public Thickness PagePadding
		{	
			get { return pagePadding; }
			set
			{
				pagePadding = value;
				document.PagePadding = value;
			}
		}

		public Thickness PageBorders { get; set; }

		/// <summary>
		/// The getter reports only the left border, while the setter applies the value to all four
		/// sides.
		/// </summary>
		public double PageBordersAll
		{
			get { return PageBorders.Left; }
			set { PageBorders = new Thickness(value); }
		}

		/// <summary>
		/// Each side setter rebuilds the whole Thickness, because a struct returned by a property
		/// can't have a single field assigned in place.
		/// </summary>
		public double PageBordersLeft
		{
			get { return PageBorders.Left; }
			set { PageBorders = new Thickness(value, PageBorders.Top, PageBorders.Right, PageBorders.Bottom); }
		}

		public double PageBordersRight
		{
			get { return PageBorders.Right; }
			set { PageBorders = new Thickness(PageBorders.Left, PageBorders.Top, value, PageBorders.Bottom); }
		}

		public double PageBordersTop
		{
			get { return PageBorders.Top; }
			set { PageBorders = new Thickness(PageBorders.Left, value, PageBorders.Right, PageBorders.Bottom); }
		}

		public double PageBordersBottom
		{
			get { return PageBorders.Bottom; }
			set { PageBorders = new Thickness(PageBorders.Left, PageBorders.Top, PageBorders.Right, value); }
		}

		private FlowDocument document;
		/// <summary>
		/// Replacing the document doesn't touch padding or RepetitiveRanges, whose offsets refer to
		/// positions in the document they were defined on.
		/// </summary>
		public FlowDocument Document
		{
			get{ return document; }
			set{ document = value; }
		}

		private FlowDocumentReportRangeCollection repetitiveRanges;
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public FlowDocumentReportRangeCollection RepetitiveRanges
		{
			get { return repetitiveRanges; }
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Формирует отчет по шаблону и набору данных dataSource и печатает его.
		/// </summary>
		/// <param name="dataSource">Набор данных для формирования отчета</param>
		public void Print(object dataSource)
		{
			// Builds a single report with default options and prints it at once.
			FlowDocumentReport report = BuildReport(dataSource);
			report.Print();
		}

		/// <summary>
		/// Формирует отчеты по наборам данных dataSources.
		/// </summary>
		/// <param name="dataSources">Наборы данных для формирования отчетов</param>
		/// <returns></returns>
		public bool Print(params object[] dataSources)
		{
            return BuildAndPrepareReports(dataSources).Print();
		}
		public bool Print( System.Collections.IEnumerable dataSources , AdditionalPrintOptions aprintOps=null)
		{
            return BuildAndPrepareReports(dataSources, aprintOps).Print();
		}

		/// <summary>
		/// Формирует печатные отчеты по наборам данных dataSources.
		/// </summary>
		/// <param name="dataSources">Наборы данных для формирования отчетов</param>
		/// <returns></returns>
        public FlowDocumentPrintedReport BuildAndPrepareReports(System.Collections.IEnumerable dataSources , AdditionalPrintOptions aprintOps=null)
		{
            return BuildAndPrepareReports(null, dataSources, aprintOps);
		}

        /// <summary>
        /// Tiles pages only when TilePrintedPages is set and this is not a design preview; without
        /// a ticket, tiling asks PrintSettings.RequestPrintTicket for one. Otherwise the reports
        /// are simply collected. The data sources are kept on the result.
        /// </summary>
        public FlowDocumentPrintedReport BuildAndPrepareReports( PrintTicket printTicket, System.Collections.IEnumerable dataSources, AdditionalPrintOptions aprintOps=null)
		{
			FlowDocumentPrintedReport report;

            if ((TilePrintedPages)&& (aprintOps==null||!aprintOps.DesignPreview))
			{
				if (printTicket == null)
					report = FlowDocumentPrintedReport.Tile(Name,PrintSettings.RequestPrintTicket(),PageOrientation,BuildReports(dataSources, aprintOps));
				else
					report = FlowDocumentPrintedReport.Tile(Name,printTicket,PageOrientation,BuildReports(dataSources, aprintOps));
			}
			else
                report = FlowDocumentPrintedReport.Collect(Name, PageOrientation, BuildReports(dataSources, aprintOps));

			report.DataSources = dataSources;
			return report;
		}

        /// <summary>
        /// Формирует отчеты по наборам данных dataSources.
        /// </summary>
        /// <param name="dataSources">Наборы данных для формирования отчетов</param>
        /// <returns></returns>
        public FlowDocumentReport[] BuildReports(System.Collections.IEnumerable dataSources, AdditionalPrintOptions aprintOps=null)
		{
			// One report per data source, in enumeration order. An empty sequence still yields one
			// report, built with a null data source.
			List<FlowDocumentReport> result = new List<FlowDocumentReport>();
			foreach (object dataSource in dataSources)
			{
                result.Add(BuildReport(dataSource, aprintOps));
			}
            if (result.Count == 0)
                result.Add(this.BuildReport(null, aprintOps));
			
			return result.ToArray();
		}

		public string AsString()
		{
			// Goes through SaveAsXml, so barcodes are updated and images are briefly converted
			// while serialising.
			return this.SaveAsXml();
		}

		/// <summary>
		/// The XAML round trip gives BuildReport a separate copy to mutate, so the template itself
		/// stays unchanged between builds.
		/// </summary>
		private FlowDocumentReportTemplate CloneFlowDocumentReportTemplate(FlowDocumentReportTemplate frt)
		{
			return LoadFromString(frt.SaveAsXml());
		}

        public FlowDocumentReport BuildReport(object dataSource, AdditionalPrintOptions aprintOps=null)
		{

            // Default options are created here and in ProcessPlainText with the same constructor
            // arguments.
            if (aprintOps == null)
                aprintOps = new AdditionalPrintOptions(true, false);

            FlowDocumentReportTemplate clone = this.CloneFlowDocumentReportTemplate(this);
			// Every built report gets this font, whatever the template's own font is.
			clone.document.FontFamily = new FontFamily("Tahoma");

			Environment env = new Environment();

			Dictionary<FlowDocumentReportRange, Fdrr_Bunch> rangeSources = new Dictionary<FlowDocumentReportRange, Fdrr_Bunch>();

            // While content is inserted or removed in the clone, every range updates its stored
            // offsets from the change. The handler must stay registered for the whole expansion
            // and is removed afterwards.
            TextChangedEventHandler eh = (sender, e) =>
                {
                    foreach (FlowDocumentReportRange logicalRange in clone.repetitiveRanges)
                        logicalRange.UpdateOffsets(e);
                };
            FlowDocument_ExternalMethods.AddTextChange(clone.document, eh);

            // The first pass snapshots each range's XAML and end position before anything is
            // changed, because later insertions would shift and alter them.
            for (int i = clone.repetitiveRanges.Count - 1; i >= 0; --i)
			{
				var fdrr_bunch = new Fdrr_Bunch();
				fdrr_bunch.fdrr = clone.repetitiveRanges[i];
				fdrr_bunch.innerRanges = new List<Fdrr_Bunch>();
				fdrr_bunch.xamlData = fdrr_bunch.fdrr.GetXamlData(clone.document);

				// Запоминаем номер страницы и другую ценную информацию о первоначальном положении повторяющегося элемента
				TextPointer tmp = fdrr_bunch.fdrr.GetEnd(clone.document);
                fdrr_bunch.pageNumber = tmp.GetPageNumber();
				// If the range end is not inside a paragraph, breakPage stays false and the
				// alignment keeps its default.
				Paragraph p = (tmp = fdrr_bunch.fdrr.GetEnd(clone.document)).Paragraph;
				if (p != null)
				{
					fdrr_bunch.breakPage = p.BreakPageBefore;
					fdrr_bunch.textAlignment = p.TextAlignment;
				}

                rangeSources[clone.repetitiveRanges[i]] = fdrr_bunch;
			}

			// A range counts as nested when it lies wholly inside a range with a lower index; the
			// nearest such range (highest j) becomes its parent. This relies on containers coming
			// earlier in the collection. Example: 0:[10,200] and 1:[50,80] put 1 under 0 with
			// relative offsets 40 and 70. Only ranges without a parent are expanded here; inner
			// ones are expanded by their parent.
			var outerRanges = new List<FlowDocumentReportRange>(clone.repetitiveRanges);
			for (int i = clone.repetitiveRanges.Count - 1; i >= 0; --i)
			{
				var innerRange = clone.repetitiveRanges[i];
				for (int j = i - 1; j >= 0; --j)
				{
					var outerRange = clone.repetitiveRanges[j];
					if (innerRange.StartOffset >= outerRange.StartOffset && innerRange.EndOffset <= outerRange.EndOffset)
					{
						var outerBunch = rangeSources[outerRange];
						var innerBunch = rangeSources[innerRange];
						outerBunch.innerRanges.Add(innerBunch);
						innerBunch.parentBunch = outerBunch;
						innerBunch.parentRelatedStart = innerRange.StartOffset - outerRange.StartOffset;
						innerBunch.parentRelatedEnd = innerRange.EndOffset- outerRange.StartOffset;
						outerRanges.Remove(innerRange);
						break;
					}
				}
			}
			foreach (FlowDocumentReportRange item in outerRanges)
			{
				ProcessRepetitiveRange(clone, env, rangeSources[item], dataSource);
			}

			// ProcessPlainText and ProcessBarcodes create their own Environment objects, so no
			// loop variables reach them.
			env.CurrentItems = null;
			env.CurrentSection = null;

            // Order matters: range copies are filled first, then every bracket left anywhere in
            // the document, then barcodes, whose text lives in controls rather than in text runs.
            ProcessPlainText(dataSource, clone, aprintOps);

            ProcessBarcodes(dataSource, clone, aprintOps);

            FlowDocument_ExternalMethods.RemoveTextChange(clone.document, eh);
            
			// The page size comes from this template's PageMediaSize, and the column width equals
			// the page width so the clone lays out as a single column.
			clone.document.PageWidth = (double)PageMediaSize.Width;
			clone.document.PageHeight = (double)PageMediaSize.Height;
			clone.document.ColumnWidth = (double)PageMediaSize.Width;

            // The report name is built from ReportNameTemplate without an Environment, so only
            // paths on the data source resolve; a null template gives "(нет)".
            return new FlowDocumentReport(ProcessTempales(ReportNameTemplate, dataSource), clone.document){ PagePadding = PagePadding, PageBorders = PageBorders, PageOrientation = PageOrientation, UseFullPaperSize = UseFullPaperSize, TilePrintedPages = TilePrintedPages };
		}

		private TextRange GetBeginTextRange(FlowDocumentReportTemplate clone)
		{
			return GetBeginTextRange(clone.document.ContentStart, clone.document.ContentEnd);
		}

		private TextRange GetBeginTextRange(TextPointer start, TextPointer end)
		{
			return GetTextRange(start, end, "[", "{");
		}

		/// <summary>
		/// Searches for both opening (or both closing) characters and returns whichever occurs
		/// first. It returns null only when neither is found, so the two bracket styles can mix, as
		/// in "[a}".
		/// </summary>
		private TextRange GetTextRange(TextPointer start, TextPointer end, string first, string second)
		{
			var r1 = FlowDocument_ExternalMethods.Find(start, end, first);
			var r2 = FlowDocument_ExternalMethods.Find(start, end, second);
			if (r1 == null)
				return r2;
			if (r2 == null)
				return r1;
			if (r1.Start.GetOffset() < r2.Start.GetOffset())
				return r1; else return r2;
		}

		private TextRange GetEndTextRange(FlowDocumentReportTemplate clone, TextRange range1)
		{
			// The closing bracket is searched from the end of the opening match to the end of the
			// document.
			return GetEndTextRange(range1.End, clone.document.ContentEnd);
		}

		private TextRange GetEndTextRange(TextPointer start, TextPointer end)
		{
			return GetTextRange(start, end, "]", "}");
		}

		/// <summary>
		/// Each pass searches again from the document start and replaces the whole bracketed range
		/// including its brackets, so the next search finds the following expression. The loop ends
		/// when no opening or no closing bracket remains.
		/// </summary>
		private void ProcessPlainText(object dataSource, FlowDocumentReportTemplate clone, AdditionalPrintOptions aprintOps=null)
		{
            if (aprintOps == null)
                aprintOps = new AdditionalPrintOptions(true, false);

			Environment env = new Environment();
			while (true)
			{
                var range1 = GetBeginTextRange(clone);
                if (range1 == null)
                    break;
                var range2 = GetEndTextRange(clone, range1);
                if (range2 == null)
                    break;
                var range = new TextRange(range1.Start, range2.End);

                // The expression is the text between the outer characters, e.g. "[Name]" gives
                // "Name".
                var expression = range.Text.Substring(1, range.Text.Length - 2);
                if (expression == null)
                    break;

                // Пустое выражение - зачем было моргать лампочкой...
                if (expression.IsEmptyOrNull())
                {
                    range.Text = "";
                    continue;
                }

                // The caret lets "&page" report the page this expression sits on.
                env.Caret = range.Start;

                object value = GetPathValue(expression, dataSource, env);
                // In design preview a null result or a NotFoundObject becomes a visible message,
                // and a not-found value is also shown white on red. Otherwise string.Format turns
                // null into empty text.
                if (aprintOps.DesignPreview)
                {
                    if (value == null)
                    {
                        range.Text = string.Format("не найдено значение '{0}'", expression);
                    }

                    var notFound = value as NotFoundObject;

                    if (notFound!=null)
                    {
                        range.Text = string.Format("не найдено значение '{0}'", notFound.Path);

                        range.ApplyPropertyValue(TextElement.BackgroundProperty, new SolidColorBrush(Colors.Red));
                        range.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Colors.White));
                    }
                    else if (value != null)
                    {
                        range.Text = string.Format("{0}", value);
                    }
                }
                else
                    range.Text = string.Format("{0}", value);
			}
		}

		/// <summary>
		/// Collects each range's SourcePath into list and returns the set of loop variable names.
		/// GetVariablesNames uses that set to skip expressions that name a loop variable, such as
		/// "row.Name".
		/// </summary>
		private static HashSet<string> GetTableVaribles(FlowDocumentReportTemplate clone, List<string> list)
		{
			//создаем перемeнные в которые вносим данные
			var repetitiveVars = new HashSet<string>();
			foreach (var item in clone.repetitiveRanges)
			{
				list.Add(item.SourcePath);
				repetitiveVars.Add(item.VariableName);
			}
			return repetitiveVars;
		}

		/// <summary>
		/// Only barcode texts both starting and ending with a bracket are taken. The set hs keeps
		/// each expression from being added twice.
		/// </summary>
		private static void GetBarcodeVariables(FlowDocumentReportTemplate clone, List<string> list, HashSet<string> hs)
		{
			foreach (var data in FlowDocument_ExternalMethods.Enumerate(clone.document))
			{
				if (data as BarcodeControl == null)
					continue;
				BarcodeControl control = data as BarcodeControl;
				{
					string barcodeText = control.BarcodeText;
					if (barcodeText.StartsWith("{") || barcodeText.StartsWith("["))
					{
						if (barcodeText.EndsWith("}") || barcodeText.EndsWith("]"))
						{
							barcodeText = barcodeText.Substring(1, barcodeText.Length - 2);
							if (hs.Add(barcodeText))
								list.Add(barcodeText);
						}
					}
				}
			}
		}

		//Предназанчение - получить список переменных (замен) для формирования шаблона.
		public List<string> GetVariablesNames()
		{
			FlowDocumentReportTemplate clone = System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StringReader(FlowDocument_ExternalMethods.ReplaceBrackets(System.Windows.Markup.XamlWriter.Save(this))), new XmlReaderSettings())) as FlowDocumentReportTemplate;
			TextPointer currentPos = clone.document.ContentStart;

			var vars = new List<string>();

			var repetitiveVars = GetTableVaribles(clone, vars);
			GetBarcodeVariables(clone, vars, repetitiveVars);

			while (true)
			{
				var range1 = GetBeginTextRange(currentPos, clone.document.ContentEnd);
				if (range1 == null)
					break;
				var range2 = GetEndTextRange(range1.End, clone.document.ContentEnd);
				if (range2 == null)
					break;
				// This pass doesn't edit the text, so the search position must be moved past each
				// match to make progress.
				currentPos = range2.End;
				var range = new TextRange(range1.Start, range2.End);

				var variable = range.Text.Substring(1, range.Text.Length - 2);
				if (variable == null)
					break;

				if (variable.IsEmptyOrNull())
					continue;
				// global:: paths and "№" are not data fields, so they are not reported.
				if (variable.StartsWith("global::"))
					continue;

				if (variable == "№")
					continue;

				// Отбраcываем функции
				int i = variable.IndexOf("SUM(");
				if (i > -1)
					variable = variable.Substring("SUM(".Length);

				// Отбраcываем аргументы
				i = variable.IndexOf(',');
				if (i > 0)
					variable = variable.Substring(0, i);

				// Отбраcываем форматирование даты.
				i = variable.IndexOf('.');
				if (i > 0)
					variable = variable.Substring(0, i);

				// Отбраcываем форматирование чего-то там
				i = variable.IndexOf(':');
				if (i > 0)
					variable = variable.Substring(0, i);

				if(!repetitiveVars.Contains(variable))
				{
					repetitiveVars.Add(variable);
					vars.Add(variable);
				}
			}
			return vars;
		}

		/// <summary>
		/// Works with a fresh Environment, so only paths on the root data source resolve. Barcodes
		/// inside ranges were already filled during expansion and no longer start with a bracket.
		/// </summary>
		private void ProcessBarcodes(object dataSource, FlowDocumentReportTemplate clone, AdditionalPrintOptions aprintOps=null)
		{
			Environment env = new Environment();

			foreach (var data in FlowDocument_ExternalMethods.Enumerate(clone.document))
			{
				if (data as BarcodeControl == null)
					continue;
				BarcodeControl control = data as BarcodeControl;
				SetBarcodeText(control, dataSource, env, aprintOps);
			}
		}

		/// <summary>
		/// Clears any earlier not-found marker first. A not-found value empties the text and keeps
		/// the marker only in design preview; a null value leaves the bracketed text as it was.
		/// Calls from CheckCellBarcode pass no options, so no marker is ever kept for them.
		/// </summary>
		private void SetBarcodeText(BarcodeControl barcodeControl, object dataSource, Environment env, AdditionalPrintOptions aprintOps=null)
		{
		    barcodeControl.NotFoundObject=null;


			string barcodeText = barcodeControl.BarcodeText.Trim();
			if (string.IsNullOrEmpty(barcodeText))
				return;
			if (barcodeText.StartsWith("{") || barcodeText.StartsWith("["))
			{
				if (barcodeText.EndsWith("}") || barcodeText.EndsWith("]"))
				{
					barcodeText = barcodeText.Substring(1, barcodeText.Length - 2);
                    object value = GetPathValue(barcodeText, dataSource, env);
                    NotFoundObject notFound = value as NotFoundObject;
                    if (notFound != null)
                    {
                        barcodeControl.BarcodeText = "";
                        if (aprintOps != null && aprintOps.DesignPreview)
                            barcodeControl.NotFoundObject = notFound;
                    }
                    else { 
                            if (value != null)
                                barcodeControl.BarcodeText = value.ToString();
                        }
				}
			}
		}


		// Возвращает признак того, что данная ячейка содержит штрихкод, и
		// при наличии набора данных заполняет текст найденных штрихкодов.
		private bool CheckCellBarcode(TableCell tableCell, object dataSource=null,Environment env=null)
		{
			// Without a data source the method only detects barcodes and changes nothing.
			bool structBarcode = false;

            foreach (Block block in tableCell.Blocks)
			{
				BarcodeControl control = RichTextBoxEx.GetBarcodeControlFromPositionObject(block);
                if (control != null)
                {
					structBarcode = true;
					if (dataSource != null)
						SetBarcodeText(control, dataSource, env);
                }
            }

			return structBarcode;
		}

		private bool CheckTableHasBarcode(TextPointer tp)
		{
			bool hasBarcode = false;
			// Only the row that contains the pointer is checked; a pointer outside a table row
			// gives false.
			TableRow tableRow = tp.FindParent<TableRow>();

			if (tableRow == null)
				return false;

			foreach (TableCell td in tableRow.Cells)
			{
				if (CheckCellBarcode(td))
					hasBarcode = true;
			}
			return hasBarcode;
		}

		private bool CheckTableHasBarcode(TextRange tr, object dataSource=null, Environment env = null)
		{
			bool hasBarcode = false;
			// The cells are copied to an array before SetBarcodeText changes their content.
			foreach (TableCell td in tr.EnumerateElements().Where(a => a is TableCell).ToArray())
			{
				if (CheckCellBarcode(td, dataSource, env))
					hasBarcode = true;
			}
			return hasBarcode;
		}

		private void ProcessRepetitiveRange(FlowDocumentReportTemplate clone, Environment env, Fdrr_Bunch bunch, object dataSource)
		{
			FlowDocumentReportRange logicalRange = bunch.fdrr;

			// The source path is evaluated with the current Environment, so an inner range can
			// refer to its parent's loop variable. A null value leaves the range content as it is.
			object sourceValue = GetPathValue(logicalRange.SourcePath, dataSource, env);
			if (sourceValue == null)
				return;

			// Throws ArgumentException when the value is not enumerable; a string value would be
			// iterated by character.
			IEnumerable items = ToEnumerable(sourceValue);
			bool first = true;

			RepetitiveSection section = new RepetitiveSection { Items = sourceValue };

			int index = 0;
			// Starts at the range end. The handler shifts it by the net length of every edit made
			// before it, so it keeps pointing just after the latest copy. Example: 300 becomes 312
			// after 12 characters are inserted at offset 100.
			int insertionOffset = logicalRange.EndOffset;
            TextChangedEventHandler eh = (sender, e) =>
                {
                    foreach (TextChange change in e.Changes)
                        if (change.Offset < insertionOffset)
                            insertionOffset += change.AddedLength - change.RemovedLength;
                };
            FlowDocument_ExternalMethods.AddTextChange(clone.document, eh);

			IDocumentPaginatorSource ips = clone.document;
			var dp = ips.DocumentPaginator;

			TextRange tr = logicalRange.GetContent(clone.document);

			Table targetTable = null;
			// The first element in the range that is, or sits inside, a table gives the target;
			// cells, rows and row groups are walked up through their parents.
			foreach (object ob in tr.EnumerateElements())
			{
				if (ob as Table != null)
				{
					targetTable = ob as Table;
					break;
				}
				if (ob as TableRowGroup != null)
				{
					targetTable = (ob as TableRowGroup).Parent as Table;
					break;
				}
				if (ob as TableRow != null)
				{
					targetTable = ((ob as TableRow).Parent as TableRowGroup).Parent as Table;
					break;
				}
				if (ob as TableCell != null)
				{
					targetTable = (((ob as TableCell).Parent as TableRow).Parent as TableRowGroup).Parent as Table;
					break;
				}
			}

			MemoryStream ms = new MemoryStream();
			tr.Save(ms, DataFormats.Xaml);
			// Barcodes are checked once on the template content; each copy is then refilled only
			// when this is true.
			bool hasBarcode = CheckTableHasBarcode(tr);

			List<KeyValuePair<TableRow, byte[]>> rows;
			// Can create a table or wrap surrounding blocks into rows; rows holds each row with
			// its XAML, which Insert uses to build copies.
			targetTable = this.AddRowsToTable(bunch, clone.Document, targetTable, out rows);

			// The first item fills the original content in place. Each later item inserts a copy
			// of the pre-expansion snapshot at insertionOffset, so every copy starts with unfilled
			// expressions.
			foreach (object item in items)
			{
				//и заносим их в соответствующие переменные.
				env.Variables[logicalRange.VariableName] = item;
				env.CurrentItems = section;
				env.CurrentItems.CurrentIndex = index;
				// An offset past the content falls back to the document end.
				TextPointer pos = clone.document.ContentStart.DocumentStart.GetPositionAtOffset(insertionOffset);
				if (pos == null)
				    pos = clone.document.ContentStart.DocumentEnd;
			    // Holds the offset from before this item's insertion.
			    int endoof = insertionOffset;
				if (first)
					first = false;
				else
				{
					tr = pos.Insert(null, bunch.xamlData, rows, targetTable);
					Block bl = null;
					// The copy's first block takes BreakPageBefore from the original paragraph, so
					// page breaks repeat for every item.
					if (tr.Start.Paragraph != null)
						bl = tr.Start.Paragraph;
					else if (tr.Start.FindElement<Section>() != null)
						bl = tr.Start.FindElement<Section>();
					if (bl != null)
						bl.BreakPageBefore = bunch.breakPage;
					// The range's offsets are moved to the new copy so that nested ranges and
					// later offset updates follow it.
					logicalRange.StartOffset = clone.document.ContentStart.DocumentStart.GetOffsetToPosition(tr.Start);
					logicalRange.EndOffset = clone.document.ContentStart.DocumentStart.GetOffsetToPosition(tr.End);
					insertionOffset = clone.document.ContentStart.DocumentStart.GetOffsetToPosition(tr.End);
				}
				// Each inner range is placed by its relative offsets within the current copy and
				// expanded recursively. The recursion replaces CurrentItems and clears Caret, so
				// CurrentItems is restored afterwards.
				foreach (Fdrr_Bunch innerBunch in bunch.innerRanges)
				{
					int parentOffset = clone.document.ContentStart.DocumentStart.GetOffsetToPosition(tr.Start);
					innerBunch.fdrr.StartOffset = parentOffset + innerBunch.parentRelatedStart;
					innerBunch.fdrr.EndOffset = parentOffset + innerBunch.parentRelatedEnd;
					ProcessRepetitiveRange(clone, env, innerBunch, dataSource);
				}
				env.CurrentItems = section;

				if (hasBarcode)
					CheckTableHasBarcode(tr, dataSource, env);

				// Fills the expressions inside this copy only. Inner ranges were already expanded
				// and filled, so their expressions are gone by now.
				ProcessTempales(tr.Start, tr.End, dataSource, env);

				if (bunch.parentBunch != null)
				{
					IEnumerable_PagesSplitter.IEnumerable_PagesSplitterPage espage = items as IEnumerable_PagesSplitter.IEnumerable_PagesSplitterPage;
					if (espage != null)
					{
						int np = 0;
						
						if (np > bunch.parentBunch.pageNumber)
						{
							bunch.parentBunch.pageNumber = np;
							if (!tr.DeleteRows())
								tr.Text = "";
                            
							if (items is IEnumerable_PagesSplitter.IEnumerable_PagesSplitterPage)
								(items as IEnumerable_PagesSplitter.IEnumerable_PagesSplitterPage).Pushback();
							insertionOffset = endoof;

							bunch.rollback = false;
							bunch.parentBunch.breakRange = true;
							bunch.parentBunch.breakRange_PageNumber = np;
							break;
						}
					}
				}
				index++;
			}
			// An empty collection removes the template content, so nothing of it is printed.
			if (index == 0)
				tr.Text = "";
			// The loop variable is removed so it doesn't reach sibling ranges or the later passes.
			FlowDocument_ExternalMethods.RemoveTextChange(clone.document, eh);
			env.Variables.Remove(logicalRange.VariableName);

			env.Caret = null;
		}

		/// <summary>
		/// When no table was found, a one-column table is appended at the document end. Top-level
		/// blocks in the range before the first table are moved into a full-width row at the top,
		/// and blocks after it into a row at the bottom. Example: [P1, Table, P2] puts P1 above and
		/// P2 below. With no table among the blocks, tableIndex is -1 and every block goes below.
		/// </summary>
		private Table AddRowsToTable(Fdrr_Bunch bunch, FlowDocument document, Table targetTable, out List<KeyValuePair<TableRow, byte[]>> rows)
		{
			ICollection<Block> aboveBlocks = new List<Block>();
			ICollection<Block> underBlocks = new List<Block>();
			rows = new List<KeyValuePair<TableRow, byte[]>>();

			if (targetTable == null)
			{
				targetTable = new Table();
				document.Blocks.Add(targetTable);
				targetTable.Columns.Add(new TableColumn());
				var rowGroup = new TableRowGroup();
				targetTable.RowGroups.Add(rowGroup);
			}

			TextRange textRange = bunch.fdrr.GetContent(document);
			var tmp = document.Blocks.Where(block => textRange.ContainsElement(block)).ToList();

			int tableIndex = tmp.FindIndex(block => block is Table);

			rows = GetTableRows(targetTable, textRange);

			for (int i = 0; i < tableIndex; ++i)
			{
				aboveBlocks.Add(tmp[i]);
			}

			for (int i = tableIndex + 1; i < tmp.Count; ++i)
			{
				underBlocks.Add(tmp[i]);
			}

			if (aboveBlocks.Count > 0)
			{
				TableRow firstRow = AddRow(targetTable, aboveBlocks);
				targetTable.RowGroups.FirstOrDefault().Rows.Insert(0, firstRow);
				rows.Insert(0, ToKeyValuePair(firstRow));
			}

			if (underBlocks.Count > 0)
			{
				TableRow lastRow = AddRow(targetTable, underBlocks);
				targetTable.RowGroups.FirstOrDefault().Rows.Add(lastRow);
				rows.Add(ToKeyValuePair(lastRow));
			}

			var blocks = new List<Block>(aboveBlocks);
			blocks.AddRange(underBlocks);

			// The wrapped blocks are then taken out of the document body.
			blocks.ForEach(block => document.Blocks.Remove(block));

			return targetTable;
		}

		/// <summary>
		/// A single cell spans every column, so the wrapped blocks use the table's full width.
		/// </summary>
		private static TableRow AddRow(Table targetTable, ICollection<Block> elements)
		{
			TableRow row = new TableRow();
			TableCell cell = new TableCell();
			cell.Blocks.AddRange(elements);

			cell.ColumnSpan = targetTable.Columns.Count;

			row.Cells.Add(cell);

			return row;
		}


		private KeyValuePair<TableRow, byte[]> ToKeyValuePair(TableRow row)
		{
			// Captures the row's XAML as UTF-8 bytes as it stands at this moment.
			byte[] barr = Encoding.UTF8.GetBytes(XamlWriter.Save(row));
			return new KeyValuePair<TableRow, byte[]>(row, barr);
		}

		/// <summary>
		/// Takes rows inside the range from every row group; arrays are used to snapshot the
		/// collections.
		/// </summary>
		private List<KeyValuePair<TableRow, byte[]>> GetTableRows(Table table, TextRange range)
		{
			var rows = new List<KeyValuePair<TableRow, byte[]>>();
			foreach (var rowGroup in table.RowGroups.ToArray())
			{
				foreach (var row in rowGroup.Rows.ToArray())
				{
					if (range.ContainsElement(row))
						rows.Add(ToKeyValuePair(row));
				}
			}
			return rows;
		}
		#region Event Handlers
		private void dp_PaginationProgress(object sender, PaginationProgressEventArgs e)
		{
		}

		private void DocumentPaginator_PagesChanged(object sender, PagesChangedEventArgs e)
		{
		}


		#endregion Event Handlers

		/// <summary>
		/// '[' is preferred wherever it is, and '{' is used only when no '[' exists, unlike
		/// GetTextRange which picks whichever comes first.
		/// </summary>
		private int GetBeginIntRange(string str)
		{
			int ret = str.IndexOf('[');
			if (ret == -1)
				return ret = str.IndexOf('{');
			return ret;
		}

		private int GetEndIntRange(string str)
		{
			int ret = str.IndexOf(']');
			if (ret == -1)
				return ret = str.IndexOf('}');
			return ret;
		}

		/// <summary>
		/// Resolves the first bracketed path and replaces every occurrence of the same match text
		/// at once; null values and empty brackets become empty text. Example: "Invoice [Number]"
		/// with Number 15 gives "Invoice 15".
		/// </summary>
		private string ProcessTempales(string str, object dataSource, Environment env = null)
		{
			if (str == null)
				return "(нет)";
			while (true)
			{
				int ibegin = GetBeginIntRange(str);
				if (ibegin == -1)
					return str;

				int iend = GetEndIntRange(str);

				string matchText = str.Substring(ibegin, iend - ibegin + 1);
				string path = str.Substring(ibegin + 1, iend - ibegin - 1);

				if (path.IsEmptyOrNull())
				{
					str = str.Replace(matchText, "");
				}
				else
				{
					var val = GetPathValue(path, dataSource, env);
					if (val == null)
					    str = str.Replace(matchText, "");
					else
					    str = str.Replace(matchText, val.ToString());
				}
			}
		}

		/// <summary>
		/// Only the part between start and end is searched. start is moved past each opening match,
		/// so an opening bracket without a closing one is skipped on the next pass.
		/// </summary>
		private void ProcessTempales(TextPointer start, TextPointer end, object dataSource, Environment env)
		{
			while (true)
			{
				var range1 = GetBeginTextRange(start, end);
				if (range1 == null)
					return;
				start = range1.End;
				var range2 = GetEndTextRange(start, end);
			    if (range2 == null)
			        continue;

				var range = new TextRange(range1.Start, range2.End);

				var expression = range.Text.Substring(1, range.Text.Length - 2);

                // Пустое выражение - зачем было моргать лампочкой...
                if (expression.IsEmptyOrNull())
                {
                    range.Text = "";
                    continue;
                }

				// The caret lets "&page" report the page of this expression.
				env.Caret = range.Start;

				object value = GetPathValue(expression, dataSource, env);
				if (value == null)
					range.Text = "";
				else
					range.Text = value.ToString();
			}
		}

		//получает коллекцию
		public static IEnumerable ToEnumerable(object obj)
		{
			if (obj as IEnumerable != null)
				return obj as IEnumerable;
			throw new ArgumentException();
		}

		/// <summary>
		/// A path holding any of these characters resolves to null without evaluation, e.g.
		/// "Price*2". The check runs after the format is split off, so a format may contain spaces.
		/// </summary>
		private static char[] dangerousChars = new char[] { ' ', '+', '-', '*', '/' };

		/// <summary>
		/// Matches sum(path,field) or sum(path.field), with an optional tail that starts with a
		/// dot. Example: "sum(Lines,Price).Round" gives path "Lines", field "Price" and tail
		/// ".Round". In "sum(A.B.C)" the greedy path takes "A.B" and the field "C".
		/// </summary>
		private static Regex sumFormula = new Regex(@"sum\(((?<path>[^,)]*)\,(?<field>[^)]*)|(?<path>[^)]*)\.(?<field>[^)]*))\)(?<tail>\..*)?", RegexOptions.Singleline | RegexOptions.IgnoreCase);

		//получает путь
		private static object GetPathValue(string path, object obj, Environment env = null)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			string format = null;
			// The first single colon that is not part of a "::" pair starts the format. Example:
			// "items::Count:N0" skips the pair at 5, then finds 12, giving path "items::Count" and
			// format "N0".
			int ifmt = path.IndexOf(':');
			while (ifmt != -1 && ifmt < path.Length - 2 && path[ifmt + 1] == ':')
				ifmt = path.IndexOf(':', ifmt + 2);
			if (ifmt != -1)
			{
				format = path.Substring(ifmt + 1).Trim();
				path = path.Substring(0, ifmt);
			}

			if (path.IndexOfAny(dangerousChars) != -1)
				return null;

			object result = null;
			if (env?.PathEvaluator != null)
			{
                result = env.PathEvaluator.GetPathValue(path, obj);
			}
			else
			{
                // Special names are tried first; when one consumes the whole path, its object
                // becomes the result.
                if (env!=null)
                    if (env.CheckForGlobalVariables(ref obj, ref path))
		                result = obj;

				// An empty path keeps the current result, which is null if no special name
				// matched.
				if (path == string.Empty)
				{
				}
				else if (sumFormula.IsMatch(path))
				{
					var match = sumFormula.Match(path);
					var parentPath = match.Groups["path"].ToString();
					var template = match.Groups["field"].ToString();
					var tail = match.Groups["tail"].ToString();

					// The collection is evaluated recursively and then summed on the field. The
					// tail is evaluated on the sum without the Environment or DefaultParseMember.
					result = GetPathValue(parentPath, obj, env).SumGeneric(template);
					if (tail.Length > 0)
						result = Evaluation.Evaluate(result, tail.Substring(1));
				}
				else
				{
					// Each member of the path is resolved through DefaultParseMember, with the
					// Environment available to it as frame state.
					result = Evaluation.Evaluate(obj, path, DefaultParseMember, env);
				}
			}

			if (format == null)
				return result;

			// The format is applied even when the result is null.
			return Formatter.Format(format, result);
		}

        /// <summary>
        /// Hook consulted for each member after loop variables and global:: names; a non-null
        /// answer wins over ValuesBag and default lookup.
        /// </summary>
        public static Func<object, string, object> ExternalParseMember { get; set; }
        
        /// <summary>
        /// Loop variables are matched only against the root object, so "row" in "row.Name" resolves
        /// but a nested member named "row" does not. For a ValuesBag a missing key gives null
        /// instead of falling back to default lookup.
        /// </summary>
        private static object DefaultParseMember(EvaluationFrame frame, object obj, string memberStr)
		{
		    EvaluationFrame<Environment> env_frame = frame as EvaluationFrame<Environment>;
            // Если мы еще вычисляем переменные в корневом контексте, пробуем найти переменную сначала там.
            // Мы не вычисляем их в дочерних контекстах, потому что это сделано в целях оптимизации.
            if (env_frame.Frame != null && frame.RootObject==obj && env_frame.Frame.Variables.ContainsKey(memberStr))
            {
                return env_frame.Frame.Variables[memberStr];
            }

            if (memberStr.StartsWith("global::"))
                return Evaluation.DefaultParseMember(frame, obj, memberStr);
            
            if (ExternalParseMember != null)
            {
                object external = ExternalParseMember(obj, memberStr);
                if (external != null)
                    return external;
            }

            if (obj is ValuesBag)
			{
			    object value;
			    if ((obj as ValuesBag).TryGetValue(memberStr, out value))
			        return value;
			    else
			        return null;
			}
		    else
				return Evaluation.DefaultParseMember(frame, obj, memberStr);
		}

		/// <summary>
		/// Чтобы не дублировать код, делаем клона, делаем операцию, сохраняем.
		/// </summary>
		/// <returns></returns>
		private FlowDocumentReportTemplate GetClone()
		{
			// Same XAML round trip with ReplaceBrackets that GetVariablesNames uses.
			return System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StringReader(FlowDocument_ExternalMethods.ReplaceBrackets(System.Windows.Markup.XamlWriter.Save(this))), new XmlReaderSettings())) as FlowDocumentReportTemplate;
		}
        /// <summary>
        /// сохраняет текущиий шаблон в FileName
        /// </summary>
        public void Save()
        {
            // FileName is only set by the file loaders, so a template built in code must use
            // SaveAs.
            if (this.FileName.IsEmptyOrNull())
                throw new InvalidOperationException("FileName property is not set.");
            this.SaveAs(this.FileName);
        }

        /// <summary>
        /// Находит все ширкоды в документе
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public IEnumerable<InlineMedia> FindInlineMedia(FlowDocument document)
        {
            // Descends only into tables and paragraphs; media elsewhere is not returned.
            return document.Blocks.SelectMany(FindInlineMedia);
        }

        public IEnumerable<InlineMedia> FindInlineMedia(Block block)
        {
            List<InlineMedia> ret = new List<InlineMedia>();
            if (block is Table)
            {
                // Tables are flattened through row groups, rows and cells, and each cell block is
                // searched again.
                return ((Table)block).RowGroups.SelectMany(x => x.Rows).SelectMany(x => x.Cells).SelectMany(x => x.Blocks).SelectMany(FindInlineMedia);
            }
            if (block is Paragraph)
            {
                return ((Paragraph)block).Inlines.OfType<InlineMedia>();
            }
            return ret;
        }

        /// <summary>
        /// Находит все картинки в документе
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static IEnumerable<Image> FindImages(FlowDocument document)
        {
            // Collects images from every top-level block and recurses through tables, sections and
            // lists.
            return document.Blocks.SelectMany(FindImages);
        }
        /// <summary>
        /// Находит все картинки в блоке
        /// </summary>
        /// <param name="block"></param>
        /// <returns></returns>
        public static IEnumerable<Image> FindImages(Block block)
        {
            if (block is Table)
            {
                return ((Table)block).RowGroups.SelectMany(x => x.Rows).SelectMany(x => x.Cells).SelectMany(x => x.Blocks).SelectMany(FindImages);
            }
            if (block is Paragraph)
            {
                // Only images that are direct InlineUIContainer inlines of the paragraph are
                // found.
                return ((Paragraph)block).Inlines.OfType<InlineUIContainer>().Where(x => x.Child is Image).Select(x => x.Child as Image);
            }
            if (block is BlockUIContainer)
            {
                Image img = ((BlockUIContainer)block).Child as Image;
                if (img != null) return new List<Image>{img};
                return new List<Image>();
            }
            if (block is Section)
            {
                return ((Section)block).Blocks.SelectMany(FindImages);
            }
            if (block is System.Windows.Documents.List)
            {
                return ((System.Windows.Documents.List)block).ListItems.SelectMany(x => x.Blocks).SelectMany(FindImages);
            }
            // Any other block type throws.
            throw new InvalidOperationException("Unknown block type: " + block.GetType());
        }

        private void SaveBarcode()
        {
            // Each inline media element refreshes its child source before serialising.
            foreach (var r in this.FindInlineMedia(this.document))
            {
                r.UpdateChildSource();
            }
        }

        /// <summary>
        /// Changes the document in place: each image's PNG bytes go into Tag as base64 and Source
        /// is cleared, so XamlWriter writes text instead of a bitmap. It returns the same document.
        /// </summary>
        private FlowDocument TransformImagesTo64(FlowDocument flowDocument)
        {
            foreach (var r in FindImages(flowDocument))
            {
                r.Tag = this.Base64StringFromImageSource(r);
                r.Source = null;
            }
            return flowDocument;
        }
        private static void SetImageSource(FlowDocument flowDocument)
        {
            // Images whose Tag is empty are left untouched.
            foreach (var r in FindImages(flowDocument))
            {
                SetSource(r);
            }
        }
        private string Base64StringFromImageSource(Image img)
        {
            var ms = new MemoryStream();
            // The source is cast to BitmapSource and encoded as a single PNG frame.
            var png = new System.Windows.Media.Imaging.PngBitmapEncoder() { Frames = { System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapSource)img.Source) } };
            png.Save(ms);
            ms.Flush();
            return Convert.ToBase64String(ms.ToArray());
        }
        private static void SetSource(Image img)
        {
            string base64Image = img.Tag as string;
            if (string.IsNullOrEmpty(base64Image)) return;
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Image));
            ms.Position = 0;

            var source = new System.Windows.Media.Imaging.BitmapImage();
            source.BeginInit();
            // OnLoad makes the bitmap decode fully during EndInit, so it doesn't read from the
            // stream afterwards. Clearing Tag keeps repeated calls from reloading it.
            source.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            source.StreamSource = ms;
            source.EndInit();

            img.Source = source;
            img.Tag = null;
        }

        /// <summary>
        /// Save stream to file
        /// </summary>
        /// <param name="filename"></param>
        public void SaveAs(string filename)
        {
            // The order matters: refresh barcodes, move images to base64, serialise and apply
            // ReplaceBrackets, write the file, then restore images so the template stays usable.
            this.SaveBarcode();

            var images = this.TransformImagesTo64(this.Document);
            this.Document = images;

            var xaml = XamlWriter.Save(this);
            xaml = xaml.ReplaceBrackets();

            using (StreamWriter s = new StreamWriter(filename))
            {
                s.Write(xaml);
            }
            SetImageSource(images);
        }

        /// <summary>
        /// Save current FlowDocumentReportTemplate to XAML string
        /// </summary>
        public string SaveAsXml()
        {
            // Same steps as SaveAs without the file; the template's images have no Source while
            // this runs.
            this.SaveBarcode();
            
            var images = this.TransformImagesTo64(this.Document);
            this.Document = images;
            var xaml = XamlWriter.Save(this);
            xaml = xaml.ReplaceBrackets();
            SetImageSource(images);
            return xaml;
        }

        /// <summary>
        /// Loads data about FlowDocumentReportTemplate from file, uncorrupting 64 number binary data in XML file
        /// </summary>
        /// <param name="filename"></param>
        public static FlowDocumentReportTemplate Load(string filename)
        {
            // Loads through LoadWithOutBracket, so the file passes one extra XAML round trip.
            return FlowDocumentReportTemplate.LoadWithOutBracket(filename);
        }

        public static FlowDocumentReportTemplate LoadFromFile(string filename)
        {
            // A relative name is resolved against the application base directory, not the current
            // directory, and that full path is kept as FileName.
            if (!Path.IsPathRooted(filename))
            {
                filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename);
            }

            FlowDocumentReportTemplate frt;
            using (var fileReader = new StreamReader(filename))
                frt = (FlowDocumentReportTemplate)System.Windows.Markup.XamlReader.Load(XmlReader.Create(fileReader, new XmlReaderSettings()));
            frt.fileName = filename;

            // Images stored as base64 in Tag are turned back into bitmaps.
            SetImageSource(frt.Document);

            if (frt.PageMediaSize == null)
            {
                frt.PageMediaSizeName = PageMediaSizeName.ISOA4;
                frt.document.PageWidth = 793.7;
                frt.document.PageHeight = 1122.52;
            }

            return frt;
        }

        public static FlowDocumentReportTemplate LoadWithOutBracket(string filename)
        {
            FlowDocumentReportTemplate frt1 = LoadFromFile(filename);
            // The first load is saved again with ReplaceBrackets applied on top of the one inside
            // SaveAsXml and loaded again; the file name is copied over from the first load.
            FlowDocumentReportTemplate frt = LoadFromString(frt1.SaveAsXml().ReplaceBrackets());
            frt.fileName = frt1.fileName;
            if (frt.PageMediaSize == null)
            {
                frt.PageMediaSizeName = PageMediaSizeName.ISOA4;
                frt.document.PageWidth = 793.7;
                frt.document.PageHeight = 1122.52;
            }
            return frt;
        }

        public static FlowDocumentReportTemplate LoadFromResource(string resourceName,Assembly assembly)
        {
            // Unlike LoadFromString, images are not restored from Tag here and FileName stays
            // unset.
            var stream = assembly.GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                throw new InvalidOperationException(string.Format("Resource '{0}' is not found.", resourceName));
            }
            return (FlowDocumentReportTemplate) System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StreamReader(stream), new XmlReaderSettings()));
        }

        public static FlowDocumentReportTemplate LoadFromString(string data)
        {
			// The text is read back as UTF-8 from the start of the stream, and images are restored
			// after loading.
			var mem = new MemoryStream(Encoding.UTF8.GetBytes(data)) { Position = 0 };
            FlowDocumentReportTemplate frt = (FlowDocumentReportTemplate)System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StreamReader(mem), new XmlReaderSettings()));
            SetImageSource(frt.Document);
            return frt;
        }
        #endregion Methods

        public override string ToString()
        {
            // The name goes through SafeToString, so a null Name is handled by that extension.
            return Name.SafeToString();
        }
	}
}
