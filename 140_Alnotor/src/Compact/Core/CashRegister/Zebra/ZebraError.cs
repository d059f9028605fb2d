namespace Alnotor.Compact.Core.CashRegister.Zebra
{
    #region using declarations

    using Common;

    #endregion

    /// <summary>
    /// The trailing comments give each hex value in decimal, and every value fits in one byte, with
    /// 0xF8 the largest. The set is sparse: 0x0C, 0x0E, 0x36 to 0x3A, 0x3C, 0x40 to 0x7F, 0x81 to
    /// 0xF6 and 0xF9 upward have no member. A byte cast to ZebraError can therefore be an unnamed
    /// value that Enum.IsDefined rejects and that carries no SimpleDescription. OK is the only
    /// member equal to 0, which also makes it default(ZebraError). RepeatLastcommand (0x80) and the
    /// two waiting codes (0xF7, 0xF8) lie far above the rest. WaitingPrinterReady and
    /// WaitingPrinterReady2 share one description, so the text alone cannot tell them apart. Every
    /// member has an explicit value, so new members keep existing numbers only if they are given
    /// explicit values too.
    /// </summary>
    public enum ZebraError
    {
        /// <summary>
        ///     Ошибки нет.
        /// </summary>
        [SimpleDescription("There is no mistake")] OK = 0x00, // 0

        /// <summary>
        ///     Неверный id накопителя фи-
        ///     скальной памяти.
        /// </summary>
        [SimpleDescription("Invalid fiscal memory drive ID")] FMIdError = 0x01, // 1

        /// <summary>
        ///     Ошибка записи в накопитель.
        /// </summary>
        [SimpleDescription("Error writing to the fiscal memory drive")] FMWriteError = 0x02, // 2

        /// <summary>
        ///     Не установлен или не со-
        ///     ответствует заводской но-
        ///     мер ККМ.
        /// </summary>
        [SimpleDescription("The KKM serial number is not set or does not match the parameters")]
        InvalidSerialNumber = 0x03, // 3

        /// <summary>
        ///     Накопитель фискальной
        ///     памяти не пустой.
        /// </summary>
        [SimpleDescription("The fiscal memory drive is not empty")]
        FMEmpty = 0x04, // 4

        /// <summary>
        ///     Данные в накопителе
        ///     фискальной памяти раз-
        ///     рушены.
        /// </summary>
        [SimpleDescription("The data in the fiscal memory drive is destroyed")]
        FMDataCorruped = 0x05, // 5

        /// <summary>
        ///     Команда игнорируется в
        ///     принтерном режиме.
        /// </summary>
        [SimpleDescription("The command is ignored in printer mode")]
        CommandIgnoredInPrinterMode = 0x06, // 6

        /// <summary>
        ///     Не указан код оператора.
        /// </summary>
        [SimpleDescription("The operator's code is missing")]
        NoOperatorCode = 0x07, // 7

        /// <summary>
        ///     Не указан тип документа.
        /// </summary>
        [SimpleDescription("The document type is not defined")]
        DocuementTypeNotDefined = 0x08, // 8

        /// <summary>
        ///     Несоответствие заво-
        ///     дского номера ККМ.
        /// </summary>
        [SimpleDescription("Mismatch of the PFP/KKM serial number")]
        HardwareNumberInDeviceDiffersInFM = 0x09, // 9

        /// <summary>
        ///     Неверный пароль.
        /// </summary>
        [SimpleDescription("Invalid password")]
        InvalidPassword = 0x0A, // 10

        /// <summary>
        ///     Неверное время или ба-
        ///     тарейка при отключении
        ///     питания полностью
        ///     разряжена.
        /// </summary>
        [SimpleDescription("Invalid date and time")]
        InvalidDateTime = 0x0B, // 11

        /// <summary>
        ///     Данные о заводской ре-
        ///     гистрации ККМ в нако-
        ///     пителе фискальной памя-
        ///     ти разрушены.
        /// </summary>
        [SimpleDescription("The data of the factory registration of the KKM in the fiscal memory drive has been destroyed")
        ]
        HardwareRegistrationCorrupted = 0x0D, // 13

        /// <summary>
        ///     ККМ работает в нефис-
        ///     кальном режиме.
        /// </summary>
        [SimpleDescription("KKM operates in non-fiscal mode")]
        NotFiscalMode = 0x0F, // 15

        /// <summary>
        ///     Данные фискализации в
        ///     накопителе фискальной
        ///     памяти разрушены.
        /// </summary>
        [SimpleDescription("The fiscalization data in the fiscal memory drive has been destroyed")]
        FiscalizationRecordCorrupted = 0x10, // 16

        /// <summary>
        ///     Переполнение возможного
        ///     количества перерегистра-
        ///     ций ККМ.
        /// </summary>
        [SimpleDescription("KKM re-registrations have been exhausted")]
        ReficalizationOverflow = 0x11, // 17

        /// <summary>
        ///     Данные о перерегистрации
        ///     ККМ в накопителе фиска-
        ///     льной памяти разрушены.
        /// </summary>
        [SimpleDescription("The re-registration data in the fiscal memory drive has been destroyed")]
        RefiscalizationDataCorrupted = 0x12, // 18

        /// <summary>
        ///     Смена открыта.
        /// </summary>
        [SimpleDescription("The shift is open")]
        ShiftIsOpened = 0x13, // 19

        /// <summary>
        ///     Смена не открыта.
        /// </summary>
        [SimpleDescription("The shift was not open")]
        ShiftIsClosed = 0x14, // 20

        /// <summary>
        ///     Слишком много позиций в
        ///     документе.
        /// </summary>
        [SimpleDescription("There are too many items in the receipt")]
        ToMuchWaresInReceipt = 0x15, // 21

        /// <summary>
        ///     Данные о закрытии смены
        ///     в накопителе фискальной
        ///     памяти разрушены.
        /// </summary>
        [SimpleDescription("The shift closing data in the fiscal memory drive has been destroyed")]
        ShiftCloseDataCorrupted = 0x16, // 22

        /// <summary>
        ///     Неверный формат доку-
        ///     мента.
        /// </summary>
        [SimpleDescription("Invalid document format")]
        InvalidDocumentFormat = 0x17, // 23

        /// <summary>
        ///     Переписывание текста
        ///     документа.
        /// </summary>
        [SimpleDescription("Overwriting the document text")]
        DocumentTextRewritten = 0x18, // 24

        /// <summary>
        ///     Слишком много параметров
        ///     документа.
        /// </summary>
        [SimpleDescription("There are too many document parameters")]
        TooManyDocumentParameters = 0x19, // 25

        /// <summary>
        ///     Неверный параметр доку-
        ///     мента.
        /// </summary>
        [SimpleDescription("Invalid document parameter")]
        InvalidDocumentParameter = 0x1A, // 26

        /// <summary>
        ///     Неверное значение пара-
        ///     метра документа.
        /// </summary>
        [SimpleDescription("Invalid document parameter value")]
        InvalidDocumentParameterValue = 0x1B, // 27

        /// <summary>
        ///     Описание несуществую-
        ///     щего объекта.
        /// </summary>
        [SimpleDescription("Description of a non-existent object")]
        DefiningAbsentObject = 0x1C, // 28

        /// <summary>
        ///     Не закончен документ.
        /// </summary>
        [SimpleDescription("The document was not completed")]
        DocumentWasNotFinished = 0x1D, // 29

        /// <summary>
        ///     Не завершено описание
        ///     товара или операции.
        /// </summary>
        [SimpleDescription("The description of the product or operation is incomplete")]
        WareOrOperationIsNotComplete = 0x1E, // 30

        /// <summary>
        ///     Несоответствие контроль-
        ///     ной суммы пакета.
        /// </summary>
        [SimpleDescription("Package checksum mismatch")]
        PacketCheckSumError = 0x1F, // 31

        /// <summary>
        ///     Принтер не готов.
        /// </summary>
        [SimpleDescription("The printer is not ready")]
        PrinterIsNotReady = 0x20, // 32

        /// <summary>
        ///     Вложенные прерывания.
        /// </summary>
        [SimpleDescription("Nested interrupts")]
        InternalExceptions = 0x21, // 33

        /// <summary>
        ///     Неверный байт подтвер-
        ///     ждения приёма данных.
        /// </summary>
        [SimpleDescription("Invalid data acceptance confirmation byte")]
        InvalidACKByte = 0x22, // 34

        /// <summary>
        ///     Переполнение накопителя
        ///     фискальной памяти.
        /// </summary>
        [SimpleDescription("Overflow of the fiscal memory drive")]
        FMOverflow = 0x23, // 35

        /// <summary>
        ///     Неизвестная команда.
        /// </summary>
        [SimpleDescription("Unknown command")]
        UnknownCommand = 0x24, // 36

        /// <summary>
        ///     Несоответствие контроль-
        ///     ной суммы оперативной
        ///     памяти.
        /// </summary>
        [SimpleDescription("RAM checksum mismatch")]
        RAMCheckSumError = 0x25, // 37

        /// <summary>
        ///     Несоответствие контроль-
        ///     ной суммы накопителя
        ///     фискальной памяти.
        /// </summary>
        [SimpleDescription("Mismatch of the checksum of the fiscal memory drive")]
        FMCheckSumError = 0x26, // 38

        /// <summary>
        ///     Неисправность порта дан-
        ///     ных.
        /// </summary>
        [SimpleDescription("The data port is faulty")]
        DataPortCorrupted = 0x27, // 39

        /// <summary>
        ///     Неверный порядок рекви-
        ///     зитов чека.
        /// </summary>
        [SimpleDescription("Invalid order of the receipt details")]
        InvalidDocumentNotesOrder = 0x28, // 40

        /// <summary>
        ///     Обнулены координаты для
        ///     обязательных реквизитов.
        /// </summary>
        [SimpleDescription("Zero coordinates for the required props")]
        ZeroCoordinatesOfRequiredNote = 0x29, // 41

        /// <summary>
        ///     Неверная длина запроса.
        /// </summary>
        [SimpleDescription("Invalid request length")]
        InvalidRequestLength = 0x2A, // 42

        /// <summary>
        ///     Разрядность числа боль-
        ///     ше допустимой.
        /// </summary>
        [SimpleDescription("The bit depth of the number is greater than the allowed one")]
        NumberBitLengthGreaterAllowed = 0x2B, // 43

        /// <summary>
        ///     Переполнение.
        /// </summary>
        [SimpleDescription("Overflow")]
        Overflow = 0x2C, // 44

        /// <summary>
        ///     Нет числа.
        /// </summary>
        [SimpleDescription("There is no number")]
        NoNumber = 0x2D, // 45

        /// <summary>
        ///     Нет ответа.
        /// </summary>
        [SimpleDescription("There is no answer")]
        NoAnswer = 0x2E, // 46

        /// <summary>
        ///     Ошибка передачи.
        /// </summary>
        [SimpleDescription("Transmission error")]
        TransmitError = 0x2F, // 47

        /// <summary>
        ///     Переполнение при мате-
        ///     матической операции.
        /// </summary>
        [SimpleDescription("Mathematical overflow")]
        MathOverflow = 0x30, // 48

        /// <summary>
        ///     Нет бумаги.
        /// </summary>
        [SimpleDescription("There is no paper")]
        NoPaper = 0x31, // 49

        /// <summary>
        ///     ККМ не готова.
        /// </summary>
        [SimpleDescription("KKM is not ready")]
        DeviceNotReady = 0x32, // 50

        /// <summary>
        ///     Сбой памяти.
        /// </summary>
        [SimpleDescription("Memory failure")]
        RAMError = 0x33, // 51

        /// <summary>
        ///     Принтер выключен.
        /// </summary>
        [SimpleDescription("The printer is turned off")]
        PrinterDisabled = 0x34, // 52

        /// <summary>
        ///     Недостаточно памяти.
        /// </summary>
        [SimpleDescription("Not enough memory")]
        RAMLow = 0x35, // 53

        /// <summary>
        ///     Превышено время ожидания
        ///     готовности принтера.
        /// </summary>
        [SimpleDescription("The waiting time for the printer to be ready has been exceeded")]
        PrinterReadyWaitTimeout = 0x3B, // 59

        /// <summary>
        ///     Ошибка ЭКЛЗ.
        /// </summary>
        [SimpleDescription("ECCLES error")]
        EKLZError = 0x3D, // 61

        /// <summary>
        ///     Неверное состояние ЭКЛЗ.
        /// </summary>
        [SimpleDescription("Invalid ECCLES condition")]
        EKLZInvalidState = 0x3E, // 62

        /// <summary>
        ///     Данные приняты в ЭКЛЗ и ОП,
        ///     но при этом возникли проблемы печати документа при завер-
        ///     шении чека.
        /// </summary>
        [SimpleDescription(
            "The data is taken into account in ECLS and OP, but there were problems printing the document when completing the receipt")
        ]
        ErrorPrintingAcceptedData = 0x3F, // 63

        /// <summary>
        ///     Повторить последнюю команду.
        /// </summary>
        [SimpleDescription("Repeat the last command")]
        RepeatLastcommand = 0x80, // 128

        /// <summary>
        ///     ФР ждет готовности принтера.
        /// </summary>
        [SimpleDescription("FR is waiting for the printer to be ready")]
        WaitingPrinterReady = 0xF7, // 247

        /// <summary>
        ///     ФР ждет готовности принтера.
        /// </summary>
        [SimpleDescription("FR is waiting for the printer to be ready")]
        WaitingPrinterReady2 = 0xF8 // 248
    }
}
