/*
 * Implements the Dorvator reader base over the RFIDWithUHFUART singleton. Init obtains the
 * instance, frees and initializes it, retrying only when an exception is thrown, and moves the
 * reader state to OPERATING or FATAL_ERROR. Most other overrides forward straight to _reader.
 * Writing requires a prefilter: GetWritingData turns the command's first non-empty write and the
 * prefilter into bank numbers, offsets and hex strings, WriteData is tried up to twice, and an
 * optional lock follows. Power is converted between a 1–100 percent scale and the device range and
 * cached in powerValue, while GPO outputs go through the RFIDWithUHFA8 instance.
 */
extern alias android;
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Widget;
using Alnotor.CompactForms;
using MelleVia;
using MelleVia.LLRP;
using Command = MelleVia.LLRP.Command;
using Alnotor.Compact.Core.Dorvator;
using Java.Lang;
using Com.Rscja.Deviceapi;
using Com.Rscja.Deviceapi.Entity;
using Java.Nio.Channels;


// The Android forms' FormStack (Alnotor.Compact.Android), not the shared client's of that name.
using FormStack = android::Alnotor.CompactForms.FormStack;

namespace Alnotor.Compact.Hardware.DorvaTor
{
    /// <summary>
    /// Dorvator UHF reader over UART; most overrides assume Init has set _reader.
    /// </summary>
    public class DorvatorRfidReaderUART : DorvatorRfidReaderBase
    {       
        /// <summary>
        /// Null until Init succeeds; HasInstance reports it, and Uninit resets it.
        /// </summary>
        RFIDWithUHFUART _reader = null;
        /// <summary>
        /// Milliseconds slept once before the first write attempt.
        /// </summary>
        const int SLEEP_TIME_FOR_SUCCESSFUL_WRITE = 40;
        /// <summary>
        /// Upper bound on WriteData calls per write; the loop stops at the first success.
        /// </summary>
        const int MAX_ATEMMPS_FOR_WRITING = 2;
        protected override void SetFrequencyMode()
        {
            // Before Init this does nothing; a rejected mode moves the reader to FATAL_ERROR.
            if (_reader == null) return;
                if (!_reader.SetFrequencyMode(4))
                {
                    Log.Write("Error while setting frequency Mode");
                    SetState(RfidReaderState.FATAL_ERROR);
                }
        }
        /// <summary>
        /// CRC enabling is a no-op for this reader.
        /// </summary>
        protected override void EnableCRC()
        {
            return;
        }
        protected override bool HasInstance
        {
            get { return _reader != null; }
        }
        protected override bool SetEPCTIDMode(bool mode)
        {
            // True selects EPC plus TID reading, false EPC only.
            return mode ? _reader.SetEPCAndTIDMode() : _reader.SetEPCMode();
        }
        protected override bool StartInventoryTag(int p0, int p1, int p2)
        {
            return _reader.StartInventoryTag(p0, p1, p2);
        }
        protected override bool ReadData(uint password, RfidBankId bankId, int offsetInWords, int lengthInWord)
        {
            // Only reports whether any data came back; the data itself is discarded.
            return _reader.ReadData(AccessPasswordConvert(password), BankIdConvert(bankId), offsetInWords, lengthInWord) != null;
        }
        protected override bool StopInventoryImpl()
        {
            return _reader.StopInventory();
        }
        protected override RfidTag ReadTagFromBufferInternal(RfidCommand cmdRead, bool hasTid)
        {
            UHFTAGInfo uhfTagInfo = _reader.ReadTagFromBuffer();
            if (uhfTagInfo == null) return null;
            if (uhfTagInfo.EPC == null) return null;
            // The PC word arrives as a hex string, so "3000" becomes 0x3000 (12288); a non-hex
            // string makes int.Parse throw.
            var tag = CreateReadTag(uhfTagInfo.EPC, uhfTagInfo.Tid, (ushort)int.Parse(uhfTagInfo.Pc, NumberStyles.HexNumber), cmdRead);
            if (tag != null)
            {
                // The RSSI string is parsed with the invariant culture, truncated to an int and
                // its sign flipped, so "65.3" gives -65.
                tag.PeakRSSI = -(int)Decimal.Parse(uhfTagInfo.Rssi, CultureInfo.InvariantCulture);
            }
            return tag;
        }
        /// <summary>
        /// Returns an empty string on success and a message text on any failure.
        /// </summary>
        protected override string Write(Command command, IList<RfidCommandWhereParam> prefilters, bool needLock)
        {
            string accessPassword;
            int filterBank, filterOffsetInWords, filterLengthInWords;
            string filterData;
            int writeBank, writeOffsetInWords, writeLengthInWords;
            string writeData;

            // Fails when the command contains no write with data.
            if (!GetWritingData(out accessPassword, out filterBank, out filterOffsetInWords, out filterLengthInWords,
                out filterData, out writeBank, out writeOffsetInWords, out writeLengthInWords, out writeData,
                command, prefilters))
            {
                return "Ошибка обработки данных для записи";
            }

            // Writes are refused without a prefilter to select the tag.
            if (prefilters == null || prefilters.Count == 0)
            {
                Log.Write(LR.Get("RFID writing without filtration is not supported."), Log.LogType.SERIOUS);
                return "Ошибка обработки данных для записи";
            }

            // Null entries are skipped; a TID filter must carry a value.
            foreach (var item in prefilters)
            {
                if (item != null)
                {
                    if (item.Field.BankId == RfidBankId.TID)
                    {
                        if (item.Value == null)
                        {
                            Log.Write(LR.Get("TID filtration by NULL value is not possible!"), Log.LogType.SERIOUS);
                            return "Ошибка обработки данных для записи";
                        }
                    }
                }
            }


            System.Threading.Thread.Sleep(SLEEP_TIME_FOR_SUCCESSFUL_WRITE);

            int attempts = 0;
            bool isWriteSuccess = false;
            while (!isWriteSuccess && attempts < MAX_ATEMMPS_FOR_WRITING)
            {
                // The filter offset and length are passed in bits (words times 16), so a 2-word
                // offset becomes 32, while the write offset and length stay in words.
                isWriteSuccess = _reader.WriteData(accessPassword, filterBank, filterOffsetInWords * 16, filterLengthInWords * 16, filterData,
                writeBank, writeOffsetInWords, writeLengthInWords, writeData);
                ++attempts;
            }
            
            if (!isWriteSuccess)
            {
                return "Ошибка WriteData";
            }

            if (needLock)
            {
                // LockIfNeed returns false when no bank asks for a lock, and that outcome is
                // returned here as the lock error.
                if (!LockIfNeed(accessPassword, CreateLockInfo(command), filterBank, filterOffsetInWords * 16, filterLengthInWords * 16, filterData))
                {
                    return "Ошибка LockMem/LockMem_EX";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Up to three attempts 500 ms apart, but only thrown exceptions cause a retry; a false
        /// from the device Init returns at once, and the state stays INITIALIZATION.
        /// </summary>
        protected override bool Init()
        {
            SetStateNoRestoreOnError(RfidReaderState.INITIALIZATION);

            System.Exception ex = null;
            for (int i = 0; i < 3; i++)
            {
                ex = null;
                try
                {        
                    _reader = RFIDWithUHFUART.Instance;
                    // Free runs on the shared instance before every Init attempt.
                    _reader.Free();
                    if (!_reader.Init())
                        return false;
                    _reader.StopInventory(); // Otherwise reader will be frozen after init
                    break;
                }
                catch (System.Exception e)
                {
                    ex = e;
                }
                // Reached only after an attempt that threw, because a success breaks out before
                // it.
                System.Threading.Thread.Sleep(500);
            }
            // ex holds only the last attempt's exception and is non-null only when all three
            // attempts threw.
            if (ex != null)
            {
                Log.Write("Error init RfidWithUHF", ex);
                SetStateNoRestoreOnError(RfidReaderState.FATAL_ERROR);
                return false;
            }
            SetStateNoRestoreOnError(RfidReaderState.OPERATING);

            return true;
        }

        protected override void Uninit()
        {
            // Does nothing before Init; otherwise _reader is nulled whether Free succeeds or not.
            if (_reader == null) return;
            SetState(RfidReaderState.DEINITIALIZATION);

            if (!_reader.Free())
            {
                Log.Write("Error while deinit RfidWithUHF");
                SetState(RfidReaderState.FATAL_ERROR);
                // The failure toast is shown on the Android FormStack's owner form.
                Toast.MakeText(FormStack.OwnerForm, "UnInit Error...", ToastLength.Short).Show();                
            }
            else
            {
                SetState(RfidReaderState.OFF);
            }
            _reader = null;
        }

        /// <summary>
        /// Reads the device power once and caches it: percent = 99 * (power - min) / (max - min) +
        /// 1, so with min 5 and max 30, power 5 gives 1, power 30 gives 100, and power 18 gives 52.
        /// </summary>
        protected override uint GetPowerPercent(int min, int max)
        {
            if (powerValue == null)
            {
                int power = _reader.Power;
                var value = (uint)(99.0 * (power - min) / (max - min) + 1);
                if (value <= 0)
                    value = 1;
                if (value > 100)
                    value = 100;
                powerValue = value;
            }
            return powerValue.Value;
        }

        /// <summary>
        /// powerValue stores the requested value before clamping, so GetPowerPercent returns it
        /// unclamped. The device value is (value - 1) * (max - min) / 99 + min, so 50 with min 5
        /// and max 30 gives 17, and 0 is clamped to 1, giving min.
        /// </summary>
        protected override void SetPowerPercent(uint value, int min, int max)
        {
            powerValue = value;
            if (value <= 0)
                value = 1;
            if (value > 100)
                value = 100;
            var reval = (int)((value - 1) * (max - min) / 99.0 + min);
            if (!_reader.SetPower(reval))
            {
                Log.Write("Error while set rfid power");
                SetState(RfidReaderState.FATAL_ERROR);
            }
        }

        /// <summary>
        /// Only outputs 3 and 4 are handled, through RFIDWithUHFA8 rather than _reader; other
        /// numbers are ignored.
        /// </summary>
        protected override void SetGPOState(int gpoNumber, bool status)
        {
            if (gpoNumber == 3)
            {
                if (status)
                    RFIDWithUHFA8.Instance.Output3On();
                else
                    RFIDWithUHFA8.Instance.Output3Off();
            }
            else if (gpoNumber == 4)
            {
                if (status)
                    RFIDWithUHFA8.Instance.Output4On();
                else
                    RFIDWithUHFA8.Instance.Output4Off();
            }
        }

        #region helpers

        /// <summary>
        /// Maps banks to device numbers: reserved 0, EPC 1, TID 2, user 3, and -1 for anything
        /// else.
        /// </summary>
        private int BankIdConvert(RfidBankId bankId)
        {
            switch (bankId)
            {
                case RfidBankId.RESERVED: return 0;
                case RfidBankId.EPC: return 1;
                case RfidBankId.TID: return 2;
                case RfidBankId.USER: return 3;
            }
            return -1;
        }

        /// <summary>
        /// All outputs default to bank 1 (EPC), zero offsets and lengths, and empty strings, so a
        /// command without a prefilter still yields an EPC filter of zero length.
        /// </summary>
        private bool GetWritingData(out string accessPassword,
            out int filterBank, out int filterOffsetInWords, out int filterLengthInWords, out string filterData,
            out int writeBank, out int writeOffsetInWords, out int writeLengthInWords, out string writeData,
            Command command, IList<RfidCommandWhereParam> prefilters)
        {
            bool isFound = false;

            accessPassword = AccessPasswordConvert(command.AccessPassword);

            filterBank = 0x1;
            filterOffsetInWords = 0;
            filterLengthInWords = 0;
            filterData = "";

            writeBank = 0x1;
            writeOffsetInWords = 0;
            writeLengthInWords = 0;
            writeData = "";

            // Only the first write with non-empty data is used; the break stops the loop.
            foreach (AccessWrite write in command.Writes)
            {
                if (write.Data != null && write.Data.Length > 0)
                {
                    // The bytes are rotated before conversion to hex.
                    string stringToHex = HexString.GetString(BitStream.RotateBytes(write.Data));

                    // Отбрасываем из записи контрольную сумму (первое слово).
                    if (write.BankId == RfidBankId.EPC && write.OffsetInWords == 0 && !string.IsNullOrEmpty(stringToHex) && stringToHex.Length > 4)
                    {
                        // Four hex characters are one 16-bit word, so "3000E200…" keeps "E200…"
                        // from word 1. Setting OffsetInWords changes the command's own write
                        // object.
                        stringToHex = stringToHex.Substring(4);
                        write.OffsetInWords = 1;
                    }
                    writeBank = BankIdConvert(write.BankId);
                    writeOffsetInWords = write.OffsetInWords;
                    // Four hex characters per word, so 24 characters give a length of 6 words.
                    writeLengthInWords = stringToHex.Length / 4;
                    writeData = stringToHex;

                    isFound = true; // Writing supports only single writes
                    break;
                }
            }

            PreFilter prefilter = GetPrefilterForWrite(command);
            if (prefilter != null)
            {
                filterBank = BankIdConvert(prefilter.BankId);
                // Bits to words: an offset of 32 bits gives 2 words.
                filterOffsetInWords = prefilter.OffsetInBits / 8 / 2;
                filterLengthInWords = prefilter.LengthInBits / 8 / 2;
                var rightBitOrderData = prefilter.GetRightBitOrderData();
                string stringToHex = HexString.GetString(rightBitOrderData);
                filterData = stringToHex;
            }

            // True only when a write with data was found; the prefilter does not affect the
            // result.
            return isFound;
        }

        /// <summary>
        /// Builds the lock code from the EPC and user entries only; when neither is Lock, null is
        /// returned.
        /// </summary>
        private string GetLockCode(Dictionary<RfidBankId, LockPayload> lockArray)
        {
            var lockEpc = lockArray[RfidBankId.EPC];
            // TID не лочим
            var lockUser = lockArray[RfidBankId.USER];
            
            var lockRegion = new List<Integer>();
            if (lockEpc == LockPayload.Lock)
            {
                lockRegion.Add(new Integer(48));
            }

            if (lockUser == LockPayload.Lock)
            {
                lockRegion.Add(new Integer(80));
            }

            return lockRegion.Count > 0 ? _reader.GenerateLockCode(lockRegion, 48) : null;
        }

        Dictionary<RfidBankId, LockPayload> CreateLockInfo(MelleVia.LLRP.Command command)
        {
            // Each non-reserved bank with write data takes that write's Lock value; a later write
            // to the same bank overrides an earlier one.
            var result = CreateLockArray();
            foreach (AccessWrite write in command.Writes)
            {
                if (write.Data != null && write.Data.Length > 0 && write.BankId != RfidBankId.RESERVED)
                {
                    result[write.BankId] = write.Lock;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false without calling the device when GetLockCode gives no code.
        /// </summary>
        bool LockIfNeed(string accessPassword, Dictionary<RfidBankId, LockPayload> lockArray, int filterBank, int filterOffsetInWords, int filterLengthInWords, string filterData)
        {
            var lockCode = GetLockCode(lockArray);
            return string.IsNullOrEmpty(lockCode) ? false : _reader.LockMem(accessPassword, filterBank, filterOffsetInWords, filterLengthInWords, filterData, lockCode);                    
        }
        #endregion
    }
}
