/*
 * Exposes one RFID tag to late-bound COM clients through IDispatch: its memory banks (EPC/UII,
 * TID, USER, RESERVED), its identifiers, the reader and antenna that saw it, and its sighting
 * counters and times. Each member carries a fixed DispId from 100 to 123, and script callers bind
 * to these numbers, so renumbering or reusing one breaks existing clients.
 */
using System.Runtime.InteropServices;
using MelleVia.GS1;
using MelleVia.ISO;

namespace MelleVia {
    [Guid("FDC47A1A-CF0C-4f59-92D6-9668F4E24D4D")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidTag {
        [DispId(100)]
        string AntennaId { get; set; }

        [DispId(101)]
        RfidCommand Command { get; set; }

        /// <summary>
        /// Decode and Encode work per memory bank: Decode takes one bank's raw data, while Encode
        /// takes a bank id and returns that bank's bytes.
        /// </summary>
        [DispId(102)]
        void Decode(RfidBankData data);

        [DispId(103)]
        byte[] Encode(RfidBankId bankId);

        [DispId(104)]
        Epc EPC { get; set; }

        [DispId(105)]
        RfidTag.EPCUII_BANK EPCUIIBANK { get; }

        /// <summary>
        /// Equals, GetHashCode and ToString are redeclared here so that these Object methods can be
        /// reached by DispId from COM.
        /// </summary>
        [DispId(106)]
        bool Equals(object obj);

        [DispId(107)]
        System.DateTime FirstTimeSeen { get; set; }

        [DispId(108)]
        int GetHashCode();

        [DispId(109)]
        int Hash { get; set; }

        [DispId(110)]
        ObjectIdentity Identity { get; set; }

        [DispId(111)]
        System.DateTime LastTimeSeen { get; set; }

        [DispId(112)]
        RfidTag.EPCUII_BANK.PC_FIELD PC { get; }

        [DispId(113)]
        int PeakRSSI { get; set; }

        [DispId(114)]
        RfidReader Reader { get; }

        [DispId(115)]
        string ReaderUrl { get; }

        [DispId(116)]
        RfidTag.RESERVED_BANK RESERVED { get; }

        [DispId(117)]
        int SeenCount { get; set; }

        [DispId(118)]
        string TagId { get; }

        [DispId(119)]
        RfidTag.TID_BANK TID { get; set; }

        [DispId(120)]
        string ToString();

        [DispId(121)]
        Uii UII { get; set; }

        [DispId(122)]
        RfidTag.USER_BANK USER { get; set; }

        [DispId(123)]
        string ServerStorageId { get; }
    }
}
