namespace MelleVia
{
    /// <summary>
    /// What the RFID library asks of the program that hosts it: its folder, the EPC bank size for G2iM+ writes, the
    /// product a search code finds, and a tag's custom fields. Written from its two implementers, the server's and the
    /// handheld client's RfidCommonCoreSupportImpl.
    /// </summary>
    public interface IRfidCommonCoreSupport
    {
        string MainPath { get; }

        int G2IMPlus_WritingVariableEPCBankSize { get; }

        object SelectedProduct(string productSearchCode);

        object GetValueCustomRfidField(RfidTag rfidTag, string nameAs);

        bool TrySetValueCustomRfidField(RfidTag rfidTag, string nameAs, object value);
    }
}
