using System;
using System.Runtime.InteropServices;
using MelleVia.GS1;
using MelleVia.ISO;

namespace MelleVia
{
    /// <summary>
    /// Описание класса, представляющего ридер RFID, соединения с ним и управление
    /// присоединёнными аентннами.
    /// </summary>
    [Guid("647501E5-683A-4774-9040-13A0B2A2ABC3")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidReader
    {
        /// <summary>
        /// Compares the given address with this reader's address; DispIds 100 and up are fixed
        /// numbers that scripting clients bind to, so they must not be renumbered.
        /// </summary>
        [DispId(100)]
        bool AddressEquals(string url);

        /// <summary>
        /// Разрешить присутствующей в зоне действия ридера метке проявляться больше одного раза
        /// на одном запущенном тестированиии.
        /// </summary>
        [DispId(101)]
        bool AllowRepetitiveReads
        {
            get;
            set;
        }

        /// <summary>
        /// Инициировать соединение с ридером. Блокирует поток на время соединения.
        /// </summary>
        [DispId(102)]
        void Connect();

        /// <summary>
        /// Инициировать соединение с ридером. Блокирует поток на время соединения.
        /// </summary>
        [DispId(103)]
        void ConnectWithPassword(string userName, string password);

        /// <summary>
        /// Выключить антйнну.
        /// </summary>
        [DispId(104)]
        void DisableAntenna(int antennaId);

        /// <summary>
        /// Закрыть соединение с ридером.
        /// </summary>
        [DispId(105)]
        void Disconnect();

        /// <summary>
        /// Read-only name for showing the reader to a user.
        /// </summary>
        [DispId(106)]
        string DisplayName
        {
            get ;
        }

        /// <summary>
        /// Высвобождает ресурсы
        /// </summary>
        [DispId(107)]
        void Dispose();

        /// <summary>
        /// Включить антенну.
        /// </summary>
        [DispId(108)]
        void EnableAntenna(int antennaId);

        /// <summary>
        /// Считать и вернуть тег по его идентификатору.
        /// </summary>
        [DispId(109)]
        [ComVisible(false)]
        RfidTag FetchTag(string tagid);


        /// <summary>
        /// Считать и вернуть тег по его идентификатору.
        /// </summary>
        [DispId(110)]
        RfidTag FetchTag(string tagid, string commandId);

        /// <summary>
        /// Считать информацию о всех организованных на ридере тегах.
        /// </summary>
        [DispId(111)]
        [ComVisible(false)]
        RfidTag[] FetchTags();

        /// <summary>
        /// Считать информацию о всех организованных на ридере тегах.
        /// </summary>
        [DispId(112)]
        RfidTag[] FetchTags(string commandId);

        /// <summary>
        /// Вернуть описание параметров и возможностей RFID-ридера.
        /// </summary>
        [DispId(113)]
        RfidReaderCapabilities GetCapabilities();

        /// <summary>
        /// Уникальный идентификатор считывателя.
        /// </summary>
        [DispId(114)]
        string Id
        {
            get;
        }

        /// <summary>
        /// Проверка наличия RFID-ридера.
        /// </summary>
        [DispId(115)]
        bool IsConnected
        {
            get;
        }

        /// <summary>
        /// Указывает, что пользователь залогинился
        /// </summary>
        [DispId(116)]
        bool IsLoggedIn
        {
            get;
        }

        /// <summary>
        /// Hidden from COM, so only .NET callers can see the lookup parameters.
        /// </summary>
        [ComVisible(false)]
        [DispId(117)]
        LookupTagParams LookupTagParams
        {
            get;
        }

        /// <summary>
        /// The COM-hidden overloads let .NET callers use the short forms, while COM clients see
        /// only one LookupTags and one LookupTagsBegin.
        /// </summary>
        [ComVisible(false)]
        [DispId(118)]
        RfidTagCollection LookupTags(int readTime);

        /// <summary>
        /// The password is uint here and int in the other overloads, so a COM client never gets two
        /// signatures that differ only in signedness.
        /// </summary>
        [ComVisible(false)]
        [DispId(119)]
        [Obsolete("Использовать с интервалом и сессией")]
        RfidTagCollection LookupTags(int readTime, uint password, bool readTid, bool readUser, bool readReserved);

        [DispId(120)]
        [Obsolete("Использовать с сессией")]
        RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime);

        /// <summary>
        /// Returns a string, which presumably identifies the started lookup; results come from
        /// LookupTagsEnd or the LookupTagsEnded event.
        /// </summary>
        [ComVisible(false)]
        [DispId(121)]
        string LookupTagsBegin(int readTime);

        [ComVisible(false)]
        [DispId(122)]
        string LookupTagsBegin(int readTime, int dueTime);

        [ComVisible(false)]
        [DispId(123)]
        string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime);

