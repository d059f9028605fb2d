/*
 * Finds label template files under PathConfiguration.LabelTemplatesPath, classifies their content,
 * turns them into text blocks and writes the rendered label to a printer stream while appending it
 * to a print log. GetTemplate resolves a path, first through PrintHelper.FindLabelDir and then
 * through FindLabelFileName's folder search. It reads the file once and caches the template under
 * labelName + printerName until DropCachedTemplates clears that cache. PrintTo and GetLabel render
 * the template code through GetLabelTextBlock under the shared textBlocksLock, and PrintTo then
 * hands the text to WriteLabelToStream. The static constructor makes sure the templates folder
 * exists before any lookup.
 */
using System;
using System.IO;
using System.Xml;
using Alnotor.DataCollection;
using Alnotor.Diagnostics;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using Alnotor.Printing;
using Alnotor.Printing.Labels;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Interface)]
	[EntityBind("Alnotor.Warehouse.LabelTemplate")]
	[Summary(@"Шаблон этикетки")]
	public class LabelTemplate
	{
		public LabelTemplate()
		{
		}

		/// <summary>
		/// Last downloaded version of label templates.
		/// Contains NULL when no label templates has been downloaded.
		/// </summary>
		public static string Version
		{
			get
			{
				// The whole file is returned as UTF-8 text, including any trailing line break it
				// contains.
				string fileName = Path.Combine(PathConfiguration.LabelTemplatesPath, "version.txt");
				
				if (!File.Exists(fileName))
					return null;

				using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Creating the folder here lets FindLabelFileName call Directory.GetDirectories without
		/// checking first that the root exists.
		/// </summary>
		static LabelTemplate()
		{
			_dictTemplates = new Dictionary<string, LabelTemplate>();
			textBlocks = null;

			if (!Directory.Exists(PathConfiguration.LabelTemplatesPath))
				Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath);
		}

		private string labelName;
		private string labelFileName;
		private string templateCode;
		private LabelTypes labelType;
		private Alnotor.Printing.Labels.DesignPageInfo designPageInfo;
		/// <summary>
		/// Stays null until IsXML is first read. After that it caches whether the file parsed as a
		/// DesignPageInfo.
		/// </summary>
		private bool? isXML;

		public string Name
		{
			get { return labelName; }
			set { labelName = value; }
		}

		public string LabelFileName
		{
			get { return labelFileName; }
		}

		public string TemplateCode
		{
			get { return templateCode; }
			set { templateCode = value; }
		}

		public LabelTypes LabelType
		{
			get { return labelType; }
			set { labelType = value; }
		}

		public DesignPageInfo DesignPageInfo
		{
			// Reading IsXML triggers the one-time parse that fills designPageInfo, so this getter
			// returns null for a file that does not parse.
			get { return IsXML ? designPageInfo : null; }
			private set { designPageInfo = value; }
		}

		public bool IsXML
		{
			get
			{
				if (isXML.HasValue)
					return isXML.Value;

				// Set before parsing, so a failed parse leaves a cached false and the file is not
				// parsed again on later reads.
				isXML = false;

				try
				{
					designPageInfo = DesignPageInfoReader.DeserializeFile(LabelFileName);
				}
				catch (Exception ex)
				{
					// Any exception from the parse is absorbed here, and the template is treated
					// as non-XML from then on.
					System.Diagnostics.Trace.WriteLine(ex.InnerException);
					isXML = false;
					return false;
				}
				if (designPageInfo != null)
				{
					isXML = true;
					// для загружаемых шаблонов Designer выставляется автоматом TemplateCode = "", что приводит к неисп. кеша из LabelTemplateGroup
					TemplateCode = null;
				}

				return isXML.Value;
			}
		}

		private static Dictionary<string, LabelTemplate> _dictTemplates;

		public static LabelTemplate GetTemplate(string labelName, string printerName)
		{
			return GetTemplate(labelName, printerName, null);
		}

		private static XmlReaderSettings GetSetting()
		{
			// A new settings object is built on each call. CloseInput = false keeps the caller's
			// reader open when the XmlReader is disposed.
			return new XmlReaderSettings()
			{
				CheckCharacters = true,
				ConformanceLevel = ConformanceLevel.Document,
				IgnoreComments = true,
				IgnoreProcessingInstructions = true,
				IgnoreWhitespace = true,
				ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None,
				ValidationType = ValidationType.None,
				CloseInput = false
			};
		}

		public static LabelTypes GetLabelType(StreamReader stream)
		{
			XmlReaderSettings setting = GetSetting();
			// Only the first node read after the XML declaration can yield FlowDocument. A node in
			// the Alnotor.GlyphDesigner namespace at any depth yields DesignPageInfo. Malformed XML,
			// or XML with neither, yields Text.
			bool level0 = true;
			using (XmlReader xmlReader = XmlReader.Create(stream, setting))
			{
				try
				{
					while (xmlReader.Read())
					{
						if (level0)
						{
							if (xmlReader.LocalName == "FlowDocumentReportTemplate")
							{
								return LabelTypes.FlowDocument;
							}
						}
						if (xmlReader.NamespaceURI == "Alnotor.GlyphDesigner")
						{
							return LabelTypes.DesignPageInfo;
						}
						// The declaration node does not end the first-node check. For "<?xml
						// ...?><FlowDocumentReportTemplate>", the root element is still tested,
						// and whitespace nodes are skipped by IgnoreWhitespace.
						if (xmlReader.NodeType != XmlNodeType.XmlDeclaration)
							level0 = false;
					}
				}
				catch (XmlException)
				{
					return LabelTypes.Text;
				}
			}

			return LabelTypes.Text;
		}

		/// <summary>
		/// Returns the path of the template file for the given label and printer,
		/// or null if no template file is found.
		/// </summary>
		/// <param name="labelName"></param>
		/// <param name="printerName"></param>
		/// <param name="printerModel"></param>
		/// <returns></returns>
		private static string FindLabelFileName(string labelName, string printerName, string printerModel)
		{
			// The search keeps the latest match found. It starts with label.raw in the root, else
			// label.lbl. Then, when both printerName and printerModel are given, it checks the
			// model subfolder, or the root when the model equals LR.Get("Unknown printer"),
			// preferring .raw over .lbl.
			string rawFile = labelName + @".raw";
			string pathRaw = Path.Combine(PathConfiguration.LabelTemplatesPath, rawFile);
			string lblFile = labelName + @".lbl";
			string pathlbl = Path.Combine(PathConfiguration.LabelTemplatesPath, lblFile);

			if (!File.Exists(pathRaw))
 				pathRaw = pathlbl;

			if ((printerName != null) && (printerModel != null))
			{
				var dir = (printerModel == LR.Get("Unknown printer") ? PathConfiguration.LabelTemplatesPath : Path.Combine(PathConfiguration.LabelTemplatesPath, printerModel));
				var path = Path.Combine(dir, rawFile);
				if (File.Exists(path))
				{
					pathRaw = path;
				}
				else
				{
					path = Path.Combine(dir, lblFile);
					if (File.Exists(path))
						pathRaw = path;
				}
			}

			// The folder search runs only when neither the current candidate nor the root .lbl
			// exists, so a root .lbl takes precedence. It takes the first subfolder, in
			// Directory.GetDirectories order, whose name occurs case-insensitively in printerName;
			// for example, folder "ABC" matches printer "Office ABC 2".
			if (!File.Exists(pathRaw) && !File.Exists(pathlbl)) // no such template found in printer-named folders
			{
				foreach (string dir in Directory.GetDirectories(PathConfiguration.LabelTemplatesPath))
				{
					if (printerName != null && printerName.IndexOf(Path.GetFileName(dir), StringComparison.InvariantCultureIgnoreCase) != -1)
					{
						string path = Path.Combine(dir, rawFile);
						if (File.Exists(path))
						{
							pathRaw = path;
							break;
						}
						path = Path.Combine(dir, lblFile);
						if (File.Exists(path))
						{
							pathRaw = path;
							break;
						}
					}
				}
			}

			// The last fallback is the root .lbl. When that is also absent, the method returns
			// null, and GetTemplate then returns no template.
			if (!File.Exists(pathRaw))
			{
				pathRaw = pathlbl;
				if (!File.Exists(pathRaw))
					return null;
			}

			return pathRaw;
		}

		public static LabelTemplate GetTemplate(string labelName, string printerName, string printerModel)
		{
			LabelTemplate retVal;
			// The key is labelName + printerName; printerModel is not part of it. A cached entry
			// is therefore returned whatever model is passed, and a null printerName concatenates
			// as an empty string.
			if (_dictTemplates.TryGetValue((labelName + printerName), out retVal))
				return retVal;

			string discard;
			// When FindLabelDir supplies a non-null path through its out parameter, that path is
			// used and the local folder search is skipped.
			PrintHelper.FindLabelDir(printerModel, labelName, out discard);
			string path = discard ?? FindLabelFileName(labelName, printerName, printerModel);

			if (path == null)
				return null;

			using (StreamReader rdr = File.OpenText(path))
			{
				string code = rdr.ReadToEnd();
				retVal = new LabelTemplate();
				retVal.templateCode = code;
				retVal.labelFileName = path;
				retVal.labelName = labelName;
				// The type is decided from the text already read. IsXML parses the file
				// separately, and only on demand.
				retVal.LabelType = GetTypeLabel(code);			

				// printer_setup is read from disk on every call and is never cached.
				if (labelName != @"printer_setup")
					_dictTemplates.Add(labelName + printerName, retVal);

				return retVal;
			}
		}

		/// <summary>
		/// Цеправильные шаблоны сохраняются в кеше как нормальные.
		/// При их использовании - возможны ошибки, поэтому рекомендуется вызывать эту функцию при обработке процесса печати.
		/// </summary>
		public static void DropCachedTemplates()
		{
			// The template cache is cleared outside textBlocksLock; only the text block cache is
			// cleared under the lock.
			_dictTemplates.Clear();
			lock (textBlocksLock)
			{
				if (textBlocks != null)
					textBlocks.Clear();
			}
		}

		public TextBlock GetLabelTextBlock(string template, ILocalScope scope)
		{
			TextBlock tb = null;
			// The work runs on a dedicated thread created with a maximum stack size of 10000000
			// bytes. The caller blocks on Join, so tb is ready when the method returns.
			Thread thr = new Thread(() =>
			{
				try
				{
					if (textBlocks == null)
					{
						textBlocks = new Dictionary<string, TextBlock>();
					}
					// Blocks are cached by LabelFileName, not by the template argument. A later
					// call for the same file reuses the first parse and only refreshes it with the
					// new scope.
					if (textBlocks.ContainsKey(LabelFileName))
					{
						tb = textBlocks[LabelFileName];
					}

					if (tb != null)
					{
						tb.Refresh(null, scope);
					}
					else
					{
						// Without the "#split parse" marker, the whole template becomes one
						// TextBlock. With it, the text is cut at each marker and every non-empty
						// piece is parsed as its own block inside an HtmlTextBlock.
						if (template.IndexOf("#split parse") < 0)
						{
							tb = TextBlock.Parse(template);
						}
						else
						{
							int begin = 0;
							var htmltb = new HtmlTextBlock();
							tb = htmltb;
							while (begin < template.Length)
							{
								string curTemplate = "";
								int endIndex = template.IndexOf("#split parse", begin);
								if (endIndex == -1)
								{
									curTemplate = template.Substring(begin);
									begin = template.Length;
								}
								else
								{
									// Worked example: for "A#split parseB", the first pass takes
									// "A" (index 0, length 1) and moves begin to 1 + 12 = 13. The
									// second pass finds no marker and takes "B". A leading marker
									// yields an empty piece, which is skipped.
									curTemplate = template.Substring(begin, endIndex - begin);
									begin = endIndex + "#split parse".Length;
								}

								if (!string.IsNullOrEmpty(curTemplate))
								{
									var parsed = TextBlock.Parse(curTemplate);
									htmltb.TextBlocks.Add(parsed);
								}
							}
						}
						tb.Refresh(null, scope);
						// The block is stored only after Refresh succeeds, so a template that
						// throws is not cached and is parsed again on the next call.
						textBlocks[LabelFileName] = tb;
					}
				}
				catch (Exception ex)
				{
					Log.Write("LabelTemplate.GetLabelTextBlock(" + template + "):", ex);
					// On any failure, the caller gets a block built from this fixed text. PrintTo
					// and GetLabel compare the rendered result against the same LR.Get value to
					// detect the failure.
					tb = TextBlock.Parse(LR.Get("template processing error "));
				}
			}, 10000000);
			// Monitor locks are reentrant, so PrintTo and GetLabel can already hold textBlocksLock
			// when they call here. The worker thread runs while the caller holds the lock, which
			// keeps it to one worker touching textBlocks at a time.
			lock (textBlocksLock)
			{
				thr.Start();
				thr.Join();
			}

			return tb;
		}
		
		/// <summary>
		/// Determines the label type from the template text.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static LabelTypes GetTypeLabel(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				// Null or empty text counts as DesignPageInfo, the same result as well-formed XML
				// whose first node is not FlowDocumentReportTemplate.
				return LabelTypes.DesignPageInfo;
			}
			
			LabelTypes type = LabelTypes.DesignPageInfo;
			using (StringReader streamReader = new StringReader(text))
			{
				XmlReaderSettings setting = GetSetting();
				bool level0 = true;
				using (XmlReader xmlReader = XmlReader.Create(streamReader, setting))
				{
					try
					{
						while (xmlReader.Read())
						{
							if (level0)
							{
								if (xmlReader.LocalName == @"FlowDocumentReportTemplate")
								{
									return LabelTypes.FlowDocument;
								}
							}
							if (xmlReader.NodeType != XmlNodeType.XmlDeclaration)
								level0 = false;
						}
					}
					catch (XmlException)
					{
						// Unlike GetLabelType, there is no namespace check here. Any well-formed
						// XML without a leading FlowDocumentReportTemplate gives DesignPageInfo,
						// and only text that fails to parse gives Text.
						type = LabelTypes.Text;
					}
				}
			}
			return type;
		}

		/// <summary>
		/// While printing, the textblock is cached as a path to template
		/// </summary>
		private static Dictionary<string, TextBlock> textBlocks;

		private static readonly object textBlocksLock = new object();

		internal void PrintTo(IStreamDevice printer, ILocalScope scope)
		{
			string text;
			lock (textBlocksLock)
			{
				text = this.GetLabelTextBlock(this.TemplateCode, scope).ToString();
			}
			// The exception message carries the raw template code that failed.
			if (text == LR.Get("template processing error "))
			{
				throw new Exception(LR.Get("Couldn't process template to send to printer:") + this.TemplateCode);
			}
			using (Stream stream = printer.Connect())
			{
				WriteLabelToStream(stream, printer.Name, text);
				// The connection stays open for a pause before disposal. The pause is 500 ms for a
				// mobile printer whose model is the unknown value or the one model named here,
				// none for other mobile models, and 200 ms for any non-mobile device.
				if (printer is IMobilePrinter)
				{
					string printerModel = (printer as IMobilePrinter).GetMobilePrinterModel();
					if ((printerModel == LR.Get("Unknown printer")) || printerModel == "TSC Alpha-3RB")
					{
						Thread.Sleep(500);
					}
				}
				else
				{
					Thread.Sleep(200);
				}
			}
		}

		internal string GetLabel(ILocalScope scope)
		{
			string label;
			lock (textBlocksLock)
			{
				label = (string)this.GetLabelTextBlock(this.TemplateCode, scope);
			}
			// Same failure check as PrintTo, but the label is only rendered and returned, not sent
			// to a device.
			if (label == LR.Get("template processing error "))
			{
				throw new Exception(LR.Get("Couldn't process template to send to printer:") + this.TemplateCode);
			}
			return label;
		}

		public static void SendLabelToStream(Stream stream, IStreamDevice printer, string labelContent)
		{
			// The default codepage is 1251. The caller owns the stream, and the pauses after
			// writing follow the same rules as PrintTo.
			const int codepage = 1251;
			SendLabelToStream(stream, printer, labelContent, codepage);
		}

		public static void SendLabelToStream(Stream stream, IStreamDevice printer, string labelContent, int codepage)
		{
			LabelTemplate.WriteLabelToStream(stream, printer.Name, labelContent, codepage);
			if (printer is IMobilePrinter)
			{
				string printerModel = (printer as IMobilePrinter).GetMobilePrinterModel();
				if ((printerModel == LR.Get("Unknown printer")) || printerModel == "TSC Alpha-3RB")
				{
					Thread.Sleep(500);
				}
			}
			else
			{
				Thread.Sleep(200);
			}
		}

		internal static void WriteLabelToStream(Stream stream, string printerName, string labelContent)
		{
			const int codepage = 1251;
			WriteLabelToStream(stream, printerName, labelContent, codepage);
		}

		internal static void WriteLabelToStream(Stream stream, string printerName, string labelContent, int codepage)
		{
			// Locking on the type object serializes every call, so concurrent prints cannot
			// interleave log entries or race on the size check and delete.
			lock (typeof(LabelTemplate))
			{
				string printLogFile = Path.Combine(Path.GetDirectoryName(PathConfiguration.LogPath), @"printlog.txt");
				FileInfo finfo = new FileInfo(printLogFile);
				// Once printlog.txt exceeds 256 * 1024 = 262144 bytes, it is deleted before the
				// next entry. A failed delete is ignored, and the entry is appended to the
				// existing file.
				if (finfo.Exists && (finfo.Length > 256 * 1024))
				{
					try
					{
						File.Delete(printLogFile);
					}
					catch
					{
					}
				}

				StreamingState state = new StreamingState();
				state.Codepage = codepage;
				// OpenOrCreate followed by a seek to the end makes each call append to the log.
				// Every write receives the StreamingState that carries the codepage.
				using (Stream sw = new FileStream(printLogFile, FileMode.OpenOrCreate))
				{
					sw.Seek(0, SeekOrigin.End);
					sw.WriteLine(DateTime.Now.ToString(@"------------ [dd.MM.yyyy hh:mm]---------------"), state);
					sw.Write(@"------------ [printer: ", state);
					sw.Write(printerName, state);
					sw.WriteLine(@"]--", state);
					sw.WriteLine(@"------------ [labelstart]--", state);
					sw.WriteLine(labelContent, state);
					// The label goes to the printer stream between the start and end markers. A
					// failing write therefore leaves a log entry without its end marker.
					stream.WriteLine(labelContent, state); // To the stream
					stream.Flush();
					sw.WriteLine(@"------------ [/labelend]---", state);
					sw.WriteLine(@"", state);
					sw.WriteLine(@"", state);
					sw.WriteLine(@"", state);
					sw.WriteLine(@"", state);
					sw.WriteLine(@"", state);
				}
			}
		}
	}
}
