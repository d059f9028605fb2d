/*
 * Asynchronous ATOL Online client that submits a receipt of any type under an operation string and
 * fetches processing results by id.
 */
using ZalvaVik.AtolOnlineDataCashRegister.DTO.Response;
using System.Threading.Tasks;

namespace ZalvaVik.AtolOnlineDataCashRegister.DataService
{
    public interface IAtolOnlineApi
    {
        Alnotor.Warehouse.AtolOnline.FfdVersion FFDVersion { get; }
        Task<DocumentProcessingResultResponse> GetDocumentProcessingResultById(string id);
        Task<DocumentProcessingResultResponse> CreateReceiptAPI<T>(T check, string operation);
    }
}
