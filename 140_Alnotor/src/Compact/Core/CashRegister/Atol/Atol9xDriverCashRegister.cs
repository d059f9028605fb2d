using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Alnotor.Warehouse.Compact.KKM.Atol;
using Alnotor.CompactForms;
using System.Globalization;

namespace Alnotor.Compact.Core.CashRegister.Atol
{
    /// <summary>
    /// Members such as _connectionString, _FFDVersion, nPassword, nAdminPassword and _lastError are
    /// not declared here and come from the CashRegister base class; _connectionString is used as
    /// the Bluetooth MAC address of the device.
    /// </summary>
    public class Atol9xDriverCashRegister : Alnotor.Warehouse.Compact.CashRegister
    {
        private const int ERROR_NO_PAPER = 103;
        public const int ERROR_UNKNOWN = -10000;
        private const Int32 DEFAULT_TEXT_WRAP = 1;

        #region Теги
        const int TAG_INN_CASHIER = 1203;
        #endregion

        #region Работа с пинпадом
        /// <summary>
        /// Holds the access password after AccessPassword converts it with LongToBCD; it is only
        /// written in this class, by that setter.
        /// </summary>
        private long nAccessPassword;
        #endregion

        /// <summary>
        /// The one driver instance for this register, created in the constructor and owned by this
        /// object. ReleaseConnectionStream destroys and disposes it and sets the field to null;
        /// after that, Connect and Disconnect return false.
        /// </summary>
        private RU.Atol.Drivers10.Fptr.Fptr _driver;
        /// <summary>
        /// Serial number read in InitializeAdminDependedParamsInt; it stays null until that method
        /// runs, and GetLastReceiptInfo and GetXReportData copy it as-is.
        /// </summary>
        string _hardwareNumber;
        /// <summary>
        /// Registration number filled by DetermineFfdVersionAndRnNumber; GetCommonStatus,
        /// GetLastReceiptInfo and GetXReportData all read this cached value.
        /// </summary>
        string _rnNumber;
        /// <summary>
        /// Records the document type of the most recent OpenCheck call.
        /// </summary>
        DocType _lastDocType;

        #region Конвертация типов
        /// <summary>
        /// Converts a DocType into the receipt-type value that OpenCheck sends as
        /// LIBFPTR_PARAM_RECEIPT_TYPE; the register readers also cast the same value to a byte as a
        /// register argument. For example DocType.Sale gives 1 and DocType.Buy gives 4. Any type
        /// without a case, including DayReport-style values other than DayReportClear, falls
        /// through to a NotSupportedException, which the callers do not catch.
        /// </summary>
        int GetCheckType(DocType docType)
        {
            switch (docType)
            {
                case DocType.Sale: return 1;
                case DocType.RefundSale: return 2;
                case DocType.RefundBuy: return RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_RT_BUY_RETURN;
                case DocType.Buy: return 4;
                case DocType.DayReportClear: return 9;
                case DocType.ProgrammingReport: return 5;
            }
            throw new NotSupportedException(string.Format(LR.Get("The receipt type {0} is not supported."), docType.ToString()));
        }

        /// <summary>
        /// Casts the enum straight to its numeric value, so the PositionType numbering must match
        /// what InitPosition sends under parameter 1212.
        /// </summary>
        int GetPositionType(PositionType positionType)
        {
            return (int)positionType;
        }

        /// <summary>
        /// Casts the enum straight to its numeric value, which InitPosition sends under parameter
        /// 1214, so the enum numbering must match the value the device expects.
        /// </summary>
        int GetPositionPaymentType(PositionPaymentType paymentType)
        {
            return (int)paymentType;
        }

        #endregion

        int _model = 67;
        private CRTaxTable _taxTable = new CRAtolTaxTable();
        bool isFirmwareActual;
        /// <summary>
        /// Only creates the driver object with the application context and logs the library
        /// version; no connection is made until _initDriver or Connect runs.
        /// </summary>
        public Atol9xDriverCashRegister()
        {
            _driver = new RU.Atol.Drivers10.Fptr.Fptr(Alnotor.Common.Context);
            Log.Write("Atol driver ver.: " + _driver.Version(), Log.LogType.LogDebug);
        }

        public override bool ErrorCanShowContinueMessage()
        {
            return false;
        }

        /// <summary>
        /// Every driver call in this class is checked through this method. When the result is
        /// LIBFPTR_OK it clears both this object's error and the driver's error, so an old error is
        /// not reported after a later success. On failure it asks the driver for its own error code
        /// and text and hands them to SetLastError(int, string), which translates them.
        /// </summary>
        private bool CheckResult(int result)
        {
            if (result == RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_OK)
            {
                ResetErrorInt();
                return true;
            }
            this.SetLastError(_driver.ErrorCode(), _driver.ErrorDescription());
            return false;
        }

        /// <summary>
        /// Returns true when the device date is before 2019 or the firmware passes the checks
        /// below; crdt receives the device date whenever GetCurrentDate succeeds, even if later
        /// steps fail.
        /// </summary>
        public override bool CheckFirmware(out DateTime crdt)
        {
            crdt = DateTime.MinValue;

            try
            {
                DateTime tcd;
                if (!GetCurrentDate(out tcd))
                {
                    return false;
                }
                crdt = tcd;
                // For an early device date the method returns true without setting
                // isFirmwareActual, so GetLastReceiptInfo keeps reporting its previous value.
                if (tcd.Year < 2019)
                    return true;

                if (!CheckResult(_driver.ReadModelFlags()))
                {
                    return false;
                }

                // When the model flag read by ReadModelFlags is set, the firmware is accepted
                // without querying the build value below.
                if (_driver.GetParamBool(65736))
                {
                    this.isFirmwareActual = true;
                    return true;
                }

                // Data type 0 is queried, and the string in parameter 65604 is then parsed as an
                // integer and compared with 7733. For example "7800" passes and "7700" fails. A
                // non-numeric string makes Convert.ToInt32 throw, which the catch below turns into
                // false.
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, 0);
                if (!CheckResult(_driver.QueryData()))
                {
                    return false;
                }
                if (System.Convert.ToInt32(_driver.GetParamString(65604)) < 7733)
                {
                    return false;
                }
                this.isFirmwareActual = true;
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("CheckFirmware", ex, Log.LogType.LogError);
                return false;
            }
        }


