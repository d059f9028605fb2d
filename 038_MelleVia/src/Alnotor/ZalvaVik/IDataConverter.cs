/*
 * Contract for a converter that finds source file names, imports products, cells, pallets, tables
 * and documents and uploads them, and exports or converts documents. It reports progress through
 * the ProgressChanged event.
 */
namespace Alnotor.ZalvaVik
{
    using Alnotor.Warehouse;
    using System.IO;

    public interface IDataConverter
    {
        string[] GetDocumentFilenames();
        string GetCellsFileName(string folder);
        string GetTableFilename(string tableName);
        string GetPalletsFileName();
        string GetProductsFileName();
        string GetCellsFileName();

        void ImportProductsAndUpload(bool overwriteExisting);
        void ImportCellsAndUpload(bool overwriteExisting);
        void ImportTableAndUpload(DocumentTableInfo tableInfo);
        /// <summary>
        /// This overload reads the table data from a TextReader that the caller supplies.
        /// </summary>
        void ImportTableAndUpload(DocumentTableInfo tableInfo, TextReader reader);
        void ImportPalletsAndUpload();
        void ImportDocumentAndUpload(string sourceName);
        void ExportDocument(Document doc);
        void ConvertDocumentDownload(Document doc);

        string GetExtension();

        event ProgressEventHandler ProgressChanged;

        /// <summary>
        /// This is a read-write flag. The interface only declares it, so implementations decide how
        /// it affects reading.
        /// </summary>
        bool NotReadFirstString { get; set; }
    }
}
