/*
 * Declares the hooks for importing a document. If IsImportFullDocument is set, ImportDocFull
 * builds the whole document from a file. Otherwise pre and post hooks run around the import, each
 * item and each table row.
 */
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Represents entire Import points
	/// </summary>
	public interface IDocumentImportProcessor {
		
		bool IsImportFullDocument { get; }
		
		Document ImportDocFull(DocumentType docType, string filename, string uploadConvertFolder, string uploadTemplatesFolder);
		
		bool OnPreImport(IStorageAccessProvider provider, DocumentType docType);
		
		void OnPostImport(DocumentType docType, Document doc);

		DocumentItem OnPreDocItem(Document doc);
		
		bool OnPostDocItem(DocumentType docType, DocumentItem item);

		Row OnPreDocTableRow(Document doc, DocumentTableInfo tableInfo);
		
		bool OnPostDocTableRow(DocumentType docType, DocumentTableInfo tableInfo, Row row);
	}
}