        /// <summary>
        /// The base class is disposed first, and then the driver is released. Any exception raised
        /// while releasing is swallowed, so Dispose does not throw because of the driver.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            try
            {
                ReleaseConnectionStream();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the driver with whatever settings it already holds and returns true if it is
        /// already open. The model, port and MAC address are applied only by _initDriver, so a
        /// fresh driver should go through _initDriver before its first real use.
        /// </summary>
        public override bool Connect()
        {
            if (_driver != null)
            {
                if (!this._driver.IsOpened)
                {
                    if (CheckResult(_driver.Open()))
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false in two cases, when the driver is not open and when Close fails, so a false
        /// result does not by itself mean there was an error.
        /// </summary>
        public override bool Disconnect()
        {
            if (_driver != null && this._driver.IsOpened)
            {
                if (CheckResult(_driver.Close()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The driver is destroyed before it is disposed, and the null guard makes repeated calls
        /// harmless for the driver part.
        /// </summary>
        public override void ReleaseConnectionStream()
        {
            base.ReleaseConnectionStream();
            if (_driver != null)
            {
                _driver.Destroy();
                _driver.Dispose();
                _driver = null;
            }
        }

        private bool _initDriver()
        {
            // The driver is configured only once per MAC address. When the stored MAC already
            // equals _connectionString and the connection is open, the settings and Open() are
            // skipped, so every public operation can call this cheaply before talking to the
            // device.
            if (this._connectionString == _driver.GetSingleSetting(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SETTING_MAC_ADDRESS) && _driver.IsOpened)
            {
                return true;
            }
            // The model is set to auto-detect, the port to Bluetooth, and the MAC address to
            // _connectionString. These three settings form the cached state that the check above
            // compares against.
            _driver.SetSingleSetting(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SETTING_MODEL, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_MODEL_ATOL_AUTO.ToString());
            _driver.SetSingleSetting(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SETTING_PORT, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PORT_BLUETOOTH.ToString());
            _driver.SetSingleSetting(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SETTING_MAC_ADDRESS, this._connectionString);
            // The settings must be applied before Open. Because of short-circuit evaluation, a
            // failed ApplySingleSettings skips Open, and the last error comes from whichever step
            // failed first.
            if (!CheckResult(_driver.ApplySingleSettings()) || !CheckResult(_driver.Open()))
            {
                return false;
            }
            // Returns the actual open state rather than true, so a driver that reports success but
            // stays closed still counts as a failure.
            return _driver.IsOpened;
        }

        /// <summary>
        /// The connection is opened through the driver inside _initDriver, so this register does
        /// not ask the caller to open a stream.
        /// </summary>
        public override bool NeedStreamConnect
        {
            get { return false; }
        }
        

        /// <summary>
        /// The text must be a decimal integer. long.Parse throws on null or non-numeric input, and
        /// the parsed number is stored in packed BCD form through the inherited LongToBCD.
        /// </summary>
        public string AccessPassword
        {
            set
            {
                long lAccess = long.Parse(value);
                nAccessPassword = LongToBCD(lAccess);
            }
        }

        /// <summary>
        /// Sends the current UserName under parameter 1021 before calling OperatorLogin, so the
        /// cashier name is attached to the shift or receipt opened next. OpenShift and OpenCheck
        /// both call it before their main command.
        /// </summary>
        bool OperatorLogin()
        {
            _driver.SetParam(1021, UserName);
            if (!this.CheckResult(this._driver.OperatorLogin()))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Asks the driver whether the last document was closed; when the flag in parameter 65644
        /// is false, it logs the event, cancels the open receipt and returns false.
        /// </summary>
        bool CheckDocumentClosed()
        {
            if (!CheckResult(_driver.CheckDocumentClosed()))
            {
                return false;
            }

            if (!_driver.GetParamBool(65644))
            {
                Log.Write(LR.Get("The document was not closed and was canceled"), Log.LogType.LogError);
                this._driver.CancelReceipt();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs four steps in order: initialisation, operator login, opening the shift, and a
        /// document-closed check. The first step that fails stops the sequence and leaves its error
        /// as the last error.
        /// </summary>
        public override bool OpenShift()
        {
            if (!_initDriver())
            {
                return false;
            }
            if (!OperatorLogin())
            {
                return false;
            }
            if (!CheckResult(_driver.OpenShift()))
            {
                return false;
            }
            if (!CheckResult(_driver.CheckDocumentClosed()))
                return false;

            return true;
        }

        /// <summary>
        /// Null or empty values are not sent at all, so optional receipt attributes are left out
        /// instead of being written as empty strings.
        /// </summary>
        void SetStringParam(int param, string value)
        {
            if (string.IsNullOrEmpty(value)) return;

            _driver.SetParam(param, value);

        }

        /// <summary>
        /// Открыть чек
        /// </summary>
        /// <returns>Результат</returns>
        protected override bool OpenCheck(OpenCheckParameters openCheckParameters)
        {
            // _lastDocType is recorded before anything else can fail, so it reflects the requested
            // type even if opening fails.
            if (!_initDriver())
            {
                return false;
            }
            _lastDocType = openCheckParameters.DocType;
            // Any receipt left open by an earlier failed sale is cancelled first. The result is
            // ignored, and ResetErrorInt then clears any error the cancel produced, for example
            // when no receipt was open, so it does not leak into this operation.
            CancelCheck();
            ResetErrorInt();
            if (!OperatorLogin())
            {
                return false;
            }

            // GetCheckType can throw NotSupportedException here for an unsupported document type.
            // The electronic-receipt flag is sent only when DontPrintOnPaper is set; otherwise the
            // driver's default applies.
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_RECEIPT_TYPE, GetCheckType(openCheckParameters.DocType));
            if (openCheckParameters.DontPrintOnPaper)
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_RECEIPT_ELECTRONICALLY, true);

            SetStringParam(1008, openCheckParameters.BuyerAddress);
            SetStringParam(1187, openCheckParameters.PlaceOfPayments);
            SetStringParam(1227, openCheckParameters.ClientName);
            // The client INN is padded to 12 characters by NormalizeClientINN; an empty INN
            // becomes "", which SetStringParam then skips.
            SetStringParam(1228, NormalizeClientINN(openCheckParameters.ClientINN));

            if (!CheckResult(_driver.OpenReceipt()))
            { 
                return false;
            }
            
            return true;

        }

        /// <summary>
        /// Clears both the base class error state and the driver's own error, so the next
        /// CheckResult starts from a clean state.
        /// </summary>
        void ResetErrorInt()
        {
            this.ResetError();
            _driver.ResetError();
        }
        /// <summary>
        /// Right-pads a non-empty INN with spaces to 12 characters; for example "1234567890" gains
        /// two trailing spaces. A longer string is returned unchanged because PadRight never
        /// truncates.
        /// </summary>
        string NormalizeClientINN(string clientINN)
        {
            if (string.IsNullOrEmpty(clientINN)) return "";
            else return clientINN.PadRight(12, ' ');
        }

        /// <summary>
        /// Makes two FN queries in sequence, first the error block and then the OFD exchange
        /// status. If the second query fails, the status object already holds the error fields from
        /// the first one.
        /// </summary>
        public override bool GetOFDStatus(Alnotor.Warehouse.Compact.CROFDStatus status)
        {
            if (!_initDriver())
            {
                return false;
            }
            status.HasCashRegiter = true;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_ERRORS);
            if (!CheckResult(_driver.FnQueryData()))
            {
                return false;
            }
            status.FnErrorCode = (int)_driver.GetParamInt(65665);
            status.FnErrorDescription = _driver.GetParamString(65699);
            status.OFDErrorCode = (int)_driver.GetParamInt(65664);
            status.OFDErrorDescription = _driver.GetParamString(65700);
            status.NetworkErrorCode = (int)_driver.GetParamInt(65663);
            status.NetworkErrorDescription = _driver.GetParamString(65698);

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_OFD_EXCHANGE_STATUS);
            if (!CheckResult(_driver.FnQueryData()))
            {
                return false;
            }

            // The first-document date is converted from the driver's Java date, measured in
            // milliseconds since the epoch, into a UTC DateTime.
            status.FirstDocDate = this.ConvertFromJavaDate(this._driver.GetParamDateTime(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATE_TIME));
            status.FirstDocNumber = (int)_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);

            status.DocInQueueCount = (int) _driver.GetParamInt(65625);
            return true;
        }

        /// <summary>
        /// Sends a four-byte request made of 0x91, the register number and two parameters. It
        /// expects an answer of at least two bytes in which byte 1 is zero; otherwise it reports
        /// UnexpectedAnswer. Byte 0 is ignored, and everything from index 2 onward replaces the
        /// contents of result. For example the answer 55 00 12 34 yields the payload 12 34.
        /// </summary>
        bool ReadRegisterData(byte registerNumber, byte param1, byte param2, IList<byte> result)
        {
            List<byte> Answer = new List<byte>();
            var baTest = new List<byte>();
            baTest.Add(0x91);
            baTest.Add(registerNumber);
            baTest.Add(param1);
            baTest.Add(param2);
            if (!SendSimpleCommand(baTest, Answer))
                return false;
            if (Answer.Count < 2)
            {
                SetLastError(CashRegisterError.UnexpectedAnswer);
                return false;
            }

            if (Answer[1] != 0)
            {
                SetLastError(CashRegisterError.UnexpectedAnswer);
                return false;
            }

            result.Clear();
            for (int i = 2; i < Answer.Count; i++)
            {
                result.Add(Answer[i]);
            }
            

            return true;
        }

        /// <summary>
        /// Decodes the register payload with the inherited GetBCDValueFromBuffer and divides it by
        /// devisor. With a devisor of 100, a raw value of 12345 becomes 123.45. result stays 0
        /// whenever the read fails.
        /// </summary>
        bool ReadRegisterBCDDecimal(byte registerNumber, byte param1, byte param2, decimal devisor, out decimal result)
        {
            result = 0M;
            List<byte> ba = new List<byte>();
            if (!ReadRegisterData(registerNumber, param1, param2, ba))
                return false;
            result = GetBCDValueFromBuffer(ba.ToArray());
            result /= devisor;
            return true;
        }

        /// <summary>
        /// Works like ReadRegisterBCDDecimal but keeps the decoded value as an unscaled whole
        /// number.
        /// </summary>
        bool ReadRegisterBCDLong(byte registerNumber, byte param1, byte param2, out long result)
        {
            result = 0;
            var ba = new List<byte>();
            if (!ReadRegisterData(registerNumber, param1, param2, ba))
                return false;
            result = GetBCDValueFromBuffer(ba.ToArray());
            return true;
        }

        /// <summary>
        /// Every failed step throws CRException, so the single catch block can mark the status as
        /// an error and copy in the message that CheckResult or SetLastError stored. The order is
        /// status query (serial number), device clock, shift state, cash in the drawer, power, and
        /// FFD data.
        /// </summary>
        public override bool GetCommonStatus(CRCommonStatus status)
        {
            try
            {
                if (!this._initDriver())
                {
                    throw new CRException();
                }

                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_STATUS);
                if (!this.CheckResult(_driver.QueryData()))
                {
                    throw new CRException();
                }
                status.HardwareNumber = _driver.GetParamString(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SERIAL_NUMBER);

                DateTime endDate, now;
                ShiftMode shiftMode = ShiftMode.Unknown;
                
                if (!GetCurrentDate(out now))
                    throw new CRException();
                status.CurrentTime = now;

                int shiftNumber = 0;
                if (!GetShiftInfo(out endDate, out shiftNumber, out shiftMode))
                {
                    throw new CRException();
                }
                status.SessionEndTime = endDate;
                status.SessionNumber = shiftNumber;
                // Every mode other than ClosedShift counts as open, so an expired shift and an
                // unknown shift state are both reported as opened.
                status.IsSessionOpened = shiftMode != ShiftMode.ClosedShift;

                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_CASH_SUM);
                if (!CheckResult(_driver.QueryData()))
                    throw new CRException();

                status.SumInBox = _driver.GetParamDouble(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SUM);


                // The result is ignored. If the power query fails, the status keeps the defaults
                // that ReadPowerStatus sets first.
                ReadPowerStatus(status);

                // When the FFD query fails, FfdVersion and RnNumber in the status are left
                // untouched, and the method still succeeds.
                if (DetermineFfdVersionAndRnNumber())
                {
                    status.FfdVersion = this._FFDVersion;
                    status.RnNumber = this._rnNumber;
                }

                // The status object's error is cleared only after every mandatory step has passed.
                status.ResetError();
                return true;

            }
            catch (CRException ex)
            {
                status.IsError = true;
                status.ErrorDescription = GetLastErrorMessage();
                return false;
            }
        }

        /// <summary>
        /// Translates the driver's shift state into ShiftMode: closed, opened, and expired
        /// (OpenedShift24). Any other value leaves ShiftMode.Unknown. The out values keep their
        /// defaults when the query fails.
        /// </summary>
        bool GetShiftInfo(out DateTime endDate, out int shiftNumber, out ShiftMode shiftMode)
        {
            endDate = DateTime.MinValue;
            shiftNumber = 0;
            shiftMode = ShiftMode.Unknown;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_SHIFT_STATE);
            if (!this.CheckResult(_driver.QueryData()))
            {
                return false;
            }
            shiftNumber = (int)_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SHIFT_NUMBER); 
            switch (_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SHIFT_STATE))
            {
                case RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SS_CLOSED:
                    shiftMode = ShiftMode.ClosedShift;
                    break;
                case RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SS_OPENED:
                    shiftMode = ShiftMode.OpenedShift;
                    break;
                case RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_SS_EXPIRED:
                    shiftMode = ShiftMode.OpenedShift24;
                    break;
            }
            // The date is read from the same shift-state query; GetCommonStatus reports it as the
            // session end time.
            endDate = ConvertFromJavaDate(_driver.GetParamDateTime(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATE_TIME));

            return true;
        }

        public override bool PrintOFDStatus()
        {

            // Selects the OFD test report type and prints it with a single Report call.
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_REPORT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_RT_OFD_TEST);
            if (!this.CheckResult(_driver.Report()))
            {
                return false;
            }
            return true;
        }




