using System;

namespace Alnotor.Warehouse.Compact.Pinpad
{
    /// <summary>
    /// The base of the pinpad services (in no part; written from its callers, 054's AzurPinpad): a service works
    /// for the pinpad action that created it, reads the amount from it and ends it with the purchase result or the
    /// error text.
    /// </summary>
    public abstract class PinpadServiceBase : IPinpadService
    {
        protected readonly IPinpadAction _pinpadAction;

        protected PinpadServiceBase(IPinpadAction pinpadAction)
        {
            _pinpadAction = pinpadAction;
        }

        public abstract void Purchase();

        public abstract void PaymentReversal(PinpadPaymentReversalArgs args);

        /// <summary>A service that has no reconciliation of its own does not offer one.</summary>
        public virtual int Reconciliation()
        {
            throw new NotSupportedException();
        }

        protected decimal GetAmount()
        {
            return _pinpadAction.GetAmount();
        }

        protected void FinishByOk(PinpadPurchaseResult result)
        {
            _pinpadAction.Finish(result);
        }

        protected void FinishByError(string errorMessage)
        {
            _pinpadAction.FinishByError(errorMessage, false, 0);
        }
    }
}
