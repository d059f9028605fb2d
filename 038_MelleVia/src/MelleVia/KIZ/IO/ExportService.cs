/*
 * Turns marking, sales, move, return and rejection records into XML files by copying their fields
 * onto a generic Document and running it through one shared XmlConverter. Each public export first
 * makes sure the embedded templates have been extracted, then points the cached converter at the
 * target and templates folders. Header values are written into Session.ActiveSession under fixed
 * keys, and one DocumentItem is added per position. The converter then exports against
 * "_marking_templates.xml" using a DocumentType whose name selects the kind of output. The method
 * returns the path of the written file.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

using Alnotor.Core.Helpers;
using Alnotor.Data;
using Alnotor.Data.Convertion;
using MelleVia.KIZ.DB;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.KIZ;
using MelleVia.KIZ.DB.Moves;
using MelleVia.KIZ.DB.Sales;
using MelleVia.KIZ.DB.Sales.GISM;
using Alnotor.Warehouse;

using MelleVia.KIZ.DB.MoveCommits;

namespace MelleVia.KIZ.IO
{
	public class ExportService : IExportService
	{
		/// <summary>
		/// Set after the first successful PrepareTemplates call, so later exports skip extraction
		/// even if they pass a different templates folder.
		/// </summary>
		private bool _preparedTemplates = false;

		/// <summary>
		/// Created on first use by GetConverter and reused by every export on this instance.
		/// </summary>
		private XmlConverter converter;

		/// <summary>
		/// Standalone sample run: builds a marking document with four hard-coded items and exports
		/// it through its own converter, not the cached field.
		/// </summary>
		public static void Main()
		{
			var converter = new XmlConverter(new ComBasedStorageAccessProvider(new StorageConnector()))
			{
				ExcludeAssemblies = { "ZalvaVik.ComConnector" }
			};
			converter.DownloadFolder = @"C:\IRS2.0 2023 Release 4.5\WebApp.17.2705.150523 1712 -  Экстренка по экспорту\Alnotor";
			converter.DownloadTemplatesFolder = @"C:\IRS2.0 2023 Release 4.5\WebApp.17.2705.150523 1712 -  Экстренка по экспорту\Alnotor\_app_data\Marking\TradeMark";

			var d = new Document();
			// The current time, with dashes instead of colons, becomes the document name, e.g.
			// "2024-01-31 09-05-00".
			d.Name = string.Format("{0}", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
			d.DocumentTypeName = "Маркировка";

			var item = new DocumentItem();
			item.SetField("ГТИН", "00000000110377");
			item.SetField("ИДЕмиссии", "6504233201015914214RgJCdmsWX4j<GS>91EE06<GS>92KPbzGJmw8c8TYceYGFFiyYglEZDraaqQa4N7qV12tmys=");
			item.SetField("КИЗ", "RU-000000-AAA0000001");
			d.CurrentItems.Add(item);

			item = new DocumentItem();
			item.SetField("ГТИН", "00000000110377");
			item.SetField("ИДЕмиссии", "6504233201015914214RgJCdmsWX4j<GS>91EE06<GS>92KPbzGJmw8c8TYceYGFFiyYglEZDraaqQa5N2qV12tmys=");
			item.SetField("КИЗ", "RU-000000-AAA0000002");
			d.CurrentItems.Add(item);
			item = new DocumentItem();
			item.SetField("ГТИН", "00000000110377");
			item.SetField("ИДЕмиссии", "6504233201015914214RgJCdmsWX4j<GS>91EE06<GS>92KPbzGJmw8c8TYceYGFFiyYglEZDraaqQa4N2qV12tmys=");
			item.SetField("КИЗ", "RU-000000-AAA0000003");
			d.CurrentItems.Add(item);

			item = new DocumentItem();
			item.SetField("ГТИН", "00000000110391");
			item.SetField("ИДЕмиссии", "6504233201015914214RgJCdmsWX4j<GS>91EE06<GS>92KPbzGJmw8c8TYceYGFFiyYglEZDraaqQac5d2qV12tmys=");
			item.SetField("КИЗ", "RU-000000-AAA0000004");
			d.CurrentItems.Add(item);


			var dType = new DocumentType();
			dType.Name = "Маркировка";

			// Exports with the "Маркировка" type, the same type name that Export uses for marking
			// sessions.
			converter.ExportDocument(d, dType, @"C:\IRS2.0 2023 Release 4.5\WebApp.17.2705.150523 1712 -  Экстренка по экспорту\Alnotor\_app_data\Marking\TradeMark\Разметка.xml");

		}
		
		/// <summary>
		/// Ensures templates are extracted once per instance; only the first pathToTemplates passed
		/// is ever used for extraction.
		/// </summary>
		private void CheckPrepare(string pathToTemplates)
		{
			if (!_preparedTemplates)
			{
				PrepareTemplates(pathToTemplates);
				_preparedTemplates = true;
			}
		}

		/// <summary>
		/// Exports a marking session and returns the combined path of targetPath and the document
		/// name plus ".xml".
		/// </summary>
		public string Export(string gln, string pathToTemplates, string targetPath, MarkingSession session)
		{
			CheckPrepare(pathToTemplates);

			// Sessions flagged as MarkingRest take a reduced path that writes only GTIN and KIZ
			// per item.
			if (session.MarkingRest)
			{
				return ExportMarkingRest(gln, pathToTemplates, targetPath, session);
			}

			// The converter is shared, so both folders are reset here before each export to avoid
			// writing to a previous call's location.
			var converter = GetConverter();

			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var dt = session.CreateDateTime;

			var d = CreateDocument(session);

			// The session creation time is stored with seconds, e.g. "2024-03-01 14:07:09".
			Session.ActiveSession["ДатаДокументаРазметки"] = dt.ToString("yyyy-MM-dd HH:mm:ss");
			Session.ActiveSession["clientGLN"] = gln;

			foreach (var marking in session.MarkingItems)
			{
				var item = new DocumentItem();
				item.SetField("ГТИН", marking.DressModel.GTIN);
				// Prefers the tag id written locally and falls back to the one from GISM when it
				// is null or empty.
				item.SetField("ИДЕмиссии", string.IsNullOrEmpty(marking.KIZEntity.WritedTagId) ? marking.KIZEntity.TagIdFromGism : marking.KIZEntity.WritedTagId);
				item.SetField("КИЗ", marking.KIZEntity.SignNum);
				// Фискализирован gets the raw ProductType as a byte, and ПризнакФискализации is
				// true for any non-zero type, so type 0 gives 0 and false.
				item.SetField("Фискализирован", (byte)marking.ProductType);
				item.SetField("ПризнакФискализации", marking.ProductType != 0);

				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "Маркировка";

			var templatesPath = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");
			converter.ExportDocument(d, type, templatesPath);

			// The returned path is built from the document name rather than asked from the
			// converter, e.g. "out" and "Doc1" give "out\Doc1.xml" on Windows.
			return System.IO.Path.Combine(targetPath, d.Name + ".xml");
		}

		/// <summary>
		/// Copies only the title and type string; callers add the items and session values
		/// themselves.
		/// </summary>
		private Document CreateDocument (IDocument document)
		{
			var result = new Document();
			result.Name = document.DocumentTitle;
			result.DocumentTypeName = document.DocumentTypeString;
			return result;
		}

		/// <summary>
		/// Builds the converter lazily over a COM-based storage provider and excludes one assembly
		/// from it, then returns the same instance on every later call.
		/// </summary>
		private XmlConverter GetConverter()
		{
			if (converter == null)
			{
				var a = new ComBasedStorageAccessProvider(new StorageConnector());
				converter = new XmlConverter(a);
				converter.ExcludeAssemblies.Add("ZalvaVik.ComConnector");
			}
			return converter;
		}

		/// <summary>
		/// Called only from Export after CheckPrepare, so it does not prepare templates itself; it
		/// differs from the full path by skipping emission id and fiscal fields.
		/// </summary>
		private string ExportMarkingRest(string gln, string pathToTemplates, string targetPath, MarkingSession session)
		{
			var converter = GetConverter();

			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var dt = session.CreateDateTime;

			var d = CreateDocument(session);

			Alnotor.Data.Session.ActiveSession["ДатаДокументаРазметки"] = dt.ToString("yyyy-MM-dd HH:mm:ss");
			Alnotor.Data.Session.ActiveSession["clientGLN"] = gln;

			foreach (var marking in session.MarkingItems)
			{
				var item = new DocumentItem();
				item.SetField("ГТИН", marking.DressModel.GTIN);
				item.SetField("КИЗ", marking.KIZEntity.SignNum);
				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "Маркировка";

			pathToTemplates = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplates);

			return System.IO.Path.Combine(targetPath, d.Name + ".xml");
		}

		/// <summary>
		/// Exports a sale document as "Реализация", one item per position, and returns the document
		/// name plus ".xml" under targetPath.
		/// </summary>
		public string ExportSales (string gln, string pathToTemplates, string targetPath, SaleDocument saleDocument)
		{
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();

			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var d = CreateDocument(saleDocument);

			Session.ActiveSession["clientGLN"] = gln;
			
			foreach (var marking in saleDocument.Positions)
			{
				var item = new DocumentItem();
				item.SetField("КИЗ", marking.Kiz.SignNum);
				item.SetField("ЦенаБезНДС", marking.Price);
				// Sale.Дата and ДокДата both come from SaleDate in date-only form, e.g.
				// "2024-03-01".
				item.SetField("Sale.Дата", marking.SaleDate.ToString("yyyy-MM-dd"));
				item.SetField("Sale", marking.DocType.Id);
				// Uses the document type name when no explicit document name is given.
				item.SetField("ДокОснование", string.IsNullOrEmpty(marking.DocName) ? marking.DocType.Name : marking.DocName);
				// Null or empty document numbers are written as an empty string, so the field is
				// never null.
				item.SetField("ДокНомер", string.IsNullOrEmpty(marking.DocNumber) ? "" : marking.DocNumber);
				item.SetField("ДокДата", marking.SaleDate.ToString("yyyy-MM-dd"));

				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "Реализация";

			pathToTemplates = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplates);

			return System.IO.Path.Combine(targetPath, d.Name + ".xml");
		}

		/// <summary>
		/// Copies every embedded resource whose name starts with "templates" and ends in ".xsl" or
		/// ".xml" into pathToTemplates.
		/// </summary>
		public void PrepareTemplates(string pathToTemplates)
		{

			var assembly = Assembly.GetExecutingAssembly();

			// Replace removes the "templates." text wherever it occurs, so "templates.a.xsl" is
			// passed on as "a.xsl".
			var resourceNames = assembly.GetManifestResourceNames()
				   .Where(r => r.StartsWith("templates") && (r.EndsWith(".xsl") || r.EndsWith(".xml")))
				   .Select(r => r.Replace("templates.", ""))
				   .ToArray();

			for (var i = 0; i < resourceNames.Length; i++)
			{
				string name = resourceNames[i];

				// Each resource is extracted in its own call, so an access error on one file
				// leaves the others to be tried.
				try
				{
					ResourcesHelper.ExtractEmbeddedResource(pathToTemplates, assembly, "templates", true, new[] { name });
				}
				catch (UnauthorizedAccessException) { /* Possibly we're in read-only folder, do nothing */}
			}
		}

		/// <summary>
		/// Exports a move document as "Перемещения"; the returned path comes from the converter's
		/// own file name for the document.
		/// </summary>
		public string ExportMoves(string gln, string pathToTemplates, string targetPath, MoveDocument moveDoc)
		{
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();

			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var d = CreateDocument(moveDoc);

			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["GlnПолучателя"] = moveDoc.Receiver.GLN;
			Session.ActiveSession["НомерДокумента"] = moveDoc.MoveDocNum;
			Session.ActiveSession["ДатаДокумента"] = moveDoc.MoveDocDate.ToString("yyyy-MM-dd");
			Session.ActiveSession["ДатаДокументаПеремещения"] = moveDoc.MoveDocDate.ToString("yyyy-MM-dd HH:mm:ss");
			// The turnover type enum is stored as its integer value.
			Session.ActiveSession["IdВидаОперации"] = (int)moveDoc.TurnoverType;

			foreach (var marking in moveDoc.Positions)
			{
				var item = new DocumentItem();
				item.SetField("КИЗ", marking.Kiz.SignNum);
				// Invariant culture with "0.00" keeps a dot separator and two decimals on any
				// locale, e.g. 12.5 becomes "12.50".
				item.SetField("ЦенаБезНДС", marking.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));

				// A zero VAT rate is written as a null field instead of "0.00"; 20 would give
				// "20.00".
				if (marking.Nds != 0)
				{
					item.SetField("СтавкаНДС3", marking.Nds.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
				}
				else
				{
					item.SetField("СтавкаНДС3", null);
				}

				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "Перемещения";

			pathToTemplates = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplates);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);
		}

		/// <summary>
		/// Exports the signs being accepted into KIZ registries, taking the acceptance id from the
		/// parent order and adding one KIZ-only item per position.
		/// </summary>
		public string ExportMoveCommitSigns(string gln, string pathToTemplates, string targetPath, MoveCommitSignsDocument moveCommitSignsDoc)
		{
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();

			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var d = CreateDocument(moveCommitSignsDoc);

			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["ИДДокументаПриемки"] = moveCommitSignsDoc.Parent.OrderId;
			Session.ActiveSession["ДатаДокументаПриемки"] = moveCommitSignsDoc.ReceiveDate.ToString("yyyy-MM-dd HH:mm:ss");

			foreach (var gismSign in moveCommitSignsDoc.Positions)
			{
				var item = new DocumentItem();
				item.SetField("КИЗ", gismSign.Kiz.SignNum);

				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "Элементы_Помещаемые_В_Реестры_Кизов";

			pathToTemplates = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplates);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);
		}



		/// <summary>
		/// Exports a move order commit; it adds no items, so all its data travels in the session
		/// values set below.
		/// </summary>
		public string ExportMoveOrderCommit(string gln, string pathToTemplates, string targetPath,
			MoveOrderCommitDocument moveOrderCommit)
		{


			CheckPrepare(pathToTemplates);
			var converter = GetConverter();
			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var doc = CreateDocument(moveOrderCommit);
			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["ИДДокументаПриемки"] = moveOrderCommit.Parent.OrderId;
			Session.ActiveSession["НомерДокументаПеремещения"] = moveOrderCommit.CommitDocNum;
			Session.ActiveSession["ДатаДокументаПеремещения"] = moveOrderCommit.CommitDocDate.ToString("yyyy-MM-dd");

			var type = new DocumentType();
			type.Name = "ПоеднениеЗаказовНаПеремеКизов";

			var templatesPath = System.IO.Path.Combine(pathToTemplates,
				"_marking_templates.xml");

			converter.ExportDocument(doc, type, templatesPath);

			var outputFile = converter.GetFileNameForSave(doc);
			return System.IO.Path.Combine(targetPath, outputFile);
		}

		/// <summary>
		/// Exports a move order cancellation; like the commit export it adds no items and sets only
		/// the client GLN and parent order id.
		/// </summary>
		public string ExportMoveOrderCancel(string gln, string pathToTemplates, string targetPath, MoveOrderCancelDocument moveOrderCancel)
		{

			CheckPrepare(pathToTemplates);
			var converter = GetConverter();
			converter.DownloadFolder  = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var doc = CreateDocument(moveOrderCancel);
			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["ИДДокументаПриемки"] = moveOrderCancel.Parent.OrderId;

			var type = new DocumentType();
			type.Name = "ОтменаЗаказаНаПеремещениеКизов";

			var templatesPath = System.IO.Path.Combine(pathToTemplates,
				"_marking_templates.xml");

			converter.ExportDocument(doc, type, templatesPath);
			var outputFile = converter.GetFileNameForSave(doc);
			return System.IO.Path.Combine(targetPath, outputFile);
		}

		/// <summary>
		/// Exports a request for printed report forms, pairing each position's KIZ with the sign
		/// number of its marking item.
		/// </summary>
		public string ExportSignDetail(string gln, string pathToTemplates, string targetPath, SignDetail document)
		{
			CheckPrepare(pathToTemplates);
			var converter = GetConverter();
			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;
			var d = CreateDocument(document);

			Session.ActiveSession["clientGLN"] = gln;

			foreach (var position in document.Positions)
			{
				var item = new DocumentItem();
				item.SetField("Кми", position.Kiz.SignNum);
				// The null-conditional chain yields null when MarkingItem or KIZEntity is missing,
				// which the empty check below then rejects.
				object signNum = position.MarkingItem?.KIZEntity?.SignNum;
				var value = (string) signNum;
				if (string.IsNullOrEmpty(value))
				{
					// Thrown part way through the loop, so nothing is exported, though clientGLN
					// has already been stored in the session.
					throw new InvalidOperationException("position doen't have signNum");
				}
				item.SetField("НомерПВП", value);
				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "ЗаявкаНаПолучениеПечатныхФормОтчетов";

			var templatesPath = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");
			converter.ExportDocument(d, type, templatesPath);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);

		}


		/// <summary>
		/// Exports an outgoing return to the code owner, with one KIZ-only item per position.
		/// </summary>
		public string ExportSaleReturn(string gln, string pathToTemplates, string targetPath, ReturnSigns document)
		{
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();
			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var d = CreateDocument(document);

			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["НомерДокументаВозврата"] = document.DocNumber;
			// The document date is date-only while the return date keeps its time of day.
			Session.ActiveSession["ДатаДокументаВозврата"] = document.CreateDateTime.ToString("yyyy-MM-dd");
			Session.ActiveSession["ДатаВозврата"] = document.ReturnDate.ToString("yyyy-MM-dd HH:mm:ss");

			foreach (var position in document.Positions)
			{
				var item = new DocumentItem();
				item.SetField("КИЗ", position.Kiz.SignNum);
				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "ИсходящийВозврат.НаВладелецКМ";

			var pathToTemplate = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplate);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);
		}

        /// <summary>
        /// Exports rejected marked signs, each item carrying its reject type as an integer together
        /// with its KIZ.
        /// </summary>
        public string ExportKIZRejectMarked(string gln, string pathToTemplates, string targetPath,
        RejectMarkedKizDocument document)
        {
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();
			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates ;

			var d = CreateDocument(document);

			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["НомерДокументаВыбытия"] = document.DocNumber;
			Session.ActiveSession["ДатаСоздания"] = document.CreateDateTime.ToString("yyyy-MM-dd");
			Session.ActiveSession["ДатаОпераций"] = document.DocDate.ToString("yyyy-MM-dd HH:mm:ss");

            foreach (var position in document.Positions)
			{
				var item = new DocumentItem();
                item.SetField("ПризнакОтказаКиз", (int)position.RejectType);
                item.SetField("КИЗ", position.Kiz.SignNum);
                d.CurrentItems.Add(item);
			}

            var type = new DocumentType();
			type.Name = "ПечатьМаркированнойПродукции.ОтказПоДопПризнаку";

			var pathToTemplate = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplate);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);
		}

        /// <summary>
        /// Exports KIZ rejections tied to one emission id, with the same per-item fields as
        /// ExportKIZRejectMarked.
        /// </summary>
        public string ExportKIZReject(string gln, string pathToTemplates, string targetPath, RejectKizDocument document)
        {
			CheckPrepare(pathToTemplates);

			var converter = GetConverter();
			converter.DownloadFolder = targetPath;
			converter.DownloadTemplatesFolder = pathToTemplates;

			var d = CreateDocument(document);

			Session.ActiveSession["clientGLN"] = gln;
			Session.ActiveSession["Идэмиссии"] = document.EmitId;
			// Unlike the other dates here, this one is converted to UTC first; a local or
			// unspecified 15:00 at UTC+3 is written as "12:00:00".
			Session.ActiveSession["ДатаОпераций"] = document.CreateDateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

			foreach (var position in document.Positions)
			{
				var item = new DocumentItem();
				item.SetField("ПризнакОтказаКиз", (int)position.RejectType);
				item.SetField("КИЗ", position.Kiz.SignNum);
				d.CurrentItems.Add(item);
			}

			var type = new DocumentType();
			type.Name = "ПечатьМаркированнойПродукции.КизОтказ";

			var pathToTemplate = System.IO.Path.Combine(pathToTemplates, "_marking_templates.xml");

			converter.ExportDocument(d, type, pathToTemplate);

			var outputFile = converter.GetFileNameForSave(d);
			return System.IO.Path.Combine(targetPath, outputFile);
		}
    }
}
