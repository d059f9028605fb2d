using System.Collections.Generic;
using MelleVia.BinaryCoding;
using MelleVia.DecodingHelpers;
using MelleVia.GS1;
using static MelleVia.GS1.Epc;
using MelleVia.ISO;
using MelleVia.ISO.DSFID;
using MelleVia.PackedObjects;
using IntArray = System.Collections.Generic.List<int>;
using LongArray = System.Collections.Generic.List<long>;
using ByteArray = System.Collections.Generic.List<byte>;
using SByteArray = System.Collections.Generic.List<sbyte>;
using ShortArray = System.Collections.Generic.List<short>;
using UIntArray = System.Collections.Generic.List<uint>;
using ULongArray = System.Collections.Generic.List<ulong>;
using UShortArray = System.Collections.Generic.List<ushort>;
using MelleVia.RfidCommands;

namespace MelleVia
{
    /// <summary>
    /// Lock action to apply. None (0) means no lock change.
    /// </summary>
    public enum LockPayload
    {
        None = 0,
        Lock = 1,
        Unlock = 2,
        Permalock = 3,
        // The handheld readers' name of a write that changes no lock (138).
        Writeable = None,
        // 074's reader's name of the same.
        NoChange = None,
        // 144's RFID3 reader's names: the write lock, the perma-lock, and its read-and-write lock, which no command of the
        // client asks for.
        WriteBlocked = Lock,
        Permanent = Permalock,
        // 014's Dorvator reader's name of the perma-lock.
        Perma = Permalock,
        Blocked = 4
    }

    /// <summary>
    /// Id of memory banks in tag memory
    /// </summary>
    public enum RfidBankId : short
    {
        /// <summary>
        /// Reserved bank in tag memory
        /// </summary>
        RESERVED = 0,

        /// <summary>
        /// EPC bank in tag memory
        /// </summary>
        EPC = 1,

        /// <summary>
        /// Serial number of RFID chip that installed in many types of tags.
        /// </summary>
        TID = 2,

        /// <summary>
        /// User bank.
        /// </summary>
        USER = 3,


        /// <summary>
        /// 255 lies outside the bank range 0..3 and marks that no memory bank is selected.
        /// </summary>
        None = 255,

        // The names the library's fields and readers also use: the reserved bank (RFU in RfidField), and the bank of
        // values that come from no tag memory (the RSSI field).
        Reserved = RESERVED,
        RFU = RESERVED,
        // The drivers' names of the banks (040, 071, 102, 106).
        Epc = EPC,
        Tid = TID,
        User = USER,
        VIRTUAL = 4,
        // The TID and USER banks as one RFID command target (ZPL ^RF memory "0").
        TIDUSER = TID,
        // The handheld client's reader names (135): the EPC/UII bank, and the values decoded from the tag id (no tag memory).
        EPCUII = EPC,
        Generic = VIRTUAL,
        // 122's BRI reader's name of the same.
        TagId = VIRTUAL,
        // 144's RFID3 reader's names: the tag id (read from the EPC bank), the user and the password (reserved) banks.
        Tag = VIRTUAL,
        UserMemory = USER,
        Password = RESERVED,
        // 055's server reader's names (its UserMemory is the one above): the banks by number, and the values from the tag id.
        ReservedMemoryBank = RESERVED,
        MemoryBank1 = EPC,
        MemoryBank2 = TID,
        OperationalDataBank = VIRTUAL,
        // 140's Android reader base's names: the values decoded from the tag id, and the EPC/UII bank.
        Unknown = VIRTUAL,
        EpcUii = EPC,
        // 014's Android readers' names: the banks' data, and no bank.
        EPCData = EPC,
        TIDData = TID,
        UserData = USER,
        Undefined = None
    }

}
