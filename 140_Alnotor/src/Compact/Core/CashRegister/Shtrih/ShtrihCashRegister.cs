/*
 * Drives a fiscal cash register over a byte stream. Each operation builds a payload, usually a
 * password followed by fields. GetPacket wraps it with a start byte, a length, a one- or two-byte
 * command code and an XOR checksum. Send runs the handshake, checks the reply, records the device
 * error code, and retries or recovers on a few codes. Check handling keeps state between calls:
 * OpenCheck cancels any open document, sets the cashier name in table 2 and remembers the buyer
 * address; positions and agent properties follow; CloseCheck writes that address as a TLV before
 * closing. Status, register and table reads decode little-endian fields from the answer payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.CashRegister.Shtrih
{
    /// <summary>
    /// Every command shares the base stream, the base password fields nPassword and nAdminPassword,
    /// and _lastError, which Send updates from each parsed answer.
    /// </summary>
    public class ShtrihCashRegister : Alnotor.Warehouse.Compact.CashRegister
    {
        /// <summary>
        /// Command codes up to 0xFF go out as one byte. Larger codes such as 0xFF0C are split by
        /// GetPacket into a high byte 0xFF and a low byte. Send treats a leading 0xFF in an answer
        /// as a two-byte code and reads the error code one byte later.
        /// </summary>
        private enum Commands
        {
            GetState = 0x10,
            GetStatus = 0x11,
            Beep = 0x13,
            PrintString = 0x17,
            GetMoneyRegister = 0x1A,
            GetOperationRegister = 0x1B,
            WriteTable = 0x1E,
            ReadTable = 0x1F,
            SetTime = 0x21,
            SetDate = 0x22,
            GetFontParams = 0x26,
            GetTableStruct = 0x2D,
            GetFieldStruct = 0x2E,
            PrintStringUsingFont = 0x2F,
            Deposit = 0x50,
            Payout = 0x51,

            XReport = 0x40,
            CloseShift = 0x41,
            Sale = 0x80,
            Purchase = 0x81,
            RefundSale = 0x82,
            RefundPurchase = 0x83,
            Reversal = 0x84,
            CloseCheck = 0x85,
            CancelCheck = 0x88,
            OpenCheck = 0x8D,
            PrintByDateBySection = 0xA0,
            PrintByShiftBySection = 0xA1,
            PrintByDateByShift = 0xA2,
            PrintByShiftByShift = 0xA3,
            PrintShiftTotal = 0xA4,
            ContinuePrint = 0xB0,
            OpenShift = 0xE0,
            GetDeviceInfo = 0xFC,
            WriteTLV = 0xFF0C,

            OpenCorrectionCheck = 0xFF35,
            CloseCorrectionCheck = 0xFF36,
            BeginTotalCountReport = 0xFF37,
            EndTotalCountReport = 0xFF38,
            GetOFDStatus = 0xFF39,
        }

        /// <summary>
        /// Maps a tax rate to the device's tax number for Sale. It is filled once from device table
        /// 6 by _initTaxRateTable, which returns early when rows already exist.
        /// </summary>
        private CRTaxTable _taxTable = new CRShtrihTaxTable();
        /// <summary>
        /// Name and password that WriteCashBoxUserNameAndSaveOld replaced in table 2. The values -1
        /// and an empty string mean the last call overwrote no row.
        /// </summary>
        private int _savedUserNamePass = -1;
        private string _savedUserName = "";

        public ShtrihCashRegister()
            : base()
        { }

        #region Init

        /// <summary>
        /// Succeeds only when the tax table is already loaded or can be loaded from the device now.
        /// On failure _lastError is TableIsUndefined.
        /// </summary>
        protected override bool InitializeAdminDependedParamsInt()
        {
            if (!_initTaxRateTable())
                return false;

            return true;
        }

        /// <summary>
        /// Opens a shift with the operator password. Send also calls this after CloseShift when an
        /// answer reports an overlong shift, and then resends the command that got that answer.
        /// </summary>
        public override bool OpenShift()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.OpenShift, buffer.ToArray());
            return Send(packet);
        }

        #endregion

        /// <summary>
        /// Holds the document type passed to the latest OpenCheck call.
        /// </summary>
        DocType _lastDocType;
        /// <summary>
        /// CloseCheck writes this as TLV 1008 when it is not empty. It is replaced only when an
        /// ordinary check opens successfully.
        /// </summary>
        string _lastBuyerAddress;

        #region CRInterface

        /// <summary>
        /// Steps run in this order. The fee flag is reset. Any open document is cancelled before
        /// the cashier name is changed. Correction documents branch off to their own command. An
        /// ordinary check opens with a type byte from GetDocType. The result of the cashier-name
        /// write is ignored, so a missing password row does not block the check.
        /// </summary>
        protected override bool OpenCheck(OpenCheckParameters openCheckParameters)
        {
            DocType docType = openCheckParameters.DocType;
            bool doNotPrintOnPaper = openCheckParameters.DontPrintOnPaper;
            string buyerAddress = openCheckParameters.BuyerAddress;
            _lastDocType = docType;
            // Lets WritePayAgentProps or WritePayBankAgentProps write the fee once for this new
            // check.
            _hasPaymentFee = false;
            CancelCheckSafe();

            WriteCashBoxUserNameAndSaveOld(nPassword, UserName);
            if ( IsCorrectionDocument(docType) )
                return OpenCorrectionCheck();


            // Types other than the four that GetDocType maps throw here, after the previous
            // document has already been cancelled.
            byte bDocType = GetDocType(docType);

            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(bDocType);

            byte[] packet = GetPacket(Commands.OpenCheck, buffer.ToArray());
            if (!Send(packet))
                return false;

            // Stored only after the device accepted the open, so a failed open keeps the earlier
            // address.
            _lastBuyerAddress = buyerAddress;

            // If printing the address line fails, the method returns false while the check is
            // already open on the device.
            if (!doNotPrintOnPaper)
            {
                if (!PrintString("Адр. покупателя: " + _lastBuyerAddress))
                    return false;
            }
            return true;
        }  


        /// <summary>
        /// Печать фискального итогового отчета, для сбора и передачи в ОФД статистики по продажам
        /// без сбора наличности и закрытия кассовой смены
        /// </summary>
        public override bool PrintTotalCalcStatusReciept()
        {
            // EndTotalCountReport is sent only if the begin command succeeded. Both commands use
            // the administrator password.
            if (!BeginTotalCountReport())
                return false;

            return EndTotalCountReport();
        }
        #endregion

        /// <summary>
        /// Each property is written as a TLV under its tag and printed only when that write
        /// succeeds. Failed writes and prints are ignored, and the method returns true in every
        /// case.
        /// </summary>
        public override bool WritePayAgentProps(CRPayAgentProps props)
        {
            // The fee goes out as an 8-byte integer in hundredths, so 12.34 becomes 1234. It is
            // written only when printing was requested and no fee has been written since
            // OpenCheck. _hasPaymentFee is set here and in WritePayBankAgentProps.
            if (props.NeedPrintPayAgnetFee && !_hasPaymentFee && WriteTLVInt(1011, (int)Math.Round(props.PayAgentFee*100), 8) )
            {
                _hasPaymentFee = true;
                // The print result is not checked. Because _hasPaymentFee is already set, a later
                // call does not write the fee again.
                PrintString("Возн. платежного агента: " + props.PayAgentFee);
            }

            if (!string.IsNullOrEmpty(props.PayAgentPhone))
            {
                if (WriteTLVString(1074, props.PayAgentPhone))
                    PrintString("Тел. платежного агента: " + props.PayAgentPhone);
            }

            if (!string.IsNullOrEmpty(props.PaySubAgentPhone))
            {
                if (WriteTLVString(1083, props.PaySubAgentPhone))
                    PrintString("Тел. платежного субагента: " + props.PaySubAgentPhone);
            }

            if (!string.IsNullOrEmpty(props.PayRecvOperatorPhone))
            {
                if (WriteTLVString(1119, props.PayRecvOperatorPhone))
                    PrintString("Оператор по приему средств: " + props.PayRecvOperatorPhone);
            }


            return true;
        }

        /// <summary>
        /// Follows the same pattern as WritePayAgentProps for bank agent properties. A TLV write
        /// gates its printed line, failures are not passed on, and the result is true in every
        /// case.
        /// </summary>
        public override bool WritePayBankAgentProps(CRPayBankAgentProps props)
        {
            // Shares _hasPaymentFee with WritePayAgentProps, so only the first of the two methods
            // to write the fee for a check does so.
            if (props.NeedPrintBankAgentFee && !_hasPaymentFee && WriteTLVInt(1011, (int) Math.Round(props.PayBankAgentFee*100), 8))
            {
                _hasPaymentFee = true;
                PrintString("Возн. платежного агента: " + props.PayBankAgentFee);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentOperationName))
            {
                if (WriteTLVString(1044, props.PayBankAgentOperationName))
                    PrintString("Тел. оператора: " + props.PayBankAgentOperationName);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentPhone))
            {
                if (WriteTLVString(1073, props.PayBankAgentPhone))
                    PrintString("Тел. банковского агента: " + props.PayBankAgentPhone);
            }
            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorAddress))
            {
                if (WriteTLVString(1005, props.PayBankAgentTransmitOperatorAddress))
                    PrintString("Адрес оператора по переводу средств: " + props.PayBankAgentTransmitOperatorAddress);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorINN))
            {
                if (WriteTLVString(1016, props.PayBankAgentTransmitOperatorINN))
                    PrintString("ИНН оператора по переводу средств: " + props.PayBankAgentTransmitOperatorINN);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorName))
            {
                if (WriteTLVString(1026, props.PayBankAgentTransmitOperatorName))
                    PrintString("Наименование оператора по переводу средств: " + props.PayBankAgentTransmitOperatorName);
            }

            if (!string.IsNullOrEmpty(props.PayBankAgentTransmitOperatorPhone))
            {
                if (WriteTLVString(1075, props.PayBankAgentTransmitOperatorPhone))
                    PrintString("Тел. оператора по переводу средств: " + props.PayBankAgentTransmitOperatorPhone);
            }

            if (!string.IsNullOrEmpty(props.PayBankSubAgentOperationName))
            {
                if (WriteTLVString(1045, props.PayBankSubAgentOperationName))
                    PrintString("Операция банковского субагента: " + props.PayBankSubAgentOperationName);
            }

            if (!string.IsNullOrEmpty(props.PayBankSubAgentPhone))
            {
                if (WriteTLVString(1082, props.PayBankSubAgentPhone))
                    PrintString("Тел. банковского субагента: " + props.PayBankSubAgentPhone);
            }

            return true;
        }

        //cmd = 128
        protected override bool Sale(CashRegPositionArgs args)
        {
            // Payload order is password, quantity in thousandths, price in hundredths, section,
            // four tax bytes, then the name padded to at least 40 bytes. Quantity and price are
            // 5-byte integers, so quantity 1.5 becomes 1500 and price 0.29 becomes 29.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(args.Quantity, 1000));  // quantuty
            buffer.AddRange(GetDoubleBuffer(args.Price, 100));      // price
            buffer.Add(args.Section);

            // The first tax byte is the device's number for args.TaxRate from the table loaded at
            // initialisation. The other three bytes come from the base TaxGroup properties.
            int nTax = _taxTable.GetTaxNumber(args.TaxRate);

            buffer.Add((byte)nTax); // tax1
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(args.Name));

            byte[] packet = GetPacket(Commands.Sale, buffer.ToArray());
            if (!Send(packet))
                return false;
            
            return true;
        }

        //cmd = 129
        protected override bool Purchase(CashRegPositionArgs args)
        {
            // Same layout as Sale, but all four tax bytes come from TaxGroup1 to TaxGroup4.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(args.Quantity, 1000));  // quantuty
            buffer.AddRange(GetDoubleBuffer(args.Price, 100));      // price
            buffer.Add(args.Section);
            buffer.Add(TaxGroup1);
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(args.Name));

            byte[] packet = GetPacket(Commands.Purchase, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 130
        protected override bool RefundSale(CashRegPositionArgs args)
        {
            // Differs from Purchase only in the command code. Quantity and price keep the 1000 and
            // 100 scales.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(args.Quantity, 1000));  // quantuty
            buffer.AddRange(GetDoubleBuffer(args.Price, 100));      // price
            buffer.Add(args.Section);
            buffer.Add(TaxGroup1);
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(args.Name));

            byte[] packet = GetPacket(Commands.RefundSale, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 131
        protected override bool RefundPurchase(CashRegPositionArgs args)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(args.Quantity, 1000));  // quantuty
            buffer.AddRange(GetDoubleBuffer(args.Price, 100));      // price
            buffer.Add(args.Section);
            buffer.Add(TaxGroup1);
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(args.Name));

            byte[] packet = GetPacket(Commands.RefundPurchase, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 132
        public override bool Reversal(string strText, double dblPrice, 
                           double dblQuantity, byte bSection, 
                           CRTaxRate taxRate)
        {
            // Arguments arrive one by one rather than as CashRegPositionArgs, but they are packed
            // in the same order as Purchase.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(dblQuantity, 1000));  // quantuty
            buffer.AddRange(GetDoubleBuffer(dblPrice, 100));      // price
            buffer.Add(bSection);
            buffer.Add(TaxGroup1);
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(strText));

            byte[] packet = GetPacket(Commands.Reversal, buffer.ToArray());
            return Send(packet);
        }
        
        //cmd = 176
        public override bool ContinuePrint()
        {
            // Send calls this when an answer asks for print continuation, then resends the
            // original packet.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.ContinuePrint, buffer.ToArray());
            return Send(packet);
        }

        /// <summary>
        /// Set once the agent fee TLV has been written for the current check and cleared by
        /// OpenCheck, so the fee is not written twice.
        /// </summary>
        private bool _hasPaymentFee;

        //cmd = 133
        protected override bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2, double dblPayment3,
            double dblPayment4, double dblDiscount, byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
        {
            // The buyer address remembered by OpenCheck is attached while the check is still open.
            // If that write fails, the close command is never sent.
            if (!string.IsNullOrEmpty(_lastBuyerAddress))
            {
                if ( ! WriteTLVString(1008, _lastBuyerAddress))
                    return false;
            }

            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            // Four 5-byte payment sums in hundredths follow, in the order cash, bank, third and
            // fourth payment, so cash 100.5 becomes 10050.
            buffer.AddRange(GetDoubleBuffer(dblCash, 100)); //sum1
            buffer.AddRange(GetDoubleBuffer(bankPaymentSumm, 100)); //sum2
            buffer.AddRange(GetDoubleBuffer(dblPayment3, 100)); //sum3
            buffer.AddRange(GetDoubleBuffer(dblPayment4, 100)); //sum4
            // The discount field holds two bytes, so scaled values up to 65535 (655.35) fit
            // intact.
            buffer.AddRange(GetDoubleBuffer(dblDiscount, 100, 2)); //discount
            buffer.Add(TaxGroup1);
            buffer.Add(TaxGroup2);
            buffer.Add(TaxGroup3);
            buffer.Add(TaxGroup4);
            buffer.AddRange(GetPrintBuffer(strText));

            byte[] packet = GetPacket(Commands.CloseCheck, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 65
        protected override bool CloseShiftInt()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.CloseShift, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 19
        public override bool Beep()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.Beep, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 23
        public override bool PrintString(string strText)
        {
            return PrintString(strText, false);
        }
        public override bool PrintString(string strText, bool fCenter)
        {
            // Payload is the password, the 0x42 byte, then the text in at least 40 bytes, centred
            // when fCenter is set.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(0x42); // control tape
            buffer.AddRange(GetPrintBuffer(strText, fCenter));

            byte[] packet = GetPacket(Commands.PrintString, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 47
        public override bool PrintSimpleFormatString(CompactForms.LabelTemplateSimpleFormatString str)
        {
            // Initialize receives the line width in characters. On first use, reading
            // CharLineWidth can send the font query.
            str.Initialize(CharLineWidth);
            return _internalPrint(str.ResultString, str.FontSize, str.FontType, str.FontBrightness, str.FontWidth, 0);
        }
        /// <summary>
        /// Sends text through the font print command with the same 0x42 byte as PrintString,
        /// followed by a font type byte.
        /// </summary>
        private bool _internalPrint(string text, int fontSize, int fontType, 
            int fontBrightness, int fontWidth, int align)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(0x42); // control tape
            byte bFontType = 1;

            // The type is cast to a byte first. A cast result of 0 is replaced by font 1.
            bFontType = (byte)fontType;
          
            if (bFontType <= 0)
                bFontType = 1;

            buffer.Add(bFontType);
            buffer.AddRange(GetPrintBuffer(text, false));

            byte[] packet = GetPacket(Commands.PrintStringUsingFont, buffer.ToArray());
            return Send(packet);
        }
        
        //cmd = 252
        public override bool CheckDevice()
        {
            // Sends the device-info command without a password. Success means the handshake
            // finished with code 0; the answer payload is discarded.
            List<byte> buffer = new List<byte>();

            byte[] packet = GetPacket(Commands.GetDeviceInfo, buffer.ToArray());
            return Send(packet);
        }

		/// <summary>
		/// Takes the mode from the low nibble of answer byte 3, so 0x14 gives 4 and ClosedShift. An
		/// unmapped mode is queried again, up to three tries in all, before Unknown is returned. A
		/// failed query returns Unknown at once.
		/// </summary>
		public override ShiftMode GetState()
		{
			byte[] answer;
			for (int i = 0; i < 3; i++)
			{
				if (!GetState(out answer))
					return ShiftMode.Unknown;
				
				switch (answer[3] & 0x0F)
				{
					case 0x02: return ShiftMode.OpenedShift;
					case 0x03: return ShiftMode.OpenedShift24;
					case 0x04: return ShiftMode.ClosedShift;
					case 0x08: return ShiftMode.OpenedCheck;
				}
			}
			
			return ShiftMode.Unknown;
			
		}
        //cmd = 0x10
        private bool GetState(out byte[] bAnswer)
        {
            // Offsets used by callers count from the start of the payload, after the command and
            // error code that Send strips.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.GetState, buffer.ToArray());
            return Send(packet, out bAnswer);
        }

        //cmd = 0x1F
        public override bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer)
        {
            // Table access uses the administrator password. The row goes out low byte first, so
            // row 0x0102 is sent as 0x02, 0x01.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            buffer.Add(bTable);
            buffer.Add((byte)sRow);
            buffer.Add((byte)(sRow >> 8));
            buffer.Add(bField);

            byte[] packet = GetPacket(Commands.ReadTable, buffer.ToArray());
            return Send(packet, out bAnswer);
        }

        private bool ReadTableString(byte bTable, short sRow, byte bField, out string sresult)
        {
            byte[] bAnswer = null;

            sresult = "";

            if (!ReadTable(bTable, sRow, bField, out bAnswer))
                return false;

            // The whole payload is decoded as code page 1251, trailing padding included.
            // ReadCashBoxUserParams removes that padding with TrimName.
            sresult = System.Text.Encoding.GetEncoding(1251).GetString(bAnswer, 0, bAnswer.Length);

            return true;
        }

        private bool ReadTableInt(byte bTable, short sRow, byte bField, out int result)
        {
            byte[] bAnswer = null;
            result = 0;

            if (!ReadTable(bTable, sRow, bField, out bAnswer))
                return false;

            // All answer bytes are read as one little-endian number, so 0x10 0x27 yields 10000.
            // Values wider than four bytes do not fit the int cast.
            result = (int)GetLongValue(bAnswer, 0, bAnswer.Length);

            return true;
        }

        private bool WriteTable(byte bTable, short sRow, byte bField, string s)
        {
            // Text is encoded in code page 1251 before the byte overload sends it. No padding is
            // added here.
            byte[] bValue = System.Text.Encoding.GetEncoding(1251).GetBytes(s);
            return WriteTable(bTable, sRow, bField, bValue);
        }

        //cmd = 0x1E
        public override bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue)
        {
            // Same layout as ReadTable with the value bytes appended.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            buffer.Add(bTable);
            buffer.Add((byte)sRow);
            buffer.Add((byte)(sRow >> 8));
            buffer.Add(bField);
            buffer.AddRange(bValue);

            byte[] packet = GetPacket(Commands.WriteTable, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 0x2D
        public override bool GetTableStruct(byte bTable, out byte[] bAnswer)
        {
            // Structure queries use the operator password, unlike ReadTable and WriteTable.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(bTable);

            byte[] packet = GetPacket(Commands.GetTableStruct, buffer.ToArray());
            return Send(packet, out bAnswer);
        }

        //cmd = 0x2E
        public override bool GetFieldStruct(byte bTable, short sRow, byte bField, out byte[] bAnswer)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(bTable);
            buffer.Add(bField);

            byte[] packet = GetPacket(Commands.GetFieldStruct, buffer.ToArray());
            return Send(packet, out bAnswer);
        }

        //cmd = 0x50
        public override bool Deposit(double dblSum)
        {
            // The sum goes out in hundredths as a 5-byte integer, so 250.75 becomes 25075. Payout
            // uses the same encoding.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(dblSum, 100));

            byte[] packet = GetPacket(Commands.Deposit, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 0x51
        public override bool Payout(double dblSum)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.AddRange(GetDoubleBuffer(dblSum, 100));

            byte[] packet = GetPacket(Commands.Payout, buffer.ToArray());
            return Send(packet);
        }

        /// <summary>
        /// True only when the status query succeeds and the low nibble of the mode is 8, the same
        /// value GetState maps to OpenedCheck. A failed query counts as no open document.
        /// </summary>
        private bool IsDocumentOpened()
        {
            ShtrihKKTStatus result = new ShtrihKKTStatus();
            if (!GetStatus(result))
                return false;

            if ((result.Mode & 0x0F) != 8)
                return false;

            return true;
        }

        /// <summary>
        /// Получение состояния связи с ОФД
        /// </summary>
        /// <remarks>
        /// См. автомат состояний 4.3.3.
        /// </remarks>
        public override bool GetOFDStatus(CROFDStatus status)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            byte[] packet = GetPacket(Commands.GetOFDStatus, buffer.ToArray());
            byte[] answerBuffer;
            if (!Send(packet, out answerBuffer))
                return false;

            // At least 13 payload bytes are required because the time of the first queued document
            // is read from offsets 8 to 12.
            if (answerBuffer.Length < 13)
            {
                SetLastError(CashRegisterError.UnexpectedAnswer);
                return false;
            }

            status.NetworkErrorCode = answerBuffer[0];
            // Descriptions are checked in priority order: bit 0 clear first, then bit 1, then bit
            // 2. For code 0x03 the second message is chosen. For 0x01 no branch matches and the
            // earlier description stays.
            if ((status.NetworkErrorCode & 0x01) == 0x00)
            {
                status.NetworkErrorDescription = "Транспортное соединение не установлено";
            }
            else if ((status.NetworkErrorCode & 0x02) != 0x00)
            {
                status.NetworkErrorDescription = "Есть сообщения для передачи в ОФД";
            }
            else if ((status.NetworkErrorCode & 0x04) != 0x00)
            {
                status.NetworkErrorDescription = "Ожидание квитанции от ОФД";
            }

            // Bytes 2 and 3 form a little-endian count, so 0x05 0x00 gives 5.
            status.DocInQueueCount = (int)GetIntValue(answerBuffer, 2, 2);

            if (status.DocInQueueCount > 0)
            {
                try
                {
                    // Offsets 8 to 12 hold the year past 2000, month, day, hour and minute. An
                    // impossible combination makes the constructor throw; the exception is
                    // swallowed and FirstDocDate keeps its previous value.
                    status.FirstDocDate = new DateTime(
                        answerBuffer[8] + 2000, answerBuffer[9], answerBuffer[10],
                        answerBuffer[11], answerBuffer[12], 0);
                }
                catch
                {
                }
            }

            // Set after any answer that passed the length check, whether or not a description was
            // chosen.
            status.HasCashRegiter = true;

            return true;
        }

        //cmd = 0x11
        private bool GetStatus(ShtrihKKTStatus result)
        {
            // Parses a fixed 46-byte layout of little-endian fields by advancing nIndex through
            // them. Mode sits at offset 13 and the INN spans offsets 40 to 45. A shorter answer
            // makes the indexing throw.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.GetStatus, buffer.ToArray());

            byte[] bAnswer;
            if (!Send(packet, out bAnswer))
                return false;

            int nIndex;
            nIndex = 0;
            result.OperatorNumber = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.SoftVersion = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.SoftBuildVersion = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.SoftDate = GetDateValue(bAnswer, nIndex);
            nIndex += 3;
            result.NumberInRoom = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.TotalDocNumber = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.Flags = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.Mode = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.SubMode = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.Port = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.FMSoftVersion = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.FMBuildSoftVersion = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.FMSoftDate = GetDateValue(bAnswer, nIndex);
            nIndex += 3;
            result.Now = GetDateValue(bAnswer, nIndex);
            nIndex += 3;
            var now = GetTimeValue(bAnswer, nIndex);
            nIndex += 3;
            // Date and time arrive as separate 3-byte groups. The hour, minute and second of the
            // time are added to the date to form one DateTime.
            result.Now = result.Now.AddHours(now.Hour).AddMinutes(now.Minute).AddSeconds(now.Second);
            result.FMFlags = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.FactoryNumber = GetIntValue(bAnswer, nIndex, 4);
            nIndex += 4;
            result.LastClosedShift = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.FMFreeRecordCount = GetIntValue(bAnswer, nIndex, 2);
            nIndex += 2;
            result.FiscalisationCount = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            result.AllowFiscalisationCount = GetIntValue(bAnswer, nIndex, 1);
            nIndex += 1;
            long iNN = GetLongValue(bAnswer, nIndex, 6);
            nIndex += 6;
            result.Inn = iNN.ToString();

            //Дополнительные поля
            if (nIndex < bAnswer.Length)
            {
                // The first optional byte, at offset 46, is shifted into bits 8 to 15 of FMFlags,
                // so 0x01 adds 0x100.
                long fmFlags2 = GetIntValue(bAnswer, nIndex, 1);
                nIndex += 1;
                fmFlags2 = (fmFlags2 << 8);
                result.FMFlags = result.FMFlags | (int)fmFlags2;
            }
            if (nIndex < bAnswer.Length)
            {
                result.FMMode = GetIntValue(bAnswer, nIndex, 1);
                nIndex += 1;
            }
            if (nIndex < bAnswer.Length)
            {
                // Two more bytes become bits 32 to 47 of FactoryNumber, extending the 4-byte
                // number read earlier.
                long factoryNumber2 = (long)GetIntValue(bAnswer, nIndex, 2);
                nIndex += 2;
                factoryNumber2 = (factoryNumber2 << 32);
                result.FactoryNumber = result.FactoryNumber | factoryNumber2;
            }

            return true;
        }

        //cmd = 136
        public override bool CancelCheck()
        {
            // Cancels with nPassword. CancelCheckSafe swaps that field to the administrator
            // password for a second try.
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));

            byte[] packet = GetPacket(Commands.CancelCheck, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 33
        public override bool SetTime(DateTime dateTime)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add((byte)dateTime.Hour);
            buffer.Add((byte)dateTime.Minute);
            buffer.Add((byte)dateTime.Second);

            byte[] packet = GetPacket(Commands.SetTime, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 34
        public override bool SetDate(DateTime dateTime)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            // The year goes out as Year % 100 in one byte, after the day and month bytes.
            buffer.Add((byte)dateTime.Day);
            buffer.Add((byte)dateTime.Month);
            buffer.Add((byte)(dateTime.Year % 100));

            byte[] packet = GetPacket(Commands.SetDate, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 164
        public override bool PrintShiftTotal(short sShift)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            // The shift number goes out low byte first.
            buffer.Add((byte)sShift);
            buffer.Add((byte)(sShift >> 8));

            byte[] packet = GetPacket(Commands.PrintShiftTotal, buffer.ToArray());
            return Send(packet);
        }

        //cmd = 160 or 162
        public override bool PrintByDate(DateTime dateFrom, DateTime dateTo,
                              bool fFullReport, bool fByShift)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            byte[] fReport = new byte[1];
            // The full-report flag is one byte, 1 or 0, from BoolToByte.
            fReport = BoolToByte(fFullReport);
            buffer.AddRange(fReport);

            byte[] packet;
            // By-shift reports use 0xA2 with two 3-byte dates (day, month, two-digit year).
            // Otherwise 0xA0 is used and a 0x01 byte comes before the same dates.
            if (fByShift)
            {
                buffer.Add((byte)dateFrom.Day);
                buffer.Add((byte)dateFrom.Month);
                buffer.Add((byte)(dateFrom.Year % 100));
                buffer.Add((byte)dateTo.Day);
                buffer.Add((byte)dateTo.Month);
                buffer.Add((byte)(dateTo.Year % 100));
                packet = GetPacket(Commands.PrintByDateByShift, buffer.ToArray());
            }
            else
            {
                buffer.Add(0x01);
                buffer.Add((byte)dateFrom.Day);
                buffer.Add((byte)dateFrom.Month);
                buffer.Add((byte)(dateFrom.Year % 100));
                buffer.Add((byte)dateTo.Day);
                buffer.Add((byte)dateTo.Month);
                buffer.Add((byte)(dateTo.Year % 100));
                packet = GetPacket(Commands.PrintByDateBySection, buffer.ToArray());
            }

            return Send(packet);
        }

        //cmd = 161 or 163
        public override bool PrintByShift(short sShiftFrom, short sShiftTo,
                               bool fFullReport, bool fByShift)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            byte[] fReport = new byte[1];
            fReport = BoolToByte(fFullReport);
            buffer.AddRange(fReport);

            byte[] packet;
            // 0xA3 takes two 2-byte shift numbers, low byte first. 0xA1 gets the extra 0x01 byte
            // first. Shifts 1 to 300 are sent as 01 00 2C 01.
            if (fByShift)
            {
                buffer.Add((byte)sShiftFrom);
                buffer.Add((byte)(sShiftFrom >> 8));
                buffer.Add((byte)sShiftTo);
                buffer.Add((byte)(sShiftTo >> 8));
                packet = GetPacket(Commands.PrintByShiftByShift, buffer.ToArray());
            }
            else
            {
                buffer.Add(0x01);
                buffer.Add((byte)sShiftFrom);
                buffer.Add((byte)(sShiftFrom >> 8));
                buffer.Add((byte)sShiftTo);
                buffer.Add((byte)(sShiftTo >> 8));
                packet = GetPacket(Commands.PrintByShiftBySection, buffer.ToArray());
            }

            return Send(packet);
        }

        //cmd = 0x40
        public override bool XReport()
        {
            List<byte> buffer = new List<byte>();
            // Uses the administrator password, unlike the other print commands here.
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));

            byte[] packet = GetPacket(Commands.XReport, buffer.ToArray());
            return Send(packet);
        }

        /// <summary>
        /// Combines one status query with money register 241. If the register read fails, the
        /// method returns false with the session fields already set.
        /// </summary>
        public override bool GetCommonStatus(CRCommonStatus status)
        {
            byte[] response = null;
            ShtrihKKTStatus ststus = new ShtrihKKTStatus();
            if (!GetStatus(ststus))
                return false;

            // The whole mode byte is compared, so only a value of exactly 4 counts as a closed
            // shift.
            status.IsSessionOpened = (ststus.Mode != 4); //4 закрытая смена
            status.CurrentTime = ststus.Now;
            
            //Mode 3 24х часовая открытая смены довольно сложно заполнить до 24х часовое окно на отчет.
            if (ststus.Mode == 3)
                status.SessionEndTime = status.CurrentTime.AddHours(-1);
            else
                status.SessionEndTime = status.CurrentTime.AddHours(1);
            
            if (! GetMoneyRegister(241, out response))
                return false;

            // The first 6 bytes of register 241 are read in hundredths, so 0x10 0x27 followed by
            // zeros gives 100.0.
            status.SumInBox= GetDoubleValue(response, 0, 6, 100);
			status.SessionNumber = ststus.LastClosedShift;
            
            status.ResetError();
            return true;
        }

        /// <summary>
        /// Stays -1 until the font query succeeds, and becomes 0 if the query reports a zero
        /// character width.
        /// </summary>
        private int _defaultCharLength = -1;
        /// <summary>
        /// Queries the font lazily. While the cached value is 0 or less, every read sends the font
        /// command again, so a failed or zero-width query is retried on the next access and the
        /// property can return 0 or -1.
        /// </summary>
        public override int CharLineWidth
        {
            get
            {
                if (_defaultCharLength <= 0)
                    InitializeCharLength();

                return _defaultCharLength;
            }
        }

        public override bool GetLastDocumentNumber(out long documentNumber)
        {
            documentNumber = 0;
            ShtrihKKTStatus result = new ShtrihKKTStatus();
            if (!GetStatus(result))
                return false;

            // The document number is the TotalDocNumber field of the same status answer that
            // GetStatus parses.
            documentNumber = result.TotalDocNumber;
            return true;
        }

        public override bool SetClisheStringsCount(byte count)
        {
            // Sets NotImplemenetedInMS and returns false; RestoreClisheStringsCount does the same.
            SetLastError(CashRegisterError.NotImplemenetedInMS);
            return false;
        }

        public override bool RestoreClisheStringsCount()
        {
            SetLastError(CashRegisterError.NotImplemenetedInMS);
            return false;
        }

        /// <summary>
        /// Reads money registers as 8-byte hundredths and operation registers as 4-byte counts, one
        /// command each, in a fixed order. The first failure returns null and discards everything
        /// read so far.
        /// </summary>
        public override ZReport GetZReport()
        {
            byte[] response;
            ZReport result = new ZReport();

            if (!GetMoneyRegister(245, out response)) //сумма продаж
                return null;
            result.SumSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(246, out response)) //сумма покупок
                return null;
            result.SumPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(247, out response)) //сумма возврата продаж
                return null;
            result.SumRefundSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(248, out response)) //сумма возврата покупок
                return null;
            result.SumRefundPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(193, out response)) //сумма наличных по чеку продажи
                return null;
            result.PaymentCashInSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(194, out response)) //сумма наличных по чеку покупки
                return null;
            result.PaymentCashInPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(195, out response)) //сумма наличных по чеку возврата продажи
                return null;
            result.PaymentCashInRefundSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(196, out response)) //сумма наличных по чеку возврата покупки
                return null;
            result.PaymentCashInRefundPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(197, out response)) //сумма по чеку по операции "приход" 2
                return null;
            result.PaymentType2Sale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(198, out response)) //сумма по чеку по операции "покупка" 2
                return null;
            result.PaymentType2Purchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(199, out response)) //сумма по чеку по операции "возврат прихода" 2
                return null;
            result.PaymentType2RefundSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(200, out response)) //сумма по чеку по операции "возврат покупки" 2
                return null;
            result.PaymentType2RefundPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(201, out response)) //сумма по чеку по операции "приход" 3
                return null;
            result.PaymentType3Sale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(202, out response)) //сумма по чеку по операции "покупка" 3
                return null;
            result.PaymentType3Purchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(203, out response)) //сумма по чеку по операции "возврат прихода" 3
                return null;
            result.PaymentType3RefundSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(204, out response)) //сумма по чеку по операции "возврат покупки" 3
                return null;
            result.PaymentType3RefundPurchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(205, out response)) //сумма по чеку по операции "приход" 4
                return null;
            result.PaymentType4Sale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(206, out response)) //сумма по чеку по операции "покупка" 4
                return null;
            result.PaymentType4Purchase = ByteArrayToDouble(response);

            if (!GetMoneyRegister(207, out response)) //сумма по чеку по операции "возврат прихода" 4
                return null;
            result.PaymentType4RefundSale = ByteArrayToDouble(response);

            if (!GetMoneyRegister(208, out response)) //сумма по чеку по операции "возврат покупки" 4
                return null;
            result.PaymentType4RefundPurchase = ByteArrayToDouble(response);
            
            if (!GetMoneyRegister(242, out response)) //сумма наличных в денежном ящике внесений
                return null;
            result.SumDeposit = ByteArrayToDouble(response);

            if (!GetMoneyRegister(243, out response)) //сумма наличных в денежном ящике выплат
                return null;
            result.SumPayout = ByteArrayToDouble(response);

            if (!GetOperationRegister(144, out response)) //количество операций "продажа"
                return null;
            // An operation register is copied into a 4-byte buffer and read as Int32, so bytes 2C
            // 01 00 00 give 300.
            result.QtySale = BitConverter.ToInt32(response, 0);

            if (!GetOperationRegister(145, out response)) //количество операций "покупка"
                return null;
            result.QtyPurchase = BitConverter.ToInt32(response, 0);

            if (!GetOperationRegister(146, out response)) //количество операций "возврат продажи"
                return null;
            result.QtyRefundSale = BitConverter.ToInt32(response, 0);

            if (!GetOperationRegister(147, out response)) //количество операций "возврат покупки"
                return null;
            result.QtyRefundPurchase = BitConverter.ToInt32(response, 0);

            if (!GetOperationRegister(153, out response)) //количество внесений
                return null;
            result.QtyDeposit = BitConverter.ToInt32(response, 0);

            if (!GetOperationRegister(154, out response)) //количество выплат
                return null;
            result.QtyPayout = BitConverter.ToInt32(response, 0);

            if (!GetMoneyRegister(241, out response)) //ВЫРУЧКА
                return null;
            result.Earnings = ByteArrayToDouble(response);

            return result;
        }

        public override bool SetParams(Warehouse.ICashRegister icr)
        {
            return true;
        }

        #region Utils

        /// <summary>
        /// Reads eight little-endian bytes as cents and divides them in double precision.
        /// </summary>
        private double ByteArrayToDouble(byte[] bArray)
        {
            double valueValue = 0;
            // Bytes 0x39 0x30 followed by zeros give 12345 cents, which is 123.45.
            ulong ul = BitConverter.ToUInt64(bArray, 0);
            valueValue = ul / (double)100;
            return valueValue;
        }

        /// <summary>
        /// Maps a raw device code to CashRegisterError through the helper. If the mapping throws,
        /// the code is logged and _lastError becomes Unknown with the code in the extended
        /// description. Send calls this for every parsed answer, success included.
        /// </summary>
        private void SetLastError(int errorCode)
        {
            try
            {
                _lastError = ShtrihErrorStaticsHelper.TranslateError((ShtrihError)errorCode);
                _lastExtErrorDescription = "";
            }
            catch (Exception e)
            {
                Log.Write(string.Format("Shtrih.SetLastError({0})", errorCode), e);
                _lastError = CashRegisterError.Unknown;
                _lastExtErrorDescription = string.Format("{0}:неизвестная ошибка", errorCode);
            }
        }

        /// <summary>
        /// Finds the table 2 row whose stored password equals the given one and makes its name
        /// match. It returns true when no change is needed or the write succeeds, and false when no
        /// row matches or a write fails.
        /// </summary>
        private bool WriteCashBoxUserNameAndSaveOld(int password, string name)
        {
            string cashBoxUserName = "";
            int passwordValue = 0;
            _savedUserNamePass = -1;
            _savedUserName = "";

            // An empty name leaves the device table unchanged and counts as success.
            if (string.IsNullOrEmpty(name))
                return true;

            // Names are cut to 48 characters before comparing, so a longer name matches a stored
            // row that holds its first 48 characters.
            if (name.Length > 48)
                name = name.Substring(0, 48);

            // The row numbered like the password is tried first, so password 3 checks row 3,
            // before rows 1 to 30 are scanned.
            if (ReadCashBoxUserParams((byte)password, out passwordValue, out cashBoxUserName))
            {
                if (password == passwordValue)
                {
                    if (cashBoxUserName == name)
                        return true;

                    _savedUserName = cashBoxUserName;
                    _savedUserNamePass = password;
                    if (!WriteCashBoxUserParams((byte)passwordValue, name))
                        return false;

                    GetState();
                    return true;
                }
            }

            // Fallback scan. Rows that fail to read are skipped, and the first row with a matching
            // password is used.
            for (int i = 1; i <= 30; i++)
            {
                if (ReadCashBoxUserParams((byte)i, out passwordValue, out cashBoxUserName))
                {
                    if (passwordValue == password)
                    {
                        if (cashBoxUserName == name)
                            return true;

                        _savedUserName = cashBoxUserName;
                        _savedUserNamePass = passwordValue;
                        if (!WriteCashBoxUserParams((byte)i, name))
                            return false;

                        GetState();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Drops trailing characters at or below the space code, such as zero padding from a
        /// fixed-width field, so "AB  \0\0" becomes "AB". A name made only of padding becomes
        /// empty.
        /// </summary>
        private string TrimName(string name)
        {
            int pos = name.Length;
            for (; pos > 0; pos--)
            {
                if (name[pos - 1] > ' ')
                    break;
            }

            if (pos <= 0)
                return "";

            return name.Substring(0, pos);
        }

        /// <summary>
        /// Table 2 rows hold the password in field 1 and the name in field 2. The name is read
        /// first and trimmed.
        /// </summary>
        private bool ReadCashBoxUserParams(byte userRow, out int password, out string name)
        {
            password = 0;
            name = "";
            
            if (!ReadTableString(2, userRow, 2, out name))
                return false;

            name = TrimName(name);

            if (!ReadTableInt(2, userRow, 1, out password))
                return false;

            return true;
        }

        /// <summary>
        /// Writes only the name field and leaves the password field as it was.
        /// </summary>
        private bool WriteCashBoxUserParams(byte userRow, string name)
        {
            if (!WriteTable(2, userRow, 2, name))
                return false;
            
            return true;
        }

        private void CancelCheckSafe()
        {
            // если документ открыт другим кассиром, ошибка
            // таг 6064 DocPassword оставляем значение по умолчанию.
            // CancelCheck выполняем с паролем админа.

            if (IsDocumentOpened())
            {
                CancelCheck();
                // Whether the administrator retry runs depends on the error that Send recorded for
                // the first CancelCheck answer.
                if(_lastError == CashRegisterError.DocumentIsOpenedByAnotherUser)
                {
                    var oldPass = nPassword;
                    nPassword = nAdminPassword;
                    try
                    {
                        CancelCheck();
                    }
                    finally
                    {
                        // Restored in finally, so later commands use the operator password even if
                        // the retry throws.
                        nPassword = oldPass;
                    }
                }
            }
        }

        private bool GetMoneyRegister(byte bRegister, out byte[] bAnswer)
        {
            List<byte> buffer = new List<byte>();
            bAnswer = new byte[8];
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(bRegister);

            byte[] bResponseMoney;
            byte[] packet = GetPacket(Commands.GetMoneyRegister, buffer.ToArray());
            if (!Send(packet, out bResponseMoney))
                return false;

            // The first payload byte is skipped and the rest is copied into a zeroed 8-byte
            // buffer, so a shorter value is zero-extended for ByteArrayToDouble.
            Array.Copy(bResponseMoney, 1, bAnswer, 0, bResponseMoney.Length - 1);
            return true;
        }

        private bool GetOperationRegister(byte bRegister, out byte[] bAnswer)
        {
            List<byte> buffer = new List<byte>();
            bAnswer = new byte[4];
            buffer.AddRange(BitConverter.GetBytes(nPassword));
            buffer.Add(bRegister);

            byte[] bResponse;
            byte[] packet = GetPacket(Commands.GetOperationRegister, buffer.ToArray());
            if (!Send(packet, out bResponse))
                return false;

            // Same as GetMoneyRegister, but into a 4-byte buffer for Int32 counts.
            Array.Copy(bResponse, 1, bAnswer, 0, bResponse.Length - 1);
            return true;
        }

        private bool _initTaxRateTable()
        {
            if (_taxTable.RowCount > 0)
                return true;

            // Reads rows 1 to 6 of table 6, field 1 as the rate and field 2 as the name, and stops
            // at the first failed read. Rows read before the failure are kept.
            for (int i = 1; i <= 6; i++)
            {
                byte[] buffer = null;

                if (!ReadTable(6, (short)i, 1, out buffer))
                    break;

                int taxRate = GetIntValue(buffer);

                if (!ReadTable(6, (short)i, 2, out buffer))
                    break;

                string name = GetStringValue(buffer);

                // Tag is the row number and the rate is divided by 100, so 2000 becomes 20.0.
                _taxTable.AddRow(new CRTaxRateRow { Name = name, Tag = i, TaxRate = taxRate / 100d });
            }

            // RowCount stays 0 when the first row cannot be read, and that case alone sets
            // TableIsUndefined.
            if (_taxTable.RowCount <= 0)
            {
                _lastError = CashRegisterError.TableIsUndefined;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the four ordinary document types to the type byte of the open-check command. Any
        /// other type throws.
        /// </summary>
        private byte GetDocType(DocType docType)
        {
            switch(docType)
            {
            case DocType.Sale:
                return 0x00;
            case DocType.Buy:
                return 0x01;
            case DocType.RefundSale:
                return 0x02;
            case DocType.RefundBuy:
                return 0x03;
            }
            throw new NotImplementedException(docType.ToString());
        }

        bool WriteTLVString(ushort attributeNumber, string value)
        {
            // Builds one TLV node with the base helper and sends it through WriteTLV.
            var plainTLV = MakeSimpleStringTLVNode(attributeNumber, value);
            return WriteTLV(plainTLV.ToArray());
        }

        bool WriteTLVInt(ushort attributeNumber, long value, int length)
        {
            // length sets the byte width of the integer; the agent fee uses 8.
            var plainTLV = MakeSimpleIntTLVNode(attributeNumber, value, length);
            return WriteTLV(plainTLV.ToArray());
        }

        /// <summary>
        /// Sends the raw TLV bytes after the administrator password under the two-byte command
        /// 0xFF0C. The TLV bytes are not checked here.
        /// </summary>
        bool WriteTLV(IList<byte> plainTLV)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            buffer.AddRange(plainTLV);

            byte[] packet = GetPacket(Commands.WriteTLV, buffer.ToArray());
            return Send(packet);
        }

        /// <summary>
        /// Opens a correction check with only the administrator password. OpenCheck uses this
        /// instead of the open command that takes a type byte.
        /// </summary>
        bool OpenCorrectionCheck()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));

            byte[] packet = GetPacket(Commands.OpenCorrectionCheck, buffer.ToArray());
            return Send(packet);
        }

        bool CloseCorrectionCheck(double sum, byte operationType)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            // The sum goes out in hundredths as 5 bytes, followed by the operation type byte
            // unchanged.
            buffer.AddRange(GetDoubleBuffer(sum, 100, 5));   //sum
            buffer.Add(operationType);

            byte[] packet = GetPacket(Commands.CloseCorrectionCheck, buffer.ToArray());
            return Send(packet);
        }

        bool BeginTotalCountReport()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));

            byte[] packet = GetPacket(Commands.BeginTotalCountReport, buffer.ToArray());
            return Send(packet);
        }

        bool EndTotalCountReport()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));

            byte[] packet = GetPacket(Commands.EndTotalCountReport, buffer.ToArray());
            return Send(packet);
        }

        //cmd == 38
        bool InitializeCharLength()
        {
            // Asks for the parameters of font 1. Answer bytes 0 and 1 are a little-endian line
            // width and byte 2 is a character width. Their integer quotient is the line width in
            // characters, so 576 and 12 give 48.
            List<byte> buffer = new List<byte>();
            byte[] bAnswer = null;
            buffer.AddRange(BitConverter.GetBytes(nAdminPassword));
            buffer.Add(1);
            byte[] packet = GetPacket(Commands.GetFontParams, buffer.ToArray());
            if (!Send(packet, out bAnswer))
                return false;

            long width = GetLongValue(bAnswer, 0, 2);
            long fontWidth = GetLongValue(bAnswer, 2, 1);
            // A zero character width stores 0 instead of dividing by zero, and CharLineWidth
            // treats 0 as not yet known.
            if (fontWidth == 0)
                _defaultCharLength = 0;
            else
                _defaultCharLength = (int) (width/fontWidth);

            return true;
        }

        private int GetIntValue(byte[] buffer)
        {
            return GetIntValue(buffer, 0, buffer.Length);
        }
        
        private string GetStringValue(byte[] buffer)
        {
            return GetStringValue(buffer, 0, buffer.Length);
        }
        
        private DateTime GetDateValue(byte[] buffer, int index)
        {
            // Three bytes in day, month, year-since-2000 order. An invalid combination throws from
            // the constructor.
            return new DateTime(buffer[index + 2] + 2000, (int)buffer[index + 1], (int)buffer[index]);
        }

        private DateTime GetTimeValue(byte[] buffer, int index)
        {
            // Starts from the date of DateTime's default value and adds the three byte fields, so
            // callers use only Hour, Minute and Second.
            DateTime result = new DateTime().Date;
            result = result.AddHours(buffer[index + 0]);
            result = result.AddMinutes(buffer[index + 1]);
            result = result.AddSeconds(buffer[index + 2]);
            return result;
        }

        private int GetIntValue(byte[] buffer, int index, int length)
        {
            return (int)GetLongValue(buffer, index, length);
        }

        /// <summary>
        /// Little-endian read. Walking from the last byte down, each step shifts the result left by
        /// 8 and ORs in the next lower byte, so 0x34 0x12 gives 0x1234. A negative length reads to
        /// the end of the buffer, and length 0 gives 0.
        /// </summary>
        private long GetLongValue(byte[] buffer, int index, int length)
        {
            long result = 0;

            if (length < 0)
                length = buffer.Length - index;

            for (int i = length - 1; i >= 0; i--)
            {
                if (i < length - 1)
                    result = result << 8;
                result |= (byte)buffer[index + i];
            }
            return result;
        }

        private string GetStringValue(byte[] buffer, int index, int length)
        {
            // A negative length means the rest of the buffer. Text is decoded as code page 1251
            // through TextEncoding.
            if (length < 0)
                length = buffer.Length - index;

            return TextEncoding.GetEncoding(1251).GetString(buffer, index, length);
        }

        private byte[] BoolToByte(bool f)
        {
            byte[] buf = new byte[1];
            if (f)
                buf[0] = 1;
            else
                buf[0] = 0;
            return buf;
        }

        private bool Send(byte[] bBuffer)
        {
            // The answer payload is discarded; callers learn only whether the exchange succeeded
            // with code 0.
            byte[] bAnswer;
            return Send(bBuffer, out bAnswer);
        }

        private bool Send(byte[] bBuffer, out byte[] bAnswer)
        {
            // Writes ENQ and acts on the reply. A 0x15 reply sends the command packet. A 0x06
            // followed by 0x02 starts reading an answer. A 0x06 followed by any other byte
            // restarts with ENQ. Any other byte fails. The answer holds a length, the data and an
            // XOR checksum. A bad checksum is answered with 0x15, and the resent answer must start
            // with 0x02 again.
            byte bData = 0;
            byte bLength = 0;
            int nRead;
            int nReadedCount = 1;
            bAnswer = null;

            while (true)
            {
                // <ENQ>
                stream.WriteByte(0x05);

                // ждем ответ
                bool fEnd = false;
                while (fEnd == false)
                {
                    // ReadByte returns -1 at end of stream; the cast turns it into 0xFF, which
                    // reaches the default branch and fails the call.
                    bData = (byte)stream.ReadByte();
                    switch (bData)
                    {
                        case 0x06:
                            // контрольный байт получен, теперь длина ответа
                            bData = (byte)stream.ReadByte();
                            if (bData == 0x02)
                            {
                            readAnswer:
                                // длина ответа
                                bLength = (byte)stream.ReadByte();
                                // bPacket[0] holds the length, so GetCRC over the whole array
                                // covers the same bytes the device summed. nReadedCount starts at
                                // 1 to fill the array after that byte.
                                byte[] bPacket = new byte[bLength + 1];
                                bPacket[0] = bLength;

                                // Read can return fewer bytes than requested, so the loop
                                // continues until exactly bLength data bytes are in place.
                                do
                                {
                                    //читаем остаток
                                    nRead = stream.Read(bPacket, nReadedCount, bLength - nReadedCount + 1);
                                    nReadedCount += nRead;
                                } while (nReadedCount - 1 != bLength);

                                //сверка контрольных сумм
                                if ((byte)stream.ReadByte() == GetCRC(bPacket, 0))
                                    stream.WriteByte(0x06);
                                else
                                {
                                    stream.WriteByte(0x15);
                                    // ответ передаётся повторно, начиная с STX
                                    if ((byte)stream.ReadByte() != 0x02)
                                        return false;
                                    // Reset before rereading so the resent data fills bPacket from
                                    // index 1 again.
                                    nReadedCount = 1;
                                    goto readAnswer;
                                }

                                // Data begins with the command code, which is two bytes when the
                                // first is 0xFF, followed by the error code. For length 5 and a
                                // one-byte command, bPacket is [5, cmd, err, a, b, c], nIndex is 2
                                // and bAnswer gets a, b, c.
                                int nIndex = 0x02;
                                if (bPacket[1] == 0xFF)
                                    nIndex++;

                                bAnswer = Copy(bPacket, nIndex + 1, bLength - nIndex); //nIndex + 1 - пропускаем код возврата
                                SetLastError(bPacket[nIndex]);
                                switch (bPacket[nIndex])
                                {
                                    case 0x00: // команда выполнена
                                        return true;
                                    // Closing the shift here prints a Z report, and the shift is
                                    // reopened before the original command is sent again.
                                    case 0x4E: //смена превысила 24 часа
                                        if (!CloseShift())
                                            return false;
                                        if (!OpenShift())
                                            return false;
                                        // The retry sends the original packet again, and the
                                        // nested Send returns its own answer through bAnswer.
                                        return Send(bBuffer, out bAnswer);
                                    case 0x50: // идет печать предыдущей команды - делаем задержку и повторяем запрос
                                        System.Threading.Thread.Sleep(1000);
                                        return Send(bBuffer, out bAnswer);
                                    case 0x58: // ожидание команды продолжения печати
                                        // ContinuePrint goes through Send itself, so its answer
                                        // codes are handled the same way before the original
                                        // command is retried.
                                        if (!ContinuePrint())
                                            return false;
                                        return Send(bBuffer, out bAnswer);
                                    case 0x6B: // нет бумаги
                                        // Asks the user through ShowOkCancel. A true result
                                        // resends the same packet; otherwise the call fails with
                                        // the error already recorded for this answer.
                                        if (CompactForms.MessageBox.ShowOkCancel("В ККМ отсутствует бумага!\nВставьте новую и нажмите ОК\nИли нажмите Отмена для возврата","Нет бумаги"))
                                        {
                                            return Send(bBuffer, out bAnswer);
                                        }

                                        return false;
                                    // Any other nonzero code fails, and its translated error is
                                    // already in _lastError.
                                    default:
                                        return false;
                                }
                            }
                            else
                                fEnd = true;
                            break;
                        case 0x15:
                            // последний запрос оказался бракованным
                            stream.Write(bBuffer, 0, bBuffer.Length);
                            break;
                        default:
                            {
                                bAnswer = null;
                                return false;
                            }
                    }
                }
            }
        }

        private byte[] Copy(byte[] bData, int nIndex, int nLength)
        {
            byte[] bResult = new byte[nLength];
            
            for (int i = 0; i < nLength; i++)
            {
                bResult[i] = bData[nIndex];
                nIndex++;
            }

            return bResult;
        }

        private byte[] GetDoubleBuffer(double dblValue, double dblMultiplier)
        {
            return GetDoubleBuffer(dblValue, dblMultiplier, 5);
        }

        private byte[] GetDoubleBuffer(double dblValue, double dblMultiplier, uint nBufferSize)
        {
            byte[] buffer = new byte[nBufferSize];
            uint i;

            // Scales the value, rounds it to 2 decimals, truncates it to long and keeps the first
            // nBufferSize bytes of BitConverter's output. Rounding first matters: 0.29 * 100 is
            // 28.999999999999996 as a double, which rounds to 29 instead of truncating to 28.
            dblValue *= dblMultiplier;
            dblValue = Math.Round(dblValue, 2);

            byte[] bArray = BitConverter.GetBytes((long)dblValue);
            for (i = 0; i < nBufferSize; i++)
            {
                buffer[i] = bArray[i];
            }

            return buffer;
        }

        private double GetDoubleValue(byte[] data, int index, int len, int div)
        {
            // Any exception, such as a read past the end of a short buffer, yields 0.
            try
            {
                return ((double)GetLongValue(data, index, len)) / (double)div;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private byte[] GetPrintBuffer(string strText)
        {            
            // The field width is at least 40 bytes, and longer text gets its own length, so these
            // overloads never cut text.
            return GetPrintBuffer(strText, (uint)Math.Max(40, strText.Length), false);
        }

        private byte[] GetPrintBuffer(string strText, bool fCenter)
        {
            return GetPrintBuffer(strText, (uint)Math.Max(40, strText.Length), fCenter);
        }

        private byte[] GetPrintBuffer(string strText, uint nLength)
        {            
            return GetPrintBuffer(strText, nLength, false);
        }

        /// <summary>
        /// Text is encoded in code page 1251 into a zero-filled array of nLength bytes, and text
        /// longer than nLength is cut first. Centering prepends half the spare width, so 10
        /// characters in a width of 40 get 15 spaces. Code page 1251 uses one byte per character,
        /// so the character count equals the byte count.
        /// </summary>
        private byte[] GetPrintBuffer(string strText, uint nLength, bool fCenter)
        {            
            byte[] bArray = new byte[nLength];
            System.Text.Encoding encoding = TextEncoding.GetEncoding(1251);

            if (strText.Length > nLength)
                strText = strText.Substring(0, (int)nLength);

            if (fCenter)
            {
                int nCenterText = (int)(nLength - strText.Length) / 2;
                strText = new string(' ', nCenterText) + strText;
            }
            encoding.GetBytes(strText).CopyTo(bArray, 0);

            return bArray;
        }

        /// <summary>
        /// Packet layout is 0x02, length, command code, data, checksum. The length counts the
        /// command and data bytes, and the checksum XORs every byte after 0x02. A 4-byte payload
        /// with command 0x13 gives an 8-byte packet with length 5. Command 0xFF0C adds one byte and
        /// is sent as 0xFF, 0x0C.
        /// </summary>
        private byte[] GetPacket(Commands cmd, byte[] bData)
        {
            int cmdCode = (int)cmd;
            int cmdLength = 1;
            if(cmdCode > 0xFF)
                cmdLength = 2;

            byte[] bResult = new byte[bData.Length + 3 + cmdLength];

            bResult[0] = 0x02;
            bResult[1] = (byte)(bData.Length + cmdLength);
            
            if (cmdLength == 1)
            {
                bResult[2] = (byte)cmd;
            }
            else
            {
                bResult[2] = (byte)(cmdCode >> 8);
                bResult[3] = (byte)(cmdCode & 0xFF);
            }
            bData.CopyTo(bResult, (2 + cmdLength));
            // The last byte is still 0 when the checksum is taken, so including it in the XOR
            // changes nothing.
            bResult[bResult.Length - 1] = GetCRC(bResult, 1);

            LogPacket(bResult);

            return bResult;
        }

        private void LogPacket(byte[] packet)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var b1 in packet)
            {
                sb.Append(b1.ToString("X2")).Append(" ");                
            }
        }


        /// <summary>
        /// XORs every byte from nIndex to the end. Send compares this value with the byte that
        /// follows an answer.
        /// </summary>
        private byte GetCRC(byte[] bBuffer, int nIndex)
        {
            byte bResult = 0;
            for (int i = nIndex; i < bBuffer.Length; i++)
            {
                bResult ^= bBuffer[i];
            }
            return bResult;
        }
        #endregion

        #region Written (in no part): the register base's members this older driver lacks, left as ZebraCashRegister leaves those it does not do
        public override bool GetDateTime(out DateTime dateTime)
        {
            throw new NotImplementedException();
        }

        public override bool GetLastReceiptInfo(Alnotor.Warehouse.Compact.FiscalDataObjects.Receipt result)
        {
            throw new NotImplementedException();
        }

        public override bool GetXReportData(Alnotor.Warehouse.Compact.FiscalDataObjects.ZXReport result)
        {
            throw new NotImplementedException();
        }

        public override bool PrintDocumentByNumber(long number)
        {
            throw new NotImplementedException();
        }

        public override bool PrintOFDStatus()
        {
            throw new NotImplementedException();
        }

        public override bool WriteCorrectionReceiptParams(CRCorrectionReceiptParams p)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
