using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Represents extension point interface.
	/// Interface for all interactions with document on export 
	/// You can implement Export as a file, or as complex objects for posting in WebService
	/// </summary>
	public interface IDocumentExportProcessor {

		/// <summary>
		/// Allows you to customize exporting process itself
		/// 1. Return false from OnPreExport function
		/// 2. Return true when implement this method
		/// </summary>
		bool IsExportFullDocument { get; }
		/// <summary>
		/// Exports whole document
		/// </summary>
		/// <param name="doc">Document to be exported</param>
		/// <returns>True if process of exporting succeeded</returns>
		/// <remarks>You should manually check if a customization of export attached for this document and templateto decide whick way to export.
		/// Otherwise you should return false from here and return true in IsExportFull</remarks>
		bool ExportDocFull(DocumentType docType, Document doc, string downloadConvertFolder, string downloadTemplatesFolder);
		
		
		
		/// <summary>
		/// Pre-Export body. For example disable some validation of document
		/// </summary>
		/// <param name="doc"></param>
		/// <remarks>This event should be addressed if IsExportFull property is false</remarks>
		/// 
		bool OnPreExport(IStorageAccessProvider accessProvider, DocumentType docType, Document doc);
		
		/// <summary>
		/// Post-Export body. For example mark document as exported
		/// </summary>
		/// <param name="doc"></param>
		/// <remarks>This event should be addressed if IsExportFull property is false</remarks>
		/// 
		void OnPostExport(DocumentType docType, Document doc);

		/// <summary>
		/// Pre item in movement table
		/// </summary>
		/// <param name="item"></param>
		/// <remarks>This event should be addressed if IsExportFull property is false</remarks>
		/// 
		bool OnPreDocItem(DocumentType docType, DocumentItem item);
		
		/// <summary>
		/// Post item in movement table
		/// </summary>
		/// <param name="item"></param>
		/// <remarks>This event should be addressed if IsExportFull property is false</remarks>
		
		void OnPostDocItem(DocumentType docType, DocumentItem item);
		
		/// <summary>
		/// Pre row in document table
		/// </summary>
		/// <param name="table"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		///<remarks>This event should be addressed if IsExportFull property is false</remarks>
		
		bool OnPreDocTableRow(DocumentTableInfo table, Row row);

		/// <summary>
		/// Post row in document table
		/// </summary>
		/// <param name="table"></param>
		/// <param name="row"></param>
		///<remarks>This event should be addressed if IsExportFull property is false</remarks>
		
		void OnPostDocTableRow(DocumentTableInfo table, Row row);
	}
}
