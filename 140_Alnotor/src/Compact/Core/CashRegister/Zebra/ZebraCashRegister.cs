/*
 * Drives a fiscal cash register over a byte protocol. Each public operation builds one or more
 * packets with GetPacket and sends them in a fixed order through Send. Most packets are a Sale
 * command that carries one 16-byte property descriptor from GetProp, followed by a value. Send
 * picks a transport by stream type (network polling, background asynchronous reads or blocking
 * reads), reads a status byte, maps it with SetLastError and resends on some codes. A receipt runs
 * OpenCheck, then Sale per position, then CloseCheck: OpenCheck resets the position counter, and
 * CloseCheck writes the shared static receipt number and advances it. The first failing packet
 * returns false and the rest are not sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.FiscalDataObjects;

namespace Alnotor.Compact.Core.CashRegister.Zebra
{
	/// <summary>
	/// Keeps per-instance protocol state (position counter, background read buffer and its signal),
	/// but the receipt counter is static, so every instance in the process advances one shared
	/// sequence.
	/// </summary>
	public class ZebraCashRegister : Alnotor.Warehouse.Compact.CashRegister
	{
		/// <summary>
		/// Command numbers that GetPacket casts into byte 5 of every packet, so each value must
		/// stay below 256.
		/// </summary>
		private enum Commands
		{
			OpenShift = 8,
			CloseShift = 9,
			OpenCheck = 15,
			Sale = 16,
			SetMode = 22,
			GetState = 28,
			SetHeader = 33,
			CancelCheck = 36,
			PrintByDateShift = 42,
			PrintShiftTotal = 44,
			GetZReport = 55
		}

		/// <summary>
		/// Property identifiers written into byte 0 of the descriptor from GetProp; a member also
		/// needs a branch in GetProp to get nonzero bytes 10 and 11.
		/// </summary>
		private enum Props
		{
			rtt1CL = 5,
			rtPOS = 10,
			rt1GS = 12,
			rt2GS = 13,
			rtt1GS = 15,
			rtt3GS = 17,
			rtAMNT = 18,
			rttAMNT = 19,
			rt1BASES = 21,
			rtFIRM = 28,
			rtLSN = 44,
			rttLSN = 45,
			rttDOCT = 55,
			rtBASES = 67,
			rtPSB = 71,
			rtISB = 75,
			rttISB = 77,
			rtSUMB = 79,
			rttSUMB = 81,
			rtPAYB = 83,
			rttPAYB = 85,
			rtCHGB = 95,
			rttCHGB = 97,
			rtEND = 102,
			rtTAXR = 112
		}

		/// <summary>
		/// Target layout for the Z-report answer: 34 long fields in declaration order, 272 bytes by
		/// Marshal.SizeOf, filled from the answer bytes in that order. Reordering, adding or
		/// retyping fields shifts every later value.
		/// </summary>
		public struct Report
		{
			public long amnts;
			public long sum1;
			public long sumSalePaybackCash;
			public long sumSalePaybackCards;
			public long sumSalePaybackDocs;
			public long sumSalePaybackGoods;
			public long sumPurchasePaybackCash;
			public long sumPurchasePaybackCards;
			public long sumPurchasePaybackDocs;
			public long sumPurchasePaybackGoods;
			public long sum2;
			public long sum3;
			public long sumCash;
			public long sumCards;
			public long sumDocs;
			public long sumGoods;
			public long sum4;
			public long sum5;
			public long sum6;
			public long tax1;
			public long tax2;
			public long tax3;
			public long tax4;
			public long tax5;
			public long tax6;
			public long tax7;
			public long tax8;
			public long tax9;
			public long tax10;
			public long tax11;
			public long tax12;
			public long sum7;
			public long sum8;
			public long sum9;
		}
		/// <summary>
		/// Bytes counted by StreamRead since SendAsync last reset it; SendAsync takes the status
		/// and answer only from the first _nBytesIO bytes of _bData.
		/// </summary>
		private int _nBytesIO = 0;
		/// <summary>
		/// Set to 1 only while SendAsync waits for a reply; StreamRead signals _eventCompleted only
		/// then, so data arriving at other times is read but not reported.
		/// </summary>
		private int _nDataType = 0;
		/// <summary>
		/// Next position number sent by Sale; OpenCheck resets it to 1, and each Sale call takes it
		/// and increments it even if a later packet of that call fails.
		/// </summary>
		private int _nGoodsNumber = 1;

		/// <summary>
		/// Selects the background-read transport for non-network streams; SetStream clears it when
		/// BeginRead fails.
		/// </summary>
		private bool _fAsync = false;

		private NumberFormatInfo _nfi = new NumberFormatInfo();
		/// <summary>
		/// Receive buffer shared by the background reads; each read fills it from offset 0.
		/// </summary>
		private byte[] _bData = new byte[2048];
		private AutoResetEvent _eventCompleted = new AutoResetEvent(false);
		/// <summary>
		/// Milliseconds used three ways: as the blocking read timeout, as the wait for the
		/// background read signal, and as the network polling limit counted in 10 ms steps.
		/// </summary>
		private int _nTimeout = 20000;

		/// <summary>
		/// Static, so the number is shared by all instances. It is reset only when OpenShift
		/// succeeds, and it grows after each completed receipt, deposit or
		/// payout.
		/// </summary>
		private static uint _nCheckNumber = 1;

		/// <summary>
		/// Exposes the static counter so callers can read or set the number that CloseCheck,
		/// Deposit and Payout send next.
		/// </summary>
		public static uint CheckNumber
		{
			get { return _nCheckNumber; }
			set { _nCheckNumber = value; }
		}

		public ZebraCashRegister()
		{
			// Fixes the decimal separator to '.', so every amount formatted with ToString("F2",
			// _nfi) reads like 12.50 whatever the current culture is.
			_nfi.NumberDecimalSeparator = ".";
		}

		#region Методы базового класса Alnotor.Warehouse.Compact.CashRegister
    
		/// <summary>
		/// Starts a continuous background read only for non-network streams, and only when _fAsync
		/// is set; network streams are polled by SendNS instead. If BeginRead throws, the error is
		/// logged and _fAsync is cleared, so later sends use SendSync.
		/// </summary>
		public override void SetStream(Stream stream)
		{
			base.SetStream(stream);
			//Не работаем с сетевыми потоками асинхронно
			if (stream is NetworkStream)
                return;
			if (!_fAsync)
				return;
			try
			{
				stream.BeginRead(_bData, 0, _bData.Length, StreamRead, null);
			}
			catch(Exception ex)
			{
				Log.Write("ZebraCashRegister::SetStream: BeginRead failed", ex);
				_fAsync = false;
			}
		}

		/// <summary>
		/// Switches the register with SetMode 0 and then SetMode 4, then sends OpenShift. A failed
		/// SetMode returns false before the shift command is tried. The receipt counter restarts at
		/// 1 only after the shift command succeeds.
		/// </summary>
		public override bool OpenShift()
		{
			List<byte> data = new List<byte>();
			data.Clear();
			data.AddRange(BitConverter.GetBytes((Int16)0));
			byte[] buf = GetPacket(Commands.SetMode, data.ToArray());
			if (!Send(buf))
				return false;
			data.Clear();
			// BitConverter writes in machine byte order, which is little-endian on the usual
			// platforms, so the mode 4 goes out as 04 00.
			data.AddRange(BitConverter.GetBytes((Int16)4));
			buf = GetPacket(Commands.SetMode, data.ToArray());
			if (!Send(buf))
				return false;

			string sOperatorName = LR.Get("Operator"); //Кассир
			// The operator name is encoded in code page 866 and placed in a 25-byte zero-filled
			// field. It is cut to 24 bytes, so at least the last byte stays zero.
			byte[] bOperator = TextEncoding.GetEncoding(866).GetBytes(sOperatorName); //Кассир
			buf = new byte[25];
			int len = bOperator.Length > buf.Length - 1 ? buf.Length - 1 : bOperator.Length;
			Array.Copy(bOperator, 0, buf, 0, len);
			data.Clear();
			// The payload is 7 date bytes, the byte 1 and the 25-byte name: 33 bytes in all, which
			// gives a 45-byte packet.
			data.AddRange(GetDate(DateTime.Now));
			data.Add((byte)1);		//Номер образца регистрации
			data.AddRange(buf);
			buf = GetPacket(Commands.OpenShift, data.ToArray());
			if (!Send(buf))
			{
				// Only InvalidDate leads to the resend loop; any other error returns false at
				// once.
				if (_lastError != CashRegisterError.InvalidDate)
					return false;

				// Resends up to 6 more times. The loop stops on a success or on an error other
				// than InvalidDate.
				bool opened = false;
				for (int i = 0; i < 6; i++)
				{
					// повторяем 6 раз
					if (Send(buf))
					{
						opened = true;
						break;
					}
					if (_lastError != CashRegisterError.InvalidDate) 
						return false;
				}
				if (!opened)
					return false;
			}
	            	
			_nCheckNumber = 1;

			return true;
		}

		/// <summary>
		/// Sends OpenCheck with the current time, the mapped document type and six more bytes. Then
		/// it sends a Sale packet that carries the rtFIRM descriptor and 24 zero bytes. Position
		/// numbering restarts only if both succeed. GetDocType throws for an unmapped type before
		/// anything is sent.
		/// </summary>
		protected override bool OpenCheck(Alnotor.Warehouse.Compact.OpenCheckParameters openCheckParameters)
		{
  
			List<byte> data = new List<byte>();
			data.Clear();
			data.AddRange(GetDate(DateTime.Now));
			data.Add(GetDocType(openCheckParameters.DocType));
			data.Add((byte)1);
			data.Add((byte)0);
			data.Add((byte)0);
			data.Add(0);
			data.Add(0);	//Скидка-наценка документа % 
			data.Add(0);
			byte[] buf = GetPacket(Commands.OpenCheck, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtFIRM));
			data.AddRange(new byte[24]);
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			_nGoodsNumber = 1;
			return true;
		}

		/// <summary>
		/// Sends one position as a series of Sale packets, each a descriptor plus its value, in
		/// this order: position number, name, barcode, a three-space rt2GS field, quantity, unit
		/// price and line sum. The first failing packet returns false and the remaining properties
		/// are not sent.
		/// </summary>
		protected override bool Sale(Alnotor.Warehouse.Compact.CashRegPositionArgs args)
		{
			//номер позиции
			List<byte> data = new List<byte>();
			data.Clear();
			data.AddRange(GetProp(Props.rtPOS));
			// The number is incremented here, before the send result is known.
			data.AddRange(BitConverter.GetBytes((Int16)_nGoodsNumber));
			_nGoodsNumber++;
			byte[] buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;


			//наименование товара
			data.Clear();
			data.AddRange(GetProp(Props.rtt1GS));
			// Text fields go through GetPrintBuffer: a length byte of 40, up to 40 characters in
			// code page 866, then zero padding.
			data.AddRange(GetPrintBuffer(args.Name));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//штрихкод и код товара
			data.Clear();
			data.AddRange(GetProp(Props.rt1GS));
			data.AddRange(GetPrintBuffer(args.Barcode));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rt2GS));
			data.AddRange(GetPrintBuffer("   "));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//количество
			if ((args.Quantity % 1) > 0)
			{
				// A fractional quantity goes in thousandths as a 32-bit value split over two
				// 16-bit properties. Example: 70.123 gives 70123, low word 4587, high word 1. The
				// value is rounded.
				UInt32 dwQuant = (UInt32)Math.Round(args.Quantity * 1000);
				UInt16 nQusntLow = (UInt16)(dwQuant & 0x0000FFFF);
				UInt16 nQusntHigth = (UInt16)(dwQuant >> 16);
				data.Clear();
				data.AddRange(GetProp(Props.rtAMNT));
				data.AddRange(BitConverter.GetBytes(nQusntLow));
				buf = GetPacket(Commands.Sale, data.ToArray());
				if (!Send(buf))
					return false;

				data.Clear();
				data.AddRange(GetProp(Props.rttAMNT));
				data.AddRange(BitConverter.GetBytes(nQusntHigth));
				buf = GetPacket(Commands.Sale, data.ToArray());
				if (!Send(buf))
					return false;

			}
			else
			{
				data.Clear();
				data.AddRange(GetProp(Props.rtAMNT));
				// Only a positive fractional part takes the thousandths branch above. Whole
				// quantities go as one 16-bit value with no rttAMNT part, so the quantity must fit
				// 0 to 65535.
				UInt16 dwQuantLow = (UInt16)(args.Quantity);
				data.AddRange(BitConverter.GetBytes(dwQuantLow));
				buf = GetPacket(Commands.Sale, data.ToArray());
				if (!Send(buf))
					return false;
			}

			//цену
			data.Clear();
			data.AddRange(GetProp(Props.rt1BASES));
			// The unit price goes as text, for example 12.5 becomes "12.50", in the 18-byte
			// zero-terminated field, which has no length byte, unlike text fields.
			string strPrice = args.Price.ToString("F2", _nfi);			//Цена за одну штуку товара
			data.AddRange(GetZeroTerminatedPrintBuffer(strPrice));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//сумма
			data.Clear();
			data.AddRange(GetProp(Props.rtBASES));
			// The line sum is computed here as price times quantity, for example 12.5 × 3 gives
			// "37.50"; F2 rounds the double product to two places.
			string strTemp = (args.Price * args.Quantity).ToString("F2", _nfi);
			data.AddRange(GetZeroTerminatedPrintBuffer(strTemp));
			buf = GetPacket(Commands.Sale, data.ToArray());
			return Send(buf);
		}

		protected override bool Purchase(Alnotor.Warehouse.Compact.CashRegPositionArgs args)
		{
			throw new NotImplementedException();
		}

		protected override bool RefundSale(Alnotor.Warehouse.Compact.CashRegPositionArgs args)
		{
			throw new NotImplementedException();
		}

		protected override bool RefundPurchase(Alnotor.Warehouse.Compact.CashRegPositionArgs args)
		{
			throw new NotImplementedException();
		}

		public override bool Reversal(string strText, double dblPrice, double dblQuantity, byte bSection, Alnotor.Warehouse.Compact.CRTaxRate taxRate)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Closes a receipt by sending Sale property packets in order: receipt sum, total, cash
		/// paid, change when positive, receipt number, section and closing text. The counter
		/// advances only after the last packet succeeds, so a failure part way keeps the same
		/// number for the next attempt.
		/// </summary>
		protected override bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, 
            double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount, byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
		{
			List<byte> data = new List<byte>();
            string strCash = dblCash.ToString("F2", _nfi);
            string strTemp = dblSum.ToString("F2", _nfi);

			//Начало закрытия документа
			data.Clear();
			// rttISB, rttSUMB, rttPAYB and rttCHGB are each sent as the descriptor alone, just
			// before the matching property that carries the amount.
			data.AddRange(GetProp(Props.rttISB));
			byte[] buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtISB));
			data.AddRange(GetZeroTerminatedPrintBuffer(strTemp));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rttSUMB));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtSUMB));
			data.AddRange(GetZeroTerminatedPrintBuffer(strTemp));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

            data.Clear();
            data.AddRange(GetProp(Props.rttPAYB));
            buf = GetPacket(Commands.Sale, data.ToArray());
            if (!Send(buf))
                return false;

            data.Clear();
            data.AddRange(GetProp(Props.rtPAYB));
            data.AddRange(GetZeroTerminatedPrintBuffer(strCash));
            buf = GetPacket(Commands.Sale, data.ToArray());
            if (!Send(buf))
                return false;

			// Change is cash minus sum, for example 100 and 37.5 give "62.50". With exact or short
			// payment, no change properties are sent.
			double dblChange = dblCash - dblSum;
			if (dblChange > 0)
			{
				string strChange = dblChange.ToString("F2", _nfi);
                data.Clear();
                data.AddRange(GetProp(Props.rttCHGB));
                buf = GetPacket(Commands.Sale, data.ToArray());
                if (!Send(buf))
                    return false;

                data.Clear();
                data.AddRange(GetProp(Props.rtCHGB));
                data.AddRange(GetZeroTerminatedPrintBuffer(strChange));
                buf = GetPacket(Commands.Sale, data.ToArray());
                if (!Send(buf))
                    return false;
			}

			//Номер документа
			data.Clear();
			data.AddRange(GetProp(Props.rtLSN));
			// The receipt number goes as the 4-byte uint from the shared counter.
			data.AddRange(BitConverter.GetBytes(_nCheckNumber));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//Номер секции
			data.Clear();
			data.AddRange(GetProp(Props.rttLSN));
			// The section byte is widened to four bytes, so section 2 becomes 02 00 00 00.
			data.AddRange(BitConverter.GetBytes((UInt32)(bSection)));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtEND));
			data.AddRange(GetPrintBuffer(strText));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

	            	
			_nCheckNumber++;
			return true;
		}

		public override bool ContinuePrint()
		{
			return true;
		}

		/// <summary>
		/// Closes the shift with one CloseShift packet holding the request byte 0xC0 and the
		/// current time. Nothing is reset here; the receipt counter restarts only in OpenShift.
		/// </summary>
		protected override bool CloseShiftInt()
		{
			List<byte> data = new List<byte>();
			data.Add((byte)0xC0); //Код запроса по операционному журналу
			data.AddRange(GetDate(DateTime.Now));
			byte[] buf = GetPacket(Commands.CloseShift, data.ToArray());
			return Send(buf);
		}

		public override bool Beep()
		{
	       return true;
		}

		public override bool PrintString(string strText)
		{
			return PrintString(strText, false);
		}

		/// <summary>
		/// Null or empty text succeeds without sending anything. Otherwise the line goes as one
		/// rtt3GS property, cut to 40 characters and optionally left-padded to center it.
		/// </summary>
		public override bool PrintString(string strText, bool fCenter)
		{
			if (String.IsNullOrEmpty(strText))
				return true;

			//Печать строки
			List<byte> data = new List<byte>();
			data.Clear();
			data.AddRange(GetProp(Props.rtt3GS));
			data.AddRange(GetPrintBuffer(strText, fCenter));
			byte[] buf = GetPacket(Commands.Sale, data.ToArray());
			return Send(buf);
		}

		public override bool CheckDevice()
		{
			if (GetState() == ShiftMode.Unknown)
				return false;
			return true;
		}

		/// <summary>
		/// Reports an open shift when bit 0 of the third answer byte is set. A failed send or a
		/// null answer gives Unknown, which CheckDevice treats as no device. The answer must hold
		/// at least three bytes for the index.
		/// </summary>
		public override ShiftMode GetState()
		{
			byte[] answer;
			if (!GetState(out answer))
				return ShiftMode.Unknown;
			if (answer == null)
				return ShiftMode.Unknown;
			if ((answer[2] & 1) == 1)
				return ShiftMode.OpenedShift;
			return ShiftMode.ClosedShift;
		}

		private bool GetState(out byte[] bAnswer)
		{
			// GetState carries no payload, so its packet is the 12-byte minimum.
			byte[] buffer = GetPacket(Commands.GetState, new byte[0]);
			return Send(buffer, out bAnswer);
		}

		public override bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer)
		{
			throw new NotImplementedException();
		}

		public override bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue)
		{
			throw new NotImplementedException();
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
		/// Opens a deposit document through OpenCheckBase, then sends the total, the receipt number
		/// and a line of asterisks as the closing text. The counter advances only after every
		/// packet succeeds.
		/// </summary>
		public override bool Deposit(double dblSum)
		{
			List<byte> data = new List<byte>();
            string strTemp = dblSum.ToString("F2", _nfi);

			if (!OpenCheckBase(DocType.Deposit, false, ""))
				return false;

			//Начало закрытия документа
			data.Clear();
			data.AddRange(GetProp(Props.rttSUMB));
			byte[] buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtSUMB));
			data.AddRange(GetZeroTerminatedPrintBuffer(strTemp));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//Номер документа
			data.Clear();
			data.AddRange(GetProp(Props.rtLSN));
			data.AddRange(BitConverter.GetBytes(_nCheckNumber));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtEND));
			data.AddRange(GetPrintBuffer("*************************************"));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;
	            	
			_nCheckNumber++;
			return true;
		}

		/// <summary>
		/// Same packet sequence as Deposit; only the document type passed to OpenCheckBase differs.
		/// </summary>
		public override bool Payout(double dblSum)
		{
			List<byte> data = new List<byte>();
            string strTemp = dblSum.ToString("F2", _nfi);
			if (!OpenCheckBase(DocType.Payout, false, ""))
				return false;

			//Начало закрытия документа
			data.Clear();
			data.AddRange(GetProp(Props.rttSUMB));
			byte[] buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtSUMB));
			data.AddRange(GetZeroTerminatedPrintBuffer(strTemp));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			//Номер документа
			data.Clear();
			data.AddRange(GetProp(Props.rtLSN));
			data.AddRange(BitConverter.GetBytes(_nCheckNumber));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;

			data.Clear();
			data.AddRange(GetProp(Props.rtEND));
			data.AddRange(GetPrintBuffer("*************************************"));
			buf = GetPacket(Commands.Sale, data.ToArray());
			if (!Send(buf))
				return false;
	            	
			_nCheckNumber++;
			return true;
		}

		public override bool CancelCheck()
		{
			return true;
		}

		public override bool GetDateTime(out DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		public override bool SetTime(DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		public override bool SetDate(DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The payload is the shift number as two bytes, low first, then two zero bytes; for
		/// example, shift 300 gives 2C 01 00 00.
		/// </summary>
		public override bool PrintShiftTotal(short sShift)
		{
			List<byte> data = new List<byte>();
			data.Clear();
			data.Add((byte)sShift);
			data.Add((byte)(sShift >> 8));
			data.Add(0);
			data.Add(0);
			byte[] buf = GetPacket(Commands.PrintShiftTotal, data.ToArray());
			return Send(buf);
		}

		/// <summary>
		/// Mode bit 0 is set for a short report and bit 2 for a per-shift breakdown, and bit 1
		/// stays clear to select a date range. The payload is the mode, two 7-byte dates and a zero
		/// byte: 16 bytes.
		/// </summary>
		public override bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift)
		{
			List<byte> data = new List<byte>();
			data.Clear();
			byte mode = 0;
			if (!fFullReport) mode |= 1;
			if (fByShift) mode |= 4;
			data.Add(mode);
			data.AddRange(GetDate(dateFrom));
			data.AddRange(GetDate(dateTo));
			data.Add(0);
			byte[] buf = GetPacket(Commands.PrintByDateShift, data.ToArray());
			return Send(buf);
		}

		/// <summary>
		/// Uses the same command with mode bit 1 set. Each shift number takes the place of a date,
		/// padded with zeros to 7 and 8 bytes, so the payload is also 16 bytes. For example, a
		/// short per-shift report has mode 1|2|4 = 7.
		/// </summary>
		public override bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift)
		{
			List<byte> data = new List<byte>();
			data.Clear();
			byte mode = 0;
			if (!fFullReport) mode |= 1;
			mode |= 2;
			if (fByShift) mode |= 4;
			data.Add(mode);

			data.Add((byte)sShiftFrom);
			data.Add((byte)(sShiftFrom >> 8));
			data.Add(0);
			data.Add(0);
			data.Add(0);
			data.Add(0);
			data.Add(0);

			data.Add((byte)sShiftTo);
			data.Add((byte)(sShiftTo >> 8));
			data.Add(0);
			data.Add(0);
			data.Add(0);
			data.Add(0);
			data.Add(0);
			data.Add(0);
			byte[] buf = GetPacket(Commands.PrintByDateShift, data.ToArray());
			return Send(buf);
		}


		/// <summary>
		/// Copies the answer from offset 2, leaving out six bytes in all, into unmanaged memory
		/// sized for Report, clamped to 272 bytes; a 278-byte answer fills all 272. A failed send,
		/// a null answer or an answer under six bytes returns the new ZReport at once.
		/// </summary>
		public override ZReport GetZReport()
		{
			List<byte> data = new List<byte>();
			data.Clear();
			byte[] answer = null;
			ZReport zrep = new ZReport();
		    
			byte[] buf = GetPacket(Commands.GetZReport, data.ToArray());
			if (!Send(buf, out answer))
				return zrep;
			if (answer == null)
				return zrep;

			int reportSize = Marshal.SizeOf(typeof(Report));
			int reportLength = answer.Length - 2 - 4;
			if (reportLength < 0)
				return zrep;
			if (reportLength > reportSize)
				reportLength = reportSize;
			IntPtr ptr = Marshal.AllocHGlobal(reportSize);
			Marshal.Copy(answer, 2, ptr, reportLength);
			Report r = (Report)Marshal.PtrToStructure(ptr, typeof(Report));
			Marshal.FreeHGlobal(ptr);

			return zrep;
		}

		public override bool SetParams(ICashRegister icr)
		{
			return false;
		}

		#endregion


		#region Методы для двух частей протокола

		//для работы через вторую последовательную линию и TCP/IP
		private void StreamRead(IAsyncResult ar)
		{
			// Completion callback of the background read. It adds the bytes read to _nBytesIO,
			// signals SendAsync only when _nDataType is 1, and starts the next read into the start
			// of _bData. An exception is logged and ends the read chain until SetStream starts a
			// new one.
			try
			{
				if (ar == null) return;
				if (stream == null) return;
				_nBytesIO += stream.EndRead(ar);
				if (_nDataType == 1) 
					_eventCompleted.Set();
				if (stream == null) return;
				//Начинаем следующее асинхронное чтение
				if (stream.CanRead)
					stream.BeginRead(_bData, 0, _bData.Length, StreamRead, null);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		private bool Send(byte[] bBuffer)
		{
			// Вызов метода для записи byte[] в Stream. Анализ как операция записи завершилась
			byte[] answer;

			// Routes to SendNS for network streams, to SendAsync when background reads are on, and
			// otherwise to SendSync, whose single-argument form reads no answer body.
			if (stream is NetworkStream)
				return SendNS(bBuffer, out answer);
			else if (_fAsync)
				return SendAsync(bBuffer, out answer);
			else
				return SendSync(bBuffer);
		}

		private bool Send(byte[] bBuffer, out byte[] bAnswer)
		{
			//Вызов метода для записи byte[] в Stream. Анализ как операция записи завершилась
			if (stream is NetworkStream)
				return SendNS(bBuffer, out bAnswer);
			else if (_fAsync)
				return SendAsync(bBuffer, out bAnswer);
			else
				return SendSync(bBuffer, out bAnswer);
		}

		/// <summary>
		/// Writes the packet and blocks for one status byte, which goes through SetLastError.
		/// Statuses 0 and 63 count as success, and 0x20 means no paper. 128 resends at once; 247
		/// and 248 resend after the operator closes a dialog. Each resend is a recursive call with
		/// no limit. End of stream sets ConnectionError and throws.
		/// </summary>
		private bool SendSync(byte[] bBuffer)
		{
			//синхронные методы
			stream.Write(bBuffer, 0, bBuffer.Length);
			if (stream.CanTimeout)
				stream.ReadTimeout = _nTimeout;
			int i = stream.ReadByte();
            if (i == -1)
            {
                _lastError = CashRegisterError.ConnectionError;
                throw new Exception(LR.Get("No response from KKM"));
            }
			SetLastError(i);
			switch ((byte)i)
			{
				case 0:
					return true;

				case 0x20: //Нет рулона чековой ленты
					SetLastError(CashRegisterError.NoPaper);
					return false;

				case 63:
					CompactForms.MessageBox.ShowOK(LR.Get("The data is taken into account in the ECLS and OP, but there were problems printing the document when completing the receipt \n Fix the problem and click OK"), LR.Get("Printing error"));
					return true;

				case 128:
					return SendSync(bBuffer);

				case 247:
				case 248:
					MessageBox.ShowOK(LR.Get("FR is waiting for the printer to be ready\nFix the problem and click OK"), LR.Get("Printing error"));
					return SendSync(bBuffer);

				default:
					return false;
			}
		}

		/// <summary>
		/// After a successful status, the answer is whatever a single Read of up to 2048 bytes
		/// returns.
		/// </summary>
		private bool SendSync(byte[] bBuffer, out byte[] bAnswer)
		{
			byte[] buf = new byte[2048];
			bAnswer = null;
			if (!SendSync(bBuffer))
				return false; 

			//получаем ответ
			int i = stream.Read(buf, 0, buf.Length);
			bAnswer = new byte[i];
			Array.Copy(buf, 0, bAnswer, 0, bAnswer.Length);
			return true;
		}

		/// <summary>
		/// First drains any leftover signal: each WaitOne(0) that succeeds consumes one, and the
		/// loop goes on while another arrives within 50 ms. It then marks itself as waiting,
		/// writes, and waits up to _nTimeout for StreamRead. The first received byte is the status
		/// and any further bytes form the answer. Both 0x20 and 0x31 mean no paper here.
		/// </summary>
		private bool SendAsync(byte[] bBuffer, out byte[] bAnswer)
		{
			bAnswer = null;
			_nBytesIO = 0;
			_nDataType = 0;
			while(_eventCompleted.WaitOne(0, false))
				if (!_eventCompleted.WaitOne(50, false))
					break;

			_nBytesIO = 0;
			_nDataType = 1;
			stream.Write(bBuffer, 0, bBuffer.Length);
			if (!_eventCompleted.WaitOne(_nTimeout, false))
			{
				_nDataType = 0;
				return false;
			}
			_nDataType = 0;
			if (_nBytesIO < 1)
				return false;
			SetLastError(_bData[0]);
			switch (_bData[0])
			{
				case 0:
					if (_nBytesIO == 1)
						return true;
					bAnswer = new byte[_nBytesIO - 1];
					Array.Copy(_bData, 1, bAnswer, 0, bAnswer.Length);
					return true;

				case 0x20: //Нет ленты в принтере
				case 0x31: 
					SetLastError(CashRegisterError.NoPaper);
					return false;

				case 63:
					CompactForms.MessageBox.ShowOK(LR.Get("The data is taken into account in the ECLS and OP, but there were problems printing the document when completing the receipt\nFix the problem and click OK"), LR.Get("Printing error"));
					return true;

				case 128: //обычно вначале прилетает такой ответ изменить режим на третий
					return SendAsync(bBuffer, out bAnswer);

				case 247:
				case 248:
					MessageBox.ShowOK(LR.Get("FR is waiting for the printer to be ready\nFix the problem and click OK"), LR.Get("Printing error"));
					return SendAsync(bBuffer, out bAnswer);

				default:
					return false;
			}
		}

		/// <summary>
		/// Discards bytes already waiting, writes the packet, then polls DataAvailable every 10 ms
		/// for up to _nTimeout/10 steps (2000, about 20 s by default). A timeout returns false with
		/// no new error code. After a zero status it reads all available bytes into a 1024-byte
		/// buffer; read exceptions are logged and the loop goes on.
		/// </summary>
		private bool SendNS(byte[] bBuffer, out byte[] bAnswer)
		{
			bAnswer = null;
			NetworkStream ns = (NetworkStream)stream;
			while (ns.DataAvailable)
                ns.ReadByte();

			stream.Write(bBuffer, 0, bBuffer.Length);
            int count = 0;
			while (!ns.DataAvailable)
            {
                Thread.Sleep(10);
                count++;

                if (count > _nTimeout / 10)
                {
                    return false;
                }
            }

            byte nAnswer = (byte)stream.ReadByte();
		    SetLastError(nAnswer);
		    switch (nAnswer)
		    {
				case 0: 
					byte[] buf = new byte[1024];
					int count1 = 0;
					while (ns.DataAvailable)
					{
						try
						{
							count1 += stream.Read(buf, count1, buf.Length - count1);
						}
						catch (Exception ex)
						{
							Log.Write("ZebraCashRegister", ex);
						}
					}
					bAnswer = new byte[count1];
					Array.Copy(buf, 0, bAnswer, 0, count1);

					return true;

				case 0x20: //Нет рулона чековой ленты
				case 0x31:
					SetLastError(CashRegisterError.NoPaper);
					return false;

				case 63:
					CompactForms.MessageBox.ShowOK(LR.Get("The data is taken into account in the ECLS and OP, but there were problems printing the document when completing the receipt \nFix the problem and click OK"), LR.Get("Printing error"));
					return true;
				
				case 128:
                    return SendNS(bBuffer, out bAnswer);
				case 247:
                case 248:
                    MessageBox.ShowOK(LR.Get("FR is waiting for the printer to be ready\nFix the problem and click OK"), LR.Get("Printing error"));
	                return SendNS(bBuffer, out bAnswer);
				
				default:
                    return false;
		    }
		}

		/// <summary>
		/// Returns an 18-byte field with the code page 866 text at offset 0 and zeros after it; for
		/// example, "37.50" leaves 13 zeros. Text over 18 bytes makes CopyTo throw, and text of
		/// exactly 18 bytes leaves no terminator.
		/// </summary>
		private byte[] GetZeroTerminatedPrintBuffer(string strText)
		{
			//Печать строки
			byte[] buf = new byte[18];
			byte[] temp = TextEncoding.GetEncoding(866).GetBytes(strText);
			temp.CopyTo(buf, 0);
			return buf;
		}

		private byte[] GetPrintBuffer(string strText)
		{
			return GetPrintBuffer(strText, 40, false);
		}

		private byte[] GetPrintBuffer(string strText, bool fCenter)
		{
			return GetPrintBuffer(strText, 40, fCenter);
		}

		private byte[] GetPrintBuffer(string strText, uint nLength)
		{
			return GetPrintBuffer(strText, nLength, false);
		}

		/// <summary>
		/// Builds a field of nLength + 2 bytes: a length byte, the text cut to nLength characters,
		/// then zeros. Code page 866 uses one byte per character, so the last zero always remains.
		/// Centering pads on the left only: "ABC" in 40 gets (40 - 3) / 2 = 18 spaces. A null
		/// strText throws at the Length check.
		/// </summary>
		private byte[] GetPrintBuffer(string strText, uint nLength, bool fCenter)
		{
			//Печать строки
			byte[] buf = new byte[1+nLength+1]; //Длина + Строка на nLength символов + ноль-терминатор
			buf[0] = (byte)(nLength);
			Encoding enc = TextEncoding.GetEncoding(866);
			if (strText.Length > nLength)
				strText = strText.Substring(0, (int)nLength);
			if (fCenter)
			{
				int tabs = ((int)nLength - strText.Length)/2;
				strText = new String(' ', tabs) + strText;
			}
			byte[] temp = enc.GetBytes(strText);
			temp.CopyTo(buf, 1);
			return buf;
		}

		#endregion

		// выставить последнюю ошибку и расширенную информацию о ней,
		// преобразовав полученный код ошибки кассового аппарата во внутренний код ошибки
		protected void SetLastError(int errorCode)
		{
			// A successful translation clears the extended description. Any exception is logged
			// and replaced by CashRegisterError.Unknown, with the raw code in the extended
			// description.
			try
			{
				_lastError = ZebraStaticErrorHelper.Translate((ZebraError) errorCode);
				_lastExtErrorDescription = "";
			}
			catch (Exception ex)
			{
				Log.Write(string.Format("Zebra.SetLastError({0})", errorCode), ex);
				_lastError = CashRegisterError.Unknown;
				_lastExtErrorDescription = string.Format(LR.Get("{0}:unknown error"), errorCode);
			}
		}

		#region Методы формирования пакетов

		/// <summary>
		/// Builds a 16-byte descriptor: byte 0 is the property, byte 1 is 1, bytes 10 and 11 come
		/// from the property's group below, and every other byte is zero. Properties in no group,
		/// such as rtt3GS, rtFIRM or rttAMNT, get zeros in bytes 10 and 11.
		/// </summary>
		private byte[] GetProp(Props prop)
		{
			byte[] buffer = new byte[16];
			buffer[0] = (byte)prop;
			buffer[1] = 0x01;
			buffer[2] = 0x00;
			buffer[3] = 0x00;
			buffer[4] = 0x00;
			buffer[5] = 0x00;
			buffer[6] = 0x00;
			buffer[7] = 0x00;
			buffer[8] = 0x00;
			buffer[9] = 0x00;
			if ((
				(prop == Props.rtPOS)
				) || (
				(prop == Props.rttISB)
				) || (
				(prop == Props.rttSUMB)
				) || (
				(prop == Props.rttPAYB)
				) || (
				(prop == Props.rttCHGB)
				) || (
				(prop == Props.rtTAXR)
				))
			{
				buffer[10] = 1;
				buffer[11] = 0;
			}
			else if ((
				(prop == Props.rt1GS)
				) || (
				(prop == Props.rt2GS)
				) || (
				(prop == Props.rtt1GS)
				) || (
				(prop == Props.rtAMNT)
				))
			{
				buffer[10] = 1;
				buffer[11] = 10;
			}
			else if (prop == Props.rt1BASES)
			{
				buffer[10] = 12;
				buffer[11] = 10;
			}
			else if (prop == Props.rtBASES)
			{
				buffer[10] = 25;
				buffer[11] = 10;
			}
			else if (prop == Props.rtPSB)
			{
				buffer[10] = 25;
				buffer[11] = 0;
			}
			else if (
				(prop == Props.rtLSN)
				||
				(prop == Props.rttLSN)
				||
				(prop == Props.rttDOCT)
				||
				(prop == Props.rtSUMB)
				||
				(prop == Props.rtPAYB)
				||
				(prop == Props.rtCHGB)
				||
				(prop == Props.rtEND)
				)
			{
				buffer[10] = 15;
				buffer[11] = 0;
			}
			else
			{
				buffer[10] = 0;
				buffer[11] = 0;
			}
			buffer[12] = 0x00;
			buffer[13] = 0x00;
			buffer[14] = 0x00;
			buffer[15] = 0x00;
			return buffer;
		}

		private byte[] GetPacket(Commands cmd, byte[] bData)
		{
			return GetPacket(cmd, bData, 0);
		}
		/// <summary>
		/// Lays out the packet as 0x1B, 0x80, the total length as two bytes low first, the
		/// parameter, the command, the password from offset 6, port byte 1 at offset 10, the
		/// payload from offset 11 and a checksum in the last byte. The total length is the payload
		/// plus 12.
		/// </summary>
		private byte[] GetPacket(Commands cmd, byte[] bData, byte bParam)
		{
			// When no password bytes exist yet, the Password setter is given a default before the
			// bytes are copied.
			if (bPassword == null)
				Password = "MBUS";

			byte[] buffer = new byte[bData.Length + 12];
			buffer[0] = 0x1B;			//Байт префикса
			buffer[1] = 0x80;			//Байт типа пакета
			buffer[2] = (byte)(buffer.Length & 0xFF);			//LSB длины пакета
			buffer[3] = (byte)((buffer.Length >> 8) & 0xFF);	//MSB длины пакета
			buffer[4] = bParam;		//Параметр
			buffer[5] = (byte)cmd;	//Номер команды
			bPassword.CopyTo(buffer, 6);
			buffer[10] = 1; //Номер порта
			bData.CopyTo(buffer, 11);
			// GetCRC runs while the last byte is still zero, so the sum covers every other packet
			// byte.
			buffer[buffer.Length - 1] = GetCRC(buffer, 0);
			return buffer;
		}

		/// <summary>
		/// Returns the two's complement of the byte sum, so all bytes of the finished packet add up
		/// to a multiple of 256. A sum of 300 gives 300 % 256 = 44 and 256 - 44 = 212, and 300 +
		/// 212 = 512. A sum that is already a multiple of 256 gives 256, which the cast turns into
		/// 0.
		/// </summary>
		private byte GetCRC(byte[] bBuffer, int nIndex)
		{
			int dwCRC = 0;
			for (int i = nIndex; i < bBuffer.Length; i++)
				dwCRC += bBuffer[i];
			return (byte)(256 - (dwCRC % 256));
		}

		/// <summary>
		/// Seven bytes: the year as two bytes, low first, then month, day, hour, minute and second,
		/// one byte each.
		/// </summary>
		private byte[] GetDate(DateTime dt)
		{
			byte[] buffer = new byte[] {
				(byte)dt.Year,
				(byte)(dt.Year >> 8), 
				(byte)dt.Month,
				(byte)dt.Day,
				(byte)dt.Hour,
				(byte)dt.Minute,
				(byte)dt.Second
			};
			return buffer;
		}

		/// <summary>
		/// Maps five document types to register codes; any other type throws
		/// NotImplementedException, which OpenCheck does not catch.
		/// </summary>
		private byte GetDocType(DocType docType)
		{
			switch(docType)
			{
				case DocType.Payout:
					return (byte)1;
				case DocType.Deposit:
					return (byte)4;
				case DocType.Buy:
					return (byte)2;
				case DocType.RefundSale:
					return (byte)5;
				case DocType.Sale:
					return (byte)6;
				default:
					throw new NotImplementedException(docType.ToString());
			}
			
		}

		#endregion

        #region Необходимые реализации из ПРОТОКОЛА ККТ - ЧАСТЬ 2 - 1.28.1.12 Документация на Кассу (LRFB93SA_P2.doc)


	    public override bool PrintOFDStatus()
	    {
	        throw new NotImplementedException();
	    }

	    public override bool GetLastReceiptInfo(Receipt result)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool GetXReportData(ZXReport result)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool PrintDocumentByNumber(long number)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool GetLastDocumentNumber(out long documentNumber)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool GetOFDStatus(Alnotor.Warehouse.Compact.CROFDStatus status)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool GetCommonStatus(Alnotor.Warehouse.Compact.CRCommonStatus status)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool PrintTotalCalcStatusReciept()
	    {
	        throw new NotImplementedException();
	    }

	    public override bool WritePayAgentProps(Alnotor.Warehouse.Compact.CRPayAgentProps props)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool WritePayBankAgentProps(Alnotor.Warehouse.Compact.CRPayBankAgentProps props)
	    {
	        throw new NotImplementedException();
	    }

	    public override bool XReport()
	    {
	        throw new NotImplementedException();
	    }

	    public override bool WriteCorrectionReceiptParams(Alnotor.Warehouse.Compact.CRCorrectionReceiptParams p)
	    {
	        throw new NotImplementedException();
	    }

	    /// <summary>
	    /// Reports NotImplemenetedInMS through the error state and returns false instead of
	    /// throwing.
	    /// </summary>
	    public  override bool SetClisheStringsCount(byte count)
	    {
	        SetLastError(CashRegisterError.NotImplemenetedInMS);
	        return false;
	    }

	    public  override bool RestoreClisheStringsCount()
	    {
	        SetLastError(CashRegisterError.NotImplemenetedInMS);
	        return false;
	    }

        public override int CharLineWidth => 0; // Нет описания в спецификации, которое активный документ меняет ширину. 0 в пишет в лог сообщение при несовпадении по ширине. 0 - принимает любую ширину строки

        protected override bool InitializeAdminDependedParamsInt()
        {
            return true;
        }

		#endregion
    }
}
