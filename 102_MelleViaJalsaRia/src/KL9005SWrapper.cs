/*
 * Wraps a KL9005S RFID reader on a serial port behind IReaderWrapper. A constructor locates the
 * reader by firmware-version probing, and the wrapper keeps that Protocol until Dispose. Every
 * device call goes through the Execute helpers, which catch exceptions and either throw or return
 * the failed Respond, depending on ThrowingExeptionOnError. Inventory_G2 clears the tag buffer,
 * identifies tags and takes one tag ID. It then optionally reads PC bits, TID and user memory in
 * that order with timed retries. A failed read drops the tag. GetSerialNumber closes the port and
 * derives an ID from a GUID kept in the SerialNumber store.
 */
using MelleVia.JalsaRia.Common;
using MelleVia.JalsaRia.Devices;
using MelleVia.JalsaRia.Devices.KL9005S;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.JalsaRia
{
    /// <summary>
    /// Обертка для JalsaRia KL9005S.
    /// </summary>
    public class KL9005SWrapper : IReaderWrapper, IDisposable
    {
        public const String ModelStatic = "KL9005S";
        /// <summary>
        /// Retry window in milliseconds for ExecuteInLoop and ExecuteInLoopWithRespond: a request
        /// is repeated until it returns OK or this time has passed, after at least one attempt.
        /// </summary>
        public const Int32 LoopTimeoutInMs = 500;

        private MelleVia.JalsaRia.Devices.KL9005S.Protocol _protocol;

        /// <summary>
        /// -1 means no reader was found; the parameterless constructor throws if the value is still
        /// -1 after scanning.
        /// </summary>
        private Int32 _comPortNumber = -1;
        /// <summary>
        /// Consecutive memory-locked results seen by IsMemoryLocked; cleared by IsMemoryLockedReset
        /// or when the threshold is crossed.
        /// </summary>
        private Int32 _isMemoryLockedTrying = 0;

        public KL9005SWrapper()
        {
            // Ports are probed in reverse of the order GetPortNames returns, and the first port
            // that answers is kept.
            var comPortNames = Enumerable.Reverse(System.IO.Ports.SerialPort.GetPortNames()).ToArray();
            foreach (var comPortName in comPortNames)
            {
                using (var protocol = new Protocol(comPortName))
                {
                    // A short query timeout keeps each probe of a port without a reader brief.
                    protocol.QueryTimeout = 200;
                    var respond = protocol.Query(Request.GetFirmwareVersion());
                    // A reader is recognised by an OK firmware-version reply carrying exactly two
                    // parameter bytes.
                    if (respond.IsOK
                        && respond.Parameters.Length == 2)
                    {
                        // Drops the first three characters of the port name and parses the rest,
                        // e.g. "COM7" gives 7.
                        _comPortNumber = Int32.Parse(comPortName.Remove(0, 3));
                        // The probing instance is disposed by the using block, so a new Protocol
                        // is opened on the matching port.
                        _protocol = new Protocol(comPortName);
                        break;
                    }
                }
            }

            if (_comPortNumber == -1)
                throw new InvalidOperationException("Ошибка при инициализации считывателя. Возможно, считыватель не найден или уже используется.");
        }

        public KL9005SWrapper(Int32 comPortNumber)
        {
            _comPortNumber = comPortNumber;
            _protocol = new Protocol("COM" + comPortNumber);
            _protocol.QueryTimeout = 200;

            // Same firmware check as in the scanning constructor; on failure the port is released
            // before throwing.
            var respond = _protocol.Query(Request.GetFirmwareVersion());
            if (respond.IsOK
                && respond.Parameters.Length == 2)
                return;

            _protocol.Dispose();
            throw new InvalidOperationException("Считыватель не модели " + Model);
        }

        public Int32 ComPortNumber { get { return _comPortNumber; } }

        public String Model { get { return ModelStatic; } }


        /// <summary>
        /// When true, Execute throws on any failed query, so the retry loops stop at the first
        /// failure instead of retrying.
        /// </summary>
        public Boolean ThrowingExeptionOnError { get; set; }

        public void BuzzerAndLEDControl(Byte activeTime, Byte silentTime, Byte times)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            _protocol.Dispose();
        }

        public string GetId()
        {
            return "KL9005S-" + this.GetSerialNumber();
        }

        public ReaderInfo GetReaderInfo()
        {
            Byte[] parameters = null;
            // Only the firmware-version parameters come from the device; the remaining ReaderInfo
            // fields are passed as zero.
            Execute(() => _protocol.Query(Request.GetFirmwareVersion()), out parameters);

            Int32 version = 0;
            Byte mode = 0;
            Byte tari = 0;
            Byte frequencyRegion = 0;
            Byte power = 0;
            var readerInfo = new ReaderInfo((Byte)version, parameters, mode, tari, frequencyRegion, power);
            return readerInfo;
        }

        public String GetSerialNumber()
        {
            //Обмен с SerialNumber и KL9005S конфликтуют, так быть не должно
            _protocol.Close();

            // Slot 0 of the SerialNumber store is read and written.
            UInt32 SN_ID = 0;
            String serialNumberInFile = SerialNumber.GetSN(SN_ID);
            // If the stored value is "0001", a random GUID in "N" format (32 hex digits) is
            // generated, stored and read back to confirm the write.
            if (serialNumberInFile == "0001")
            {
                serialNumberInFile = Guid.NewGuid().ToString("N");
                SerialNumber.SetSN(serialNumberInFile, SN_ID);
                String writedSerialNumberInFile = SerialNumber.GetSN(SN_ID);
                if (serialNumberInFile != writedSerialNumberInFile)
                    throw new InvalidOperationException(String.Format("Ошибка серийного номера: {0} != {1}",
                        serialNumberInFile, writedSerialNumberInFile));
            }
            // The stored value must parse as a GUID or Guid.Parse throws; the result is the MD5 of
            // the GUID's 16 bytes as 32 uppercase hex digits.
            var guid = Guid.Parse(serialNumberInFile);
            var guidInByteArray = guid.ToByteArray();
            serialNumberInFile = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(guidInByteArray)).Replace("-", "");
            return serialNumberInFile;
        }

        public List<InventoryResult> Inventory_G2()
        {
            return Inventory_G2(new InventoryPredicate());
        }

        public ListInventoryResult Inventory_G2(InventoryPredicate predicate)
        {
            var result = new ListInventoryResult();

            // Clearing first means GetIDAndDelete returns a tag from this identify round.
            Execute(() => _protocol.Query(Request.ClearIDBuffer()));

            Byte[] parameters = null;
            var firstRespond = Execute(() => _protocol.Query(Request.Gen2MultiTagIdentify()), out parameters);
            if ((firstRespond != null && firstRespond.IsOK)
                && parameters != null && parameters.Length > 0)
            {
                // Only one tag ID is fetched per call, so the returned list holds zero or one
                // entry.
                var respond = Execute(() => _protocol.Query(Request.GetIDAndDelete()), out parameters);
                if ((respond != null && respond.IsOK)
                    && parameters != null && parameters.Length >= 15)
                {
                    // Bytes 3 to 14 of the reply: 12 bytes, i.e. a 96-bit tag ID.
                    var tagId = parameters.Skip(3).Take(12).ToArray();

                    // Each optional read runs only if the previous one succeeded; one failure
                    // skips the later reads and adds no result.
                    Boolean readSuccess = true;

                    Byte[] gen2ReadRespond = null;

                    Byte[] pcBits = null;
                    if (readSuccess && predicate.ReadPCBits)
                    {
                        readSuccess = false;
                        // Word 1 of bank 1 (EPC) is the PC word; the first reply byte is skipped
                        // and the next two bytes are kept.
                        gen2ReadRespond = this.ExecuteInLoop(() => _protocol.Query(Request.Gen2Read(readBank: 1, readWord: 1, readWordNum: 1)), KL9005SWrapper.LoopTimeoutInMs);
                        if (gen2ReadRespond != null)
                        {
                            pcBits = gen2ReadRespond.Skip(1).Take(2).ToArray();
                            readSuccess = true;
                        }
                    }

                    Byte[] tid = null;
                    if (readSuccess && predicate.ReadTID)
                    {
                        readSuccess = false;
                        gen2ReadRespond = this.ExecuteInLoop(() => ReadTID(predicate.TIDLength), KL9005SWrapper.LoopTimeoutInMs);
                        if (gen2ReadRespond != null)
                        {
                            // Lengths are in 16-bit words, so the default of 6 gives 12 bytes; a
                            // shorter reply from ReadTID simply yields fewer bytes.
                            tid = gen2ReadRespond.Skip(1).Take(predicate.TIDLength * 2).ToArray();
                            readSuccess = true;
                        }
                    }

                    Byte[] user = null;
                    if (readSuccess && predicate.ReadUser)
                    {
                        readSuccess = false;
                        // User memory is bank 3, read from word 0 for UserLength words.
                        gen2ReadRespond = this.ExecuteInLoop(() => _protocol.Query(Request.Gen2Read(readBank: 3, readWord: 0, readWordNum: predicate.UserLength)), KL9005SWrapper.LoopTimeoutInMs);
                        if (gen2ReadRespond != null)
                        {
                            user = gen2ReadRespond.Skip(1).Take(predicate.UserLength * 2).ToArray();
                            readSuccess = true;
                        }
                    }


                    if (readSuccess)
                    {
                        result.Add(new InventoryResult(tagId, pcBits, tid, user));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads TIDLength words from bank 2. On ERR_READ_FAILED it reads 4 words, derives the real
        /// TID length from them and re-reads that many words. Failures are logged rather than
        /// thrown.
        /// </summary>
        private Respond ReadTID(Byte tidLength)
        {
            var respond = _protocol.Query(Request.Gen2Read(2, 0, tidLength));
            if (respond.IsError
                && respond.Status == Status.ERR_READ_FAILED)
            {
                {
                    //Запрошена пока длинаа больше чем есть в действительности
                    //возврвщам ошибку ERR_READ_FAILED
                    //попробуем запросить меньше и посмторим, а коротким может быть
                    Boolean readTidSuccess = false;
                    String shortTidHex = String.Empty;
                    Byte tidLenHex = 0;
                    #region fix bug of "short TID" and "fast MonzaX/M4QT"
                    respond = _protocol.Query(Request.Gen2Read(2, 0, 4));
                    if (respond.IsOK)
                    {
                        shortTidHex = Alnotor.Core.Helpers.HEXHelper.ByteArrayToString(respond.Parameters.Skip(1).Take(8).ToArray());
                        // The bit length is converted to 16-bit words, e.g. 96 bits gives 6 words;
                        // a value below 4 skips the re-read.
                        tidLenHex = (byte)(RfidTag.TID_BANK.GetTIDLengthInBit(shortTidHex) / 16);
                        if (tidLenHex >= 4)
                        {
                            respond = _protocol.Query(Request.Gen2Read(2, 0, tidLenHex));
                            if (respond != null && respond.IsOK)
                                readTidSuccess = true;
                        }
                    }
                    #endregion
                    if (!readTidSuccess)
                    {
                        Log.Write(String.Format("KL9005S: Не удалось считать TID. ShortTidHex={0}; words={1}", shortTidHex, tidLenHex));
                    }
                }
            }
            // Returns the last response: the first failed one, the 4-word read when the derived
            // length is under 4, or the full re-read.
            return respond;
        }

        public IResult SetCardProtect_G2(String tagIdHex, SelectMode selectMode, SetProtectMode setProtectMode)
        {
            // Only EPC selection and AlwaysLock are handled; the tag ID argument is not sent with
            // the lock command.
            if (selectMode != SelectMode.EPC)
                throw new NotSupportedException();
            if (setProtectMode != SetProtectMode.AlwaysLock)
                throw new NotSupportedException();

            //Блокировка банка (1) EPC-памяти
            return Execute(() => _protocol.Query(Request.Gen2LockTag(1, 3)));
        }

        public void SetFrequency(Byte minValue, Byte maxValue)
        {
            throw new NotImplementedException();
        }

        public Byte SetPower(Double powerInPercent)
        {
            throw new NotImplementedException();
        }

        public void SetScanTime(Byte time)
        {
            throw new NotImplementedException();
        }

        public IResult WriteCard_G2(String tagIdHex, BankType bankType, String dataHex, Byte startWord, String maskHex)
        {
            // Four hex characters make one 16-bit word; "A1B2C3D4" becomes two words written at
            // startWord and startWord + 1.
            if (dataHex.Length % 4 != 0)
                throw new RfidException(SR.HexWordsAlignError);

            var buffer = Alnotor.Core.Helpers.HEXHelper.StringToByteArray(dataHex);

            IResult result = null;
            // Words are written one per request. Empty data skips the loop and returns null.
            for (int wordNum = 0; wordNum < (buffer.Length) / 2; wordNum++)
            {
                Byte lo = buffer[wordNum * 2];
                Byte hi = buffer[wordNum * 2 + 1];

                // The word address is cast to Byte, so startWord + wordNum above 255 wraps around.
                result = ExecuteInLoopWithRespond(() => _protocol.Query(Request.Gen2Write((Byte)bankType, (Byte)(startWord + wordNum), lo, hi)), KL9005SWrapper.LoopTimeoutInMs);

                // Stops at the first word that still fails after retries and returns that result;
                // later words are not written.
                if (result == null || result.Error)
                {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Reports a lock only after repeated locked results. The counter is compared before
        /// incrementing, so the first 21 locked calls return false and the 22nd returns true and
        /// resets the counter. A result that is not locked returns false without resetting it.
        /// </summary>
        public Boolean IsMemoryLocked(IResult writeResult)
        {
            if (writeResult.IsMemoryLocked)
            {

                if (_isMemoryLockedTrying++ > 20)
                {
                    _isMemoryLockedTrying = 0;
                    return writeResult.IsMemoryLocked;
                }
            }

            return false;
        }

        public void IsMemoryLockedReset()
        {
            _isMemoryLockedTrying = 0;

        }

        public Boolean GetGPO(Int32 id)
        {
            throw new NotImplementedException();
        }

        public Boolean GetGPI(Int32 id)
        {
            throw new NotImplementedException();
        }

        public void SetGPO(Int32 id, Boolean value)
        {
            throw new NotImplementedException();
        }


        #region Execute

        /// <summary>
        /// Retries like ExecuteInLoop but returns the last Respond itself, which callers check for
        /// null or Error.
        /// </summary>
        private Respond ExecuteInLoopWithRespond(Func<Respond> query, Int32 timeout)
        {
            Respond respond = null;
            DateTime dtForTimeout = DateTime.Now.AddMilliseconds(timeout);

            Byte[] parameters = null;
            Boolean isSuccess = false;
            do
            {
                respond = Execute(query, out parameters);
                isSuccess = respond != null && respond.IsOK;
            } while (!isSuccess && DateTime.Now < dtForTimeout);

            return respond;
        }


        /// <summary>
        /// Returns the parameters of the last attempt; without ThrowingExeptionOnError this is null
        /// when no attempt returned OK.
        /// </summary>
        private Byte[] ExecuteInLoop(Func<Respond> query, Int32 timeout)
        {
            DateTime dtForTimeout = DateTime.Now.AddMilliseconds(timeout);

            Byte[] parameters = null;
            Boolean isSuccess = false;
            do
            {
                var respond = Execute(query, out parameters);
                isSuccess = respond != null && respond.IsOK;
            } while (!isSuccess && DateTime.Now < dtForTimeout);

            return parameters;
        }

        private Respond Execute(Func<Respond> query)
        {
            Byte[] parameters = null;
            return Execute(query, out parameters);
        }

        /// <summary>
        /// Runs the query and catches any exception. On an OK reply it sets parameters and returns
        /// the reply; otherwise it throws or returns the reply, which may be null or failed, with
        /// parameters set to null.
        /// </summary>
        private Respond Execute(Func<Respond> query, out Byte[] parameters)
        {
            Respond respond = null;
            Exception exception = null;
            try
            {
                respond = query();
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (respond != null && respond.IsOK)
            {
                parameters = respond.Parameters;
                return respond;
            }

            if (ThrowingExeptionOnError)
            {
                // The caught exception is rethrown; without one, the reply's status goes into a
                // new exception.
                if (exception != null)
                    throw exception;
                throw new InvalidOperationException("Unknow exception: " + respond.Status);
            }

            parameters = null;
            return respond;
        }


        #endregion
    }

    /// <summary>
    /// Options for Inventory_G2. Lengths are in 16-bit words. PC bits are read by default; TID and
    /// user reads are off by default.
    /// </summary>
    public class InventoryPredicate
    {
        public InventoryPredicate()
        {
            ReadPCBits = true;
            TIDLength = 6;
            UserLength = 8;
        }

        public Boolean ReadPCBits { get; set; }
        public Boolean ReadTID { get; set; }
        public Boolean ReadUser { get; set; }
        public Byte TIDLength { get; set; }
        public Byte UserLength { get; set; }

        public Byte Session { get; set; }
    }

    /// <summary>
    /// Holds one inventoried tag; PCBits, TID and User stay null when their reads were not
    /// requested.
    /// </summary>
    public class InventoryResult
    {
        public InventoryResult(Byte[] tagId, Byte[] pcBits, Byte[] tid, Byte[] user)
        {
            TagId = tagId;
            PCBits = pcBits;
            TID = tid;
            User = user;
        }

        public Byte[] TagId { get; private set; }
        public Byte[] PCBits { get; private set; }
        public Byte[] TID { get; private set; }
        public Byte[] User { get; private set; }
    }
}
