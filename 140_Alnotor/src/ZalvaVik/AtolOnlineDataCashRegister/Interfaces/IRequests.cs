/*
 * Two small contracts: request metadata (external id, service, timestamp string) and a container
 * that accepts Payment objects.
 */
using ZalvaVik.AtolOnlineDataCashRegister.Models;

namespace ZalvaVik.AtolOnlineDataCashRegister.Interfaces
{
    public interface IRequest
    {
        string ExternalId { get; }

        Service Service { get; }

        string TimeStamp { get; }
    }
    public interface IPaymentContainer
    {
        void AddPayment(Payment payment);
    }
}
