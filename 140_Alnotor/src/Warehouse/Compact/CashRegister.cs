/*
 * Provides the base class for cash register drivers. Subclasses implement the device commands,
 * while this class keeps the last error, the type of the open document, the operator and admin
 * passwords, and the connection stream. Callers open a document through OpenCheckBase, add items
 * through the position wrappers and finish with CloseCheckBase, so the recorded document type
 * decides whether format 1.05 position attributes apply. Admin operations swap the admin password
 * in and restore the operator password afterwards. Static helpers convert numbers to and from BCD,
 * hex text and TLV nodes. The LoadCashRegisterDll overloads resolve settings and a device view,
 * create a web, built-in or Bluetooth register, and return it only if CheckDevice succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact.FiscalDataObjects;

using Alnotor.Compact;
using Alnotor.DataCollection;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    [Intellisense (true, ContextInfo = ContextInfo.Workflow)]
    public abstract class CashRegister : IDisposable
    {
        #region const SLIP
        protected const string RECEIPT_OBJECT_NAME = "Receipt";
        protected const string XZREPORT_OBJECT_NAME = "Report";
        protected const string SHIFT_TOTAL_REPORT_OBJECT_NAME = "ShiftReport";
        protected const string MONEY_INFO_OBJECT_NAME = "MoneyInfo";
        protected const string STRING_OBJECT_NAME = "StringValue";
        protected const string STRING_ALIGN_OBJECT_NAME = "StringAlign";
        #endregion

        /// <summary>
        /// Document kinds passed to OpenCheckBase and stored in _openCheckType.
        /// IsCorrectionDocument treats only CorrectionSale and CorrectionBuy as corrections, and a
        /// correction switches format 1.05 position attributes off.
        /// </summary>
        public enum DocType : long
        {
            Sale,
            Buy,
            Reversal,
            Deposit,
            Payout,
            RefundSale,
            RefundBuy,
            CorrectionSale,
            CorrectionBuy,
        }

        private const int LAST_ERROR_NO_PAPER = 255;

        /// <summary>
        /// Read-only text form of _FFDVersion, produced by FfdVersionToString. With the default
        /// value 1 it reads "1.0".
        /// </summary>
        public string FfdVersion
        { 
            get
            {
                return FfdVersionToString();
            }
       }

        /// <summary>
        /// Last error code, read through GetLastError, GetLastErrorCode and GetLastErrorMessage.
        /// ResetError and the SetLastError overloads always write it together with
        /// _lastExtErrorDescription.
        /// </summary>
        protected CashRegisterError _lastError;
        /// <summary>
        /// Optional device-specific text. When it is not empty, GetLastErrorMessage returns it
        /// instead of the description of _lastError.
        /// </summary>
        protected string _lastExtErrorDescription;

        /// <summary>
        /// Поток подключения к кассовому аппарату.
        /// Приложение пользователя создает его и подбрасывает нам.
        /// </summary>
        public Stream stream;
        /// <summary>
        /// Device the stream belongs to. CreateBluetoothCashRegister sets it to the Bluetooth
        /// device when a stream is needed, and SetStreamDevice can set any other object.
        /// </summary>
        public object streamDevice;

        /// <summary>
        /// STX - байт начала блока
        /// </summary>
        public const byte STX = 0x02;

        /// <summary>
        /// ETX - байт конца блока
        /// </summary>
        public const byte ETX = 0x03;

        /// <summary>
        /// EOT - байт конца передачи
        /// </summary>
        public const byte EOT = 0x04;

        /// <summary>
        /// ENQ - байт запроса
        /// </summary>
        public const byte ENQ = 0x05;

        /// <summary>
        /// ACK - байт подтверждения
        /// </summary>
        public const byte ACK = 0x06;

        /// <summary>
        /// DLE - байт разрыва обмена
        /// </summary>
        public const byte DLE = 0x10;

        /// <summary>
        /// NAC - байт отрицания
        /// </summary>
        public const byte NAC = 0x15;

#region Пароли
        private byte[] _bPassword;

        /// <summary>
        /// Пароль кассира
        /// </summary>
        public virtual byte[] bPassword
        {
            get { return _bPassword; }
            set { _bPassword = value; }
        }

        /// <summary>
        /// Numeric password written by the Password setter; the admin methods replace it for one
        /// call and then put the old value back.
        /// </summary>
        private int _nPassword;

        /// <summary>
        /// Пароль оператора
        /// </summary>
        public virtual int nPassword
        {
            get { return _nPassword; }
            set { _nPassword = value; }
        }

        /// <summary>
        /// Filled by the admin methods with the parsed admin password before they run the admin
        /// command; it is not reset afterwards.
        /// </summary>
        private int _nAdminPassword;

        /// <summary>
        /// Пароль администратора
        /// </summary>
        public virtual int nAdminPassword
        {
            get { return _nAdminPassword; }
            set { _nAdminPassword = value; }
        }
#endregion

#region Параметры версии контрольной ленты 18 и выше

        // Установленные количества строчек клише
        public byte TaxGroup1; // Строки клише 17 таблицы
        public byte TaxGroup2; // Строки клише 18 таблицы
        public byte TaxGroup3; // Строки клише 19 таблицы
        public byte TaxGroup4; // Строки клише 20 таблицы

#endregion

        /// <summary>
        /// Set through SetConnectionString; the Bluetooth creation path stores the device address
        /// string here.
        /// </summary>
        protected string _connectionString;

        public abstract int CharLineWidth { get; }

        public abstract bool RestoreClisheStringsCount();

        public abstract bool SetClisheStringsCount(byte count);

        public abstract bool PrintOFDStatus();

        public abstract bool GetLastReceiptInfo(FiscalDataObjects.Receipt result);

        public abstract bool GetXReportData(FiscalDataObjects.ZXReport result);

        public abstract bool PrintDocumentByNumber(long number);

        public abstract bool GetLastDocumentNumber(out long documentNumber);

        public abstract bool GetOFDStatus(CROFDStatus status);

        public abstract bool GetCommonStatus(CRCommonStatus status);

        public abstract bool PrintTotalCalcStatusReciept();

        public abstract bool WritePayAgentProps(CRPayAgentProps props);

        public abstract bool WritePayBankAgentProps(CRPayBankAgentProps props);

        public abstract bool WriteCorrectionReceiptParams(CRCorrectionReceiptParams p);

        public abstract bool XReport();

        public abstract bool OpenShift();

        protected abstract bool OpenCheck(OpenCheckParameters openCheckParameters);

        public abstract bool SetParams(ICashRegister icr);

        public abstract ZReport GetZReport();

        /// <summary>
        /// Pin passed to BluetoothDevice.Connect when a Bluetooth register is created; null by
        /// default.
        /// </summary>
        public virtual string SuggestedBluetoothPin
        {
            get { return null; }
        }

        /// <summary>
        /// When false, CreateBluetoothCashRegister does not open a Bluetooth stream and leaves
        /// stream unset.
        /// </summary>
        public virtual bool NeedStreamConnect
        {
            get { return true; }
        }

        public virtual void SetDirectUserName(string userName)
        {
            _directUserName = userName;
        }

        /// <summary>
        /// Write-only. A numeric string such as "1234" goes straight into nPassword. Any other
        /// string has its ASCII bytes stored in bPassword, and the first four bytes are packed high
        /// byte first, so "ABCD" becomes 0x41424344. A string shorter than four characters, or
        /// null, ends in the outer catch and yields 0.
        /// </summary>
        public string Password
        {
            set
            {
                try
                {
                    try
                    {
                        this.nPassword = Int32.Parse(value);
                    }
                    catch (Exception)
                    {
                        bPassword = System.Text.Encoding.ASCII.GetBytes(value);
                        this.nPassword = (bPassword[0] << 24) | (bPassword[1] << 16) | (bPassword[2] << 8) | bPassword[3];
                    }
                }
                catch
                {
                    this.nPassword = 0;
                }
            }
        }
        /// <summary>
        /// Set only after a full successful run of InitializeAdminDependedParams; after that, later
        /// calls return true at once.
        /// </summary>
        private bool _paramsInitialized = false;

        /// <summary>
        /// Written by SetDirectUserName and exposed by DirectUserName.
        /// </summary>
        private string _directUserName;
        /// <summary>
        /// Localized prompt given only when the last error is NoPaper, the same condition
        /// ErrorCanShowContinueMessage tests; otherwise an empty string.
        /// </summary>
        public virtual string LastErrorCanShowMessageText
        {
            get { 
                if (_lastError == CashRegisterError.NoPaper)
                {
                    return LR.Get("There is no paper in the CMC!\nInsert a new one and click OK\nOr click Cancel to return");
                }
                return "";
            }
        }

        /// <summary>
        /// Caption paired with LastErrorCanShowMessageText; it is non-empty under the same NoPaper
        /// condition.
        /// </summary>
        public virtual string LastErrorCanShowCaptionText
        {
            get
            {
                if (_lastError == CashRegisterError.NoPaper)
                {
                    return LR.Get("No paper required");
                }
                return "";
            }
        }

        /// <summary>
        /// Format version code. FfdVersionToString maps 1, 2 and 3 to "1.0", "1.05" and "1.1".
        /// NeedSet_Ffd105_ForPosition turns position attributes on for 2 and above.
        /// </summary>
        protected int _FFDVersion = 1;

        public string DirectUserName
        {
            get { return _directUserName;  }
        }

        [Intellisense (false)]
        public CashRegister()
        { }

        /// <summary>
        /// The default accepts any firmware and returns the default DateTime value in dt.
        /// </summary>
        public virtual bool CheckFirmware(out DateTime dt)
        {
            dt = new DateTime();
            return true;
        }

        /// <summary>
        /// Проверяет - можно ли применить переданные настройки к негистратору. Если да - надо вызывать SetParams, если нет - возвращать false.
        /// </summary>
        public virtual bool IsAllowSettings(ICashRegister crSettings)
        {
            // No settings object means the settings are not allowed.
            if (crSettings == null) return false;

            // Keep only the part after the last dot, so Ns.Settings.Foo becomes Foo. A name
            // without a dot is kept whole because LastIndexOf returns -1.
            string targetTypeName = crSettings.GetType().FullName;

            targetTypeName = targetTypeName.Substring(targetTypeName.LastIndexOf('.') + 1);

            // Allowed if that short name appears anywhere in this register's full type name, so a
            // settings type named Foo accepts a register named Ns.FooRegister.
            if (this.GetType().FullName.IndexOf(targetTypeName) >= 0) return true;

            return false;
        }


        public virtual CashRegisterError GetLastError()
        {
            return _lastError;
        }

        public virtual int GetLastErrorCode()
        {
            return (int)_lastError;
        }

        public virtual string GetLastErrorMessage()
        {
            // Extended text set through the two-argument SetLastError takes precedence over the
            // generic description of the error code.
            if (!String.IsNullOrEmpty(_lastExtErrorDescription))
                return _lastExtErrorDescription;


            return _lastError.GetErrorDescription();
        }

        public virtual void SetConnectionString(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Сброс документа администратором от имени другого пользователя
        /// </summary>
        /// <param name="adminPass"></param>
        public void CancelCheckAdmin(string adminPass)
        {
            // Remember the operator password. The Password setter below overwrites nPassword, and
            // the finally block restores it even if CancelCheck throws.
            int nOldPassword = this.nPassword;
            Password = adminPass;
            try
            {
                // While CancelCheck runs, the admin password sits in both nPassword and
                // nAdminPassword.
                nAdminPassword = this.nPassword;
                CancelCheck();
            }
            finally
            {
                this.nPassword = nOldPassword;
            }
        }

        /// <summary>
        /// Закрытие смены администратором <b>от имени другого пользователя</b>
        /// </summary>
        public void CloseShiftAdmin(string adminPass)
        {
            // Same password swap as CancelCheckAdmin, placed around CloseShift.
            int nOldPassword = this.nPassword;
            Password = adminPass;
            try
            {
                nAdminPassword = this.nPassword;
                this.CloseShift();
            }
            finally
            {
                this.nPassword = nOldPassword;
            }
        }

        /// <summary>
        /// Один раз присвоение параметров зависящих от пароля кассира/администратора
        /// </summary>
        /// <param name="settings">Параметры СККО</param>
        /// <param name="adminPass">Пароль администратора</param>
        /// <returns></returns>
        public bool InitializeAdminDependedParams(ICashRegister settings, String adminPass)
        {
            // Initialization succeeds at most once per instance. A failed run leaves the flag
            // false, so the next call tries again.
            if (_paramsInitialized) return true;

            int nOldPassword = this.nPassword;
            Password = adminPass;
            try
            {
                nAdminPassword = this.nPassword;

                // Any open document is cancelled first; a failure here does not stop
                // initialization.
                if (!CancelCheck())
                {
                    // до этого наверное был открыт документ другим пользователем
                    CashRegisterError lastError = this.GetLastError();
                    String lastErrorMessage = GetLastErrorMessage();
                }

                // The order is device-specific setup first, then SetParams with the settings. If
                // either returns false the method returns without setting _paramsInitialized, but
                // the finally block still restores the operator password.
                if (!InitializeAdminDependedParamsInt()) return false;
                if (!SetParams(settings)) return false;
                _paramsInitialized = true;
            }
            finally
            {
                this.nPassword = nOldPassword;
            }
            return true;
        }

        /// <summary>
        /// Called by InitializeAdminDependedParams while the admin password is in nPassword and
        /// nAdminPassword.
        /// </summary>
        protected abstract bool InitializeAdminDependedParamsInt();

        /// <summary>
        /// Можно ли по условиям отмены ошибки после ошибки показать сообщение ContinuePrint и нажать OK.
        /// </summary>
        public virtual bool ErrorCanShowContinueMessage()
        {
            return this._lastError == CashRegisterError.NoPaper;
        }

        /// <summary>
        /// Установка подключения к кассовому аппарату (для подключения к эмулятору)
        /// </summary>
        public virtual void SetStreamDevice(object device)
        {
            this.streamDevice = device;
        }

        /// <summary>
        /// Перекрываемая функция обновления подключения к кассовому устройству
        /// </summary>
        public virtual void RefreshConnection()
        {}

        /// <summary>
        /// Установка подключения к кассовому аппарату
        /// </summary>
        public virtual void SetStream(Stream stream)
        {
            this.stream = stream;
        }

        public virtual void PrintMultiString(string multiString)
        {
            // Order matters: CRLF is replaced first, so a Windows line break becomes one line
            // rather than two; LFCR and then lone CR follow. For example, "a\r\nb\rc" prints "a",
            // "b" and "c".
            multiString = multiString.Replace("\r\n", "\n");
            multiString = multiString.Replace("\n\r", "\n");
            multiString = multiString.Replace("\r", "\n");
            // Every segment goes to PrintString, empty ones included, so a trailing newline or an
            // empty input prints an empty line.
            foreach(string str in multiString.Split(new char[] { '\n' }))
                PrintString(str);
        }

        public virtual bool PrintSimpleFormatString(LabelTemplateSimpleFormatString str)
        {
            StringBuilder sb = new StringBuilder();
            // Only each node's Data is joined, and the result is printed as one string through
            // PrintString.
            foreach (LabelTemplateSimpleFormatNode node in str)
                sb.Append(node.Data);
            return PrintString(sb.ToString());
        }

        public virtual bool PrintSimpleFormatStrings(IEnumerable<LabelTemplateSimpleFormatString> st)
        {
            // Stops at the first string that fails and returns false; an empty sequence returns
            // true.
            foreach (var str in st)
                if (!PrintSimpleFormatString(str))
                    return false;
            return true;
        }

        // Printing a receipt through a label template, which the web registers call (ATOL Online's PrintDocumentByNumber),
        // is in no part: written from that caller as a register leaves what it does not do.
        protected bool PrintReceiptTemplate(string templateFileName, Receipt receipt)
        {
            throw new NotImplementedException();
        }

        public virtual void Dispose()
        {
            // Closes the stream and then drops it. ReleaseConnectionStream only drops the
            // reference and does not close it.
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        public virtual void ReleaseConnectionStream()
        {
            stream = null;
        }
        
        /// <summary>
        /// Открытия документа
        /// </summary>
        /// <param name="docType">тип документа</param>
        /// <param name="doNotPrintOnPaper">Не печатать на бумаге</param>
        /// <param name="buyerAddress">Адрес покупателя</param>
        /// <returns></returns>
        public bool OpenCheckBase(DocType docType, bool doNotPrintOnPaper, string buyerAddress)
        {
            // Record the document type before opening, so position calls can tell whether a
            // correction is open. The type stays recorded even when opening fails and is cleared
            // only by CloseCheckBase.
            _openCheckType = docType;

            return OpenCheckOld(docType, doNotPrintOnPaper, buyerAddress);
        }

        /// <summary>
        /// Type of the document opened through OpenCheckBase. It is null before any opening and
        /// after CloseCheckBase, and IsCorrection reads it.
        /// </summary>
        protected Nullable<DocType> _openCheckType;

        public bool OpenCheckBase(OpenCheckParameters openCheckParameters)
        {
            _openCheckType = openCheckParameters.DocType;
            return OpenCheck(openCheckParameters);
        }

        private bool OpenCheckOld(DocType docType, bool doNotPrintOnPaper, string buyerAddress)
        {
            // Wraps the three older arguments into OpenCheckParameters and leaves the other
            // properties at their defaults.
            OpenCheckParameters openCheckParameters = new OpenCheckParameters();
            openCheckParameters.DocType = docType;
            openCheckParameters.DontPrintOnPaper = doNotPrintOnPaper;
            openCheckParameters.BuyerAddress = buyerAddress;
            return OpenCheck(openCheckParameters);
        }

        /// <summary>
        /// Signature shared by Sale, Purchase, RefundSale and RefundPurchase, so PositionAction can
        /// run the same checks in front of each of them.
        /// </summary>
        private delegate bool AddPosition(CashRegPositionArgs args);

        public bool SalePosition(CashRegPositionArgs args)
        {
            return PositionAction(args, Sale);
        }

        private bool PositionAction(CashRegPositionArgs args, AddPosition addCheckPosition)
        {
            // A null argument sets ArgumentFfdNull and returns false without reaching the device.
            if (args == null)
            {
                SetLastError(CashRegisterError.ArgumentFfdNull);
                return false;
            }
            NeedSet_Ffd105_ForPosition();
            return addCheckPosition(args);
        }

        /// <summary>
        /// Нужно ли для позиции передавать реквизиты ФФД 1.05 и выше
        /// </summary>
        protected bool NeedSet_Ffd105_ForPosition()
        {
            // True only outside a correction document and at format code 2 or higher. For example,
            // _FFDVersion 2 with a Sale document gives true, while CorrectionSale gives false.
            return !IsCorrection() && _FFDVersion >= 2;
        }

        private bool IsCorrection()
        {
            // No recorded document type counts as not a correction.
            if (!_openCheckType.HasValue) return false;
            return IsCorrectionDocument(_openCheckType.Value);
        }

        public bool PurchasePosition(CashRegPositionArgs args)
        {
            return PositionAction(args, Purchase);
        }

        public bool RefundSalePosition(CashRegPositionArgs args)
        {
            return PositionAction(args, RefundSale);
        }

        public bool RefundPurchasePosition(CashRegPositionArgs args)
        {
            return PositionAction(args, RefundPurchase);
        }

        public bool CloseCheckBase(string strText, double dblCash, double dblSum, double bankPaymentSumm,
                double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount,
                byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
        {
            // Clear the recorded type before closing, whether or not CloseCheck succeeds.
            _openCheckType = null;
            return CloseCheck(strText, dblCash, dblSum, bankPaymentSumm, dblPayment2, dblPayment3, dblPayment4,
                dblDiscount, bSection, dblPrepayment, dblCredit, dblAnotherSum);
        }

        /// <summary>
        /// Закрытие смены
        /// </summary>
        public bool CloseShift()
        {
            // Public entry to CloseShiftInt; CloseShiftAdmin and VerifyShiftNotExpired also go
            // through it.
            return CloseShiftInt();
        }

        /// <summary>
        /// Name of the field that InnCashier reads from the current user.
        /// </summary>
        private const string FIELD_INN_CASHIER = "InnCashier";

        /// <summary>
        /// Печать позиции в чеке
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected abstract bool Sale(CashRegPositionArgs args);

        /// <summary>
        /// In this class it is reached through PurchasePosition, after PositionAction's null check.
        /// </summary>
        protected abstract bool Purchase(CashRegPositionArgs args);

        /// <summary>
        /// In this class it is reached through RefundSalePosition, after PositionAction's null
        /// check.
        /// </summary>
        protected abstract bool RefundSale(CashRegPositionArgs args);

        /// <summary>
        /// In this class it is reached through RefundPurchasePosition, after PositionAction's null
        /// check.
        /// </summary>
        protected abstract bool RefundPurchase(CashRegPositionArgs args);
        
        public abstract bool Reversal(string strText, double dblPrice, 
            double dblQuantity, byte bSection, CRTaxRate taxRate);

        /// <summary>
        /// In this class it is reached through CloseCheckBase, which has already cleared
        /// _openCheckType.
        /// </summary>
        protected abstract bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm,
                double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount,
                byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum);

        protected abstract bool CloseShiftInt();

        public abstract bool Beep();
        
        public abstract bool PrintString(string strText);

        public abstract bool PrintString(string strText, bool fCenter);
        
        /// <summary>
        /// Проверяет подключен ли и включен ли ККМ
        /// </summary>
        public abstract bool CheckDevice();

        /// <summary>
        /// Возвращает состояние ККМ
        /// </summary>
        /// <returns>
        /// 0 - неизвестное состояние
        /// 1 - смена открыта
        /// 2 - смена закрыта
        /// 3 - смена открыта более 24 часов
        /// 4 - открыт чек</returns>
        public abstract ShiftMode GetState();

        public enum ShiftMode : long
        {
            Unknown = 0,
            OpenedShift = 1,
            ClosedShift = 2,
            OpenedShift24 = 3,
            OpenedCheck = 4
        }

        /// <summary>
        /// Raw table access by table, row and field. WriteTableSessionByteValue uses WriteTable to
        /// write a one-byte value.
        /// </summary>
        public abstract bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer);

        public abstract bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue);
        
        public abstract bool GetTableStruct(byte bTable, out byte[] bAnswer);

        public abstract bool GetFieldStruct(byte bTable, short sRow, byte bField, out byte[] bAnswer);

        /// <summary>
        /// Внесение
        /// </summary>
        /// <param name="dblSum">Сумма</param>
        public abstract bool Deposit(double dblSum);

        /// <summary>
        /// Выплата
        /// </summary>
        /// <param name="dblSum">Сумма</param>
        public abstract bool Payout(double dblSum);

        public abstract bool GetDateTime(out DateTime dateTime);

        public abstract bool SetTime(DateTime dateTime);
        
        public abstract bool SetDate (DateTime dateTime);
        
        public abstract bool CancelCheck();

        public abstract bool ContinuePrint();

        /// <summary>
        /// Печатает информацию по смене 
        /// </summary>
        /// <returns></returns>
        public abstract bool PrintShiftTotal(short sShift);

        /// <summary>
        /// Печать отчетов по датам
        /// </summary>
        /// <param name="dateFrom">Начальная дата</param>
        /// <param name="dateTo">Конечная дата</param>
        /// <param name="fFullReport">Печать полного отчета</param>
        /// <param name="fByShift">смена 0-Нет, 1-Да</param>
        public abstract bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift);
        
        /// <summary>
        /// Печать полного отчета по сменам
        /// </summary>
        /// <param name="sShiftFrom">Начальная смена</param>
        /// <param name="sShiftTo">Конечная смена</param>
        /// <param name="fFullReport">Печать полного отчета</param>
        /// <param name="fByShift">смена 0-Нет, 1-Да</param>
        public abstract bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift);

        /// <summary>
        /// Clears both the code and the extended text. The text becomes an empty string rather than
        /// null, which GetLastErrorMessage treats as absent.
        /// </summary>
        protected void ResetError()
        {
            _lastError = CashRegisterError.OK;
            _lastExtErrorDescription = "";
        }

        /// <summary>
        /// Also wipes any earlier extended text, so an old description is never reported with the
        /// new code.
        /// </summary>
        protected void SetLastError(CashRegisterError errorCode)
        {
            _lastError = errorCode;
            _lastExtErrorDescription = "";
        }

        protected void SetLastError(CashRegisterError errorCode, string extErrorDescription)
        {
            _lastError = errorCode;
            _lastExtErrorDescription = extErrorDescription;
        }

        /// <summary>
        /// Кладет в массив код BCD длиной len байт (всего 2*len знака), старшим байтом вперед.
        /// </summary>
        public static void AddBCDToList(IList<byte> arr, long bcd, int len)
        {
            // Writes the low len bytes of bcd, high byte first; for example, bcd 0x1234 with len 3
            // adds 00 12 34. No conversion happens here, so pass a value from LongToBCD. Bytes
            // above len are dropped.
            for (int i = 0; i < len; i++)
            {
                var val = (byte)(bcd >> ((len - 1 - i) * 8));
                arr.Add(val);
            }
        }

        public static long GetBCDValueFromBuffer(IList<byte> data)
        {
            return GetBCDValueFromBuffer(data.ToArray());
        }
        /// <summary>
        /// Null or empty input yields 0.
        /// </summary>
        public static long GetBCDValueFromBuffer(byte[] data)
        {
            if (data == null || data.Length == 0)
                return 0;
            return GetBCDValueFromBuffer(data, 0, data.Length);
        }
        public static long GetBCDValueFromBuffer(byte[] data, int pos, int length)
        {
            if (data == null || data.Length == 0)
                return 0;
            // Each byte supplies two decimal digits, high nibble first, so {0x12, 0x34} builds 1,
            // 12, 123 and then 1234. The bytes read run from data[pos] to data[pos+length-1].
            long val = 0;
            // Число 99999999 (00 00 00 99 99 99 99)
            for (int j = 0; j < length; j++)
            {
                byte b = data[pos + j];
                val *= 10;
                val += ((long)(b >> 4));
                val *= 10;
                val += ((long)(b & 0x0f));
            }
            return val;
        }

        /// <summary>
        /// Кладет любое число до 10 знаков в BCD-код, с учетом что он сразу будет << на 8 при pack'е.
        /// </summary>
        public static long LongToBCD(long number)
        {
            // Accepts 0 through 9999999999; anything else throws ArgumentException.
            if (number < 0 || number > 9999999999L) throw new ArgumentException("number");
            long ret = 0;
            for (int i = 0; i < 16; i++)
            {
                // Each decimal digit fills the next 4-bit nibble from the bottom, so 1234 becomes
                // 0x1234. The loop stops when the number runs out, so 0 gives 0.
                ret |= (number % 10) << (i * 4);
                number /= 10;
                if (number == 0) break;
            }
            return ret;
        }

        /// <summary>
        ///  Преобразует BCD-код в число <see cref="long"/>
        /// </summary>
        public static long BCDToLong(long bcd)
        {
            long ret = 0;
            long mul = 1;
            for (int i = 0; i < 16; i++)
            {
                // Inverse of LongToBCD. Nibbles are read from the bottom with weights 1, 10, 100
                // and so on, so 0x1234 gives 4 + 30 + 200 + 1000 = 1234. The loop stops once no
                // set nibbles remain.
                ret += (bcd & 0xf) * mul;
                bcd >>= 4;
                mul *= 10;
                if (bcd == 0) break;
            }
            return ret;
        }

        /// <summary>
        /// Преобразует строку в последовательность байт. Разбивает по 2 символа,
        /// считает каждый за 16-е значение байта.
        /// Н-р "C0AFDE" превратится в массив из 3 байт {0xC0, 0xAF, 0xDE}
        /// </summary>
        /// <returns></returns>
        public static byte[] StringToByteArray(string str)
        {
            List<byte> ret = new List<byte>();
            // Walks the string two characters at a time, so a final odd character is ignored and
            // "C0A" gives {0xC0}. A pair that is not hex makes Convert.ToByte throw
            // FormatException.
            for (int i = 0; i < str.Length - 1; i += 2)
                ret.Add(Convert.ToByte(str.Substring(i, 2), 16));
            return ret.ToArray();
        }

        /// <summary>
        /// Преобразует массив байт в строку
        /// </summary>
        /// <returns></returns>
        public static string ByteArrayToString(byte[] bBuffer, int nIndex, int nLength)
        {
            // Uses sixteen bytes per line.
            return ByteArrayToString(16, bBuffer, nIndex, nLength);
        }

        public static string ByteArrayToString(int nBytesPerLine, byte[] bBuffer, int nIndex, int nLength)
        {
            int nByteCount = 0;
            string strRead = "";
            // nLength is used as the end index, not as a count: the bytes written are those from
            // nIndex up to nLength-1.
            for (int i = nIndex; i < nLength; i++)
            {
                // Each byte becomes two uppercase hex digits and a space. A newline follows every
                // nBytesPerLine bytes, and one more ends the text, so {0x0A, 0xFF} at 16 per line
                // gives "0A FF \n".
                strRead += String.Format("{0:X2}", bBuffer[i]);
                strRead += " ";
                nByteCount++;
                if ((nByteCount % nBytesPerLine) == 0)
                    strRead += "\n";
            }
            strRead += "\n";
            return strRead;
        }

        /// <summary>
        /// Преобразует байтный буфер, который содержит печатные символы в строку 
        /// Отсутствующие символы меняет на точку
        /// </summary>
        /// <param name="bBuffer"></param>
        /// <param name="nIndex"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        private static string GetPrintableChars(byte[] bBuffer, int nIndex, int nLength)
        {
            string strRead = "";
            // Here nLength is a count, covering indexes nIndex to nIndex+nLength-1. Each byte is
            // taken as a character code, and control characters are shown as '.'.
            for (int i = nIndex; i < nIndex + nLength; i++)
            {
                char c = (char)bBuffer[i];
                if (!Char.IsControl(c))
                    strRead += c.ToString();
                else
                    strRead += ".";
            }
            return strRead;
        }
        
        /// <summary>
        /// Создается TLV-данные для строкового параметра.
        /// </summary>
        public static IList<byte> MakeSimpleStringTLVNode(ushort attributeNumber, string value)
        {
            // The tag comes first, as two bytes with the low byte first, so 0x0405 gives 05 04.
            var buffer = new List<byte>() { (byte)(attributeNumber & 0xFF), (byte)((attributeNumber >> 8) & 0xFF) };

            // The length field is the character count of value, written low byte first like the
            // tag.
            var valuelen = value.Length;

            buffer.Add((byte)(valuelen & 0xFF));
            buffer.Add((byte)((valuelen >> 8) & 0xFF));

            // The value bytes, encoded through TextEncoding with code page 866, follow the 4-byte
            // header.
            var strInBytes=TextEncoding.GetEncoding(866).GetBytes(value);
            buffer.AddRange(strInBytes);
            return buffer;
        }

        public static IList<byte> MakeSimpleIntTLVNode(ushort attributeNumber, long value, int length)
        {
            var buffer = new List<byte>();

            // Tag and length both go out low byte first, followed by length bytes of value, also
            // low byte first. Tag 0x0405 with value 500 (0x01F4) and length 2 gives 05 04 02 00 F4
            // 01; bytes of value beyond length are dropped.
            buffer.Add((byte)(attributeNumber & 0xFF));
            buffer.Add((byte)((attributeNumber >> 8) & 0xFF));

            buffer.Add((byte)((length) & 0xFF));
            buffer.Add((byte)((length >> 8) & 0xFF));


            for (var ln = 0; ln < length; ln++)
            {
                var val = (byte)(value >> (ln * 8));
                buffer.Add(val);
            }

            return buffer;
        }

        /// <summary>
        /// Является ли <see cref="DocType"/> чеком коррекции.
        /// </summary>
        public static bool IsCorrectionDocument(DocType docType)
        {
            switch (docType)
            {
                case DocType.CorrectionBuy:
                case DocType.CorrectionSale:
                    return true;
                default:
                    return false;
            }
        }

        protected string FfdVersionToString()
        {
            // Any code other than 1, 2 or 3 shows the localized "undefined".
            switch (_FFDVersion)
            {
                case 1: 
                    return "1.0";
                case 2:
                    return "1.05";
                case 3:
                    return "1.1";
                default:
                    return LR.Get("undefined");
            }
        }

        #region wall mounted
        /// <summary>
        /// Set by CreateBluetoothCashRegister when the object passed in is a
        /// CashRegisterDeviceView; null on the web and built-in paths.
        /// </summary>
        public CashRegisterDeviceView WirelessView
        {
            get { return this._wirelessView; }
        }

        private CashRegisterDeviceView _wirelessView;

        /// <summary>
        /// By default the register has no slip template of its own, and the template file name is
        /// empty.
        /// </summary>
        public virtual bool CanPrintOwnSlipTemplate
        {
            get { return false; }
        }

        protected virtual string OwnSlipTemplateFileName
        {
            get { return String.Empty; }
        }

        #endregion

        public string UserName
        {
            get {
                // Returns an empty string, not null, when no user is logged in; InnCashier below
                // returns null in the same case.
                var sessionCurrentUser = MainApp.CurrentUser;
                if (sessionCurrentUser == null)
                    return String.Empty;
                return sessionCurrentUser.Name;
            }
        }

        public string InnCashier
        {
            get
            {
                if (MainApp.CurrentUser == null) return null;
                // Reads the InnCashier field of the current user. A missing value gives null, and
                // any other value gives its ToString.
                object obj= MainApp.CurrentUser.GetField(FIELD_INN_CASHIER);
                if (obj != null) return obj.ToString();
                return null;
            }
        }

        public bool VerifyShiftNotExpired(ICashRegister crSettings, ActionSession session)
        {
            // Acts only on a shift open longer than 24 hours. The user is asked with the settings'
            // message resolved through the session; No returns false, Yes closes the shift, and a
            // failed close throws CRException. Every other state returns true.
            if (this.GetState() == CashRegister.ShiftMode.OpenedShift24)
            {
                if (!MessageBox.ShowYesNo(Convertion.ToString(session.FindTemplateValue(crSettings.MessageOpenShift24)), LR.Get("Change"))) return false;
                if (!this.CloseShift()) throw new CRException();
            }

            return true;
        }

        public virtual bool WriteTableSessionByteValue(byte bTable, short sRow, byte bField, string value)
        {
            // An empty template means there is nothing to write, and it counts as success.
            if (String.IsNullOrEmpty(value)) return true;
            // The template must resolve to a string holding a number from 0 to 255. Byte.Parse
            // throws on anything else, and a result that is not a string fails the cast.
            string byteValue = (string)ActionSession.ActiveSession.FindTemplateValue(value);
            return this.WriteTable(bTable, sRow, bField, new byte[] { Byte.Parse(byteValue) });
        }

        /// <summary>
        /// Localized once, when the class is first initialized; ShowAskCut passes its message
        /// through LR.Get again.
        /// </summary>
        public static string ASK_CUT_SLIP_MESSAGE = LR.Get("If necessary, tear off the slip.\r\nThen click OK to continue printing.");
        
        public static void ShowAskCut(string message)
        {
            // Shown through FormStack.Invoke, with a single OK button that is also the default.
            FormStack.Invoke(delegate { 
                MessageBox.Show(LR.Get(message), LR.Get("Printing a slip"), 
                    System.Windows.Forms.MessageBoxButtons.OK, new string[] {LR.Get("OK")},
                    System.Windows.Forms.MessageBoxDefaultButton.Button1 ); 
            });            
        }
        #region LoadCashRegister
        protected static object FindTemplateValue(string templateString)
        {
            // Null or empty strings are returned unchanged, without touching the active session.
            if (String.IsNullOrEmpty(templateString)) return templateString;
            return ActionSession.ActiveSession.FindTemplateValue(templateString);
        }

        /// <summary>
        /// Получение всех кассовых регистраторов
        /// </summary>
        /// <returns></returns>
        private static IList<Type> GetSupportedCachRegiterTypes()
        {
            // Collects every non-abstract CashRegister subclass defined in this assembly, sorted
            // by short type name with String.Compare.
            Type[] types = typeof(CashRegister).Assembly.GetTypes();

            List<Type> types2 = new List<Type>();
            foreach (Type type in types)
            {
                if (typeof(CashRegister).IsAssignableFrom(type) && !type.IsAbstract)
                    types2.Add(type);
            }

            types2.Sort(delegate(Type t1, Type t2) 
            { 
                return String.Compare(t1.Name, t2.Name); 
            });

            return types2;
        }

        private static BluetoothDevice GetBTDevice(object objCR)
        {
            if (objCR == null)
            {
                Log.Write(LR.Get("LoadCashRegisterDll The CCT device is not selected."));
                return null;
            }

            BluetoothDevice btDevice = null;

            // Three kinds of input are accepted: a string passed straight to GetDevice, a
            // WirelessDeviceView looked up by its Url, or a ready BluetoothDevice. Anything else
            // is logged and gives null.
            if (objCR is string)
            {
                btDevice = CommonDevice.Current.Bluetooth.GetDevice((string)objCR);
            }
            else
                if (objCR is WirelessDeviceView)
                {
                    btDevice = CommonDevice.Current.Bluetooth.GetDevice(((WirelessDeviceView)objCR).Url);
                }
                else
                    if (objCR is BluetoothDevice)
                    {
                        btDevice = (BluetoothDevice)objCR;
                    }
                    else
                    {
                        Log.Write("Cash register can't be " + objCR.ToString() + " type: " + objCR.GetType().ToString());
                        return null;
                    }

            return btDevice;
        }

        internal static ICashRegister GetRegisterSettings(string strCashRegisterSettings)
        {
            ICashRegister registerSettings2;
            // Devices that support only the built-in register ignore the template name and use the
            // built-in settings.
            if (CommonDevice.Current.IsBuiltInCashRegisterOnly)
            {
                registerSettings2 = CommonDevice.Current.GetBuiltInCashRegisterSettings();
            }
            else
            {
                // Otherwise the template is tried first, then the single entry in
                // CashRegistersBook if there is exactly one. With several entries or none, a
                // message is logged and null is returned.
                ICashRegister registerSettings = ActionSession.ActiveSession.FindTemplateValue(strCashRegisterSettings) as ICashRegister;
                if (registerSettings != null)
                    return registerSettings;
                if (CashRegistersBook.CashRegisters.Count == 1)
                    registerSettings = CashRegistersBook.CashRegisters[0];
                if (registerSettings != null)
                    return registerSettings;
                if (CashRegistersBook.CashRegisters.Count > 0)
                    Log.Write("LoadCashRegisterDll '" + strCashRegisterSettings + "' " + LR.Get("KKT settings are not selected"));
                else
                    Log.Write("LoadCashRegisterDll '" + strCashRegisterSettings + "' " + LR.Get("KKT settings not found"));
                registerSettings2 = null;
            }
            return registerSettings2;
        }

        private static CashRegister CreateBluetoothCashRegister(ICashRegister crSettings, object objectCR)
        {
            // Bluetooth is enabled before the register object is created and the device is
            // resolved.
            CommonDevice.Current.Bluetooth.Enable();

            var cashRegister = crSettings.CreateCashRegister();
            if (cashRegister == null) return null;

            BluetoothDevice btDevice = GetBTDevice(objectCR);

            // Only registers that need a stream get one. The device is stored in streamDevice and
            // connected with the suggested pin, and a failed connection returns null.
            if (cashRegister.NeedStreamConnect)
            {
                cashRegister.streamDevice = btDevice;
                Stream streamCR = btDevice.Connect(cashRegister.SuggestedBluetoothPin);
                if (streamCR == null)
                {
                    return null;
                }
                else
                    cashRegister.SetStream(streamCR);
            }

            // The Bluetooth address becomes the connection string either way, and the view is kept
            // only if objectCR is a CashRegisterDeviceView.
            cashRegister.SetConnectionString(btDevice.AddressString);
            cashRegister._wirelessView = objectCR as CashRegisterDeviceView;
            return cashRegister;
        }

        private static CashRegister CreateWebCashRegister(IWebCashRegister cashRegister)
        {
            var cashRegister2 = cashRegister.CreateCashRegister();
            if (cashRegister2 == null) return null;
            return cashRegister2;
        }

        private static CashRegister CreateBuiltInCashRegister(ICashRegister crSettings, CashRegisterDeviceView dw)
        {
            var cr = CommonDevice.Current.CreateBuiltInCashRegister();

            if (cr == null)
                new NotSupportedException(LR.Get("Embedded sales registers are not supported"));

            return cr;
        }

        public static CashRegister LoadCashRegisterDll(string strCashRegister, string strCashRegisterSettings)
        {
            // Settings are resolved first; without any, nothing is created.
            ICashRegister settings = GetRegisterSettings(strCashRegisterSettings);

            if (settings == null) return null;

            return LoadCashRegisterDll(strCashRegister, settings);
        }

        public static CashRegister LoadCashRegisterDll(string strCashRegister, ICashRegister crSettings)
        {
            // The device argument is resolved through the active session before loading.
            return LoadCashRegisterDll(ActionSession.ActiveSession.FindTemplateValue(strCashRegister), crSettings);
        }

        public static CashRegister LoadCashRegisterDll(object objectCR, ICashRegister crSettings)
        {
            // Missing settings fall back to the built-in register's settings on devices that have
            // only that register. Otherwise the method logs a message and returns null.
            if (crSettings == null)
            {
                if (CommonDevice.Current.IsBuiltInCashRegisterOnly)
                    crSettings = CommonDevice.Current.GetBuiltInCashRegisterSettings();

                if (crSettings == null)
                {
                    Log.Write("LoadCashRegisterDll " + LR.Get("KKT settings are not selected"));

                    return null;
                }
            }


            // A device argument that is not a view is accepted only on built-in-only devices,
            // where the built-in view replaces it; otherwise InvalidOperationException is thrown.
            var dw = objectCR as CashRegisterDeviceView;

            if (dw == null)
            {
                if(CommonDevice.Current.IsBuiltInCashRegisterOnly)
                    dw = CommonDevice.Current.GetBuiltInCashRegisterDeviceView();
                if (dw == null)
                    throw new InvalidOperationException("LoadCashRegisterDll. objectCR parameter type is not supported");
            }

            CashRegister cypCashReg = null;
            // Chooses the creation path: a web register when the settings implement
            // IWebCashRegister and the view is a web one, the built-in register when the view says
            // IsBuiltIn, and otherwise Bluetooth with the original objectCR.
            if (crSettings is IWebCashRegister && dw.IsWebKassa)
            {
                cypCashReg = CreateWebCashRegister(crSettings as IWebCashRegister); // WebKassa API
            }
            else if (dw.IsBuiltIn)
            {
                cypCashReg = CreateBuiltInCashRegister(crSettings, dw);                
            }
            else
            {
                cypCashReg = CreateBluetoothCashRegister(crSettings, objectCR);
            }

            if (cypCashReg == null)
                return null;

            // The register is returned only if CheckDevice reports true; an exception there is
            // logged and treated as a failure.
            try
            {
                if (cypCashReg.CheckDevice())
                    return cypCashReg;
            }
            catch (Exception ex)
            {
                Log.Write("CheckConnectedCheckRegisterType CheckDevice", ex);
            }

            // On failure the stream reference is dropped, without closing it, before null is
            // returned.
            cypCashReg.ReleaseConnectionStream();

            return null;
        }

        public static CashRegister LoadCashRegisterDll(object objectCR)
        {
            // Uses the settings found without a template name; GetRegisterSettings applies the
            // same fallback order.
            ICashRegister settings = GetRegisterSettings(null);
            if (settings == null) return null;
            return CashRegister.LoadCashRegisterDll(objectCR, settings);
        }

        public virtual bool Disconnect()
        {
            // By default Disconnect reports false and Connect reports true.
            return false;
        }

        public virtual bool Connect()
        {
            return true;
        }

        #endregion
    }
}
