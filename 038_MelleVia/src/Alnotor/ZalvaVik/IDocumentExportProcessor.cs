/*
 * Export hooks that run around a whole document, each of its items and each table row. Every Pre
 * hook returns a bool and every Post hook returns nothing. ExportDocFull and IsExportFullDocument
 * offer a separate whole-document export path.
 */
namespace Alnotor.ZalvaVik
{
    using Alnotor.Warehouse;

    public interface IDocumentExportProcessor
    {
        bool ExportDocFull(DocumentType docType, Document doc, string downloadConvertFolder, string downloadTemplatesFolder);
        bool OnPreExport(IStorageAccessProvider accessProvider, DocumentType docType, Document doc);
        void OnPostExport(DocumentType docType, Document doc);
        bool OnPreDocItem(DocumentType docType, DocumentItem item);
        void OnPostDocItem(DocumentType docType, DocumentItem item);
        bool OnPreDocTableRow(DocumentTableInfo table, Alnotor.Warehouse.Row row);
        void OnPostDocTableRow(DocumentTableInfo table, Alnotor.Warehouse.Row row);

        bool IsExportFullDocument { get; }
    }
}
