/*
 * Moves files and documents between this PC and a mobile terminal, and fills a 1C value table
 * through late-bound calls. Files reach the terminal either through the device connection or
 * through a shared exchange folder, chosen by UseExchangeFolder. DownloadTable is the entry point.
 * It resets the error state, columnNameToIndex and demoDocs, adds the fixed columns, then reads
 * documents from the server or the terminal. Each document then passes through LoadDocument, which
 * writes one table row per current item. The "v8" and "v7" branches call different 1C methods. The
 * v8 calls use zero-based column positions and the v7 calls use one-based positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using OpenNETCF.Desktop.Communication;
using Alnotor;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Операции обмена с терминалом.
	/// </summary>
	public partial class TerminalConnector : BusinessObject
	{
		/// <summary>
		/// Copies a local file to the terminal and returns false without copying when the source
		/// does not exist. Over the device connection a RAPIException is rethrown at once as a
		/// KnownException, with the device message appended when it has one. Any other exception
		/// causes one retry after a two-second pause, and a second failure throws. So at most two
		/// attempts are made.
		/// </summary>
		[ComVisible(false)]
		public bool UploadFile(string from, string to)
		{
			if (!File.Exists(from))
            {
                Alnotor.Log.Write(String.Format("Попытка скопировать несуществующий файл '{0}'", from));
				return false;
            }
			// In exchange-folder mode the copy goes through TryCopyFile instead of the device
			// connection, and no retry loop runs.
			if (!UseExchangeFolder) {
                int tries = 0; 

				while (true)
				{
					try
					{
						terminal.CopyFileToDevice(from, to, true);
					}
					catch (RAPIException ex)
					{
						string text = String.Format("Ошибка копирования файла на ТСД: {0} -> {1}.", from, to);
						if (!string.IsNullOrEmpty(ex.Message))
							text += " " + ex.Message;
						throw new KnownException(text, ex);
					}
					catch (Exception ex)
					{
                        tries++;
                        if (tries == 2)
                        {
                            throw new KnownException("Ошибка доступа к файлу: " + from + ", " + to + ". Возможно, выполняется синхронизация, немного подождите и попробуйте снова.", ex);
                        }

                        System.Threading.Thread.Sleep(2000);
                        continue;
					}

					// Reached only after CopyFileToDevice returns without throwing, which ends the
					// retry loop.
					break;
				}
            }
            else
                TryCopyFile(from, to);
			return true;
        }

		/// <summary>
		/// Copies a file from the terminal to a local path and returns false when the device file
		/// is missing. CopyFileFromDevice takes the local path first, so the arguments are passed
		/// as to, from.
		/// </summary>
		private bool DownloadFile(string from, string to)
		{
			if (!terminal.DeviceFileExists(from))
			{
				Alnotor.Log.Write(String.Format("Попытка скопировать c терминала несуществующий файл {0}", from));
				return false;
			}

			terminal.CopyFileFromDevice(to, from, true);

			return true;
		}

		/// <summary>
		/// Writes the current local time, formatted as dd.MM.yyyy HH:mm:ss, to a temporary file. It
		/// copies that file as update.txt into the config folder when the folder exists, then
		/// uploads it under the same name to the terminal documents folder.
		/// </summary>
		[ComVisible(false)]
		public void WriteUpdateFile(string configFolder, string terminalDocsFolder)
		{
			string tempFilePath = Path.GetTempFileName();
			using (StreamWriter writer = new StreamWriter(tempFilePath, false))
			{
				writer.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
			}

			if (!string.IsNullOrEmpty(configFolder) && Directory.Exists(configFolder))
				TryCopyFile(tempFilePath, Path.Combine(configFolder, "update.txt"));

			UploadFile(tempFilePath, Path.Combine(terminalDocsFolder, "update.txt"));

			// The temporary file is deleted on a best-effort basis, and any failure to delete it
			// is ignored.
			try
			{
				File.Delete(tempFilePath);
			}
			catch
			{ }
		}

		/// <summary>
		/// Looks up the position stored in fieldNameToIndex for a field name and returns -1 when
		/// the name is absent.
		/// </summary>
		private int GetFieldIndex(string fieldName)
		{
			if (fieldNameToIndex.ContainsKey(fieldName))
				return (int)fieldNameToIndex[fieldName];
			else
				return (-1);
		}

		/// <summary>
		/// Adds the thirteen fixed columns in alphabetical order. v8 adds them through the table's
		/// column collection and v7 adds them directly on the table. LoadDocument and the rest of
		/// this class assume the table starts with these columns.
		/// </summary>
		private void AddDefaultColumns(object DownloadTable)
		{
			if (oneCVersion == "v8")
			{
				object Colls = InvokeExternalMethod(DownloadTable, "Колонки");
				InvokeExternalMethod(Colls, "Добавить", new object[] { "CurrentQuantity" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "DeclaredQuantity" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "ExpiredDate" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "FirstCellId" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "FirstStorageBarcode" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "PackingId" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "PackingName" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "ProductId" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "ProductName" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "RegistrationDate" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "SecondCellId" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "SecondStorageBarcode" });
				InvokeExternalMethod(Colls, "Добавить", new object[] { "SSCC" });
			}
			else // v7
			{
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "CurrentQuantity" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "DeclaredQuantity" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "ExpiredDate" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "FirstCellId" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "FirstStorageBarcode" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "PackingId" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "PackingName" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "ProductId" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "ProductName" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "RegistrationDate" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "SecondCellId" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "SecondStorageBarcode" });
				InvokeExternalMethod(DownloadTable, "НоваяКолонка", new object[] { "SSCC" });
			}
		}


		/// <summary>
		/// Appends a column for every item field name that columnNameToIndex does not yet hold, and
		/// records the new column's zero-based position. Counting starts from the table's current
		/// column count. For example, with 13 existing columns the first new field is mapped to 13
		/// and the next to 14. A name already mapped is skipped, so a field shared by many items
		/// gets one column.
		/// </summary>
		private void AddTableColumns(object DownloadTable, Document document)
		{
			int count;
			object Cols;
			if (oneCVersion == "v8")
			{
				Cols = InvokeExternalMethod(DownloadTable, "Колонки");
				count = Convert.ToInt32(InvokeExternalMethod(Cols, "Количество"));
			}
			else
			{
				count = Convert.ToInt32(InvokeExternalMethod(DownloadTable, "КоличествоКолонок"));
			}

			foreach (DocumentItem item in document.CurrentItems)
			{
				foreach (FieldValue field in item.Fields)
				{
					if (!columnNameToIndex.ContainsKey(field.FieldName))
					{
						if (oneCVersion == "v8")
						{
							Cols = InvokeExternalMethod(DownloadTable, "Колонки");
							InvokeExternalMethod(Cols, "Добавить", new object[] { field.FieldName });
						}
						else
						{
							// v7 columns get the Число type only when the first value seen for the
							// field is a boxed number or bool. A null or a string leads to an
							// untyped column.
							if (field.Value != null &&
								(field.Value.GetType() == typeof(int) ||
								field.Value.GetType() == typeof(short) ||
								field.Value.GetType() == typeof(float) ||
								field.Value.GetType() == typeof(double) ||
								field.Value.GetType() == typeof(long) ||
                                field.Value.GetType() == typeof(bool) ||
								field.Value.GetType() == typeof(decimal)))
							{
								InvokeExternalMethod(DownloadTable, "НоваяКолонка",
									new object[] { field.FieldName, "Число" });
							}
							else
							{
								InvokeExternalMethod(DownloadTable, "НоваяКолонка",
									new object[] { field.FieldName });
							}
						}

						// The mapping is recorded after the column is added, so a call that throws
						// leaves no entry for that name.
						columnNameToIndex[field.FieldName] = count;
						count++;
					}
				}
			}
		}

		/// <summary>
		/// Brings one document file into the local config folder under its own file name, loads it,
		/// and deletes the local copy in the finally block even if loading throws. In
		/// exchange-folder mode file may be a full path, and Path.Combine then returns that path
		/// unchanged.
		/// </summary>
		private void LoadDocument(object DownloadTable, string file, string configFolder, string docsFolder)
		{
			string tempDocFilePath = Path.Combine(configFolder, Path.GetFileName(file));
			if (!UseExchangeFolder)
				terminal.CopyFileFromDevice(tempDocFilePath, Path.Combine(docsFolder, file), true);
			else
				TryCopyFile(Path.Combine(docsFolder, file), tempDocFilePath);

            object obj;

            try
            {
                obj = LoadObjectFromFile(tempDocFilePath);
            }
            finally
            {
                File.Delete(tempDocFilePath);
            }

			// A file that loads as some other object type is skipped silently, while a null result
			// is an error.
			if (obj != null && !(obj is Document))
				return;

			Document document = obj as Document;

			if (document == null)
				throw new KnownException("Не удалось загрузить документ '" + file + "'");

			// Documents not marked Finished are skipped without a backup or any rows.
			if (!document.Finished)
				return;

			SaveBackupForTerminal(document);
			LoadDocument(DownloadTable, document);
		}

		/// <summary>
		/// Writes one table row per current item of the document. Columns for the document's extra
		/// fields are added first, so every field name has a position in columnNameToIndex before
		/// values are set.
		/// </summary>
		private void LoadDocument(object DownloadTable, Document document)
		{
			int docRow = 0;
			AddTableColumns(DownloadTable, document);
            if (UseExchangeFolder) CheckLicense(document.DeviceId); 
			foreach (DocumentItem item in document.CurrentItems)
			{
				// In demo mode without a server, at most three items per document are written,
				// since the check runs before row index 3.
				if (!workWithServer)
				{
					if (demo && docRow == 3)
						return;
				}

				LoadProducts(false, false);

				object Item = null;
				if (oneCVersion == "v8")
					Item = InvokeExternalMethod(DownloadTable, "Добавить");
				else
				{
					InvokeExternalMethod(DownloadTable, "НоваяСтрока");
				}

				// The code column prefers the item's code field. An empty code, "00000000", "0",
				// or any value containing '{' falls back to barcode. If that is still empty, the
				// product's base packing barcode is tried, then its marking, then advCode. Errors
				// while reading the product are ignored and leave the code as it was.
				string code = item.Fields["code"] as string;
				if (code == null || code == String.Empty || code == "00000000" || code == "0" || code.IndexOf('{') > -1)
					code = item.Fields["barcode"] as string;

				double quantity = (double)item.CurrentQuantity;

				if (code == null || code == String.Empty)
				{
					try
					{
						if (item.Product != null)
						{
                            if (item.Product.BasePacking != null)
                            {
                                code = item.Product.BasePacking.Barcode;
                            }
                            else if (item.Product.Marking != null && item.Product.Marking != String.Empty)
                                code = item.Product.Marking; 
                            else if (item.Product.Fields.ContainsField("advCode"))
								code = item.Product.Fields["advCode"] as string;
						}
					}
					catch
					{ }
				}

                // Only the part before the first '|' is kept. For example "4601234|A" becomes
                // "4601234". A leading '|' gives index 0, so the code stays unchanged.
                if (code != null)
                {
                    int index = code.IndexOf('|');
                    if (index > 0) code = code.Substring(0, index);
                }

				// v8 sets values by zero-based position on the row returned by Добавить, with the
				// code at position 0 and CurrentQuantity written to positions 1 and 2.
				if (oneCVersion == "v8")
				{
					InvokeExternalMethod(Item, "Установить", new object[] { 0, code });
					InvokeExternalMethod(Item, "Установить", new object[] { 1, item.CurrentQuantity });
					InvokeExternalMethod(Item, "Установить", new object[] { 2, item.CurrentQuantity });
					InvokeExternalMethod(Item, "Установить", new object[] { 3, item.DeclaredQuantity });
					InvokeExternalMethod(Item, "Установить", new object[] { 4, item.ExpiredDate.ToString("dd.MM.yyyy HH:mm:ss") });
					InvokeExternalMethod(Item, "Установить", new object[] { 5, item.FirstCellId });
					InvokeExternalMethod(Item, "Установить", new object[] { 6, item.FirstStorageBarcode });
					InvokeExternalMethod(Item, "Установить", new object[] { 7, item.PackingId });
					// Reading the packing or the product may throw. In that case the column still
					// receives null so the row is complete.
					try
					{
						if (item.Packing != null)
							InvokeExternalMethod(Item, "Установить", new object[] { 8, item.Packing.Name });
						else
							InvokeExternalMethod(Item, "Установить", new object[] { 8, null });
					}
					catch
					{
						InvokeExternalMethod(Item, "Установить", new object[] { 8, null });
					}

					InvokeExternalMethod(Item, "Установить", new object[] { 9, item.ProductId });
					try
					{
						if (item.Product != null)
							InvokeExternalMethod(Item, "Установить", new object[] { 10, item.Product.Name });
						else
							InvokeExternalMethod(Item, "Установить", new object[] { 10, null });
					}
					catch
					{
						InvokeExternalMethod(Item, "Установить", new object[] { 10, null });
					}

					InvokeExternalMethod(Item, "Установить", new object[] { 11, item.RegisteredDate.ToString("dd.MM.yyyy HH:mm:ss") });
					InvokeExternalMethod(Item, "Установить", new object[] { 12, item.SecondCellId });
					InvokeExternalMethod(Item, "Установить", new object[] { 13, item.SecondStorageBarcode });
					InvokeExternalMethod(Item, "Установить", new object[] { 14, item.SSCC });

					// Extra fields are written at the zero-based positions recorded by
					// AddTableColumns.
					foreach (FieldValue field in item.Fields)
					{
						if (columnNameToIndex.ContainsKey(field.FieldName))
						{
							int index = (int) columnNameToIndex[field.FieldName];
							InvokeExternalMethod(Item, "Установить", new object[] { index, field.Value });
						}
					}
                }
				else // v7
				{
					// v7 sets values on the row just created by НоваяСтrока. That row is taken as
					// the current row count, so row and column numbers here are one-based.
					int ItemRow = Convert.ToInt32(
						InvokeExternalMethod(DownloadTable, "КоличествоСтрок"));
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 1, code });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 2, item.CurrentQuantity });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 3, item.CurrentQuantity });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 4, item.DeclaredQuantity });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 5, item.ExpiredDate.ToString("dd.MM.yyyy HH:mm:ss") });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 6, item.FirstCellId });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 7, item.FirstStorageBarcode });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 8, item.PackingId });
					try
					{
						if (item.Packing != null)
							InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
								new object[] { ItemRow, 9, item.Packing.Name });
						else
							InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
								new object[] { ItemRow, 9, null });
					}
					catch
					{
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
							new object[] { ItemRow, 9, null });
					}

					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 10, item.ProductId });
					try
					{
						if (item.Product != null)
							InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
								new object[] { ItemRow, 11, item.Product.Name });
						else
							InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
								new object[] { ItemRow, 11, null });
					}
					catch
					{
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
							new object[] { ItemRow, 11, null });
					}

					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 12, item.RegisteredDate.ToString("dd.MM.yyyy HH:mm:ss") });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 13, item.SecondCellId });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 14, item.SecondStorageBarcode });
					InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
						new object[] { ItemRow, 15, item.SSCC });

					foreach (FieldValue field in item.Fields)
					{
						if (columnNameToIndex.ContainsKey(field.FieldName))
						{
							// The stored position is zero-based, so 1 is added for v7. For
							// example, a field mapped to 13 is written to column 14. Decimal
							// values are converted to double before they are passed.
							int index = (int)columnNameToIndex[field.FieldName] + 1 ;
							object val = field.Value;
							if (val != null && val.GetType() == typeof(decimal))
								val = Convert.ToDouble(val);
							InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
								new object[] { ItemRow, index, val });
						}
					}
				}

				docRow++;
			}
		}

		/// <summary>
		/// Reads documents from the terminal, either over the device connection or from the
		/// exchange folder. DownloadSource 0 means a single document chosen by the one-based
		/// SourceNumber, and any other value means all *.xml files in the folder. DeviceID is not
		/// read here.
		/// </summary>
		private void DownloadFromTerminal(string DeviceID, int DownloadSource, int SourceNumber, object DownloadTable)
		{
			bool oneDoc = DownloadSource == 0;
			string docsFolder;

			string configFolder = GetConfigFolder();
			// The field table is loaded once, on first use, and kept in fieldNameToIndex.
			if (fieldNameToIndex == null)
				LoadFieldsTable();

			if (!UseExchangeFolder)
			{
				string remoteAppPath = GetRemoteAppPath(terminal);
				docsFolder = GetTerminalDocumentsFolder(remoteAppPath);
                string[] docFiles = terminal.EnumFiles(docsFolder, "*.xml");

                if (oneDoc)
                {
                    var terminalDocuments = GetTerminalDocuments(docFiles, configFolder, docsFolder);

                    // SourceNumber counts from 1. A value of 0 or one past the list size raises a
                    // KnownException before any row is written.
                    if (SourceNumber < 1 || SourceNumber > terminalDocuments.Count)
                        throw new KnownException(String.Format("Не удалось загрузить документ. Документ с номером {0} не найден.", SourceNumber));

                    var doc = terminalDocuments[SourceNumber - 1] as Document;
						// In single-document mode the backup and load run without the Finished
						// check that LoadDocument(file) applies.
						SaveBackupForTerminal(doc);
						LoadDocument(DownloadTable, doc);
					}
				else
				{
					foreach (string file in docFiles)
					{
						string fileName = Path.GetFileName(file);
						// Files starting with "Alnotor." or "d_" are not downloaded in the
						// all-documents mode.
						if (fileName.StartsWith("Alnotor.") || fileName.StartsWith("d_"))
							continue;

						LoadDocument(DownloadTable, fileName, configFolder, docsFolder);
					}
				}
			}
			else
			{
				// In exchange-folder mode only the top level of the folder is scanned, and full
				// paths are passed on to LoadDocument.
				docsFolder = exchangeFolder;
				string[] docFiles = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);

				if (oneDoc)
				{
					var folderDocuments = GetFolderDocuments(docFiles, configFolder, docsFolder);
					if (SourceNumber < 1 || SourceNumber > folderDocuments.Count)
						throw new KnownException(String.Format("Не удалось загрузить документ. Документ с номером {0} не найден.", SourceNumber));

					var doc = folderDocuments[SourceNumber - 1] as Document;
						SaveBackupForTerminal(doc);
						LoadDocument(DownloadTable, doc);
					}
				else
				{
					foreach (string file in docFiles)
					{
						string fileName = Path.GetFileName(file);
						// The same name filter as in the device branch skips files beginning with
						// "Alnotor." or "d_".
						if (fileName.StartsWith("Alnotor.") || fileName.StartsWith("d_"))
							continue;

						LoadDocument(DownloadTable, file, configFolder, docsFolder);
					}
				}
			}
		}

		/// <summary>
		/// Builds the license message shown for a demo document. An empty or null DeviceId gets its
		/// own text naming the document.
		/// </summary>
		private string GetDocumentLicenseErrorText(Document doc)
		{
			if (doc.DeviceId == null || doc.DeviceId == String.Empty)
				return "В документе '" + doc.Name + "' пустой идентификатор терминала!"; 
			else
				return "Не найдена лицензия для терминала с идентификатором " + doc.DeviceId;
		}
		
        /// <summary>
        /// Fills a table with one row per demo document collected by the last server download. Each
        /// row holds the device id, the document name and a license message, with nulls written as
        /// empty strings. It returns true without touching the table when no demo list exists, or
        /// when neither the server nor the exchange folder is in use.
        /// </summary>
        public bool GetDemoDocumentsInfo([MarshalAs(UnmanagedType.IDispatch)] object DownloadTable)
        {
            if (demoDocs == null || !workWithServer && !UseExchangeFolder)
                return true;

			ResetLastError();

			try
			{
				if (DownloadTable == null)
					throw new ArgumentNullException("DownloadTable");

				// v7 rows are addressed by i from 1, so they line up with the rows added by
				// НоваяСтрока only when the table starts empty.
				int i = 1;
                string license;

				foreach (Document doc in demoDocs)
				{
					if (oneCVersion == "v7")
					{
						InvokeExternalMethod(DownloadTable, "НоваяСтрока");
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
							new object[] { i, 1, doc.DeviceId == null ? "" : doc.DeviceId });
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
							new object[] { i, 2, doc.Name == null ? "" : doc.Name });
						// With a server, the license text comes from storageConnector. Otherwise
						// GetDocumentLicenseErrorText builds it locally.
						if (workWithServer)
							license = storageConnector.CheckLicenseForDevice(doc.DeviceId);
						else
							license = GetDocumentLicenseErrorText(doc);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение",
                            new object[] { i, 3, license == null ? "" : license });
					}
					else
					{
						Object Item = InvokeExternalMethod(DownloadTable, "Добавить");
						InvokeExternalMethod(Item, "Установить", new object[] { 0, doc.DeviceId == null ? "" : doc.DeviceId });
						InvokeExternalMethod(Item, "Установить", new object[] { 1, doc.Name == null ? "" : doc.Name });
						if (workWithServer)
							license = storageConnector.CheckLicenseForDevice(doc.DeviceId);
						else
							license = GetDocumentLicenseErrorText(doc);
                        InvokeExternalMethod(Item, "Установить", new object[] { 2, license == null ? "" : license });
					}

					i++;
				}
			}
			catch (Exception ex)
			{
				SetLastError("Ошибка при получении списка демо-документов. ", ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fetches all documents from the server and backs up every one before any is loaded. In
		/// single-document mode only the document at SourceNumber - 1 is loaded, and an
		/// out-of-range number loads nothing and raises no error. Documents with LicenseStatus 1
		/// among those loaded are collected in demoDocs, which is recreated on each call.
		/// </summary>
		private void DownloadFromServer(string DeviceID, int DownloadSource, int SourceNumber, object DownloadTable)
		{
			bool oneDoc = DownloadSource == 0;
			DocumentCollection documents = storageConnector.GetDocuments("", true);
			foreach (Document doc in documents)
				SaveBackupForServer(doc);

			demoDocs = new DocumentCollection();

			for (int i = 0; i < documents.Count; i++)
			{
				Document document = documents[i];
				if (oneDoc)
				{
					if (i == SourceNumber - 1)
					{
						if (document.LicenseStatus == 1) demoDocs.Add(document);
						LoadDocument(DownloadTable, document);
						break;
					}
				}
				else
				{
					if (document.LicenseStatus == 1) demoDocs.Add(document);
					LoadDocument(DownloadTable, document);
				}
			}
		}

        /// <summary>
        /// Clears the error state, connects if needed, checks the license when no server is used,
        /// resets demoDocs and the column map, adds the fixed columns, then downloads. The reset
        /// has to come before AddDefaultColumns, because AddTableColumns counts on
        /// columnNameToIndex holding only names from this call.
        /// </summary>
        public bool DownloadTable(string DeviceID, int DownloadSource, int SourceNumber,
			[MarshalAs(UnmanagedType.IDispatch)] Object DownloadTable)
		{
			ResetLastError();
			
            try
			{
                try
				{
					if (DownloadTable == null)
						throw new ArgumentNullException("DownloadTable");

                    if (!Connected) { Connect(); }
                    if (!workWithServer) { CheckLicense(); }

					demoDocs = null;
					columnNameToIndex.Clear();
					AddDefaultColumns(DownloadTable);

					if (workWithServer)
						DownloadFromServer(DeviceID, DownloadSource, SourceNumber, DownloadTable);
					else
						DownloadFromTerminal(DeviceID, DownloadSource, SourceNumber, DownloadTable);
				}
				catch (Exception ex)
				{
					CloseTerminalConnection();
					SetLastError("Ошибка при загрузке данных с терминала. ", ex, true);
					return false;
				}
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}

			return true;
		}

		/// <summary>
		/// A null or DBNull list returns every server document, and the list is backed up without
		/// rebuilding demoDocs. Otherwise each id in the 1C list is fetched in order. v8 reads
		/// items by zero-based position through Получить, and v7 uses one-based ПолучитьЗначение.
		/// </summary>
		private IList GetDocumentsFromServer(object DocumentsIdList)
		{
			if (DocumentsIdList == null || DocumentsIdList is DBNull)
			{
				DocumentCollection docs = storageConnector.GetDocuments("", false);
				foreach (Document doc in docs)
					SaveBackupForServer(doc);

				return docs;
			}
			else
			{
				DocumentCollection documents = new DocumentCollection();
				int n = 0;
				if (oneCVersion == "v8")
					n = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество"));
				else
					n = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка"));

				demoDocs = new DocumentCollection();

				for (int i = 0; i < n; i++)
				{
					Object Item, Val;
					string DocId;

					if (oneCVersion == "v8")
					{
						Item = InvokeExternalMethod(DocumentsIdList, "Получить", new object[] { i });
						Val = InvokeExternalMethod(Item, "Значение");
						DocId = Convert.ToString(Val);
					}
					else
					{
						DocId = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", new object[] { i + 1 }));
					}

					// An id that finds no document is retried once with surrounding spaces
					// trimmed. If that also fails, a KnownException names the trimmed id.
					Document doc = storageConnector.GetDocument(DocId);
					if (doc == null)
					{
						DocId = DocId.Trim();
						doc = storageConnector.GetDocument(DocId);
						if (doc == null)
							throw new KnownException(String.Format("Документ c id {0} не загружен.", DocId));
					}

					SaveBackupForServer(doc);
					if (doc.LicenseStatus == 1) 
					{
						demoDocs.Add(doc);
					}

					documents.Add(doc);
				}

				return documents;
			}
		}

		/// <summary>
		/// Loads the selected server documents into the table in the order GetDocumentsFromServer
		/// returns them. It uses whatever columns and mapping are already present, and adds fields
		/// through LoadDocument.
		/// </summary>
		private void DownloadDocumentsFromServer(object DocumentsIdList, object DownloadTable)
		{
			IList documents = GetDocumentsFromServer(DocumentsIdList);

			foreach (Document document in documents)
			{
				LoadDocument(DownloadTable, document);
			}
        }
    }

}
