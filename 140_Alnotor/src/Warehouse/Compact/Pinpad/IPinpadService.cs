/*
 * Pinpad operations: purchase, argument-driven reversal, and reconciliation returning an Int32.
 */
using System;

namespace Alnotor.Warehouse.Compact.Pinpad
{
    public interface IPinpadService
    {
        void Purchase();
        void PaymentReversal(PinpadPaymentReversalArgs args);
        Int32 Reconciliation();
    }
}
