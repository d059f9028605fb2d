/*
 * Declares a contract for supplying cell, pallet and product file names, updating the product,
 * unit and pallet books, reading cells and documents, and converting one document; it fixes only
 * signatures, not call order or behaviour.
 */
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.ExcelCsv
{
    public interface IDataConverter
    {
        string GetCellsFileName();
        string GetPalletsFileName();
        string GetProductsFileName();

        void UpdateProductsBook();
        void UpdateUnitsBook();
        void UpdatePalletsBook();

        CellCollection GetCells();
        DocumentCollection GetDocuments();
        DocumentDescriptionCollection GetDocumentDescriptions(string userId, string documentType);

        /// <summary>
        /// A single document is selected by user and document type, like the descriptions above,
        /// plus its identifier.
        /// </summary>
        Document GetDocument(string userId, string documentType, string documentId);
        void ConvertDocument(Document doc);
        string GetExtension();
    }
}
