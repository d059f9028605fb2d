using System;
using System.IO;
using Alnotor.IO;
using Alnotor.ZalvaVik;
using Alnotor.Parsing;
using Alnotor.Warehouse;


namespace Alnotor.ZalvaVik {
	/// <summary>
	/// Provides methods to standardize work of all import and export related methods
	/// </summary>
	public interface IDataConverter {

		/// <summary>
		/// Gets folder with document templates
		/// </summary>
		/// <returns></returns>
		string[] GetDocumentFilenames();

		/// <summary>
		/// Gets cells sorce fielname
		/// </summary>
		/// <returns></returns>
		string GetCellsFileName(string folder);

		/// <summary>
		/// Get file name for the import/export table 
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		bool GetTableFilename(string tableName, out string fileName);

		/// <summary>
		/// Gets file name for the imported data
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// Now this file name is readonly. We select first parsed file
		/// Excel "Files of type" is disabled
		/// I.e. we depend on castomer that he set selection filter on export file and translate it to SMARTS installation.
		/// </remarks>
		string GetPalletsFileName();

		/// <summary>
		/// Gets products sorce names
		/// </summary>
		/// <returns></returns>
		FilePathWithTemplate[] GetProductsFileNames();

		/// <summary>
		/// Gets users sorce fielname
		/// </summary>
		/// <returns></returns>
		string GetUsersFileName();

		/// <summary>
		/// Gets cells sorce fielname
		/// </summary>
		/// <returns></returns>
		string GetCellsFileName();
		/// <summary>
		/// Occurs when the converter works
		/// </summary>
		event ProgressEventHandler ProgressChanged;
		/// <summary>
		/// Prepare data for upload. Call at start of the pipeline.
		/// Later you should call SetProductsAndUpload()
		/// </summary>
		/// 
		///<param name="overwriteExisting">True if we should overwrite existed products</param>
		void BeginUploadProducts(bool overwriteExisting);

		/// <summary>
		/// Convert and set converted data in DataCollectionService connection context
		/// </summary>
		/// 	<param name="source">Souce data path</param>
		///<param name="overwriteExisting">True if we should overwrite existed products</param>
		void ImportProductsAndUpload(FilePathWithTemplate source, bool overwriteExisting);

		/// <summary>
		/// Finalize pipeline. 
		/// Was important for Xml conversion
		/// </summary>
		void EndUploadProducts();

		/// <summary>
		/// Reset pipeline
		/// Sometimes it is convinient to start from beginning.
		/// Like BegingUploadProducts() but silent
		/// </summary>
		void ResetUploadProducts();

		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportUsersAndUpload(string sourceFilePath, bool overwriteExisting);
		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportCellsAndUpload(string sourceFilePath, bool overwriteExisting);
		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportTableAndUpload(string tableFilename, DocumentTableInfo tableInfo);

		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportTableAndUpload(string tableFilename, DocumentTableInfo tableInfo, TextReader reader);

		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportPalletsAndUpload(string sourceFilePath);
		/// <summary>
		/// Converts data and upload it immediatelly into DataCollection
		/// </summary>
		void ImportDocumentAndUpload(string sourceName);

		/// <summary>
		/// Gets or sets a value indicating whether the first line of the source is not read
		/// </summary>
		bool NotReadFirstString { get; set; }

		/// <summary>
		/// Process document export
		/// </summary>
		/// <param name="doc"></param>
		void ExportDocument(Document doc);

		/// <summary>
		/// Process object export
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="fileName"></param>
		void ExportObject(object obj, string fileName);
		/// <summary>
		/// Converts pending download (export) data
		/// </summary>
		/// <param name="doc"></param>
		void ConvertDocumentDownload(Document doc);

		/// <summary>
		/// Gets data provider file extension
		/// </summary>
		/// <returns></returns>
		System.String GetExtension();

		/// <summary>
		/// It is an important flag to identify that we are going to save result in GOOD or BAD in exchange folder
		/// </summary>
		/// 
		bool IsGoodBad { get; set; }

		/// <summary>
		/// Если установить OverwriteOutputFiles, то можно перезаписать входной файл на выходной.
		/// </summary>
		bool OverwriteOutputFiles { get; set; }

		/// <summary>
		/// MoveIsGoodBad
		/// </summary>
		void MoveIsGoodBad(bool IsGood, string sourceFilePath, bool move);

		/// <summary>
		/// MoveToTemp. Convert filename to temp file if necessary
		/// </summary>
		/// 
		bool MoveToTemp(ref string sourceFilePath);

		/// <summary>
		/// Gets a value indicating whether we faced errors but still proceeded with them (because of Skip level warnings)
		/// </summary>
		bool WereWarnings { get; }
	}
}
