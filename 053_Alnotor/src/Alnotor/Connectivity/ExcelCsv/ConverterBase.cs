/*
 * Supplies the file-discovery logic shared by data converters, while subclasses define the file
 * extension and how one file is read into a Document or written from one. Three reference books
 * are located in UploadConvertFolder by trying each '|'-separated base name with the extension,
 * and every other file with that extension is treated as a document. Document lists come from the
 * top folder and from a subfolder matched by user name, a single document is found by its type and
 * file name, and fetched document files are then moved to an archive folder through Common.
 */
using System;
using System.IO;
using NativeExcel;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.ExcelCsv
{
	public abstract class ConverterBase : IDataConverter
	{
		/// <summary>
		/// Each book name lists alternative base names separated by '|', tried in order by the
		/// matching Get...FileName method.
		/// </summary>
		static string productsBookName = "Номенклатура|products";
		static string palletsBookName = "Контейнеры|pallets";
		static string cellsBookName = "Места хранения|cells";



		#region IDataConverter Members

        /// <summary>
        /// Возвращает расширение файлов для данного конвертера
        /// </summary>
        /// <returns>Расширение</returns>
		public abstract string GetExtension();

        /// <summary>
        /// Обновляет файл с номенклатурой
        /// </summary>
		public abstract void UpdateProductsBook();

        /// <summary>
        /// Обновляет файл с единицами измерения
        /// </summary>
		public abstract void UpdateUnitsBook();

        /// <summary>
        /// Обновляет файл с	контейнерами
        /// </summary>
		public abstract void UpdatePalletsBook();

        /// <summary>
        /// Получает из файла места хранения
        /// </summary>
		public abstract CellCollection GetCells();

        /// <summary>
        /// Проверяет существование файла мест хранения
        /// </summary>
        /// <returns>Имя файла мест хранения или null</returns>
        public string GetCellsFileName()
        {
			// Path of the first alternative that exists in UploadConvertFolder with GetExtension
			// appended, or null; the pallets and products lookups work the same way.
			string[] ss = cellsBookName.Split('|');
			string fileName = null;
			foreach(string s in ss)
			{
				string fn = Path.Combine(Common.UploadConvertFolder, s + "." + GetExtension());
				if (File.Exists(fn))
				{
					fileName = fn;
					break;
				}
			}
			return fileName;
		}

        /// <summary>
        /// Проверяет существование файла контейнеров
        /// </summary>
        /// <returns>Имя файла контейнеров или null</returns>
        public string GetPalletsFileName()
        {
			string[] ss = palletsBookName.Split('|');
			string fileName = null;
			foreach(string s in ss)
			{
				string fn = Path.Combine(Common.UploadConvertFolder, s + "." + GetExtension());
				if (File.Exists(fn))
				{
					fileName = fn;
					break;
				}
			}
			return fileName;
		}

        /// <summary>
        /// Проверяет существование файла номенклатуры
        /// </summary>
        /// <returns>Имя файла номенклатуры или null</returns>
        public string GetProductsFileName()
        {
			string[] ss = productsBookName.Split('|');
			string fileName = null;
			foreach(string s in ss)
			{
				string fn = Path.Combine(Common.UploadConvertFolder, s + "." + GetExtension());
				if (File.Exists(fn))
				{
					fileName = fn;
					break;
				}
			}
			return fileName;
		}
        /// <summary>
        /// Получает из файлов лист идентификаторов документов
        /// </summary>
		public DocumentDescriptionCollection GetDocumentDescriptions(string userId, string documentType)
		{
			// Only when userId is exactly "оператор" are files lying directly in
			// UploadConvertFolder collected, tagged with that appointment; every user also gets
			// the files of a subfolder named like userId, compared ignoring case.
			DocumentDescriptionCollection coll = new DocumentDescriptionCollection();
			if(userId == "оператор")
				CollectDocumentDescriptions("оператор", Common.UploadConvertFolder,coll, userId, documentType);
            
            string[] folders = Directory.GetDirectories(Common.UploadConvertFolder);
			foreach(string folder in folders)
			{
				string appointment = Path.GetFileName(folder);
				if(string.Equals(appointment, userId, StringComparison.InvariantCultureIgnoreCase ))
					CollectDocumentDescriptions(appointment,folder,coll, userId, documentType);
			}
			return coll;
		}

		private void CollectDocumentDescriptions(string appointment, string folder, DocumentDescriptionCollection docDescrs, string userId, string documentType)
		{
			// The book paths are fetched and lower-cased so the loop can skip them by
			// case-insensitive full-path comparison; a missing book becomes "" and matches no
			// file.
			string cellsFileName = GetCellsFileName();
			string palletsFileName = GetPalletsFileName();
			string productsFileName = GetProductsFileName();
			if(cellsFileName == null)
				cellsFileName = "";
			if(palletsFileName == null)
				palletsFileName = "";
			if(productsFileName == null)
				productsFileName = "";
			cellsFileName = cellsFileName.ToLower();
			palletsFileName = palletsFileName.ToLower();
			productsFileName = productsFileName.ToLower();
			string []files = Directory.GetFiles(folder,"*."+GetExtension());
			foreach(string file in files)
			{
				if(file.ToLower() ==  cellsFileName || file.ToLower() ==  palletsFileName || file.ToLower() ==  productsFileName )
					continue;
				DocumentDescription docDescr = GetDocumentDescription(appointment, file);
				if(docDescr != null)
					docDescrs.Add(docDescr);
			}
		}

		/// <summary>
		/// Derives the type from the leading run of letters, digits and whitespace in the file
		/// name: "Receipt 12-5.xls" stops at the '-' at index 10 and gives type "Receipt 12". Id
		/// and Name are the whole name without extension, here "Receipt 12-5", and a name with no
		/// other character becomes its own type.
		/// </summary>
		protected DocumentDescription GetDocumentDescription(string appointment, string file)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);
			int pos = 0;
			for (; pos < fileName.Length; pos++)
			{
				if (!Char.IsLetterOrDigit(fileName, pos) && !Char.IsWhiteSpace(fileName, pos))
				{
					break;
				}
			}
			string fileType = fileName.Substring(0, pos);
			fileType = fileType.Trim();
			DocumentDescription dd = new DocumentDescription();
			dd.DocumentTypeName = fileType;
			// WarehouseId is fixed and the user fields are left empty; only the appointment comes
			// from the caller.
			dd.WarehouseId = "1";
			dd.UserId = "";
			dd.UserName = "";
			dd.Appointment = appointment;
			if (pos + 1 < fileName.Length)
				dd.Id = fileName;
			else
				dd.Id = fileName;
			dd.Name = dd.Id;
			return dd;
		}

        /// <summary>
        /// Получает из файлов список документов
        /// </summary>
        public DocumentCollection GetDocuments()
        {
			DocumentCollection docs = new DocumentCollection();
			string cellsFileName = GetCellsFileName();
			string palletsFileName = GetPalletsFileName();
			string productsFileName = GetProductsFileName();
			if(cellsFileName == null)
				cellsFileName = "";
			if(palletsFileName == null)
				palletsFileName = "";
			if(productsFileName == null)
				productsFileName = "";
			cellsFileName = cellsFileName.ToLower();
			palletsFileName = palletsFileName.ToLower();
			productsFileName = productsFileName.ToLower();
			// Only the top folder is scanned, not its subfolders.
			string []files = Directory.GetFiles(Common.UploadConvertFolder,"*."+GetExtension());
			foreach(string file in files)
			{
				if(file.ToLower() ==  cellsFileName || file.ToLower() ==  palletsFileName || file.ToLower() ==  productsFileName )
					continue;
				// A file the subclass reads into a document is moved to UploadConvertArchiveFolder
				// when that is set; a file that yields null stays and is offered again on the next
				// call.
				Document doc = GetDocument(file);
				if (doc != null)
				{
					docs.Add(doc);
					Common.BackupFile(Common.UploadConvertArchiveFolder, file);
				}
			}
			return docs;
		}

        /// <summary>
        /// Получает из файлов заданный документ
        /// </summary>
        /// <param name="userId">Пользователь</param>
        /// <param name="documentType">Тип документа</param>
        /// <param name="documentId">Идентификатор документа</param>
		public Document GetDocument(string userId, string documentType, string documentId)
		{
			// The top folder is searched first; subfolders are tried only when it has no match,
			// skipping one named "Архив" ignoring case, and the first document found wins.
			Document doc = GetDocumentFromDir(Common.UploadConvertFolder,userId,  documentType,  documentId);
			if(doc == null)
			{
				string[] folders = Directory.GetDirectories(Common.UploadConvertFolder);
				foreach(string folder in folders)
				{
					if(String.Equals(Path.GetFileName(folder),"Архив",StringComparison.InvariantCultureIgnoreCase ))
						continue;
					doc = GetDocumentFromDir(folder, userId,  documentType,  documentId);
					if(doc != null)
					{
						break;
					}
				}
			}
			return doc;
		}

		private Document GetDocumentFromDir(string dir, string userId, string documentType, string documentId)
		{
			string cellsFileName = GetCellsFileName();
			string palletsFileName = GetPalletsFileName();
			string productsFileName = GetProductsFileName();
			if(cellsFileName == null)
				cellsFileName = "";
			if(palletsFileName == null)
				palletsFileName = "";
			if(productsFileName == null)
				productsFileName = "";
			cellsFileName = cellsFileName.ToLower();
			palletsFileName = palletsFileName.ToLower();
			productsFileName = productsFileName.ToLower();
			string []files = Directory.GetFiles(dir,"*."+GetExtension());
			foreach(string file in files)
			{
				if(file.ToLower() == cellsFileName || file.ToLower() == palletsFileName || file.ToLower() == productsFileName )
					continue;
				string fileName = Path.GetFileNameWithoutExtension(file);
				int pos = 0;
				for (; pos < fileName.Length; pos++)
				{
					if (!Char.IsLetterOrDigit(fileName, pos) && !Char.IsWhiteSpace(fileName, pos))
					{
						break;
					}
				}

				// Type is derived as in GetDocumentDescription and the id is the full name without
				// extension, so a request built from a description's DocumentTypeName and Id finds
				// the same file; both comparisons are case-sensitive.
				string fileType = fileName.Substring(0, pos).Trim();
				string fileDocumentId = fileName;
				if (documentType == fileType && fileDocumentId == documentId)
				{
					// The caller's userId becomes the document's appointment. Once a file matches,
					// it is moved to UploadConvertArchiveFolder even if reading returned null, and
					// the search of this folder ends with that result, so a null here lets the
					// three-argument GetDocument go on to the subfolders.
					Document doc = GetDocument(file);
					if(doc != null)
						doc.Appointment = userId;
					Common.BackupUpload(file);
					return doc;
				}
			}
			return null;
		}


		#endregion

        /// <summary>
        /// Читает документ из файла
        /// </summary>
        /// <param name="fileName">Имя файла</param>
		public abstract Document GetDocument(string fileName);
        /// <summary>
        /// Записывает документ в файл
        /// </summary>
        /// <param name="doc">Документ</param>
		public abstract void ConvertDocument(Document doc);
	}
}
