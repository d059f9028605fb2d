/*
 * Drives a ZT410 RFID label printer by building ZPL strings and sending them through the inherited
 * Communicate method. WriteEPC only stores the EPC hex. PrintLabel later splices a write-then-read
 * RFID block into the label's ZPL, sends it, and accepts the result only if exactly one EPC comes
 * back and it matches the stored value. ReadTID and ReadEPC send read-only formats and pull the
 * values tagged "TID:" or "EPC:" out of the reply with ParsePResult. The inlineMode flag is set
 * and cleared around these calls, and RestoreAfterError checks it.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelleVia.Printing
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class PrinterZT410 : PrinterBase
	{
		#region Constructor and overrides

		public override string ModelId { get { return KEY_AT_DRIVER_ZT410; } }

		public override string SpecifiedModelId
		{
			get
			{
				// Проблема в том, что прошивка ZT410 SP определяется не совсем корректным (с нашей точки зрения) статус-запросом: "~HI"
				// там возвращатеся только строка вида: "ZP450,V58.19.4Z,12dpmm"
				// с нашей точки зрения корректность ответа на статус-запрос означала бы, что прошивка SP должна вернуть "ZT410SP".
				if (!String.IsNullOrEmpty(this.firmware) && this.firmware.StartsWith("SP", StringComparison.OrdinalIgnoreCase))
				{
					// Firmware starting with "SP", in any case, reports "ZT410SP". Null or empty
					// firmware, or any other prefix, falls through to the base value.
					return "ZT410SP";
				}

				return base.SpecifiedModelId;
			}
		}

		public PrinterZT410(string name)
		{
			this.Name = name;
			base.Name = name;
		}

		public const string DRIVER_NAME = "BZZT41R2.wdf";

		public override string DriverFileName { get { return DRIVER_NAME; } }

		#endregion

		#region RFID commands

		/// <summary>
		/// With no antenna configured this yields "^RR1,1"; with an antenna set it yields "^RR0,0".
		/// </summary>
		private string GetRetryAndAntennaSelectionCmd(LabelType labelType)
		{
			if (String.IsNullOrEmpty(labelType.RFIDAntenna))
			{
				return String.Format("^RR1,1");
			}

			return String.Format("^RR0,0");
		}

		/// <summary>
		/// Builds a complete ^XA…^XZ format. ^RS positions the tag for the TID/USER bank, and ^RW
		/// carries the powers immediately followed by the ^RR string. ^RF reads
		/// TIDBankLengthInBytes bytes in hex, and ^HV returns them behind "TID:" so ParsePResult
		/// can find them.
		/// </summary>
		private string GetReadTIDString(LabelType labelType)
		{
			// RFID read command (^RF)
			//		Subcommand:   R (Read)  W (Write)  V (Verify)  P (Program)  L (Lock)
			//		Operation:    H (Hexadecimal)  A (ASCII)
			//		Contents:     0 (TID/USER)  1 (EPC)  2 (Reserved) 
			//		Lock Action:	P (Perma-Lock)  L (Lock)  U (Unlock)
			string cmd = String.Format(""
				+ "^XA"
				+ "{0}"
				+ "^RW{1}{3}"
				+ "^FN1^RFR,H,0,{2},2^HV1,,<$>TID:,<$>,L"
				+ "^FS"
				+ "^XZ",
				GetRSOps(labelType, RfidBankId.TIDUSER),
				GetRWOps(labelType),
				labelType.TIDBankLengthInBytes,
				GetRetryAndAntennaSelectionCmd(labelType)
				);

			return cmd;
		}

		#endregion

		/// <summary>
		/// Sends tear-off, label top, width, length and media settings from CurrentLabelSettings
		/// without waiting for a reply. It then sends ~PH with 50 ms pauses around it, and always
		/// returns true.
		/// </summary>
		public override bool MoveOneLabel()
		{
			// проматываем для сброса памяти
			string moveZpl = string.Format(""
				+ "^XA~TA" + CurrentLabelSettings.TearOff + "~JSN^LT" + CurrentLabelSettings.LabelTop + "^MNW^PON^PMN^LH0,0^JMA^JUS^MMT^PW" + CurrentLabelSettings.LabelWidth + "^LL" + CurrentLabelSettings.LabelHeight + "^XZ");
			Communicate(moveZpl, commWithResult: false, commTimeout: 5000);
			// While false, RestoreAfterError does nothing until a later call sets the flag again.
			this.inlineMode = false;

			System.Threading.Thread.Sleep(50);
			Communicate("~PH", commWithResult: true, commTimeout: 5000);
			System.Threading.Thread.Sleep(50);

			return true;
		}

		public override string ReadTID(LabelType labelType)
		{
			var sb = new StringBuilder();
			// Clearing the flag first makes GetInlineMode return the continuous-mode string, so
			// every TID read begins with that setup.
			this.inlineMode = false;
			sb.Append(GetInlineMode(labelType.ContinuousModeLebelLength));
			sb.Append(GetReadTIDString(labelType));
			string cmd = sb.ToString();

			var commResult = Communicate(cmd, commWithResult: true, commTimeout: 5000);
			this.inlineMode = true;

			// Exactly one value is returned. Zero or several values are logged differently but end
			// in the same exception.
			var tids = ParsePResult(commResult, "TID:");

			if (tids.Length == 1) return tids[0];

			if (tids.Length == 0)
				AppLog.Write("Не удалось прочитать TID метки.");

			if (tids.Length > 1)
				AppLog.Write("Прочитано сразу несколько TID меток.");

			throw new Exception("Не удалось прочитать TID метки.");
		}

		protected string EPC_HEX = "";

		public override bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, string epcString, bool withCheck)
		{
			int bytes_len	= epcString.Length / 2;

			// Nothing is sent here: the EPC is kept in EPC_HEX for the next PrintLabel, which
			// writes and verifies it.
			if (withCheck)
			{
				this.EPC_HEX = epcString;
				return true;
			}
			else
			{
				throw new NotSupportedException("WriteEPC, withCheck == false");
			}
			
		}

		/// <summary>
		/// Because of the do-while, the format is sent at least once and up to tryCount times. The
		/// first attempt that yields exactly one "EPC:" value returns it. After the last try, a
		/// multiple read throws a different message than an empty one.
		/// </summary>
		private string ReadEPC(LabelType labelType, int bytesCnt, int tryCount = 1)
		{
			var moveZpl = String.Format(""
				+ "^XA"
				+ "{0}"
				+ "^RW{1}{3}"
				+ "^FN1^RFR,H,1,{2},1^HV1,,<$>EPC:,<$>,L"
				+ "^FS"
				+ "^XZ"
				, GetRSOps(labelType, RfidBankId.EPC)
				, GetRWOps(labelType)
				, bytesCnt
				, GetRetryAndAntennaSelectionCmd(labelType)
				);

			int count = 0;
			string comm_result;
			string[] epcs;
			do
			{
				count++;
				comm_result = Communicate(moveZpl, commWithResult: true, commTimeout: 10000);
				epcs = ParsePResult(comm_result, "EPC:");

				if (epcs.Length == 1) return epcs[0];

				if (epcs.Length == 0)
					AppLog.Write("Не удалось прочитать EPC метки.");

				if (epcs.Length > 1)
					AppLog.Write("Прочитано сразу несколько EPC меток.");
			}
			while (count < tryCount);

			if (epcs.Length > 1) throw new Exception("Прочитано сразу несколько EPC меток.");

			throw new Exception("Не удалось прочитать EPC метки.");
		}

		/// <summary>
		/// Gives "read,write" powers plus ",antenna" when one is set; for example, powers 20 and 25
		/// with no antenna give "20,25".
		/// </summary>
		private string GetRWOps(LabelType labelType)
		{
			int zt_read_power = labelType.ReadPower;
			int zt_write_power = labelType.WritePower;
			string selectedAnt = labelType.RFIDAntenna;
			if (String.IsNullOrEmpty(selectedAnt))
			{
				return String.Format("{0},{1}", zt_read_power, zt_write_power);
			}

			return String.Format("{0},{1},{2}", zt_read_power, zt_write_power, selectedAnt);
		}

		/// <summary>
		/// Returns an empty string once inlineMode is set, so the continuous-mode prefix is not
		/// repeated.
		/// </summary>
		private string GetInlineMode(int continuousModeLebelLength)
		{
			if (inlineMode) return "";

			return base.GetContinousModeString(continuousModeLebelLength);
		}

		private string GetRestoreNonInlineMode()
		{
			if (inlineMode) return "";

			return base.GetWebSensModeString();
		}

		/// <summary>
		/// Negative movement becomes "B" plus its magnitude, anything else "F"; for example, -12
		/// gives "^RS,B12,0,1,1" and 0 gives "^RS,F0,0,1,1".
		/// </summary>
		private string GetRSOps(LabelType labelType, RfidBankId bank)
		{
			int bank_rw_movement = labelType.GetBankRWMovement(bank);
			string s = bank_rw_movement < 0 ? "B" : "F";
			s += Math.Abs(bank_rw_movement);

			string cmd = string.Format("^RS,{0},0,1,1", s);
			return cmd;
		}

		/// <summary>
		/// Writes epcHex as bytesLen hex bytes to the EPC bank and then reads the same length back.
		/// There is no ^XA, ^XZ or ^HV, since the caller appends ^HV and splices the fragment into
		/// a label.
		/// </summary>
		protected string GetReadEPCString(LabelType labelType, string epcHex, int bytesLen)
		{
			var cmd = new StringBuilder();

			cmd.Append(GetRSOps(labelType, RfidBankId.EPC));
			cmd.AppendFormat("^RW{0}{3}^RFW,H,1,{2},1^FD{1}^FS"
				+ "^FN1^RFR,H,1,{2},1"
				, GetRWOps(labelType)
				, epcHex
				, bytesLen
				, GetRetryAndAntennaSelectionCmd(labelType)
				);

			return cmd.ToString();
		}

		public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
		{
			// Test mode ignores the given label and sends a fixed read format. The tear-off is
			// TearingMovement*8 after "~TA0", so 2.5 gives "~TA020".
			if (testMode)
			{
				label = "^XA~TA0" + (lt.TearingMovement * 8f) + "^LT" + lt.LabelTop + "^FO20,50^A0N,20^FN0^FS"
					+ "^FN0^RFR,H,0,24,2^HV0^FS"
					+ "^XZ" // Завершение формата
					;

				Communicate(label, commWithResult: true, commTimeout: 10000);
				this.inlineMode = false;
				return true;
			}

			// A label without "^XZ" (any case) is rejected before anything is sent.
			int trimPos = label.LastIndexOf("^XZ", StringComparison.OrdinalIgnoreCase);
			if (trimPos == -1) throw new Exception(String.Format("Не найдено окончание этикетки в ZPL коде! '{0}'", label));

			// Hex digits halved to bytes: a 24-character EPC gives 12. This depends on WriteEPC
			// having stored EPC_HEX beforehand.
			int bytesLen = this.EPC_HEX.Length / 2;
			// Set before sending, so a failure leaves RestoreAfterError to call MoveOneLabel.
			this.inlineMode = true;

			var sb = new StringBuilder();
			sb.Append(GetReadEPCString(lt, this.EPC_HEX, bytesLen));

			// The lock is appended after the write and read, using password 0.
			if (sets.PermanentlyLockEPC)
			{
				sb.Append(ZplCommand.Instance.RFIDSetPasswordAndLock(
					true
						, 0 // 0 password
						, ZplCommand.RFIDMemoryPasswordBank.EPC
						, ZplCommand.RFIDLockStyle.PermanentlyLocked
					)
				);
			}

			// Пока подразумеваем, что ответ будет соответствовать формату "epc:" или "epc:^FH".
			sb.Append("^HV1,,<$>EPC:,<$>,L");

			string rfidCmd = sb.ToString();

			if (PrintLabelImage)
			{
				int trimLabelPos;

				RecalcLabelXShiftToFieldOrigin(ref label, OriginalLabelHomeX);
				RecalcLabelTopToFieldOrigin(ref label, OriginalLabelTop);

				SetWebSensCommonZpl();
				label = CommonZpl + label;

				// For ":Z64:" graphics, the RFID block goes just before the last "^XZ".
				if (label.IndexOf(":Z64:") > -1)
				{
					trimLabelPos = label.LastIndexOf("^XZ");
					label = label.Substring(0, trimLabelPos) + rfidCmd + "^XZ";
				}
				else
				{
					// Удаление переводов строки - чтобы точно не было ни одного переноса для корректного поиска
					// завершающего "^XZ\r\n" и удаления его:
					label = label.Replace("\r\n", "");
					label = label.Replace("\n", "");

					// For Zebra the image can come as "~DG:000.GRF", not "^ID000.GRF"
					if (label.IndexOf("~DG") >= 0)
					{
						// Line breaks were removed above, so this exact sequence can match; the
						// RFID block is inserted in front of it.
						label = label.Replace("^XZ^XA^ID000.GRF^FS^XZ", rfidCmd + "^XZ^XA^ID000.GRF^FS^XZ");
					}
					else
					{
						// Otherwise "^PQ1,0,1,Y^XZ" must be present, and the block goes in front
						// of its last occurrence, e.g. "…<rfid>^PQ1,0,1,Y^XZ".
						trimLabelPos = label.LastIndexOf("^PQ1,0,1,Y^XZ");
						if (trimLabelPos < 0) throw new Exception("Ошибка ZPL печати изображения. Неизвестный формат данных изображения.");
						label = label.Substring(0, trimLabelPos) + rfidCmd + label.Substring(trimLabelPos, label.Length - trimLabelPos);
					}
				}
			}
			else
			{
				SetWebSensCommonZpl();
				// Without an image, a bare format carries only the debug image ZPL and the RFID
				// block, behind CommonZpl.
				label = CommonZpl + "^XA" + GetDebugImageZPL() + rfidCmd + "^XZ";
			}

			var comm_result = Communicate(label, commWithResult: true, commTimeout: 10000);
			var epcs = ParsePResult(comm_result, "EPC:");

			// Success needs exactly one EPC that ComparePCAndTagIDStrings matches with the stored
			// hex. Otherwise the count and each value are logged and the method returns false.
			if (epcs.Length == 1 && PrinterBase.ComparePCAndTagIDStrings(epcs[0], this.EPC_HEX))
			{
				return true;
			}

			AppLog.Write(String.Format("Считано {0} EPC:", epcs.Length));
			foreach (var epc in epcs)
			{
				AppLog.Write(String.Format("EPC = '{0}'", epc));
			}

			return false;
		}

		public override PrinterStatus GetStatus()
		{
			try
			{
				var result = Communicate("~HS", commWithResult: true, commTimeout: 5000);
				if (String.IsNullOrEmpty(result)) return PrinterStatus.Unknown;

				// http://www.zebra.com/us/en/support-downloads/knowledge-articles/using-the-~hs-host-status-return-zpl-command.html
				// Header:
				//<STX>aaa,b,c,d,e,f,g,h,i,j,k,l,m,n,o,p,q,r,s,t,u,v,w,x,y,z,aa,bb,cc,dd,ee,ff,gg<ETX><CR><LF>
				//<STX>030,0,0,1245,000,0,0,0,000,0,0,0,0000,0,  1,1, 2,0,00000000,1,000*<ETX><CR><LF>
				//<STX>030,0,0,1245,000,0,0,0,000,0,0,0,0000,0,1,001,1, 2,0,00000000,1,000*<ETX><CR><LF>
				//<STX>030,0,0,1245,000,0,0,0,000,0,0,0,0000,0,1,001,1, 2,0,00000000,1,000*<ETX><CR><LF>
				//<STX>001,0,0,1240,000,0,0,0,000,0,0,0,0000,0,1,001,1, 2,0,00000000,1,000*<ETX><CR><LF>

				string[] words = result.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

				// Indexes count comma-separated fields from 0, and words[0] also holds <STX>. With
				// RemoveEmptyEntries, empty fields would shift the indexes. A short or non-numeric
				// reply throws and is caught as Unknown.
				int NotReady = Convert.ToInt32(words[1]);
				int Paused = Convert.ToInt32(words[2]);

				int RAMError = Convert.ToInt32(words[9]);

				int HeadOpen = Convert.ToInt32(words[13]);
				int RibbonOut = Convert.ToInt32(words[14]);

				// The order sets priority: head open wins over the not-ready flag, which is
				// reported as PaperOut, then ribbon, RAM and pause.
				if (HeadOpen == 1) return PrinterStatus.HeadOpen;
				if (NotReady == 1) return PrinterStatus.PaperOut;
				if (RibbonOut == 1) return PrinterStatus.RibbonOut;
				if (RAMError == 1) return PrinterStatus.CorruptRam;
				if (Paused == 1) return PrinterStatus.Pause;
			}
			catch (Exception ex)
			{
				AppLog.Write("GetStatus", ex);
				return PrinterStatus.Unknown;
			}
			return PrinterStatus.NoError;
		}

		/// <summary>
		/// Set by ReadTID and PrintLabel, cleared by MoveOneLabel and test printing.
		/// </summary>
		protected bool inlineMode = false;

		public override void RestoreAfterError()
		{
			// Only when the flag is set does recovery feed a label and resend the media setup.
			if (this.inlineMode) MoveOneLabel();
		}
	}
}
