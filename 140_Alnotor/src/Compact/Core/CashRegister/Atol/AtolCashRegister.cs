/*
 * Drives a fiscal cash register over a byte stream using a framed request and reply protocol, as
 * an abstract base that subclasses finish through Setup and the inherited members. Most operations
 * first call EnterMode to put the device into the mode they need. They then build a payload, wrap
 * it with GetPacket (password, command byte, escaping, XOR checksum) and hand it to Send, which
 * runs the ENQ/ACK handshake in SendInt and returns the unescaped reply. The cached _currentMode
 * lets consecutive calls skip mode switches, and _lastError holds the status from the last parsed
 * reply. Sums and quantities go out as fixed-width BCD from GetDoubleBuffer, and register reads
 * are decoded back from BCD for reports, dates and state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;
using Alnotor.CompactForms;

namespace Alnotor.Compact.Core.CashRegister.Atol
{
    /// <summary>
    /// Cлужебный класс для драйвера АТОЛ-9FA
    /// </summary>
    public abstract class AtolCashRegister: Alnotor.Warehouse.Compact.CashRegister
    {
        #region Таймауты

        protected const int T1 = 500;
        
        protected const int T2 = 2000;
        
        protected const int T3 = 500;
        
        protected const int T4 = 500;
        
        protected const int T5 = 10000;

        protected const int T6 = 500;

        protected const int T7 = 500;

        protected const int T8 = 1000;

        #endregion

        /// <summary>
        /// Number of ENQ bytes SendInt sends while waiting for the device's ACK; with a 20 ms pause
        /// after each non-ACK reply this allows about 500 × 20 ms = 10 s of sleeping alone before
        /// the exchange is abandoned.
        /// </summary>
        private const int MAX_FIRST_ENQ_ATTEPMT_COUNT = 500;

        /// <summary>
        /// Режимы работы ККМ
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Выбор режима функционирования
            /// </summary>
            Selection = 0,
            /// <summary>
            /// Регистрация и отчеты без гашения
            /// </summary>
            Registration = 1,
            /// <summary>
            /// Отчеты без гашения
            /// </summary>
            ReportWithoutDamping = 2,
            /// <summary>
            /// Отчеты с гашением
            /// </summary>
            ReportWithDamping = 3,
            /// <summary>
            /// Программирование ККМ
            /// </summary>
            Programming = 4,
            /// <summary>
            /// Доступ к ФП. Для отчетов по ФП
            /// </summary>
            AccessToFiscalMemory = 5,
            /// <summary>
            /// Доступ к ЭКЛЗ. Для отчетов по ЭКЛЗ
            /// </summary>
            AccessToEKLZ = 6,
        }

        /// <summary>
        /// Типы X-отчетов
        /// </summary>
        public enum XReportType: byte
        {
            /// <summary>
            /// 24 часа (по умолчанию).
            /// </summary>
            Shift24 = 1,
            /// <summary>
            /// По количествам
            /// </summary>
            Quantity = 7,
            /// <summary>
            /// По секциям
            /// </summary>
            Sections = 2,
            /// <summary>
            /// По дополнительному списку
            /// </summary>
            Util1 = 8,
            /// <summary>
            /// По кассирам. 
            /// </summary>
            Users = 3,
            /// <summary>
            /// Отчет о повторной печати
            /// </summary>
            Counter = 9,
            /// <summary>
            /// Почасовой
            /// </summary>
            Hour = 5,
        };

        /// <summary>
        /// Mode the driver believes the device is in. It starts as Selection, the enum's zero
        /// value, which makes EnterMode query the device instead of trusting the cache; EnterMode
        /// also resets it to Selection before switching, so a failed switch is re-checked on the
        /// next call.
        /// </summary>
        protected Mode _currentMode;

        /// <summary>
        /// Starts at -1; IsNeedPaymentOnCloseCheck treats -1 like any value outside 7–10 and
        /// reports that a payment is needed.
        /// </summary>
        protected int _lastCheckType = -1;

        //Пароль доступа
        protected long nAccessPassword;

        /// <summary>
        /// Write-only: the decimal string is parsed with long.Parse, so text that is not a number
        /// throws FormatException, then converted by LongToBCD and stored in nAccessPassword, whose
        /// low 16 bits GetPacket places in every packet header.
        /// </summary>
        public string AccessPassword
        {
            set
            {
                long ll = long.Parse(value);
                nAccessPassword = LongToBCD(ll);
            }
        }

        public AtolCashRegister() { }

        /// <summary>
        /// Binds the driver to an already open stream through SetStream; SendInt later reads and
        /// writes that stream directly, byte by byte.
        /// </summary>
        public AtolCashRegister(Stream stream)
        {
            this.SetStream(stream);
        }

        public override string SuggestedBluetoothPin
        {
            get { return "00000000"; }
        }

        /// <summary>
        /// A failed switch to Registration returns false before any shift command is sent;
        /// otherwise the single data byte 0 is sent and the result of that one exchange is
        /// returned.
        /// </summary>
        public override bool OpenShift()
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;

            //1) пароль оператора 
            bData.Add(0); //первый режим
            //2) системное поле.
            //Бит
            //0 0 – нет(сообщается о начале нового дня или продолжении текущего)
            //1 – да(проводить операцию при наступлении нового дня)
            //1 – 7 Номер кассы(0, если касса в одиночном режиме)
            byte[] bAnswer = GetPacket(Commands.OpenShift, bData.ToArray());
            return Send(bAnswer);
        }

        protected override bool OpenCheck(OpenCheckParameters openCheckParameters)
        {
            // --- сейчас если нет документа - то он будет сам открыт при первом действии
            return true;
        }

        /// <summary>
        /// Registers one sale line in three exchanges: the Sale command with leading byte 1, the
        /// item name printed with PrintString, then the same Sale command again with leading byte
        /// 0. Price goes out in hundredths and quantity in thousandths, e.g. price 12.5 becomes
        /// 1250 and quantity 0.25 becomes 250 before BCD packing. Any failed step returns false at
        /// once, leaving the later steps unsent.
        /// </summary>
        protected override bool Sale(CashRegPositionArgs args)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;

            bData.Clear();
            //Команда 0x52
            ////1) пароль оператора
            bData.Add(1);
            //2) Цена: 5 байтов; DDDDDD.CC
            bData.AddRange(GetDoubleBuffer(args.Price, 100));
            //3) Количество: 5 байтов; DDD.ЗЗЗ (в граммах, штуках, сантиметрах)
            bData.AddRange(GetDoubleBuffer(args.Quantity, 1000));
            //4) Номер секции: 1 байт (0–16)
            bData.Add(args.Section);
            byte[] bAnswer = GetPacket(Commands.Sale, bData.ToArray());
            if (!Send(bAnswer))
                return false;     
            
            //Команда 0x4c
            if (!PrintString(args.Name))
                return false;

            // The second pass rebuilds the payload from scratch with the same price, quantity and
            // section but leading byte 0, so both Sale commands carry identical amounts.
            bData.Clear();
            bData.Add(0);
            bData.AddRange(GetDoubleBuffer(args.Price, 100));
            bData.AddRange(GetDoubleBuffer(args.Quantity, 1000));
            bData.Add(args.Section);
            bAnswer = GetPacket(Commands.Sale, bData.ToArray());
            return Send(bAnswer);
        }

        protected override bool Purchase(CashRegPositionArgs args)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike Sale, the refund payload carries no section byte and the command is sent once,
        /// followed by printing the item name; a failed refund command skips the printing.
        /// </summary>
        protected override bool RefundSale(CashRegPositionArgs args)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;
            //Команда 0x57
            bData.Add(0);
            bData.AddRange(GetDoubleBuffer(args.Price, 100));
            bData.AddRange(GetDoubleBuffer(args.Quantity, 1000));
            
            byte[] bAnswer = GetPacket(Commands.RefundSale, bData.ToArray());
            if (!Send(bAnswer))
                return false;
            
            //Команда 0x4c
            return PrintString(args.Name);
        }

        protected override bool RefundPurchase(CashRegPositionArgs args)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Same payload layout as Sale (flag byte, 5-byte price in hundredths, 5-byte quantity in
        /// thousandths, section byte) but sent once with flag 0 and followed by printing strText;
        /// taxRate does not enter the payload.
        /// </summary>
        public override bool Reversal(string strText, double dblPrice, double dblQuantity, byte bSection, CRTaxRate taxRate)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;
            //Команда 0x4e
            ////1) пароль оператора
            bData.Add(0);
            //2) Цена: 5 байтов; DDDDDD.CC
            bData.AddRange(GetDoubleBuffer(dblPrice, 100));
            //3) Количество: 5 байтов; DDD.ЗЗЗ (в граммах, штуках, сантиметрах)
            bData.AddRange(GetDoubleBuffer(dblQuantity, 1000));
            //4) Номер секции: 1 байт (0–16)
            bData.Add(bSection);
            byte[] bAnswer = GetPacket(Commands.Reversal, bData.ToArray());
            if (!Send(bAnswer))
                return false;
            //Команда 0x4c
            return PrintString(strText);
        }

        public override bool ContinuePrint()
        {
            return true;
        }

        //dblDiscount исключен из алгоритма, так как при применении скидки или надбавки необходимо использовать интеграцию с ККМ (Костылястый совет по интеграции с Атол 35Ф: команда удаляет последнее проведенное действие)
        protected override bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount, byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
        {
            // Closes the check with the same two-pass pattern as Sale: the close command with
            // leading byte 1, then strText printed, then the close command again with leading byte
            // 0. Only dblCash reaches the device, as a 5-byte BCD value in hundredths, in both
            // passes.
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;

            bData.Clear();
            //Команда 0x4a
            ////1) пароль оператора
            bData.Add(1);
            ////2) контрольная лента и чек, 1 байт
            bData.Add(1);
            ////3) сумма наличными, 5 байтов
            bData.AddRange(GetDoubleBuffer(dblCash, 100));
            byte[] bAnswer = GetPacket(Commands.CloseCheck, bData.ToArray());
            if (!Send(bAnswer))
                return false;

            //Команда 0x4c
            if (!PrintString(strText))
                return false;

            // This second close repeats the cash amount with leading byte 0; it runs only if the
            // first close and the text printing both succeeded.
            bData.Clear();
            //Команда 0x4a
            ////1) пароль оператора
            bData.Add(0);
            ////2) контрольная лента и чек, 1 байт
            bData.Add(1);
            bData.AddRange(GetDoubleBuffer(dblCash, 100));
            bAnswer = GetPacket(Commands.CloseCheck, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Closing the shift uses ReportWithDamping mode rather than Registration, and the command
        /// carries no data, so the packet is only STX, password, command, ETX and checksum: six
        /// bytes.
        /// </summary>
        protected override bool CloseShiftInt()
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.ReportWithDamping))
                return false;

            //Команда 0x5a
            byte[] bAnswer = GetPacket(Commands.CloseShift, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Sends without calling EnterMode, so it goes out in whatever mode the device is in and
        /// leaves _currentMode unchanged.
        /// </summary>
        public override bool Beep()
        {
            var bData = new List<byte>();
            //Команда 0x47
            byte[] bAnswer = GetPacket(Commands.Beep, bData.ToArray());
            return Send(bAnswer);
        }

        public override bool PrintString(string strText)
        {
            return PrintString(strText, false);
        }

        /// <summary>
        /// Returns false without sending when CharLineWidth is not positive, which happens when the
        /// line width register could not be read. Otherwise the text is cut or zero-filled into a
        /// buffer exactly CharLineWidth bytes long.
        /// </summary>
        public override bool PrintString(string strText, bool fCenter)
        {
            if (CharLineWidth <= 0)
                return false;
            var bData = new List<byte>();
            //Команда 0x4c
            bData.AddRange(GetPrintBuffer(strText, fCenter));
            byte[] bAnswer = GetPacket(Commands.PrintString, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Issues GetDeviceInfo twice and inspects only the second reply, which must hold at least
        /// three bytes: protocol version 1, type 1, and a model byte handed to Setup. A failed
        /// exchange, short reply or mismatch returns false, and a version or type mismatch is also
        /// logged with the value received.
        /// </summary>
        public override bool CheckDevice()
        {
            var bData = new List<byte>();
            //Команда 0xa5
            byte[] bAnswer = GetPacket(Commands.GetDeviceInfo, bData.ToArray());
            if (!Send(bAnswer))
                return false;
            bData.Clear();
            //Команда 0xa5
            bAnswer = GetPacket(Commands.GetDeviceInfo, bData.ToArray());
            byte[] bAnswerInfo = null;
            if (!Send(bAnswer, out bAnswerInfo))
                return false;

            if (bAnswerInfo == null || bAnswerInfo.Length < 3)
            {
                return false;
            }

            byte protocolVersion = bAnswerInfo[0];
            if (protocolVersion != 1)
            {
                Log.Write("AtolCashRegister::CheckDevice: Protocol version = " + protocolVersion);
                return false;
            }

            byte type = bAnswerInfo[1];
            if (type != 1)
            {
                Log.Write("AtolCashRegister::CheckDevice: Type = " + type);
                // Это бракованный ФР (аналогично планировалось из определения модели, но по факту не работает и в порте всегда возвращает модель 1)
                return false;
            }

            // The raw byte is cast to Model even when it matches no named member, since an
            // integer-to-enum cast does not check membership; Setup decides whether that model is
            // acceptable.
            byte model = bAnswerInfo[2];
            if (!Setup((Model) model))
            {
                return false;
            }
            
            return true;
        }

        
        /// <summary>
        /// Hook for subclasses to adapt to the reported model; this base implementation accepts
        /// every model.
        /// </summary>
        protected virtual bool Setup(Model model)
        {
            return true;
        }

        protected bool GetRegister(byte bRegister, out byte[] bAnswer)
        {
            return GetRegister(bRegister, 0, 0, out bAnswer);
        }

        protected bool GetRegister(byte bRegister, byte bParam1, out byte[] bAnswer)
        {
            return GetRegister(bRegister, bParam1, 0, out bAnswer);
        }

        /// <summary>
        /// Performs no EnterMode, so it can run in any mode and does not change _currentMode. The
        /// payload is the register number followed by two parameter bytes, and the shorter
        /// overloads fill missing parameters with 0. On success bAnswer holds the reply with the
        /// status byte and escape bytes removed.
        /// </summary>
        protected bool GetRegister(byte bRegister, byte bParam1, byte bParam2, out byte[] bAnswer)
        {
            var bData = new List<byte>();

            //Команда 0x91
            bData.Add(bRegister);
            bData.Add(bParam1);
            bData.Add(bParam2);
            byte[] bCmd = GetPacket(Commands.GetRegister, bData.ToArray());
            return Send(bCmd, out bAnswer);
        }

        public override ShiftMode GetState()
        {
            Log.Write("GetState");
            var state = GetStateInt();
            Log.Write("State = " + state);
            return state;
        }

        /// <summary>
        /// Reads register 18 with parameters 0 and 1 and maps its first byte: 0 to ClosedShift, 1
        /// to OpenedShift, 2 to OpenedShift24. A failed read, a reply shorter than seven bytes or
        /// any other first byte yields Unknown.
        /// </summary>
        ShiftMode GetStateInt()
        {
            byte[] bAnswer = null;

            //Команда 145: запрос регистра 18
            if (!GetRegister(18, 0, 1, out bAnswer))
                return ShiftMode.Unknown;
            if (bAnswer == null || bAnswer.Length < 7)
                return ShiftMode.Unknown;

            switch (bAnswer[0])
            {
                case 0:
                    return ShiftMode.ClosedShift;
                case 1:
                    return ShiftMode.OpenedShift;
                case 2:
                    return ShiftMode.OpenedShift24;
                default:
                    return ShiftMode.Unknown;
            }
        }

        /// <summary>
        /// result is set to an empty string before the read, so callers get "" rather than null on
        /// failure; on success the reply bytes are decoded by GetBufferText with code page 866.
        /// </summary>
        protected bool ReadTableString(byte bTable, Int16 sRow, byte bField, out string result)
        {
            byte[] cmdResult = null;
            result = "";
            if (!ReadTable(bTable, sRow, bField, out cmdResult))
                return false;
            result = GetBufferText(cmdResult);
            return true;
        }

        /// <summary>
        /// result is 0 when the read fails; on success the whole reply is decoded by
        /// GetBCDValueFromBuffer.
        /// </summary>
        protected bool ReadTableLong(byte bTable, Int16 sRow, byte bField, out long result)
        {
            byte[] cmdResult = null;
            result = 0;
            if (!ReadTable(bTable, sRow, bField, out cmdResult))
                return false;
            result = GetBCDValueFromBuffer(cmdResult);
            return true;
        }

        /// <summary>
        /// Table access switches the device to Programming mode first, so a later Registration
        /// operation will trigger another mode change. The 16-bit row is sent high byte first, e.g.
        /// row 258 becomes 0x01 0x02.
        /// </summary>
        public override bool ReadTable(byte bTable, Int16 sRow, byte bField, out byte[] bAnswer)
        {
            var bData = new List<byte>();
            bAnswer = null;

            if (!EnterMode(Mode.Programming))
                return false;

            bData.Add(bTable);
            bData.Add((byte)(sRow >> 8));
            bData.Add((byte)(sRow));
            bData.Add(bField);
            byte[] bCmd = GetPacket(Commands.ReadTable, bData.ToArray());
            return Send(bCmd, out bAnswer);
        }

        /// <summary>
        /// Same header as ReadTable (table, row high byte, row low byte, field) followed by the raw
        /// value bytes; any 0x03 or 0x10 in the value is escaped later by GetPacket, so callers
        /// pass unescaped data.
        /// </summary>
        public override bool WriteTable(byte bTable, Int16 sRow, byte bField, byte[] bValue)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Programming))
                return false;

            bData.Add(bTable);
            bData.Add((byte)(sRow >> 8));
            bData.Add((byte)(sRow));
            bData.Add(bField);
            bData.AddRange(bValue);
            byte[] bCmd = GetPacket(Commands.WriteTable, bData.ToArray());
            return Send(bCmd);
        }

        public override bool GetTableStruct(byte bTable, out byte[] bAnswer)
        {
            throw new NotImplementedException();
        }

        public override bool GetFieldStruct(byte bTable, short sRow, byte bField, out byte[] bAnswer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The amount follows a leading 0 byte as a 5-byte BCD value in hundredths, e.g. 150.75
        /// becomes 15075 before packing.
        /// </summary>
        public override bool Deposit(double dblSum)
        {
            Log.Write("Deposit");
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;

            bData.Add(0);
            bData.AddRange(GetDoubleBuffer(dblSum, 100));
            byte[] bAnswer = GetPacket(Commands.Deposit, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Same payload and mode as Deposit, differing only in the command byte.
        /// </summary>
        public override bool Payout(double dblSum)
        {
            Log.Write("Payout");
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.Registration))
                return false;
            bData.Add(0);
            bData.AddRange(GetDoubleBuffer(dblSum, 100));
            byte[] bAnswer = GetPacket(Commands.Payout, bData.ToArray());
            return Send(bAnswer);
        }

        public override bool CancelCheck()
        {
            // возвращать true в режиме ожидания закрытия чека - т.к. по логике драйвера (TillStdDiscountXSCustomerFlow) мы в этот момент ещё не открыли чек
            // так что отменять - это в ФР сразу приводит в закрытие смены даже если она была пустой
            return true;
        }
        /// <summary>
        /// Reads register 17 and turns each of its first six bytes from BCD into a number by
        /// formatting it in hex and parsing those digits as decimal, e.g. 0x25 → "25" → 25. A byte
        /// with a nibble above 9 makes Convert.ToByte throw, and an impossible date makes the
        /// DateTime constructor throw. On a failed read or a reply shorter than six bytes the
        /// method returns false with dateTime left at DateTime.Now.
        /// </summary>
        public override bool GetDateTime(out DateTime dateTime)
        {
            byte[] cmdResult = null;
            dateTime = DateTime.Now;

            //Запрос регистра «Дата» ( 145 0х11)
            if (!GetRegister(17, out cmdResult))
                return false;

            if (cmdResult == null || cmdResult.Length < 6)
                return false;

            //день
            cmdResult[0] = Convert.ToByte(cmdResult[0].ToString("X"));
            //месяц
            cmdResult[1] = Convert.ToByte(cmdResult[1].ToString("X"));
            //год
            cmdResult[2] = Convert.ToByte(cmdResult[2].ToString("X"));
            //час
            cmdResult[3] = Convert.ToByte(cmdResult[3].ToString("X"));
            //минута
            cmdResult[4] = Convert.ToByte(cmdResult[4].ToString("X"));
            //секунда
            cmdResult[5] = Convert.ToByte(cmdResult[5].ToString("X"));

            // The device supplies only two year digits, so 2000 is added; years outside 2000–2099
            // cannot be represented this way.
            dateTime = new DateTime(2000 + cmdResult[2], cmdResult[1], cmdResult[0], cmdResult[3], cmdResult[4], cmdResult[5]);
            return true;
        }

        /// <summary>
        /// Sends hours, minutes and seconds as one byte each, taking the low byte of LongToBCD's
        /// result; no EnterMode call precedes it, so it runs in whatever mode the device is in.
        /// </summary>
        public override bool SetTime(DateTime dateTime)
        {
            var bData = new List<byte>();

            //Время: 3 байта; hh-mm-ss
            long lTmp = LongToBCD(dateTime.Hour);
            bData.Add((byte)lTmp);
            lTmp = LongToBCD(dateTime.Minute);
            bData.Add((byte)lTmp);
            lTmp = LongToBCD(dateTime.Second);
            bData.Add((byte)lTmp);
            byte[] bAnswer = GetPacket(Commands.SetTime, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Sends day, month and year minus 2000 as one byte each from LongToBCD, without a mode
        /// switch. The same packet is sent a second time only if the first send succeeded, and the
        /// result of that second send is returned.
        /// </summary>
        public override bool SetDate(DateTime dateTime)
        {

            var bData = new List<byte>();

            //Дата: 3 байта; DD-MM-YY
            long lTmp = LongToBCD(dateTime.Day);
            bData.Add((byte)lTmp);
            lTmp = LongToBCD(dateTime.Month);
            bData.Add((byte)lTmp);
            lTmp = LongToBCD(dateTime.Year - 2000);
            bData.Add((byte)lTmp);
            byte[] bAnswer = GetPacket(Commands.SetDate, bData.ToArray());
            if (!Send(bAnswer))
                return false;
            return Send(bAnswer);
        }

        /// <summary>
        /// Keeps the device in the requested mode with as few exchanges as possible. When the cache
        /// says Selection, register 19 is read and its low four bits compared to the target; a
        /// match only updates the cache. When the cache already equals the target, nothing is sent.
        /// Otherwise ExitMode is sent twice, the cache is reset to Selection, and the enter command
        /// goes out with the mode byte and a four-byte password; the cache takes the new mode only
        /// after the device accepts.
        /// </summary>
        public bool EnterMode(Mode mode)
        {
            Log.Write(String.Format("EnterMode: {0}", mode.ToString()));
            var bData = new List<byte>();
            byte[] bAnswer = null;

            if (_currentMode == Mode.Selection)
            {
                if (!GetRegister(19, out bAnswer))
                    return false;
                if (bAnswer == null || bAnswer.Length < 1)
                    return false;
                // Only the low nibble of the first reply byte holds the mode; e.g. a reply byte
                // 0x21 has low nibble 1 and matches Registration.
                if ((byte) (bAnswer[0] & 0x0F) == (byte) mode)
                {
                    _currentMode = mode;
                    return true;
                }
            }
            else if (_currentMode == mode)
                return true;

            // Осуществляем переход в промежуточное состояние т.к.
            // ошибка переключения может возникнуть при 
            // дополнительном подключении оборудования
            // во время подключения основного
            ExitMode();
            ExitMode();
            _currentMode = Mode.Selection;

            //Команда 0x56
            bData.Add((byte) mode);
            // nPassword's decimal digits are parsed as hexadecimal, turning e.g. 30 into 0x30 so
            // each decimal digit fills one nibble. The byte swap below puts the most significant
            // byte first, so on a little-endian host BitConverter emits 00 00 00 30.
            uint uiTempPass = Convert.ToUInt32(nPassword.ToString(), 16);
            uiTempPass = ((uiTempPass & 0xFF) << 24) | ((uiTempPass & 0xFF00) << 8) |
                         ((uiTempPass & 0xFF0000) >> 8) | ((uiTempPass & 0xFF000000) >> 24);
            bData.AddRange(BitConverter.GetBytes(uiTempPass));
            byte[] bCmd = GetPacket(Commands.EnterMode, bData.ToArray());
            if (!Send(bCmd))
                return false;
            _currentMode = mode;
            return true;
        }

        /// <summary>
        /// Sends the exit command with no data and leaves _currentMode alone; EnterMode resets the
        /// cache itself after calling this.
        /// </summary>
        public bool ExitMode()
        {
            var bData = new List<byte>();
            byte[] bCmd = GetPacket(Commands.ExitMode, bData.ToArray());
            return Send(bCmd);
        }

        //Принудительная инициализация в классах потомках!
        public override int CharLineWidth
        {
            // Every read calls InitializeCharLineLength, which queries the device only while the
            // cached width is not positive, so a failed query is retried on the next access.
            get
            {
                InitializeCharLineLength();
                return _charLineLength;
            }
        }

        /// <summary>
        /// -1 means the width has not been read yet; SetParams resets it to -1 so the width is
        /// fetched again after the device is reconfigured.
        /// </summary>
        private int _charLineLength = -1;

        /// <summary>
        /// The template is laid out for the current line width before its text, size, type,
        /// brightness and width settings are passed to _internalPrint with alignment 0.
        /// </summary>
        public override bool PrintSimpleFormatString(LabelTemplateSimpleFormatString str)
        {
            str.Initialize(CharLineWidth);
            return _internalPrint(str.ResultString, str.FontSize, str.FontType, str.FontBrightness, str.FontWidth, 0);
        }

        /// <summary>
        /// Builds an eleven-byte header followed by the text in code page 866. The third header
        /// byte carries the low four bits of fontType and the sixth carries fontBrightness, while
        /// the other header bytes are constants. Unlike GetPrintBuffer, the text here is neither
        /// padded nor truncated.
        /// </summary>
        bool _internalPrint(string text, int fontSize, int fontType, int fontBrightness, int fontWidth, int align)
        {
        // Печать шрифтом
            var bData = new List<byte>();
            bData.Add(0);
            bData.Add(1);
            bData.Add((byte)(fontType & 0x0F));
            bData.Add(0);
            bData.Add(0);
            bData.Add((byte)fontBrightness);
            bData.Add(1);
            bData.Add(1);
            bData.Add(0);
            bData.Add(0);
            bData.Add(0);
            byte[] encodedBytes = System.Text.Encoding.GetEncoding(866).GetBytes(text);
            bData.AddRange(encodedBytes);
            byte[] bAnswer = GetPacket(Commands.PrintFontString, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Requires AccessToEKLZ mode; the shift number goes through LongToBCD, is narrowed to 16
        /// bits and sent high byte first.
        /// </summary>
        public override bool PrintShiftTotal(short sShift)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.AccessToEKLZ))
                return false;
            sShift = (short)LongToBCD(sShift);
            bData.Add((byte)(sShift >> 8));
            bData.Add((byte)(sShift));
            byte[] bAnswer = GetPacket(Commands.PrintShiftTotal, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// The option byte combines flags: bit 0 for a full report and bit 1 for grouping by shift,
        /// so both set gives 3. Each day, month and year passes through LongToBCD and only the low
        /// byte of the result is sent, start date first, then end date.
        /// </summary>
        public override bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift)
        {
            var bData = new List<byte>();

            //Вход в режим
            if (!EnterMode(Mode.AccessToEKLZ))
                return false;
            byte bOption = 0;
            if (fFullReport)
                bOption = 1;
            if (fByShift)
                bOption |= 2;
            bData.Add(bOption);
            bData.Add((byte)LongToBCD(dateFrom.Day));
            bData.Add((byte)LongToBCD(dateFrom.Month));
            bData.Add((byte)LongToBCD(dateFrom.Year));
            bData.Add((byte)LongToBCD(dateTo.Day));
            bData.Add((byte)LongToBCD(dateTo.Month));
            bData.Add((byte)LongToBCD(dateTo.Year));
            byte[] bAnswer = GetPacket(Commands.PrintByDate, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Same option byte as PrintByDate, followed by the first and last shift numbers, each
        /// converted by LongToBCD, narrowed to 16 bits and sent high byte first.
        /// </summary>
        public override bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift)
        {

            //Вход в режим
            if (!EnterMode(Mode.AccessToEKLZ))
                return false;
            short sTmp;
            var bData = new List<byte>();
            byte bOption = 0;
            if (fFullReport)
                bOption = 1;
            if (fByShift)
                bOption |= 2;
            bData.Add(bOption);
            sTmp = (short)LongToBCD(sShiftFrom);
            bData.Add((byte)(sTmp >> 8));
            bData.Add((byte)sTmp);
            sTmp = (short)LongToBCD(sShiftTo);
            bData.Add((byte)(sTmp >> 8));
            bData.Add((byte)sTmp);
            byte[] bAnswer = GetPacket(Commands.PrintByShift, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// Collects shift totals register by register. Each read is independent: a failed
        /// GetRegister leaves that field at its default and the method still returns the report, so
        /// a partly filled ZReport is possible. Money registers are combined big-endian by
        /// ByteToLong, decoded by BCDToLong and divided by 100, so they are read in hundredths;
        /// count registers skip the division.
        /// </summary>
        public override ZReport GetZReport()
        {
            byte[] bAnswer;

            var zReport = new ZReport();
            //Команда 145: чтобы получить 1-ый регистр оборотов 1-ой группы кассира 1
            if (GetRegister(1, 1, out bAnswer))
                zReport.SumSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(1, 2, out bAnswer))
                zReport.SumRefundSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(1, 3, out bAnswer))
                zReport.SumCancellationSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(1, 4, out bAnswer))
                zReport.SumPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(1, 5, out bAnswer))
                zReport.SumRefundPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(2, 1, out bAnswer))
                zReport.SumReversalSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            //Команда 145: чтобы получить 1 регистр 3-ей группы кассира 1
            if (GetRegister(3, 1, 1, out bAnswer))
                zReport.PaymentCashInSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 2, 1, out bAnswer))
                zReport.PaymentCashInRefundSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 3, 1, out bAnswer))
                zReport.PaymentCashInCancellationSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 4, 1, out bAnswer))
                zReport.PaymentCashInPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 5, 1, out bAnswer))
                zReport.PaymentCashInRefundPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 1, 2, out bAnswer))
                zReport.PaymentType2Sale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 2, 2, out bAnswer))
                zReport.PaymentType2RefundSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 3, 2, out bAnswer))
                zReport.PaymentType2CancellationSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 4, 2, out bAnswer))
                zReport.PaymentType2Purchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 5, 2, out bAnswer))
                zReport.PaymentType2RefundPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 1, 3, out bAnswer))
                zReport.PaymentType3Sale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 2, 3, out bAnswer))
                zReport.PaymentType3RefundSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 3, 3, out bAnswer))
                zReport.PaymentType3CancellationSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 4, 3, out bAnswer))
                zReport.PaymentType3Purchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 5, 3, out bAnswer))
                zReport.PaymentType3RefundPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 1, 4, out bAnswer))
                zReport.PaymentType4Sale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 2, 4, out bAnswer))
                zReport.PaymentType4RefundSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 3, 4, out bAnswer))
                zReport.PaymentType4CancellationSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 4, 4, out bAnswer))
                zReport.PaymentType4Purchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(3, 5, 4, out bAnswer))
                zReport.PaymentType4RefundPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(4, out bAnswer))
                zReport.SumDeposit = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(5, out bAnswer))
                zReport.SumPayout = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(6, 1, out bAnswer))
                zReport.QtySale = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(6, 2, out bAnswer))
                zReport.QtyRefundSale = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(6, 3, out bAnswer))
                zReport.QtyCancellationSale = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(6, 4, out bAnswer))
                zReport.QtyPurchase = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(6, 5, out bAnswer))
                zReport.QtyRefundPurchase = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(7, 1, out bAnswer))
                zReport.QtyReversalSale = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(8, out bAnswer))
                zReport.QtyDeposit = (int)BCDToLong(ByteToLong(bAnswer));
            if (GetRegister(9, out bAnswer))
                zReport.QtyPayout = (int)BCDToLong(ByteToLong(bAnswer));
            // This register's first byte is a sign flag and the rest is the magnitude. With reply
            // 01 00 12 34, the bytes 00 12 34 combine to 0x1234 before BCD decoding, and the flag
            // value 1 negates the result.
            if (GetRegister(11, out bAnswer))
            {
                var bTmpArray = new byte[bAnswer.Length - 1];
                Array.Copy(bAnswer, 1, bTmpArray, 0, bAnswer.Length - 1);
                zReport.Earnings = BCDToLong(ByteToLong(bTmpArray)) / 100d;
                if (bAnswer[0] == 1)
                    zReport.Earnings = zReport.Earnings * -1;
            }
            if (GetRegister(12, 0, out bAnswer))
                zReport.SumShiftSale = BCDToLong(ByteToLong(bAnswer)) / 100d;
            if (GetRegister(12, 1, out bAnswer))
                zReport.SumShiftPurchase = BCDToLong(ByteToLong(bAnswer)) / 100d;

            return zReport;
        }

        //  Инициализация длинны строки простой печати (только если не родители настроили своё поведение через CharLineWidth).
        private void InitializeCharLineLength()
        {
            // Returns at once when a positive width is cached. Otherwise register 24 is read with
            // nPassword temporarily replaced by nAdminPassword; the finally block restores the
            // original value even if the exchange throws. Only the first reply byte is decoded as
            // BCD, and if the read fails the field stays -1 so the next CharLineWidth access tries
            // again.
            if (_charLineLength > 0)
                return;
            int pass = nPassword;
            nPassword = nAdminPassword;
            try
            {
                byte[] cmdResult;
                if (GetRegister(24, out cmdResult))
                {
                    _charLineLength = (int)GetBCDValueFromBuffer(cmdResult, 0, 1);
                }
            }
            finally
            {
                nPassword = pass;
            }
        }

        /// <summary>
        /// Returns false only for recorded check types 7, 8, 9 and 10; any other value, including
        /// the initial -1, means a payment is needed.
        /// </summary>
        protected bool IsNeedPaymentOnCloseCheck()
        {
            if (_lastCheckType == 7 || _lastCheckType == 8 || _lastCheckType == 9 || _lastCheckType == 10)
                return false;
            return true;
        }

        /// <summary>
        /// Runs in ReportWithoutDamping mode; the report type's numeric value passes through
        /// LongToBCD and its low byte is the only payload byte.
        /// </summary>
        protected bool XReport(XReportType reportType)
        {
            if (!EnterMode(Mode.ReportWithoutDamping))
                return false;
            var bData = new List<byte>();

            bData.Add((byte)LongToBCD((byte)reportType));
            byte[] bAnswer = GetPacket(Commands.XReport, bData.ToArray());
            return Send(bAnswer);
        }

        /// <summary>
        /// The number is converted with LongToBCD and appended as four bytes by AddBCDToList.
        /// Success is judged by _lastError instead of Send's return value; _lastError is set only
        /// once a reply is parsed, so a failure earlier in the exchange leaves the value from the
        /// previous command.
        /// </summary>
        public override bool PrintDocumentByNumber(long number)
        {
            if (!EnterMode(Mode.AccessToEKLZ))
                return false;
            byte[] bResult;
            var bData = new List<byte>();
            long lTmp1 = LongToBCD(number);
            AddBCDToList(bData, lTmp1, 4);
            byte[] bAnswer = GetPacket(Commands.PrintDocumentByNumber, bData.ToArray());
            Send(bAnswer, out bResult); // Этой команде неважно что ответ - главное что на ФР появится выбор на печать (при условии что по номеру есть документ). Значит она успешна.
            return  _lastError == CashRegisterError.OK;
        }


        /// <summary>
        /// Decodes register 19: byte 0 is the raw mode, byte 1 the check state as a plain binary
        /// value, bytes 2–3 a BCD check number and bytes 4–7 a BCD document number, both reduced by
        /// 1 before returning. A reply shorter than eight bytes records error -3 and returns false,
        /// and all outputs stay 0 on any failure.
        /// </summary>
        protected bool GetCheckStatusParams(out int kkmMode, out int checkNumber, out int checkState, out int docNumber)
        {
            kkmMode = 0;
            checkNumber = 0;
            checkState = 0;
            docNumber = 0;

            byte[] bAnswer = null;
            //Команда 145: запрос регистра «Режим ККМ»
            if (!GetRegister(19, out bAnswer))
                return false;

            if (bAnswer.Length < 8)
            {
                SetLastError(-3);
                return false;
            }

            kkmMode = bAnswer[0];
            checkNumber = (int)GetBCDValueFromBuffer(bAnswer, 2, 2) - 1;
            checkState = GetIntBINValue(bAnswer, 1, 1);
            docNumber = (int)GetBCDValueFromBuffer(bAnswer, 4, 4) - 1;

            return true;
        }

        /// <summary>
        /// A null or empty value counts as success without any exchange. The payload is three
        /// control bytes followed by a TLV node built by MakeSimpleStringTLVNode for the attribute
        /// number and text. When the reply has at least two bytes, its second byte becomes
        /// _lastError and a nonzero value fails the call; a shorter reply is accepted as success.
        /// </summary>
        protected bool WriteStringAttributeLowLevel(int attributeNumber, bool outputOnPrint, string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;

            byte[] bAnswer = null;
            //Command 0xE8: Write attribute
            var bData = new List<byte>();
            bData.Add(outputOnPrint ? (byte)1 : (byte)0);
            bData.Add(1); // OFD data after operation
            bData.Add(0); // Template number (0 - default)
            bData.AddRange(MakeSimpleStringTLVNode((UInt16) attributeNumber, value));
            byte[] bCmd = GetPacket(Commands.WriteFiscalAttribute, bData.ToArray());
            if (!Send(bCmd, out bAnswer))
                return false;
            if (bAnswer.Length >= 2)
            {
                SetLastError(bAnswer[1]);
                if (_lastError != 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Writes only when exchange logging is enabled, the same switch that controls the Send and
        /// Recv byte dumps.
        /// </summary>
        protected void LogSimple(string s)
        {
            if (!isLogExchEnabled)
                return;
            Log.Write(s);
        }

        /// <summary>
        /// Cached result of the LogCashRegisterExch setting; null means the setting has not been
        /// read yet.
        /// </summary>
        protected bool? _doLog = null;
        /// <summary>
        /// Reads the app setting once and caches it. A missing key means false, and a value
        /// bool.Parse cannot read throws FormatException on first use.
        /// </summary>
        bool isLogExchEnabled
        {
            get
            {
                if (_doLog.HasValue)
                    return _doLog.Value;
                if (MainApp.Configuration.AppSettings.ContainsKey("LogCashRegisterExch"))
                {
                    _doLog = bool.Parse(MainApp.Configuration.AppSettings["LogCashRegisterExch"]);
                }
                else
                {
                    _doLog = false;
                }
                return _doLog.Value;
            }
        }

        #region Вспомогательные методы
        /// <summary>
        /// Stores the code as a CashRegisterError and clears the extended description. If that
        /// assignment throws, the code is logged, the error becomes Unknown and the description
        /// records the numeric code.
        /// </summary>
        protected void SetLastError(Int32 errorCode)
        {
            try
            {
                _lastError = (CashRegisterError) errorCode;
                _lastExtErrorDescription = "";
            }
            catch (Exception exc)
            {
                Log.Write(string.Format("Atol.SetLastError({0})", errorCode), exc);
                _lastError = CashRegisterError.Unknown;
                _lastExtErrorDescription = string.Format("{0}:неизвестная ошибка", errorCode);
            }
        }

        protected int GetIntBINValue(byte[] bytes)
        {
            return GetIntBINValue(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Combines length bytes starting at pos, most significant first: bytes 0x01 0x02 give 258.
        /// More than four bytes push the leading ones out of the 32-bit int.
        /// </summary>
        protected int GetIntBINValue(byte[] bytes, int pos, int length)
        {
            int intValue = 0;
            for (int i = 0; i < length; i++)
            {
                byte c = bytes[pos + i];
                intValue <<= 8;
                intValue |= c;
            }
            return intValue;
        }

        /// <summary>
        /// Same big-endian combination into a long, e.g. 0x12 0x34 gives 0x1234; with a longer
        /// array only the last eight bytes survive the shifts.
        /// </summary>
        protected long ByteToLong(byte[] b)
        {
            long i = 0;
            for (int j = 0; j < b.Length; j++)
            {
                i <<= 8;
                i |= b[j];
            }
            return i;
        }
        #endregion

        /// <summary>
        /// Pushes settings from an Alnotor.Warehouse.Atol configuration into device tables. The
        /// exact-type check makes any other configuration type, subclasses included, return true
        /// without writing. Flags go to table 2 row 1 at fixed field numbers, and optional section
        /// names to table 7 rows 1–15, field 1. The first failed write returns false, and
        /// MainApp.UpdateCRParams is cleared only after every write has succeeded.
        /// </summary>
        public override bool SetParams(Alnotor.Warehouse.ICashRegister icr)
        {
            LogSimple("SetParams");
            // Reset first so the next CharLineWidth access re-reads the width, which the
            // section-name buffers below are sized by.
            _charLineLength = -1;

            byte[] value;

            var ctx = Alnotor.Warehouse.Compact.ActionSession.ActiveSession;

            if (icr.GetType() != typeof(Alnotor.Warehouse.Atol))
            {
                return true;
            }

            var atolicr = (Alnotor.Warehouse.Atol)icr;
            if (atolicr == null)
            {
                return true;
            }


            //печатать ли название секции
            value = BoolToByte(atolicr.PrintSectionName);
            if (!WriteTable(2, 1, 15, value))
            {
                return false;
            }
            //отрезать ли чек
            value = BoolToByte(atolicr.CutCheck);
            if (!WriteTable(2, 1, 24, value))
            {
                return false;
            }
            //печатать ли имя кассира
            value = BoolToByte(atolicr.PrintCashierName);
            if (!WriteTable(2, 1, 26, value))
            {
                return false;
            }
            //печатать ли номер документа
            value = BoolToByte(atolicr.PrintDocumentNumber);
            if (!WriteTable(2, 1, 27, value))
            {
                return false;
            }
            //обнулять ли счетчик чеков
            value = BoolToByte(atolicr.ZeroingCheckCounter);
            if (!WriteTable(2, 1, 28, value))
            {
                return false;
            }
            //печатать ли название продажи (Приход)
            value = BoolToByte(atolicr.PrintSaleCheckName);
            if (!WriteTable(2, 1, 29, value))
            {
                return false;
            }
            //межстрочный интервал
            value = new byte[1];
            // Spacing is written only when configured; the resolved text must parse as a byte
            // (0–255) or byte.Parse throws.
            if (!string.IsNullOrEmpty(atolicr.Spacing))
            {
                var strValue = (string)ctx.FindTemplateValue(atolicr.Spacing);
                value[0] = byte.Parse(strValue);
                if (!WriteTable(2, 1, 30, value))
                {
                    return false;
                }
            }

            //высота шрифта
            value = new byte[1];
            // A FontHeight outside the four listed cases leaves value[0] at 0, and 0 is still
            // written to field 32.
            switch (atolicr.FontHeight)
            {
                case Alnotor.Warehouse.Atol.FontHeightParam.Height24:
                    value[0] = 1;
                    break;
                case Alnotor.Warehouse.Atol.FontHeightParam.Height20:
                    value[0] = 2;
                    break;
                case Alnotor.Warehouse.Atol.FontHeightParam.Height16:
                    value[0] = 3;
                    break;
                case Alnotor.Warehouse.Atol.FontHeightParam.Height10:
                    value[0] = 4;
                    break;

            }
            if (!WriteTable(2, 1, 32, value))
            {
                return false;
            }
            //Печатать номер секции
            value = BoolToByte(atolicr.PrintSectionNumber);
            if (!WriteTable(2, 1, 42, value))
            {
                return false;
            }
            //Печатать документ открытия смены
            value = BoolToByte(atolicr.PrintOpeningShiftDocument);
            if (!WriteTable(2, 1, 43, value))
            {
                return false;
            }

            // Each configured section name is resolved through the session and then cut or
            // zero-filled to CharLineWidth bytes in code page 866 by GetPrintBuffer. An empty name
            // leaves that device row untouched.
            if (!string.IsNullOrEmpty(atolicr.SectionName1))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName1);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 1, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName2))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName2);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 2, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName3))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName3);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 3, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName4))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName4);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 4, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName5))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName5);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 5, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName6))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName6);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 6, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName7))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName7);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 7, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName8))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName8);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 8, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName9))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName9);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 9, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName10))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName10);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 10, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName11))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName11);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 11, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName12))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName12);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 12, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName13))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName13);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 13, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName14))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName14);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 14, 1, value))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(atolicr.SectionName15))
            {
                var secName = (string)ctx.FindTemplateValue(atolicr.SectionName15);
                value = GetPrintBuffer(secName);
                if (!WriteTable(7, 15, 1, value))
                {
                    return false;
                }
            }

            MainApp.UpdateCRParams = false;

            return true;

        }

        /// <summary>
        /// One-byte table value, 1 for true and 0 for false, as written to the flag fields in
        /// SetParams.
        /// </summary>
        protected byte[] BoolToByte(bool f)
        {
            byte[] b = new byte[1];

            if (f)
            {
                b[0] = 1;
            }
            else
            {
                b[0] = 0;
            }

            return b;
        }

        #region Работа с протоколом

        /// <summary>
        /// Discards the reply for callers that only need to know whether the exchange succeeded.
        /// </summary>
        protected bool Send(byte[] bBuffer)
        {
            byte[] dummy;
            return Send(bBuffer, out dummy);
        }

        /// <summary>
        /// Wraps SendInt with optional hex dumps of the outgoing packet and of the reply, logging a
        /// null reply as an empty array.
        /// </summary>
        protected bool Send(byte[] bBuffer, out byte[] bAnswer)
        {
            if (isLogExchEnabled)
                Log.WriteByteArray("Send: ", bBuffer);
            bool sendRes = SendInt(bBuffer, out bAnswer);
            if (isLogExchEnabled)
                Log.WriteByteArray(String.Format("Recv: " + sendRes.ToString() + " : ", new object[0]), bAnswer == null ? new byte[0] : bAnswer);
            return sendRes;
        }

        /// <summary>
        /// Runs one complete exchange. It sends ENQ until ACK, then the packet until ACK, then EOT.
        /// It waits for the device's ENQ, answers ACK until STX arrives, and reads the escaped
        /// reply up to an unescaped ETX. It checks the reply's XOR checksum, acknowledges it and
        /// reads the first byte as status. Returns true only for status 0, or for status 0x55
        /// followed by a zero second byte; bAnswer is null on every false return.
        /// </summary>
        protected bool SendInt(byte[] bBuffer, out byte[] bAnswer)
        {
            byte bData = 0;
            bAnswer = null;
            int iCount;
            bool fRetry;
            // The outer loop repeats the whole handshake whenever writing the packet or reading
            // its acknowledgement throws.
            do
            {
                fRetry = false;
                //3)затем ПК ожидает приема ответа в течение 0,5 с.
                for (iCount = 0; iCount < MAX_FIRST_ENQ_ATTEPMT_COUNT; iCount++)
                {
                    try
                    {
                        //1)перед отправкой команды ПК посылает в ККМ байт 0x05;
                        stream.WriteByte(5);
                        // Any byte other than ACK causes another ENQ after a 20 ms pause, while a
                        // read or write exception ends the call with false.
                        bData = (byte) stream.ReadByte();
                        //2)после приема каждого байта ККМ возвращает байт 0x06, затем в ответ ККМ посылает свой байт 0x05;
                        if (bData == 0x06)
                        {
                            break;
                        }
                        //Если время ожидания ответа = 0,5 с превышено, то перейти в ШАГ 6.
                        System.Threading.Thread.Sleep(20);
                    }
                    catch
                    {
                        return false;
                    }
                }

                // With all attempts used up, EOT is sent before failing, the same byte that closes
                // a normal transmission.
                if (iCount == MAX_FIRST_ENQ_ATTEPMT_COUNT)
                {
                    stream.WriteByte(0x04);
                    return false;
                }

                //4)если ПК не принял байт(в случае ошибки передачи), то посылает в ККМ байт 0x15 и переходит в ШАГ 3. При приеме байта 0x06 командный байт отправился успешно и можно перейти к следующему шагу
                for (iCount = 0; iCount < 1; iCount++)
                {
                    try
                    {
                        //5)передача данных команды в порт осуществляется пакетом
                        stream.Write(bBuffer, 0, bBuffer.Length);
                        // The packet is sent once per handshake. A reply other than ACK leaves
                        // iCount at 1, which ends the exchange with EOT below, while an exception
                        // restarts from ENQ.
                        bData = (byte)stream.ReadByte();
                        if (bData == 0x06)
                        {
                            break;
                        }
                    }
                    catch
                    {
                        fRetry = true;
                        break;
                    }
                }
            } while (fRetry);

            if (iCount == 1)
            {
                stream.WriteByte(0x04);
                return false;
            }

            //По окончании передачи данных ПК посылает в ККМ байт 0x04.
            stream.WriteByte(0x04);
            // After EOT the device gets up to 100 reads to send its ENQ; any other byte is
            // skipped.
            for (iCount = 0; iCount < 100; iCount++)
            {
                try
                {
                    bData = (byte)stream.ReadByte();
                    if (bData == 0x05)
                    {
                        break;
                    }
                }
                catch
                {
                    return false;
                }
            }

            if (iCount == 100)
            {
                return false;
            }

            byte bTmp = 0;
            for (; ; )
            {
                // Each ACK invites the device to continue: an ENQ makes the loop send ACK again,
                // while STX means the reply body follows. 100 reads without either fails the call.
                stream.WriteByte(0x06);
                for (iCount = 0; iCount < 100; iCount++)
                {
                    try
                    {
                        bTmp = (byte)stream.ReadByte();
                        if (bTmp == 0x02)
                        {
                            break;
                        }
                        if (bTmp == 0x05)
                        {
                            break;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }

                //Если время ожидания ответа превышено, то алгоритм обмена заканчивается.
                if (iCount == 100)
                {
                    return false;
                }
                //Если кассир нажал клавишу «ВВОД», ККМ формирует квитанцию и отправляет ее ПК.
                if (bTmp == 0x02)
                    break;
            }

            //Если из ККМ приходит байт 0x05, ПК переходит в ШАГ 1.
            int iRealLength = 0;
            // Bytes after STX, including escape bytes and the final ETX, are stored as received in
            // a 4096-byte buffer; a reply that would exceed it fails the call.
            byte[] bAnswerBuffer = new byte[0x1000];
            bool fDeleted = false;
            for (; ; )
            {
                bTmp = (byte)stream.ReadByte();
                if (iRealLength >= bAnswerBuffer.Length)
                {
                    return false;
                }
                //9)после приема байта 0x03, контрольная сумма которого не учитывается при подсчете контрольной суммы квитанции, ККМ переходит в ПОСЛЕДНИЙ ШАГ.
                if (bTmp == 0x03 && !fDeleted)
                {
                    bAnswerBuffer[iRealLength] = bTmp;
                    iRealLength++;
                    break;
                }
                // 0x10 marks the next byte as escaped, so an escaped 0x03 is stored as data and
                // does not end the reply. The flag clears after one byte, so 0x10 0x10 0x03 is an
                // escaped 0x10 followed by the terminating ETX.
                if (bTmp == 0x10 && !fDeleted)
                {
                    fDeleted = true;
                }
                else
                {
                    fDeleted = false;
                }
                bAnswerBuffer[iRealLength] = bTmp;
                iRealLength++;
            }

            //Последний ШАГ: прием контрольной суммы.
            if ((byte)stream.ReadByte() != GetCRC(bAnswerBuffer, 0)) //ошибка контрольной суммы
                return false;
            //После приема байта контрольной суммы ПК посылает в ККМ байт 0x06, если контрольная сумма верна, 
            stream.WriteByte(0x06);
            // The checksum above is an XOR over the whole 4096-byte buffer from index 0; unused
            // entries are zero and do not change an XOR, so it covers exactly the stored bytes,
            // escape bytes and ETX included. After acknowledging it, one further byte is read and
            // ignored.
            bTmp = (byte)stream.ReadByte();

            // The first reply byte is the status. 0 means success with data from index 1; 0x55
            // means the real result code is in the second byte and data starts at index 2. Copy
            // stops before iRealLength - 1, which drops the trailing ETX.
            SetLastError(bAnswerBuffer[0]);
            byte errorCode = (byte) _lastError;
            switch (errorCode)
            {
                case 0:
                    bAnswer = Copy(bAnswerBuffer, 1, iRealLength - 1);
                    return true;
                case 0x55:
                    SetLastError(bAnswerBuffer[1]);
                    if (_lastError == 0)
                    {
                        bAnswer = Copy(bAnswerBuffer, 2, iRealLength - 1);
                        return true;
                    }
                    return false;
            }
            return false;
        }

        //Так же как и при передаче команду для блокировки операторов необходимо выполнить
        //данные действия
        protected byte[] Copy(byte[] bData, int nIndex, int nLength)
        {
            // Returns bData[nIndex..nLength) with escape bytes removed, treating nLength as an
            // exclusive end index, not a count. The first pass counts the kept bytes to size the
            // array and the second copies them, e.g. 41 10 03 42 becomes 41 03 42.
            bool fDeleted = false;
            int iTmpLen = 0;
            int nTmpLength = 0;
            //Считывание байтов ответа, замена последовательности 0x10 0x03 на 0x03 
            for (int i = nIndex; i < nLength; i++)
            {
                if (bData[i] == 0x10 && !fDeleted)
                {
                    fDeleted = true;
                }
                else
                {
                    iTmpLen++;
                    fDeleted = false;
                }
            }

            byte[] bAnswer = new byte[iTmpLen];
            for (int i = nIndex; i < nLength; i++)
            {
                if (bData[i] == 0x10 && !fDeleted)
                {
                    fDeleted = true;
                }
                else
                {
                    bAnswer[nTmpLength] = bData[i];
                    nTmpLength++;
                    fDeleted = false;
                }
            }
            return bAnswer;
        }
        #endregion

        #region Сервисные методы для запросов
        protected byte[] GetDoubleBuffer(double dblValue, double dblMultiplier)
        {
            return GetDoubleBuffer(dblValue, dblMultiplier, 5);
        }

        /// <summary>
        /// Scales the value by dblMultiplier, rounds to two decimals and truncates to long before
        /// LongToBCD, so 2.999 × 100 gives 299.9 and then 299. The bytes of the BCD long, low byte
        /// first from BitConverter on a little-endian host, are written from the end of the buffer
        /// backwards. The result is big-endian, and bytes that do not fit are dropped.
        /// </summary>
        protected byte[] GetDoubleBuffer(double dblValue, double dblMultiplier, uint nBufferSize)
        {
            byte[] bBuffer = new byte[nBufferSize];
            dblValue *= dblMultiplier;
            dblValue = Math.Round(dblValue, 2);
            byte[] bValue = BitConverter.GetBytes(LongToBCD((long)dblValue));
            int j = bBuffer.Length - 1;
            for (int i = 0; i < bValue.Length; i++)
            {
                bBuffer[j] = bValue[i];
                j--;
                if (j < 0)
                    break;
            }
            return bBuffer;
        }


        protected byte[] GetPrintBuffer(string strText)
        {
            return GetPrintBuffer(strText, (uint) CharLineWidth, false);
        }

        protected byte[] GetPrintBuffer(string strText, bool fCenter)
        {
            return GetPrintBuffer(strText, (uint) CharLineWidth, fCenter);
        }

        protected byte[] GetPrintBuffer(string strText, uint nLength)
        {
            return GetPrintBuffer(strText, nLength, false);
        }

        /// <summary>
        /// Produces exactly nLength bytes. Text longer than nLength characters is cut, centring
        /// prepends (nLength − length) / 2 spaces, and unused bytes stay 0; e.g. 4 characters in a
        /// 32-wide line get 14 spaces. Code page 866 is single-byte, so the character count equals
        /// the byte count and the copy fits.
        /// </summary>
        protected byte[] GetPrintBuffer(string strText, uint nLength, bool fCenter)
        {
            //Текст
            byte[] bBuffer = new byte[nLength];
            Encoding enc = TextEncoding.GetEncoding(866);
            if (strText.Length > nLength)
                strText = strText.Substring(0, (int)nLength);
            if (fCenter)
            {
                int iSpaceCount = ((int)nLength - strText.Length) / 2;
                strText = new String(' ', iSpaceCount) + strText;
            }
            enc.GetBytes(strText).CopyTo(bBuffer, 0);
            return bBuffer;
        }

        /// <summary>
        /// Null or empty data yields an empty string instead of an exception; otherwise the given
        /// range is decoded with code page 866.
        /// </summary>
        protected string GetBufferText(byte[] data, int pos, int length)
        {
            if (data == null || data.Length == 0)
                return "";
            return TextEncoding.GetEncoding(866).GetString(data, pos, length);
        }

        protected string GetBufferText(byte[] data)
        {
            if (data == null || data.Length == 0)
                return "";
            return GetBufferText(data, 0, data.Length);
        }

        //Формирование пакета: STX, пароль доступа, команда, данные (0x03 и 0x10 экранируются байтом 0x10), ETX, контрольная сумма
        protected byte[] GetPacket(Commands cmd, byte[] bData)
        {
            // Only the low 16 bits of nAccessPassword are used, sent high byte first right after
            // STX.
            short sPassword = (short)nAccessPassword;
            // Six fixed bytes: STX, two password bytes, command, ETX and checksum. Each 0x03 or
            // 0x10 in the data adds one escape byte, so data {0x10, 0x20} gives a 9-byte packet.
            int nServiceLength = 6;
            foreach (byte b in bData)
            {
                if (b == 0x03 || b == 0x10)
                    nServiceLength++;
            }

            byte[] bPacket = new byte[bData.Length + nServiceLength];
            bPacket[0] = 0x02;
            bPacket[1] = (byte)(sPassword >> 8);
            bPacket[2] = (byte)sPassword;
            bPacket[3] = (byte)cmd;
            int nPos = 4;
            foreach (byte b in bData)
            {
                if (b == 0x03 || b == 0x10)
                {
                    bPacket[nPos] = 0x10;
                    bPacket[nPos + 1] = b;
                    nPos += 2;
                }
                else
                {
                    bPacket[nPos] = b;
                    nPos++;
                }
            }
            bPacket[bPacket.Length - 2] = 0x03;
            // The checksum XORs everything after STX; the last slot is still 0 when GetCRC runs,
            // so including it changes nothing.
            bPacket[bPacket.Length - 1] = GetCRC(bPacket, 1);
            return bPacket;
        }

        /// <summary>
        /// XOR of all bytes from nIndex to the end of the array, so trailing zero bytes never
        /// affect the result.
        /// </summary>
        protected byte GetCRC(byte[] bBuffer, int nIndex)
        {
            byte bCrc = 0;
            for (int i = nIndex; i < bBuffer.Length; i++)
            {
                bCrc ^= bBuffer[i];
            }
            return bCrc;
        }
        #endregion

        #region Команды
        //Команды драйвера
        protected enum Commands:
            int
        {
            /// <summary>
            /// Each value is the command byte that GetPacket writes at packet index 3.
            /// </summary>
            GetState = 0x45,
            ReadTable = 0x46,
            Beep = 0x47,
            ExitMode = 0x48,
            Deposit = 0x49,
            CloseCheck = 0x4a,
            SetTime = 0x4b,
            PrintString = 0x4c,
            Reversal = 0x4e,
            Payout = 0x4f,
            WriteTable = 0x50,
            Sale = 0x52,
            EnterMode = 0x56,
            RefundSale = 0x57,
            CancelCheck = 0x59,
            CloseShift = 0x5a,
            GetFiscalMemoryDatesAndShifts = 0x63,
            SetDate = 0x64,
            XReport = 0x67,
            PrintFontString = 0x87,
            GetRegister = 0x91,
            OpenCheck = 0x92,
            PayCheck = 0x99,
            OpenShift = 0x9a,
            GetFiscalizationResult = 0xa4,
            GetDeviceInfo = 0xa5,
            PrintShiftTotal = 0xa9,
            PrintByDate = 0xac,
            PrintByShift = 0xad,
            ResigterPostition = 0xE6,
            WriteFiscalAttribute = 0xE8,
            PrintDocumentByNumber = 0xAB,
        }
        #endregion

        #region Модели
        protected enum Model:
            int
        {
            /// <summary>
            /// Values match the model byte that CheckDevice casts from the device information reply
            /// before calling Setup.
            /// </summary>
            FPrint_5200K = 35,
            FPrint_11 = 51, //Квазар
        }
        #endregion
    }
}
