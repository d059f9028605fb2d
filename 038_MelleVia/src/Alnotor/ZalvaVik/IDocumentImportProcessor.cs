/*
 * Import hooks where the Pre item and row hooks return the DocumentItem or Row to use, and the
 * Post hooks return a bool for each one. ImportDocFull returns a complete Document from a file
 * name and two folder paths.
 */
namespace Alnotor.ZalvaVik
{
    using Alnotor.Warehouse;

    public interface IDocumentImportProcessor
    {
        Document ImportDocFull(DocumentType docType, string filename, string uploadConvertFolder, string uploadTemplatesFolder);
        DocumentItem OnPreDocItem(Document doc);
        bool OnPreImport(IStorageAccessProvider provider, DocumentType docType);
        void OnPostImport(DocumentType docType, Document doc);
        bool OnPostDocItem(DocumentType docType, DocumentItem item);

        Row OnPreDocTableRow(Document doc, DocumentTableInfo tableInfo);
        bool OnPostDocTableRow(DocumentType docType, DocumentTableInfo tableInfo, Row row);

        bool IsImportFullDocument { get; }
    }
}
