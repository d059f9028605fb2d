/*
 * Declares a COM-visible command contract. It has an access password, post-filtering of a read
 * tag, the minimal chip model for a bank, an id and a Validate step.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.RfidCommands
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("124B488D-3BDD-4e2c-B945-3CDDA31DE3B0")]
    public interface IRfidCommand
    {
        [DispId(100)]
        int AccessPassword { get; set; }
        [DispId(101)]
        bool ApplyPostFilters(RfidTag tag);
        [DispId(102)]
        RfidChipModel GetMinimalRfidChip(RfidBankId bankId);
        [DispId(103)]
        string Id { get; }
        [DispId(104)]
        void Validate();
    }
}
