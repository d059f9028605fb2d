/*
 * Reads cells, products and pallets from a source file and pushes them to storageAccessProvider.
 * It also resolves an incoming document by file name, picks its template and uploads it. All
 * readers share one open source: InitReader opens it, GeneralReadNextRow and EndOfSource walk it,
 * and DisposeExchanger closes it. Because GeneralLoadTemplate reads the template through that same
 * reader and closes it when done, each import loads its template before calling InitReader on the
 * data file. Column names come from the template when one loads; otherwise they come from the
 * first non-empty row. Document importers and exporters are built once per document type name and
 * cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik
{
	/// <summary>
	/// Базовые генераторы выгрузки/заливки товаров, поддерживающие форматы, используемые в ZalvaVik
	/// </summary>
	public abstract partial class ConverterBase : IDataConverter, IDisposable
	{
		/// <summary>
		/// Заливка ячеек
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ImportCellsAndUpload(bool overwriteExisting = true)
		{
			// Set only after the schema has been handed to the provider, so the finally block ends
			// only an import that was actually begun; a file with no non-empty rows never calls
			// EndImportCells.
			bool sucess = false;
			try
			{
				string filename = GetCellsFileName();
				if (string.IsNullOrEmpty(filename))
					return; // nothing to import

				var sourceTemplateFilename = Path.Combine(UploadTemplatesFolder, Path.GetFileName(filename));
				// Must run before InitReader on the data file, because loading the template opens
				// and then disposes the shared reader.
				var useTemplate = LoadTemplateForCells(sourceTemplateFilename);
				if (!InitReader(filename))
					return;

				int readRows = 0;
				while (!EndOfSource)
				{
					int rowIndex;
					IList headers = GeneralReadNextRow(out rowIndex, true);
					// Blank rows are skipped without being counted, so the first non-empty row is
					// the one treated as header or first data row.
					if (!IsRowNotEmpty(headers))
						continue;

					if (readRows == 0)
					{
						// Without a template the first row is the header and is consumed here.
						// With a template it is consumed only when NotReadFirstString is set;
						// otherwise it falls through and is imported as data.
						bool headersOnly = NotReadFirstString || useTemplate == null;
						// Headers are passed only when no template loaded, so template names
						// always take precedence over the file's first row.
						var schema = CheckAndReturnCellsSchema(useTemplate, useTemplate != null ? null : headers);
						storageAccessProvider.ImportCells(schema, overwriteExisting);
						sucess = true;
						if (headersOnly)
						{
							readRows++;
							continue;
						}
					}

					storageAccessProvider.ImportCellsRow(ConvertValues(headers));
					readRows++;
				}
			}
			finally
			{
				// The reader is closed before EndImportCells, and this runs on early returns and
				// exceptions alike.
				DisposeExchanger();
				if (sucess)
					storageAccessProvider.EndImportCells();
			}
		}

		/// <returns>The Products schema.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] CheckAndReturnProductsSchema(List<string> fieldNames, IList headers)
		{
			// Marks names built from the file's own header, which are exempt from the count check
			// below, as opposed to names taken from a template.
			bool headersReadedFromSourceFile = false;
			if (fieldNames == null || fieldNames.Count == 0)
			{
				if (headers != null && headers.Count > 0)
				{
					fieldNames = new List<string>();
					foreach (string val in ConvertValues(headers))
					{
						string fieldName = null;
						// Empty header cells still get a name so later values stay aligned by
						// position; a header of "Name", "", "Price" yields three names, the middle
						// one fictive.
						if (string.IsNullOrEmpty(val))
						{
							//в заголовке пустая строка - генерируем фиктивное имя
							fieldName = ProductData.FICTIVE_FIELD_NAME;
						}
						else
						{
							fieldName = ExchangeHelper.TrimBracesAndQuotes(val);
						}
						fieldNames.Add(fieldName);

					}
					headersReadedFromSourceFile = true;
				}
			}

			if (fieldNames != null)
			{
				// Applies only when template names and a header row are both supplied; for
				// example, five template names against four header cells throws.
				if (!headersReadedFromSourceFile && headers != null && headers.Count > 0)
				{
					if (fieldNames.Count > headers.Count)
					{
						throw new Exception("Количество полей в описании больше, чем их есть на самом деле. Проверьте файл описания шаблона.");
					}
				}
				//если были переименованы поля, устаревающие в новой версии, отражаем изменения в схеме
				for (var i = 0; i < fieldNames.Count; i++)
				{
					// Runs on header-derived and template names alike.
					fieldNames[i] = ProductColumnNames.TranslateObsoleteFieldName(fieldNames[i]);
				}

				return fieldNames.ToArray();
			}

			// Reached only when no template list was given and the header row is null or empty.
			throw new Exception("Поля файла не определены. Заголовок может быть определен в первой строке файла или в файле Шаблона(*._pxt).");
		}

		
		/// <summary>
		/// Load template from file
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual List<string> LoadTemplateForTable(string filename)
		{
			int rowIndex;
			// The row index is discarded; only the products path uses it.
			return GeneralLoadTemplate(filename, out rowIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual List<string> LoadTemplateForCells(string filename)
		{
			int rowIndex;
			return GeneralLoadTemplate(filename, out rowIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual List<string> LoadTemplateForProducts(string filename, out int rowIndex)
		{
			return GeneralLoadTemplate(filename, out rowIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		List<string> GeneralLoadTemplate(string filename, out int rowIndex)
		{
			// Stays 0 whenever no template row is read, so callers skip nothing.
			rowIndex = 0;

			try
			{
				if (string.IsNullOrEmpty(filename)) 
				{
					return null;
				}

				//Если именно для этого файла специального файла описания колонок не существует
				if (!File.Exists(filename)) 
				{
					return null;
				}

				if (!InitReader(filename)) return null;

				// Returns the first non-null row as the template and ignores the rest; rowIndex
				// comes from that read.
				while (!EndOfSource)
				{
					var headers = GeneralReadNextRow(out rowIndex, true);

					if (headers != null)
					{
						var fields = ReadAndFormatTemplate( ConvertValues(headers) );

						return fields;
					}
				}
			}
			catch (Exception e)
			{
				// Errors are logged and null is returned, so a broken template falls back to
				// taking column names from the data file.
				Log.Write("Error loading template", e);
			}
			finally
			{
				// Runs even on the early returns above, leaving no reader open before the caller
				// opens the data file.
				DisposeExchanger();
			}
			return null;
		}

		/// <summary>
		/// Заливка товаров
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ImportProductsAndUpload(bool overwriteExisting = true)
		{
			bool success = false;
			try
			{
				string filename = GetProductsFileName();
				if (string.IsNullOrEmpty(filename))
					return; // nothing to import

				var sourceTemplateFilename = Path.Combine(UploadTemplatesFolder, Path.GetFileName(filename));
				int firstRow = 0;
				var useTemplate = LoadTemplateForProducts(sourceTemplateFilename, out firstRow);
				// A negative row index is clamped so the skip loop below does nothing.
				if (firstRow < 0)
					firstRow = 0;

				if (!InitReader(filename))
					return;

				string[] schema = null;
				int readRows = 0;
				int skipRows = 0;
				while (!EndOfSource)
				{
					// Rows before the template's row index are read and dropped whether empty or
					// not; a template found on row 2 discards the first two data-file rows before
					// header detection.
					if (skipRows < firstRow)
					{
						GeneralReadNextRow(out _, true);
						skipRows++;
						continue;
					}

					IList headers = GeneralReadNextRow(out _, true);
					if (!IsRowNotEmpty(headers))
						continue;

					if (readRows == 0)
					{
						bool headersOnly = NotReadFirstString || useTemplate == null;
						schema = CheckAndReturnProductsSchema(useTemplate, useTemplate != null ? null : headers);

						// Existing products are always overwritten; the caller's flag only
						// controls updateExisting.
						storageAccessProvider.ImportProducts(schema, 
							overwriteIfProductExists: true, 
							updateExisting: overwriteExisting,
							allowPartialData: true,
							forceUpdateExistingItems: true);

						success = true;
						if (headersOnly)
						{
							readRows++;
							continue;
						}
					}

					// an empty trailing value beyond the schema is dropped
					if (headers.Count - 1 == schema.Length && string.IsNullOrEmpty(headers[headers.Count - 1] as string))
						headers.RemoveAt(headers.Count - 1);

					// For example, with a three-field schema a row "A", "B", "C", "" is trimmed to
					// three values before upload.
					storageAccessProvider.ImportProductsRow(ConvertValues(headers));
					readRows++;
				}
			}
			finally
			{
				DisposeExchanger();
				if (success)
				{
					storageAccessProvider.EndImportProducts();
				}
			}
		}

		/// <summary>
		/// Заливка паллет
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ImportPalletsAndUpload()
		{
			bool sucess = false;
			// Pallets are gathered in memory and sent in one InsertPallets call from the finally
			// block, so rows already collected are inserted even if a later row throws.
			var palletsToUpload = new PalletCollection();
			try
			{
				string filename = GetPalletsFileName();
				if (string.IsNullOrEmpty(filename))
					return; // nothing to import

				var sourceTemplateFilename = Path.Combine(UploadTemplatesFolder, Path.GetFileName(filename));
				// Pallet files use the cells template loader and the cells schema check.
				var useTemplate = LoadTemplateForCells(sourceTemplateFilename);
				if (!InitReader(filename))
					return;

				int articleIndex = -1;
				bool firstRow = true;
				while (!EndOfSource)
				{
					int rowIndex;
					IList headers = GeneralReadNextRow(out rowIndex, true);
					if (!IsRowNotEmpty(headers))
						continue;

					if (firstRow)
					{
						bool headersOnly = NotReadFirstString || useTemplate == null;
						string[] colNames = CheckAndReturnCellsSchema(useTemplate, useTemplate != null ? null : headers);
						sucess = true; //it is ok to write headers-only file
						if (useTemplate == null)
							useTemplate = new List<string>(colNames);
						// The column is located by the exact name "Article".
						articleIndex = useTemplate.IndexOf("Article");
						if (headersOnly)
						{
							firstRow = false;
							continue;
						}
					}

					// Rows too short to reach the article column are skipped.
					if (headers.Count <= articleIndex)
						continue;

					// Values that are not strings become null through "as" and are skipped.
					string pallet = ((object[]) ConvertValues(headers))[articleIndex] as string;
					if (pallet == null)
						continue;

					// All spaces are removed, so " A 12 " becomes "A12"; a value made only of
					// spaces ends up empty and is skipped.
					pallet = pallet.Replace(" ", "");
					if (string.IsNullOrEmpty(pallet))
						continue;

					palletsToUpload.Add(new Pallet { Article = pallet });
				}
			}
			finally
			{
				DisposeExchanger();
				if (sucess)
				{
					storageAccessProvider.InsertPallets(palletsToUpload);
				}
			}
		}

		/// <summary>
		/// Вызывается перед скачиванием документов
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void BeginConvertDocumentsDownload()
		{

		}

		/// <summary>
		/// Вызывается после загрузки всех документов. Реализация по умолчанию - не делает ничего
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndConvertDocumentsDownload()
		{

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ImportDocumentAndUpload(string sourceName)
		{
			// Delegates to the virtual ImportDocument so derived converters can replace the whole
			// import.
			ImportDocument(sourceName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual Document ConvertDocumentForUpload(string file, DocumentType docType)
		{
			// The default of null sends ImportDocument on to the generic reader.
			return null;
		}

		/// <summary>
		/// Загрузить документ и его строки с клиента
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void ImportDocument(string file)
		{
			// A file that does not exist is ignored without error.
			if (!FileExists(file))
				return;
			try
			{
				string srcName = Path.GetFileName(file);
				DocumentType docType = null;
				DocumentTypeCollection docTypes = GetDocumentTypes();
				if (docTypes != null)
				{
					foreach (DocumentType predocType in docTypes)
					{
						// The first type whose name or OutputFileMask matches the file name wins,
						// compared after upper-casing both, so collection order decides overlaps.
						if (!PathUtils.MatchesPattern(srcName.ToUpper(), predocType.ToString().ToUpper()) &&
						    !PathUtils.MatchesPattern(srcName.ToUpper(), predocType.OutputFileMask.ToUpper()))
							continue;

						docType = predocType;
						break;
					}
				}

				if (docType == null)
					throw new Exception(string.Format("Для имени файла '{0}' не определен тип документа. Проверьте фильтры препозиции - маски имен файлов.", srcName));

				// Tried in order: a template for this type, then "NEW", then "OLD". If none loads,
				// an empty template named after the last candidate is used.
				var templFileName = Path.Combine(UploadTemplatesFolder, MakeDocTemplateFileName(docType.ToString(), GetType().Name));
				if (!FileExists(templFileName))
					templFileName = Path.Combine(UploadTemplatesFolder, MakeDocTemplateFileName("NEW", GetType().Name));
				if (!FileExists(templFileName))
					templFileName = Path.Combine(UploadTemplatesFolder, MakeDocTemplateFileName("OLD", GetType().Name));
				var docTemplate = LoadDocumentTemplate(templFileName);
				if (docTemplate == null)
					docTemplate = new DocumentTemplateInfo(Path.GetFileName(templFileName));

				Document doc = null;

				// try to read document using document importer
				var docImporter = GetDocImporter(docType);
				if (docImporter != null)
				{
					// The importer can veto the document, in which case nothing is uploaded.
					if (!docImporter.CanCreateDocument(storageAccessProvider, docType))
						return;

					if (docImporter.CanDoRowPasses())
						doc = (Document)docImporter.CreateDocumentByHeader(docType, srcName, uploadFolder, UploadTemplatesFolder);
				}

				// Next the derived converter's own conversion is tried, and then the generic
				// reader below.
				if (doc == null)
					doc = ConvertDocumentForUpload(file, docType);

				// at least try to read headers
				if (doc == null)
				{
					doc = new Document();
					
					// Each generically read document gets a new identifier.
					doc.DocUID = Guid.NewGuid();
					doc.DocType = docType.ToString();
					doc.NoCaption = "";

					// If the file cannot be opened, the header-only document is still uploaded.
					if (InitReader(file))
					{
						ReadSourceDocument(docType, docImporter, docTemplate, ref doc);
						if (docImporter != null)
							docImporter.UpdateDocumentHeaderFromFile(docType, doc);
					}
				}

				if (doc == null)
					return;

				// Set again whatever produced the document, so the matched type always wins.
				doc.DocType = docType.ToString();
				if (string.IsNullOrEmpty(doc.HostName))
				{
					// A single warehouse fills HostName automatically, several throw, and a null
					// collection leaves it empty.
					var storages = (WarehouseCollection)storageAccessProvider.GetWarehouses();
					if (storages != null)
					{
						if (storages.Count == 1)
							doc.HostName = storages[0].ToString();
						else
							throw new Exception("Клиент не указан. В файле необходимо реквизит № склада (поле Склад (строка шапки))");
					}
				}
				if (string.IsNullOrEmpty(doc.CreateDate))
					doc.CreateDate = DateTime.Now.ToString();
				if (string.IsNullOrEmpty(doc.Name))
					doc.Name = srcName;

				storageAccessProvider.UploadDocument(doc);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The reader is closed whether the upload succeeds or throws.
				DisposeExchanger();
			}
		}

		/// <summary>
		/// Constructs document exporter using specified teplate
		/// </summary>
		/// <param name="docType">Тип документа</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual IDocumentExportProcessor GetDocExporter(DocumentType docType)
		{
			IDocumentExportProcessor result;
			// Exporters are cached by type name, and the first request builds one from the
			// download templates folder.
			if (!DocumentExporters.TryGetValue(docType.ToString(), out result))
			{
				string templName;
				//Обработчик отутствует, создаем соответствующий обработчик
				templName = Path.Combine(DownloadTemplatesFolder, MakeDocTemplateFileName(docType.ToString(), GetType().Name));
				result = GetDocExporter(templName);
				DocumentExporters.Add(docType.ToString(), result);
			}
			return result;
		}

		/// <summary>
		/// Constructs document importer using specified teplate
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected IDocumentImportProcessor GetDocImporter(DocumentType docType)
		{
			IDocumentImportProcessor result;
			if (!DocumentImporters.TryGetValue(docType.ToString(), out result))
			{
				string templName;
				//Обработчик отутствует, создаем соответствующий обработчик
				templName = Path.Combine(UploadTemplatesFolder, MakeDocTemplateFileName(docType.ToString(), GetType().Name));
				// Whatever the template-name overload returns is cached, so later documents of the
				// same type reuse it without rebuilding.
				result = GetDocImporter(templName);
				DocumentImporters.Add(docType.ToString(), result);
			}

			return result;
		}

		/// <summary>
		/// Dispose pattern.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			// Runs the shared disposal with true and suppresses finalization, so the finalizer
			// does not run the cleanup a second time.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}

}