        /// <summary>
        /// Session overload of LookupTagsBegin; its DispId 153 is not shared with the session
        /// overload of LookupTags.
        /// </summary>
        [DispId(153)]
        string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int session);

        /// <summary>
        /// Ends the lookup started by LookupTagsBegin and returns the tags gathered so far.
        /// </summary>
        [DispId(124)]
        RfidTagCollection LookupTagsEnd();

        [DispId(125)]
        event LookupTagsEndedEventHandler LookupTagsEnded;

        /// <summary>
        /// Lets callers avoid starting a second lookup while one is still running.
        /// </summary>
        [DispId(126)]
        bool LookupTagsInProgress { get;}

        [DispId(128)]
        RfidTag.EPCUII_BANK ReadEPC(string tagId, int accessPassword);

        [DispId(129)]
        RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword);

        [DispId(130)]
        RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword);

        [DispId(131)]
        RfidTag.TID_BANK ReadTID(string tagId, int accessPassword);

        [DispId(132)]
        RfidTagCollection ReadTIDs(int readTime, int accessPassword);

        [DispId(133)]
        RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword);

        [DispId(134)]
        RfidTagCollection ReadUSERs(int readTime, int accessPassword);

        /// <summary>
        /// Returns a decimal, so the power level actually applied can differ from the powerLevel
        /// that was asked for.
        /// </summary>
        [DispId(135)]
        decimal SetTransmitPower(int antennaId, int powerLevel);

        /// <summary>
        /// Has its own DispId, apart from LookupTagsBegin with session; a change to either must keep
        /// this pair in mind.
        /// </summary>
        [DispId(154)]
        RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int nSession);

        [DispId(136)]
        event RfidTagAppearedEventHandler TagAppeared;

        [DispId(137)]
        event RfidTagChangedEventHandler TagChanged;

        [DispId(138)]
        event RfidTagDisappearedEventHandler TagDisappeared;

        [DispId(139)]
        event RfidReadEventHandler TagRead;

        [DispId(140)]
        event RfidWriteEventHandler TagWrite;

        /// <summary>
        /// ToString is declared here so IDispatch clients can call it; otherwise it is reachable
        /// only through the .NET object.
        /// </summary>
        [DispId(141)]
        string ToString();

        [DispId(142)]
        string Url { get;}

        [DispId(143)]
        void WriteEPC(string tagId, Epc epc, int accessPassword);

        [DispId(144)]
        void WriteEPCforTID(string tagId, RfidTag.TID_BANK tid, Epc epc, int accessPassword);

        [DispId(145)]
        void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword);

        [DispId(146)]
        [ComVisible(false)]
        void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword);

        /// <summary>
        /// The flag named _lock sets this apart from the COM-hidden overload, which is the form COM
        /// clients get.
        /// </summary>
        [DispId(147)]
        void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock);

        [DispId(148)]
        void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword);

        /// <summary>
        /// Has no readTime, unlike the other begin methods.
        /// </summary>
        [DispId(149)]
        string LookupTagsBeginInfinite(int password, bool readTid, bool readUser, bool readReserved, int dueTime);

        /// <summary>
        /// The count, start tag and antenna arrive as strings and the range as two dates, so
        /// callers pass text and not numbers.
        /// </summary>
        [DispId(150)]
        RfidTagCollection GetStoredTags(string afterTagNumber, string maxTagCount, string commandId, string antennaId,
            DateTime lowDate, DateTime highDate);

        /// <summary>
        /// DispId 151 is not used in this interface.
        /// </summary>
        [DispId(152)]
        int Timeout
        {
            get;
            set;
        }
    }
}
