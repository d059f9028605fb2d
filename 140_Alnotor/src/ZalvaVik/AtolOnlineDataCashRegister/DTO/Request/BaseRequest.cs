// The requests' base (their id, service block and time), in no part: written from CheckCloseRequest and
// CorrectionContentRequest, its callers. Each request gets a new id and the time it is made.
using System;
using ZalvaVik.AtolOnlineDataCashRegister.Interfaces;
using ZalvaVik.AtolOnlineDataCashRegister.Models;

namespace ZalvaVik.AtolOnlineDataCashRegister.DTO.Request
{
    public abstract class BaseRequest : IRequest
    {
        public virtual string ExternalId { get; } = Guid.NewGuid().ToString();

        public virtual Service Service => null;

        public virtual string TimeStamp { get; } = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
    }
}
