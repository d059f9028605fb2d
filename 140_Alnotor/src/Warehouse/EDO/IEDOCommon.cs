/*
 * Shape of an EDO document object: settable identifier, organization, invoice-file and date
 * strings, read-only customer, seller and deal values, and methods that build an XElement and map
 * a function string to a document name.
 */
using System.Xml.Linq;

namespace Alnotor.Warehouse.EDO
{
    public interface IEDOCommon
    {
        string IdEDO { get; set; }
        string IdOtpr { get; set; }
        string INNUL { get; set; }
        string NaimOrg { get; set; }
        string IdPol { get; set; }
        TaxComEDOInvoice.UsersInfo Users { get; set; }
        string InvoiceFileTime { get; set; }
        string InvoiceFileDate { get; set; }
        /// <summary>
        /// Typed as object, unlike the other invoice-file fields, which are strings.
        /// </summary>
        object InvoiceFileNameNoExt { get; set; }
        string InvoiceFileSignature { get; set; }
        string DocumentDate { get; set; }
        string DocumentNumber { get; set; }
        string OperationDate { get; set; }
        string CustomerID { get; }
        string SellerID { get; }
        string DealDate { get; }
        Document Document { get; }
        string CustomerName { get; }
        XElement getSVUchDocObr();
        string GetDocNameFromFunction(string function);
    }
}