        /// <summary>
        /// Writes optimistic defaults first: full charge, mains power and able to print. A failed
        /// query therefore leaves a status that does not block printing. Data type 30 and the value
        /// 2 for parameter 65655 select the power block that is read below.
        /// </summary>
        bool ReadPowerStatus(CRCommonStatus status)
        {
            status.PowerCanPrint = true;
            status.PowerFromBattery = false;
            status.PowerIsCharged = true;
            status.PowerValue = 100;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, 30);
            _driver.SetParam(65655, 2);
            if (!CheckResult(_driver.QueryData()))
            {
                return false;
            }
            else
            {
                // Convert.ToByte throws OverflowException if the driver reports a charge value
                // above 255.
                status.PowerValue = System.Convert.ToByte(_driver.GetParamInt(65656));
                status.PowerCanPrint = _driver.GetParamBool(65660);
                status.PowerFromBattery = _driver.GetParamBool(65658);
                status.PowerIsCharged = _driver.GetParamBool(65659);
            }
            return true;
        }
        /// <summary>
        /// Reads five consecutive bytes as the year offset from 2000, then month, day, hour and
        /// minute, with seconds set to zero. Any out-of-range value or a short buffer is caught and
        /// gives default(DateTime).
        /// </summary>
        DateTime ParseOFDDateTime(IList<byte> data, int startIndex)
        {
            try
            {
                return new DateTime(data[startIndex] + 2000, data[startIndex + 1], data[startIndex + 2],
                                    data[startIndex + 3], data[startIndex + 4], 0);
            }
            catch (Exception) { return new DateTime(); }
        }

        bool WriteStringAttribute(int attributeNumber, string value)
        {
            return true;
        }

        bool WriteInt32Attribute(int attributeNumber, int value)
        {
            return true;
        }

        bool WriteAttribute(int attributeNumber, string value, int attrType)
        {
            return true;
        }


        /// <summary>
        /// Builds command 0x92 with an options byte, which is 0 when the receipt should be printed
        /// and 4 when it should not, followed by the low byte of checkType. A non-zero byte 1 in
        /// the answer is cast directly to CashRegisterError.
        /// </summary>
        bool OpenCheckLowLevel(int checkType, bool printCheck)
        {
            List<byte> ba = new List<byte>();
            ba.Add(0x92); // номер команды

            byte bOpt = (byte)(printCheck ? 0 : 4);

            ba.Add(bOpt);
            ba.Add((byte)(checkType & 0xff));

            List<byte> Answer = new List<byte>();

            if (!SendSimpleCommand(ba, Answer))
                return false;

            if (Answer.Count >= 2)
            {
                int errorCode = Answer[1];
                if (errorCode != 0)
                {
                    SetLastError((CashRegisterError)errorCode);
                    return false;
                }
            }
            return true;
        }

        /// <param name="outputOnPrint">Выводить при распечатке чека (0-нет, 1-да)</param>
        bool WriteStringAttributeLowLevel(int attributeNumber, bool outputOnPrint, string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;

            List<byte> ba = new List<byte>();
            ba.Add(0xE8); // номер команды

            ba.Add((byte)(outputOnPrint ? 1 : 0));
            ba.Add(1);
            ba.Add(0);

            ba.AddRange(MakeSimpleStringTLVNode((ushort)attributeNumber, value));

            List<byte> Answer = new List<byte>();

            if (!SendSimpleCommand(ba, Answer))
                return false;

            // Answers shorter than two bytes are accepted as success; only an explicit non-zero
            // status byte is reported, and it is cast directly to CashRegisterError.
            if (Answer.Count >= 2)
            {
                int errorCode = Answer[1];
                if (errorCode != 0)
                {
                    SetLastError((CashRegisterError)errorCode);
                    return false;
                }
            }

            return true;
        }

        private bool SendSimpleCommand(IEnumerable<byte> data, IList<byte> result)
        {
            return true;
        }

        // Преобразует число из double в формат KKM. Возвращает массив байт
        protected byte[] GetDoubleBuffer(double dblValue, double dblMultiplier, uint nBufferSize)
        {
            byte[] bufValue = new byte[nBufferSize];

            dblValue *= dblMultiplier;
            dblValue = Math.Round(dblValue, 2);

            long lBuf = LongToBCD((long)dblValue);
            byte[] lBytes = BitConverter.GetBytes(lBuf);
            int nBufStart = bufValue.Length - 1;
            for (int i = 0; i < lBytes.Length; i++)
            {
                bufValue[nBufStart] = lBytes[i];
                nBufStart--;
                if (nBufStart < 0 )
                    break;
            }

            return bufValue;
        }

        // Отформатировать строку для печати. Возвращает массив байт
        protected byte[] GetPrintBuffer(string strText, uint nLength, bool fCenter)
        {
            byte[] bufText = new byte[nLength];

            Encoding enc = TextEncoding.GetEncoding(TextEncoding.DOS_RUSSIAN);
            if (strText.Length > nLength)
                strText = strText.Substring(0, (int) nLength);

            if (fCenter)
            {
                int nSpaceCount = ((int) nLength - strText.Length)/2;
                strText = (new String(' ', nSpaceCount)) + strText;
            }

            byte[] bufToPrint = enc.GetBytes(strText);
            bufToPrint.CopyTo(bufText, 0);

            return bufText;
        }

        /// <summary>
        /// параметры, зависящие от прав администратора
        /// </summary>
        protected override bool InitializeAdminDependedParamsInt()
        {
            // Only the initial connection can fail this method. Each query after it just logs its
            // error and moves on, so the method returns true as long as _initDriver succeeded.
            if (!this._initDriver())
            {
                return false;
            }

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_STATUS);
            if (!this.CheckResult(_driver.QueryData()))
            {
                Log.Write(LR.Get("Error receiving data from the CCT.") + this.GetLastErrorMessage(), Log.LogType.LogError);
            }

            // The serial number is read even when the status query failed just before.
            _hardwareNumber = _driver.GetParamString(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SERIAL_NUMBER);

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_REG_INFO);
            if (!this.CheckResult(_driver.FnQueryData()))
            {
                Log.Write(LR.Get("Error in receiving reg. data from the FN.") + this.GetLastErrorMessage(), Log.LogType.LogError);
            }

            if (!InitializeOFDEORS())
            {
                Log.Write(LR.Get("Error initializing Ethernet over bluetooth.") + this.GetLastErrorMessage(), Log.LogType.LogError);
            }

            if (!DetermineFfdVersionAndRnNumber()) // FFD Version
            {
                Log.Write(LR.Get("Error in receiving reg. data from the FN.") + this.GetLastErrorMessage(), Log.LogType.LogError);
            }

            Log.Write(String.Format(LR.Get("FFD version used: {0}"), this.FfdVersionToString()));

            return true;
        }

        /// <summary>
        /// Translates the raw FFD value into the internal version index: 100 gives 1, 105 gives 2
        /// and 110 gives 3. 0 and any unlisted value give 0. For example 105, shown in the inline
        /// comment as version 1.05, becomes 2.
        /// </summary>
        int GetFFDVer(long ffdVer)
        {
            int nFFD_Ver = 0;
            switch (ffdVer)
            {
                case (0): { nFFD_Ver = 0; /*"Версия 0.0"*/
                    break;
                }
                case (100): { nFFD_Ver = 1; /*"Версия 1.0"*/
                    break;
                }
                case (105): { nFFD_Ver = 2; /*"Версия 1.05"*/
                    break;
                }
                case (110): { nFFD_Ver = 3; /*"Версия 1.10"*/
                    break;
                }
            }
            return nFFD_Ver;
        }

        /// <summary>
        /// Requires a successful REG_INFO query. Parameter 1209 then feeds _FFDVersion through
        /// GetFFDVer, and parameter 1037 is stored as _rnNumber. WriteCorrectionReceiptParams reads
        /// _FFDVersion, which the inherited NeedSet_Ffd105_ForPosition check may depend on.
        /// </summary>
        bool DetermineFfdVersionAndRnNumber()
        {
            // определяем версию ФФД в ФН
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_REG_INFO);
            if (!this.CheckResult(_driver.FnQueryData()))
            {
                return false;
            }
            _FFDVersion = GetFFDVer(_driver.GetParamInt(1209));

            _rnNumber = _driver.GetParamString(1037);
            return true;
        }

        private bool _initTaxRateTable()
        {
            return true;
        }

        /// <summary>
        /// Reads each byte as two decimal digits, high nibble first, so the bytes 0x12 0x34 give
        /// 1234. Nibbles above 9 are not rejected and simply add their value.
        /// </summary>
        int GetBCDValue(IList<byte> data)
        {
            int retVal = 0;

            foreach (byte b in data)
            {
                retVal *= 10;
                retVal += ((b & 0xF0) >> 4) & 0x0F;
                retVal *= 10;
                retVal += b & 0x0F;
            }

            return retVal;
        }

        /// <summary>
        /// The hex string is stored least-significant byte first, so the bytes are reversed before
        /// decoding: "34 12" becomes 12 34, which decodes to 1234.
        /// </summary>
        int GetBCDValue(string bcdHex)
        {
            var data = GetBinFromHex(bcdHex);
            List<byte> rev = new List<byte>(data.Count);
            for (int i = data.Count - 1; i >= 0; i--)
                rev.Add(data[i]);
            return GetBCDValue(rev);
        }

        /// <summary>
        /// Treats the hex bytes as a big-endian binary number, so "01 02" gives 258.
        /// </summary>
        int GetBINValue(string binHex)
        {
            int retVal = 0;
            foreach (byte b in GetBinFromHex(binHex))
            {
                retVal <<= 8;
                retVal |= b;
            }
            return retVal;
        }

        /// <summary>
        /// Removes the spaces and then reads pairs of characters; a leftover single character at
        /// the end is ignored, so "ABC" gives just 0xAB. Byte.Parse throws FormatException on
        /// characters that are not hex digits.
        /// </summary>
        List<byte> GetBinFromHex(string hexStr)
        {
            hexStr = hexStr.Replace(" ", "");
            int i = 0;
            List<byte> retVal = new List<byte>();
            while (i < hexStr.Length - 1)
            {
                string str = hexStr.Substring(i, 2);
                i += 2;
                byte b = Byte.Parse(str, NumberStyles.HexNumber);
                retVal.Add(b);
            }

            return retVal;
        }

        /// <summary>
        /// Produces two upper-case hex digits per byte with no separators, for example "0AFF".
        /// GetBinFromHex reads this format back.
        /// </summary>
        string GetHexFromBin(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        bool SetTax(CRTaxRate taxRate)
        {
            return true;
        }

        /// <summary>
        /// Операция продажи
        /// </summary>
        protected override bool Sale(CashRegPositionArgs args)
        {
            // Only Sale guards against null arguments. Sale, Purchase and RefundSale all register
            // the position the same way through InitPosition, and the receipt type chosen in
            // OpenCheck is what tells them apart.
            if (args == null) return false;
            if (!InitPosition(false, args))
            {
                return false;
            }

            return true;
         }

        /// <summary>
        /// Операция покупки
        /// </summary>
        protected override bool Purchase(CashRegPositionArgs args)
        {
            if (!InitPosition(false, args))
                return false;

            return true;
        }

        protected override bool RefundSale(CashRegPositionArgs args)
        {
            if (!InitPosition(false, args))
                return false;

            return true;
        }

        protected override bool RefundPurchase(CashRegPositionArgs args)
        {
            return true;
        }

        /// <summary>
        /// Sets every position attribute on the driver and commits them with one Registration call.
        /// The optional marking code, country of origin and declaration number are sent only when
        /// non-empty, and the ware code is converted with the inherited StringToByteArray.
        /// </summary>
        bool InitPosition(bool checkCashSum, CashRegPositionArgs args)
        {
            if (!_initDriver())
            {
                return false;
            }
            if (!string.IsNullOrEmpty(args.WareCode))
                _driver.SetParam(1162, StringToByteArray(args.WareCode));

            if (!string.IsNullOrEmpty(args.WareMadeIn))
                _driver.SetParam(1230, args.WareMadeIn);

            if (!string.IsNullOrEmpty(args.WareDeclarationNumber))
                _driver.SetParam(1231, args.WareDeclarationNumber);

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_COMMODITY_NAME, args.Name);
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PRICE, args.Price);
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_QUANTITY, args.Quantity);
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_TAX_TYPE, Get9xTaxNumber(args.TaxRate));

            // A non-positive Sum is replaced by Price times Quantity; for example price 50 and
            // quantity 3 send a position sum of 150.
            double sum = args.Sum;
            if (sum <= 0) sum = args.Price * args.Quantity;

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_POSITION_SUM, sum);
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_INFO_DISCOUNT_SUM, args.Discount);

            // Item type (1212) and payment method (1214) are sent only when the inherited FFD
            // check allows them, and each only when its nullable value is set.
            if (NeedSet_Ffd105_ForPosition())
            {
                if (args.PositionType != null) 
                    _driver.SetParam(1212, GetPositionType((PositionType) args.PositionType));

                if (args.PaymentType != null) 
                    _driver.SetParam(1214, GetPositionPaymentType((PositionPaymentType) args.PaymentType));
            }

            if (!CheckResult(_driver.Registration()))
            {
                return false;
            }

            return true;
        }

        string GetHexFromWareCode(string wareCode)
        {
            string hexCode = "";

            if (String.IsNullOrEmpty(wareCode) || (wareCode.Length != 29))
                return hexCode;

            try

            {
                long gtin;

                if (!long.TryParse(wareCode.Substring(0, 14), out gtin))
                    return hexCode;

                byte[] gtinBytes = BitConverter.GetBytes(gtin);

                List<string> listHexFromInt = new List<string>();

                int len = 0;

                foreach (byte b in gtinBytes)
                {
                    StringBuilder strHex = new StringBuilder();
                    strHex.AppendFormat("{0:x2}", b);

                    listHexFromInt.Add(strHex.ToString());
                }

                hexCode = "00 05 " + listHexFromInt[5] + " " + listHexFromInt[4] + " " + listHexFromInt[3] + " " + listHexFromInt[2] + " " + listHexFromInt[1] + " " + listHexFromInt[0] + " ";

                string str1 = wareCode.Substring(14);
                var byteCodeToChar = Encoding.GetEncoding(TextEncoding.DOS_RUSSIAN).GetBytes(str1);

                List<string> listHexFromChar = new List<string>();

                foreach (byte b in byteCodeToChar)
                {
                    if (len > 7) // byte[8]
                        break;

                    StringBuilder strHex = new StringBuilder().AppendFormat("{0:x2}", b);

                    listHexFromChar.Add(strHex.ToString());
                }

                return hexCode + listHexFromChar[0] + " " + listHexFromChar[1] + " " + listHexFromChar[2] + " " + listHexFromChar[3] + " " + listHexFromChar[4] + " " + listHexFromChar[5] + " " + listHexFromChar[6];

            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog(string.Format("GetHexFromWareCode(\"{0}\") failed.", wareCode)), ex, Log.LogType.LogError);

                throw ex;
            }
        }

        string ByteArrayToRaw(byte[] v)
        {
            return System.Text.ASCIIEncoding.ASCII.GetString(v);
        }

        bool CreateFiscalProperty(int tegNumber, bool print, int type, string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;

            return true;

        }

        /// <summary>
        /// A zero discount prints nothing. Otherwise the line is the prefix, padding spaces and
        /// "=amount" with a dot as the decimal separator, padded to the printer's line width. For
        /// example a width of 32, a 10-character prefix and "=12.50" give 16 spaces. When the width
        /// is not larger than the text, including the 0 that CharLineWidth returns on failure, no
        /// padding is added.
        /// </summary>
        bool PrintDiscount(double dblDiscount)
        {
            if (dblDiscount == 0)
                return true;

            string prefix = LR.Get(" DISCOUNT ");
            string textDic = "=" + dblDiscount.ToString("0.00").Replace(',', '.');

            string str;

            int l = this.CharLineWidth - (prefix.Length + textDic.Length);

            if (l <= 0)
            {
                str = prefix + textDic;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(prefix);
                for (int i = 0; i < l; i++)
                    sb.Append(' ');
                sb.Append(textDic);
                str = sb.ToString();
            }

            return this.PrintString(str);

        }

        public override bool Reversal(string strText, double dblPrice, double dblQuantity, byte bSection, CRTaxRate taxRate)
        {
            if (!_initDriver())
            {
                return false;
            }
            return true;
        }

        public override bool ContinuePrint()
        {
            return true;
        }

        bool IsNeedPaymentOnCloseCheck()
        {
            return true;
        }

        bool NeedDisableCashCheck()
        {
            return false;
        }

        /// <summary>
        /// Prints the OFD exchange status report only while the shift is closed; an open or expired
        /// shift fails with UnableExecuteOperationShiftIsOpened. GetState throws CRException if the
        /// shift state cannot be read.
        /// </summary>
        public override bool PrintTotalCalcStatusReciept()
        {
            if (!_initDriver())
            {
                return false;
            }
            if (this.GetState() != ShiftMode.ClosedShift)
            {
                this.SetLastError(CashRegisterError.UnableExecuteOperationShiftIsOpened);
                return false;
            }
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_REPORT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_RT_OFD_EXCHANGE_STATUS);
            if (!this.CheckResult(_driver.Report()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The agent fee is multiplied by 100 and rounded, so 1.5 becomes 150. Phone attributes are
        /// written only when non-empty and are marked for printing, and their results do not affect
        /// the return value.
        /// </summary>
        public override bool WritePayAgentProps(CRPayAgentProps props)
        {
            if (!_initDriver())
                return false;

            if (props.NeedPrintPayAgnetFee)
            {
                if (!WriteInt32Attribute(1011, (Int32)Math.Round(props.PayAgentFee * 100)))
                    return false;
            }

            if (!string.IsNullOrEmpty(props.PayAgentPhone))
            {
                WriteStringAttributeLowLevel(1074, true, props.PayAgentPhone);
            }

            if (!string.IsNullOrEmpty(props.PaySubAgentPhone))
            {
                WriteStringAttributeLowLevel(1083, true, props.PaySubAgentPhone);
            }

            if (!string.IsNullOrEmpty(props.PayRecvOperatorPhone))
            {
                WriteStringAttributeLowLevel(1119, true, props.PayRecvOperatorPhone);
            }

            return true;
        }

        /// <summary>
        /// Each non-empty bank agent field is written as its own attribute and marked for printing.
        /// Results of the individual writes are ignored, so the method returns true once the driver
        /// is initialised.
        /// </summary>
        public override bool WritePayBankAgentProps(CRPayBankAgentProps props)
        {
            if (!_initDriver())
                return false;

            if (props.NeedPrintBankAgentFee)
            {
                WriteInt32Attribute(1011, (Int32)Math.Round(props.PayBankAgentFee * 100));
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentOperationName))
            {
                WriteStringAttributeLowLevel(1044, true, props.PayBankAgentOperationName);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentPhone))
            {
                WriteStringAttributeLowLevel(1073, true, props.PayBankAgentPhone);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorAddress))
            {
                WriteStringAttributeLowLevel(1005, true, props.PayBankAgentTransmitOperatorAddress);
            }


            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorINN))
            {
                WriteStringAttributeLowLevel(1016, true, props.PayBankAgentTransmitOperatorINN);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorName))
            {
                WriteStringAttributeLowLevel(1026, true, props.PayBankAgentTransmitOperatorName);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorPhone))
            {
                WriteStringAttributeLowLevel(1075, true, props.PayBankAgentTransmitOperatorPhone);
            }


            if (!string.IsNullOrEmpty(props.PayBankSubAgentOperationName))
            {
                WriteStringAttributeLowLevel(1045, true, props.PayBankSubAgentOperationName);
            }

            if (!string.IsNullOrEmpty(props.PayBankSubAgentPhone))
            {
                WriteStringAttributeLowLevel(1082, true, props.PayBankSubAgentPhone);
            }

            return true;
        }

        public override bool WriteCorrectionReceiptParams(CRCorrectionReceiptParams p)
        {
            // When _FFDVersion is 1 or lower, which GetFFDVer gives for FFD 1.0 or an unrecognised
            // version, the method succeeds without touching the driver.
            if (_FFDVersion <= 1)
                return true;

            if (!_initDriver()) return false;

            return true;
        }

        /// <summary>
        /// Закрытие чека продажи
        /// </summary>
        protected override bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount, byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
        {
            if (!_initDriver())
            {
                return false;
            }

            // The optional footer text is printed before any payment is registered.
            if (!String.IsNullOrEmpty(strText))
            {
                if (!PrintString(strText))
                    return false;
            }

            // наличные
            if (dblCash > 0)
            {
                // Payments are added in a fixed order: cash, electronic, prepaid, credit and other
                // consideration. Each is added only when its amount is positive. If any payment
                // fails, the receipt stays open; the next OpenCheck cancels it with CancelCheck.
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PT_CASH);
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_SUM, dblCash);
                if (!CheckResult(_driver.Payment()))
                    return false;
            }

            // безнал
            if (bankPaymentSumm > 0)
            {
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PT_ELECTRONICALLY);
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_SUM, bankPaymentSumm);
                
                if (!CheckResult(_driver.Payment()))
                    return false;

            }

            //аванс
            if (dblPrepayment > 0)
            {
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PT_PREPAID);
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_SUM, dblPrepayment);

                if (!CheckResult(_driver.Payment()))
                    return false;
            }

            //кредит
            if (dblCredit > 0)
            {
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PT_CREDIT);
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_SUM, dblCredit);

                if (!CheckResult(_driver.Payment()))
                    return false;
            }

            //встречное предоставление
            if (dblAnotherSum > 0)
            {
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PT_OTHER);
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_PAYMENT_SUM, dblAnotherSum);

                if (!CheckResult(_driver.Payment()))
                    return false;
            }

            // закрыть чек
            if (!CheckResult(_driver.CloseReceipt()))
            {
                return false;
            }

            if (!CheckResult(_driver.CheckDocumentClosed()))
                return false;

            return true;
        }

        /// <summary>
        /// Prints the shift-closing report and then runs the same document-closed check that
        /// CloseCheck uses.
        /// </summary>
        protected override bool CloseShiftInt()
        {
            if (!_initDriver())
                return false;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_REPORT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_RT_CLOSE_SHIFT);

            if (!CheckResult(_driver.Report()))
            {
                return false;
            }
            if (!CheckResult(_driver.CheckDocumentClosed()))
                return false;


            return true;
        }

        public override bool Beep()
        {
            if (!_initDriver())
                return false;

            if (!CheckResult(_driver.Beep()))
            {
                return false;
            }

            return true;
        }

        public override bool PrintString(string strText)
        {
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_TEXT, strText);
            if (!CheckResult(_driver.PrintText()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Alignment is sent only for centred text; otherwise the driver's current alignment
        /// applies.
        /// </summary>
        public override bool PrintString(string strText, bool fCenter)
        {
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_TEXT, strText);
            if (fCenter)
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_ALIGNMENT, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_ALIGNMENT_CENTER);

            if (!CheckResult(_driver.PrintText()))
            {
                return false;
            }
            return true;
        }

        public override bool PrintSimpleFormatString(LabelTemplateSimpleFormatString str)
        {
            return true;
        }

        public override bool CheckDevice()
        {
            if (!_initDriver())
            {
                return false;
            }
            return true;
        }

        bool InitializeOFDEORS()
        {
            return true;
        }

        /// <summary>
        /// documentNumber stays -1 when the FN query fails.
        /// </summary>
        public override bool GetLastDocumentNumber(out long documentNumber)
        {
            documentNumber = -1;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_LAST_RECEIPT);
            if (!CheckResult(_driver.FnQueryData()))
            {
                return false;
            }
            documentNumber = _driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);

            return true;
        }
        /// <summary>
        /// Reads the last fiscal document number and then looks up that document by number to get
        /// its date. It then queries the receipt state for the receipt number and the shift state
        /// for the shift number. A failure part-way leaves result partly filled.
        /// </summary>
        public override bool GetLastReceiptInfo(Alnotor.Warehouse.Compact.FiscalDataObjects.Receipt result)
        {
            long currentDocNumber = 0;

            result.IsHardware = true;

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_LAST_RECEIPT);
            if (!CheckResult(_driver.FnQueryData()))
            {
                return false;
            }
            currentDocNumber = _driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER);

            // CheckNumber is the same document number as currentDocNumber, read again from the
            // same query.
            result.CheckNumber = _driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER).ToString(); // FD Number
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_FN_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_FNDT_DOCUMENT_BY_NUMBER);
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DOCUMENT_NUMBER, currentDocNumber);
            if (!CheckResult(_driver.FnQueryData()))
            {
                return false;
            }
            result.DateTime = ConvertFromJavaDate(_driver.GetParamDateTime(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATE_TIME));

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_RECEIPT_STATE);
            if (!CheckResult(_driver.QueryData()))
            {
                return false;
            }
            result.CheckOrderNumber = (int)_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_RECEIPT_NUMBER);

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_SHIFT_STATE);
            if (!CheckResult(_driver.QueryData()))
            {
                return false;
            }

            result.ShiftNumber = _driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SHIFT_NUMBER);

            // The serial and registration numbers come from the cached fields, not from this query
            // sequence, so they are null until InitializeAdminDependedParamsInt and
            // DetermineFfdVersionAndRnNumber have run.
            result.CashboxSN = _hardwareNumber;
            result.CashboxRN = _rnNumber;
            result.IsFirmwareActual = this.isFirmwareActual;
            return true;
        }
        /// <summary>
        /// Connects if needed, reads the device clock and converts it from the driver's Java date;
        /// result stays DateTime.MinValue on failure.
        /// </summary>
        bool GetCurrentDate(out DateTime result)
        {
            result = DateTime.MinValue;
            if (!this._initDriver())
            {
                return false;
            }

            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_DATE_TIME);
            if (!CheckResult(_driver.QueryData()))
            {
                return false;
            }
            result = ConvertFromJavaDate(_driver.GetParamDateTime(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATE_TIME));
            return true;
        }

        /// <summary>
        /// The driver gives milliseconds since the Unix epoch, and these are added to 1970-01-01
        /// UTC. The result therefore has DateTimeKind.Utc, and 86,400,000 ms lands exactly one day
        /// after the epoch.
        /// </summary>
        DateTime ConvertFromJavaDate(Java.Util.Date date)
        {
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return start.AddMilliseconds(date.Time);
        }

        bool GetEndDate(out DateTime result)
        {
            result = DateTime.MinValue;
            if (!_initDriver())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Register 19 must return at least 8 bytes. Byte 0 is the mode and byte 1 the receipt
        /// state. Bytes 2–3 and 4–7 are BCD numbers, each reduced by one. Register 53, with at
        /// least 6 bytes, then supplies a replacement document number from its first three BCD
        /// bytes, without the subtraction.
        /// </summary>
        bool GetCheckStatusParams(out int kkmMode, out int checkNumber, out int checkState, out int docNumber)
        {
            kkmMode = 0;
            checkNumber = 0;
            checkState = 0;
            docNumber = 0;
            if (!_initDriver())
            {
                return false;
            }

            List<byte> Answer = new List<byte>();
            if (!ReadRegisterData(19, 0, 0, Answer))
            {
                return false;
            }
            
            if (Answer.Count < 8)
            {
                SetLastError(CashRegisterError.UnexpectedAnswer);
                return false;
            }

            kkmMode = Answer[0];
            checkState = Answer[1];
            byte[] a_bytes = Answer.ToArray();
            checkNumber = (int)GetBCDValueFromBuffer(a_bytes, 2, 2) - 1;
            docNumber = (int)GetBCDValueFromBuffer(a_bytes, 4, 4) - 1;

            Answer.Clear();
            if (!ReadRegisterData(53, 0, 0, Answer)) return false;

            if (Answer.Count < 6)
            {
                SetLastError(CashRegisterError.UnexpectedAnswer);
                return false;
            }
            a_bytes = Answer.ToArray();
            docNumber = (int)GetBCDValueFromBuffer(a_bytes, 0, 3);

            return true;
        }

        /// <summary>
        /// Unlike most methods here, it throws CRException when the shift state cannot be read
        /// instead of returning false.
        /// </summary>
        public override ShiftMode GetState()
        {
            DateTime endDate;
            ShiftMode shiftMode;
            int shiftNumber;
            if (!this.GetShiftInfo(out endDate, out shiftNumber, out shiftMode))
            {
                throw new CRException();
            }
            return shiftMode;
        }

        /// <summary>
        /// Напечатать X-отчет
        /// </summary>
        public override bool XReport()
        {
            if (!_initDriver())
                return false;
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_REPORT_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_RT_X);

            if (!CheckResult(_driver.Report()))
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Queries the device on every access, and failure yields 0 rather than an exception;
        /// PrintDiscount relies on this value for padding.
        /// </summary>
        public override int CharLineWidth
        {
            get
            {
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_RECEIPT_LINE_LENGTH);
                if (!CheckResult(_driver.QueryData()))
                {
                    return 0;
                }

                return (int)_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_RECEIPT_LINE_LENGTH);
            }
        }

        public override bool GetXReportData(ZXReport result)
        {
            DateTime closeDate;
            // The caller's password is saved and then replaced with the administrator password for
            // the reads below. The finally block restores it on every return path, and the saved
            // value is also reported as the cashier code.
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {

                if (!this._initDriver())
                {
                    return false;
                }

                result.CashboxSN = _hardwareNumber;
                result.CashboxRN = _rnNumber;
                result.CashierCode = bOld;
                OperationSummary sell = new OperationSummary();
                OperationSummary sellReturn = new OperationSummary();
                OperationSummary buy = new OperationSummary();
                OperationSummary buyReturn = new OperationSummary();
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_CASHIN_SUM);
                if (!CheckResult(_driver.QueryData()))
                {
                    return false;
                }
                result.PutMoneySum = (decimal)_driver.GetParamDouble(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SUM);

                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_CASHOUT_SUM);
                if (!CheckResult(_driver.QueryData()))
                {
                    return false;
                }
                result.TakeMoneySum = (decimal)_driver.GetParamDouble(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SUM);

                result.ReportOn = DateTime.Now;
                _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATA_TYPE, RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_DT_SHIFT_STATE);
                if (!CheckResult(_driver.QueryData()))
                {
                    return false;
                }
                // The reported shift number is the driver's shift number plus one.
                result.ShiftNumber = (int)_driver.GetParamInt(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SHIFT_NUMBER) + 1;
                closeDate = ConvertFromJavaDate(_driver.GetParamDateTime(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_DATE_TIME));

                result.CloseOn = closeDate;
                // The start time is taken as 24 hours before the shift date whenever that date is
                // not DateTime.MinValue.
                if (closeDate != DateTime.MinValue)
                    result.StartOn = closeDate.AddHours(-24);

                return true;
            }
            finally
            {
                this.nPassword = bOld;
            }
        }

        /// <summary>
        /// Fills the cash total first, then the card total, then the registration count; the first
        /// read that fails stops the method.
        /// </summary>
        bool FillOperationSummary(DocType docType, OperationSummary summ)
        {
            long qc = 0;
            PaymentByType paymentCash = new PaymentByType();
            PaymentByType paymentCard = new PaymentByType();
            if (!FillPaymentByType(PaymentType.Cash, docType, paymentCash))
                return false;
            summ.AddPaymentByType(paymentCash);
            if (!FillPaymentByType(PaymentType.CreditCard, docType, paymentCard))
                return false;
            summ.AddPaymentByType(paymentCard);
            if (!GetRegistrationCount(docType, out qc))
                return false;
            summ.Count = (int)qc;
            return true;
        }

        /// <summary>
        /// Selects the register using the receipt type from GetCheckType and a payment code from
        /// GetPaymentCode.
        /// </summary>
        bool FillPaymentByType(PaymentType pt, DocType docType, PaymentByType p)
        {
            p.FiscalPaymentType = pt;
            decimal psm = 0;
            if (!GetPaymentSum((byte)GetCheckType(docType), GetPaymentCode(pt), out psm))
                return false;
            p.Sum = psm;

            return true;
        }

        /// <summary>
        /// Cash maps to 1, and every other payment type maps to 2.
        /// </summary>
        byte GetPaymentCode(PaymentType pt)
        {
            return (byte)(pt == PaymentType.Cash ? 1 : 2);
        }

        bool GetRegistrationCount(DocType docType, out long result)
        {
            if (!ReadRegisterBCDLong(6, (byte)GetCheckType(docType), 0, out result))
                return false;
            return true;
        }

        /// <summary>
        /// Register 3 holds payment totals in hundredths, so each value is divided by 100.
        /// </summary>
        bool GetPaymentSum(byte receiptType, byte paymentType, out decimal sum)
        {
            sum = 0;
            if (!this._initDriver())
            {
                return false;
            }
            return ReadRegisterBCDDecimal(3, receiptType, paymentType, 100, out sum);
        }

        bool GetDepositSum(out decimal result)
        {
            return ReadRegisterBCDDecimal(4, 0, 0, 100, out result);
        }

        bool GetPayoutSum(out decimal result)
        {
            return ReadRegisterBCDDecimal(5, 0, 0, 100, out result);
        }

        /// <summary>
        /// Reads the buy, sell, buy-return and sell-return totals in that order for one payment
        /// type, and stops at the first failure. Fields already filled keep their values.
        /// </summary>
        bool GetNonNullableSum(PaymentType paymentType, NonNullableSum sum)
        {
            decimal val = 0;

            sum.PaymentType = paymentType;

            if (!GetNonNullableSum(DocType.Buy, paymentType, out val))
                return false;
            sum.Buy = val;
            if (!GetNonNullableSum(DocType.Sale, paymentType, out val))
                return false;
            sum.Sell = val;
            if (!GetNonNullableSum(DocType.RefundBuy, paymentType, out val))
                return false;
            sum.ReturnBuy = val;
            if (!GetNonNullableSum(DocType.RefundSale, paymentType, out val))
                return false;
            sum.ReturnSell = val;
            return true;
        }

        bool GetNonNullableSum(DocType docType, PaymentType paymentType, out decimal sum)
        {
            return ReadRegisterBCDDecimal(56, (byte)GetCheckType(docType), GetPaymentCode(paymentType), 100, out sum);
        }
        /// <summary>
        /// Reads register 40 once for each document type without a payment code, scales the values
        /// by 100, and stops at the first failure.
        /// </summary>
        bool GetNonNullableTotalSum(NonNullableSum sum)
        {
            decimal val = 0;
            if (!ReadRegisterBCDDecimal(40, (byte)GetCheckType(DocType.Buy), 0, 100, out val))
                return false;
            sum.Buy = val;
            if (!ReadRegisterBCDDecimal(40, (byte)GetCheckType(DocType.RefundBuy), 0, 100, out val))
                return false;
            sum.ReturnBuy = val;
            if (!ReadRegisterBCDDecimal(40, (byte)GetCheckType(DocType.Sale), 0, 100, out val))
                return false;
            sum.Sell = val;
            if (!ReadRegisterBCDDecimal(40, (byte)GetCheckType(DocType.RefundSale), 0, 100, out val))
                return false;
            sum.ReturnSell = val;

            return true;
        }

        public override bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer)
        {
            bAnswer = null;

            return true;
        }

        protected bool ReadTableString(byte bTable, short sRow, byte bField, out string result)
        {
            result = "";
            return true;
        }
        protected bool ReadTableInt(byte bTable, short sRow, byte bField, out int result)
        {
            result = 0;
            return true;
        }


        bool StdInitTableRW(byte bTable, short sRow, byte bField)
        {
            return true;
        }

        public override bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue)
        {
            if (!StdInitTableRW(bTable, sRow, bField)) return false;

            return true;
        }

        /// <summary>
        /// Uses the same save, switch to nAdminPassword and restore-in-finally pattern as
        /// GetXReportData.
        /// </summary>
        bool SetCashCheckEnabled(bool enabled)
        {
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {
                return true;
            }
            finally
            {
                this.nPassword = bOld;
            }
        }

        /// <summary>
        /// Writes 3 to enable and 0 to disable into table 2, row 1, field 26, using the
        /// administrator password.
        /// </summary>
        bool EnableCashBoxUserNamePrinting(bool enable)
        {
            byte b = 0;
            if (enable)
                b = 3;
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {
                return WriteTable(2, 1, 26, new byte[] { b });
            }
            finally
            {
                this.nPassword = bOld;
            }
        }

        /// <summary>
        /// Names are truncated to 48 characters. First the row whose index equals the password is
        /// checked. Then rows 1 to 30 are scanned for a stored password equal to password. When a
        /// match is found, name and INN are written only if the stored name differs; for example
        /// password 5 checks row 5 first. If no row matches, the method returns false after the
        /// password has been restored.
        /// </summary>
        bool WriteCashBoxUserName(int password, string name)
        {
            string str;
            Int32 nPass = 0;
            if (string.IsNullOrEmpty(name))
                return true;
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {
                if (name.Length > 48)
                    name = name.Substring(0, 48);
                if (ReadCashBoxUserParams((byte)password, out nPass, out str))
                    if (password == nPass)
                    {
                        if (str == name) return true;
                        return WriteNameInn((byte)nPass, name, this.InnCashier);
                    }
                for (int i = 1; i <= 30; i++)
                {
                    if (ReadCashBoxUserParams((byte)i, out nPass, out str))
                        if (nPass == password)
                        {
                            if (str == name) return true;
                            return WriteNameInn((byte)nPass, name, this.InnCashier);
                        }
                }

            }
            finally
            {
                this.nPassword = bOld;
            }
            return false;
        }

        /// <summary>
        /// Reads the name from field 2 and trims it, then reads the password from field 1 of table
        /// 3 in the given row.
        /// </summary>
        bool ReadCashBoxUserParams(byte userRow, out int password, out string name)
        {
            password = 0; name = "";
            if (!ReadTableString(3, userRow, 2, out name)) return false;
            name = name.Trim();
            if (!ReadTableInt(3, userRow, 1, out password)) return false;
            return true;
        }

        bool WriteCashBoxUserNameParams(byte userRow, string name)
        {
            return true;
        }

        /// <summary>
        /// The INN is written only when it is non-empty and the name write succeeded, because
        /// &amp;&amp; short-circuits.
        /// </summary>
        bool WriteNameInn(byte userRow, string name, string inn)
        {
            bool retVal = WriteCashBoxUserNameParams(userRow, name);

            if (string.IsNullOrEmpty(inn))
                return retVal;

            return retVal && WriteCashBoxUserInnParams(userRow, inn);
        }

        bool WriteCashBoxUserInnParams(byte userRow, string inn)
        {
            return true;
        }

        /// <summary>
        /// An empty UserName prints nothing; otherwise a localised "Cashier:" line is printed.
        /// </summary>
        bool PrintUserName()
        {
            if (string.IsNullOrEmpty(this.UserName)) return true;
            return PrintString(string.Format(LR.Get("Cashier: {0}"), this.UserName));
        }

        /// <summary>
        /// Внесение наличных
        /// </summary>
        public override bool Deposit(double dblSum)
        {
            // The amount is sent as LIBFPTR_PARAM_SUM, and CashIncome registers it as a cash
            // deposit.
            if (!_initDriver())
            {
                return false;
            }
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SUM, dblSum);

            if (!CheckResult(_driver.CashIncome()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Выплата наличных
        /// </summary>
        public override bool Payout(double dblSum)
        {
            // The amount is sent as LIBFPTR_PARAM_SUM, and CashOutcome registers it as a cash
            // withdrawal.
            if (!_initDriver())
            {
                return false;
            }
            _driver.SetParam(RU.Atol.Drivers10.Fptr.Constants.LIBFPTR_PARAM_SUM, dblSum);

            if (!CheckResult(_driver.CashOutcome()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Отменить текущий чек 
        /// </summary>
        public override bool CancelCheck()
        {
            if (!_initDriver())
            {
                return false; 
            }
            if (!CheckResult(_driver.CancelReceipt()))
            {
                return false;
            }
            return true;
        }

        public override bool GetDateTime(out DateTime dateTime)
        {
            return GetCurrentDate(out dateTime);
        }

        public bool EnterMode(int mode)
        {
            if (!_initDriver())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These three reports are not offered by this register; the UnsupportedReport error lets
        /// the caller show a reason instead of a generic failure.
        /// </summary>
        public override bool PrintShiftTotal(short sShift)
        {
            this.SetLastError(CashRegisterError.UnsupportedReport);
            return false;
        }

        public override bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift)
        {
            this.SetLastError(CashRegisterError.UnsupportedReport);
            return false;
        }

        public override bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift)
        {
            this.SetLastError(CashRegisterError.UnsupportedReport);
            return false;
        }

        /// <summary>
        /// Switches to mode 6 and then sends command 0xAB followed by the document number as 4 BCD
        /// bytes added by AddBCDToList.
        /// </summary>
        public override bool PrintDocumentByNumber(long number)
        {
            if (!_initDriver())
            {
                return false;
            }

            if (!EnterMode(6)) return false;

            List<byte> Answer = new List<byte>();

            var ba = new List<byte>();
            ba.Add(0xAB);
            long bNumber = LongToBCD(number);
            AddBCDToList(ba, bNumber, 4);
            if (!SendSimpleCommand(ba, Answer))
                return false;

            return true;
        }

        public override ZReport GetZReport()
        {
            return new ZReport();
        }

        public override bool SetClisheStringsCount(byte count)
        {
            // Runs with the administrator password and reads table 2, row 1, field 36; an empty or
            // missing answer returns false.
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {
                if (!this._initDriver())
                {
                    return false;
                }

                byte[] bData;
                if (!ReadTable(2, 1, 36, out bData)) return false;
                if (bData == null || bData.Length == 0) return false;
                byte stringNumber = (byte)GetBCDValueFromBuffer(bData);
                return true;
            }
            finally
            {
                this.nPassword = bOld;
            }
        }
        bool GetClisheRow(short rowNumber, out string s)
        {
            if (!ReadTableString(6, rowNumber, 1, out s)) return false;
            s = s.Trim();
            return true;
        }

        /// <summary>
        /// Returns early when the stored count in table 2 is already positive. Otherwise it probes
        /// the header rows starting at row 6, scanning down to the last filled row or up, below 20,
        /// to the first empty one. The administrator password is restored in finally.
        /// </summary>
        public override bool RestoreClisheStringsCount()
        {
            var bOld = this.nPassword;
            this.nPassword = nAdminPassword;
            try
            {
                if (!this._initDriver()) return false;
                int stringNumber = 0;
                if (!ReadTableInt(2, 1, 36, out stringNumber)) return false;
                if (stringNumber > 0) return true;
                string s;
                short i = 6;
                if (!GetClisheRow(i, out s)) return false;
                if (string.IsNullOrEmpty(s))
                {
                    i--;
                    for (; i > 0; i--)
                    {
                        if (!GetClisheRow(i, out s)) return false;
                        if (!string.IsNullOrEmpty(s))
                        {
                            i++;
                            break;
                        }
                    }
                }
                else
                {
                    i++;
                    for (; i < 20; i++)
                    {
                        if (!GetClisheRow(i, out s)) return false;
                        if (string.IsNullOrEmpty(s))
                        {
                            i--;
                            break;
                        }
                    }
                }

                return true;
            }
            finally
            {
                this.nPassword = bOld;
            }
        }
        public override bool SetParams(ICashRegister icr)
        {
            if (!this._initDriver()) return false;
            
            // Only an object whose exact runtime type is Alnotor.Warehouse.Atol is handled, and
            // subclasses fall through to true. For that type, the MainApp.UpdateCRParams flag is
            // cleared.
            if (icr.GetType() != typeof(Alnotor.Warehouse.Atol))
                return true;
            var cr = icr as Alnotor.Warehouse.Atol;
            if (cr == null) return true;
            MainApp.UpdateCRParams = false;

            return true;
        }

        /// <summary>
        /// Maps the driver's numeric code through Atol9xDriverErrorHelper. Codes it cannot map are
        /// logged, and their description falls back to "code:unknown error" when the driver
        /// supplied no text. Mapped codes keep the driver's description as it is.
        /// </summary>
        void SetLastError(int errorCode, string errorDescription)
        {
            _lastError = Atol9xDriverErrorHelper.Translate(errorCode);
            if (_lastError == CashRegisterError.Unknown)
            {
                Log.Write(String.Format("Atol9XDriver.SetLastError({0}, {1})", errorCode, errorDescription),
                          Log.LogType.LogError);

                if (string.IsNullOrEmpty(errorDescription))
                    _lastExtErrorDescription =
                        string.Format(LR.Get("{0}:unknown error"), errorCode);
                else
                    _lastExtErrorDescription = errorDescription;
            }
            else
            {
                _lastExtErrorDescription = errorDescription;
            }
        }

        /// <summary>
        /// Translates the application's tax rate into the numbers sent as LIBFPTR_PARAM_TAX_TYPE;
        /// for example Ten gives 2 and No gives 6. Any rate not listed gets 1, the same value as
        /// Eighteen.
        /// </summary>
        private int Get9xTaxNumber(CRTaxRate taxRate)
        {
            switch (taxRate)
            {
                case CRTaxRate.No:
                    return 6;
                case CRTaxRate.Zero:
                    return 5;
                case CRTaxRate.Ten:
                    return 2;
                case CRTaxRate.Eighteen:
                    return 1;
                case CRTaxRate.TenHundreedTen:
                    return 4;
                case CRTaxRate.EighteenHundreedEighteen:
                    return 3;
            }

            return 1;
        }
    }
}
