/*
 * Export contract with one method per document kind. Each method takes a GLN, a templates path, a
 * target path and the document, and returns a string.
 */
namespace MelleVia.KIZ.IO
{
    using MelleVia.KIZ.DB;
    using MelleVia.KIZ.DB.KIZ;
    using MelleVia.KIZ.DB.MoveCommits;
    using MelleVia.KIZ.DB.Moves;
    using MelleVia.KIZ.DB.Sales;
    using MelleVia.KIZ.DB.Sales.GISM;

    public interface IExportService
    {
        /// <summary>
        /// Unlike the other members, this method takes a MarkingSession rather than a document
        /// object.
        /// </summary>
        string Export(string gln, string pathToTemplates, string targetPath, MarkingSession session);
        /// <summary>
        /// The variants below share the first three parameters with Export and differ only in the
        /// document type they accept.
        /// </summary>
        string ExportSales(string gln, string pathToTemplates, string targetPath, SaleDocument saleDocument);
        string ExportMoves(string gln, string pathToTemplates, string targetPath, MoveDocument moveDoc);
        string ExportMoveCommitSigns(string gln, string pathToTemplates, string targetPath, MoveCommitSignsDocument moveCommitSignsDoc);
        string ExportMoveOrderCommit(string gln, string pathToTemplates, string targetPath, MoveOrderCommitDocument moveOrderCommit);
        string ExportMoveOrderCancel(string gln, string pathToTemplates, string targetPath, MoveOrderCancelDocument moveOrderCommit);
        string ExportSignDetail(string gln, string pathToTemplates, string targetPath, SignDetail document);
        string ExportSaleReturn(string gln, string pathToTemplates, string targetPath, ReturnSigns document);
        string ExportKIZRejectMarked(string gln, string pathToTemplates, string targetPath, RejectMarkedKizDocument document);
        string ExportKIZReject(string gln, string pathToTemplates, string targetPath, RejectKizDocument document);
    }
}
