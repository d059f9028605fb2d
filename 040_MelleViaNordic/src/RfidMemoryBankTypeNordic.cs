namespace MelleVia.Nordic
{
    /// <summary>The memory banks as NurApi numbers them (those of EPC Gen2).</summary>
    internal enum RfidMemoryBankTypeNordic : byte
    {
        Reserved = 0,
        Epc = 1,
        Tid = 2,
        User = 3,
    }
}
