namespace Alnotor.Compact.Hardware.RFIDTools
{
    /// <summary>
    /// The banks a service reader's inventory reports (in no part; written from its users, ServiceRfidReader and the
    /// EM45 reader): the EPC alone, with the TID, with the user bank, or all three.
    /// </summary>
    public enum BankMode
    {
        Epc,
        EpcTid,
        EpcAndUser,
        EpcTidUser,
        EpcOnly = Epc
    }
}
