using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// The synchronizer's converter between the desktop's exchange files (XLS or CSV, by template) and the terminal's
    /// warehouse objects: books, cells and tables for upload, documents for download. XlsConverter and CsvConverter
    /// implement it; MainForm sets one of them as Synchronizer.DataConverter by the chosen exchange format.
    /// </summary>
    public interface IDataConverter
    {
        string GetExtension();

        /// <summary>The first file found of the products book's names, or null.</summary>
        string GetProductsFileName();
        string GetPalletsFileName();
        string GetCellsFileName();

        UnitsBook GetUnitsBook();
        ProductsBook GetProductsBook();
        PalletsBook GetPalletsBook();
        CellCollection GetCells();
        DocumentTableCollection GetTables();
        /// <summary>The documents of the upload folder's files, each converted by its type's template.</summary>
        DocumentCollection GetDocuments();

        /// <summary>Before and after a run of ConvertDocument calls (the downloaded documents).</summary>
        void BeginConvertDocuments();
        /// <summary>Writes a downloaded document into the download folder by its type's template.</summary>
        void ConvertDocument(Document doc);
        void EndConvertDocuments();
    }
}
