/*
 * Gathers the results of an Impinj tag-op sequence for one tag: the bank contents from reads, the
 * last write and lock results, and a count of completed operations that IsDone compares with the
 * sequence's count. CreateRfidTag turns the collected data into an RfidTag.
 */
using System;
using Impinj.OctaneSdk;

namespace MelleVia
{
    public class ImpinjTag
    {
        private Tag _tag;
        private string _reservedBank;
        private string _userBank;
        private string _tidBank;

        private bool _reservedRead;
        private bool _userRead;
        private bool _tidRead;

        private int _opCompleteCount;

        private TagWriteOpResult _writeOpResult;
        private TagLockOpResult _lockOpResult;

        public Tag Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>
        /// Setting a bank marks it as read, even when the value is null, and CreateRfidTag decodes
        /// only the banks marked as read.
        /// </summary>
        public string ReservedBank { get { return _reservedBank; } set { _reservedBank = value; _reservedRead = true; } }
        public string UserBank { get { return _userBank; } set { _userBank = value; _userRead = true; } }
        public string TidBank { get { return _tidBank; } set { _tidBank = value; _tidRead = true; } }

        public bool IsReservedRead
        {
            get
            {
                return _reservedRead;
            }
        }

        public bool IsUserRead
        {
            get
            {
                return _userRead;
            }
        }

        public bool IsTidRead
        {
            get
            {
                return _tidRead;
            }
        }

        public RfidTag CreateRfidTag(RfidReader reader, RfidCommand command)
        {
            int nAntennaPort = _tag.AntennaPortNumber;
            string sEpc = _tag.Epc.ToHexString().Replace(" ", "");
            // The RSSI is stored as a positive magnitude; for example, -61.6 dBm converts to -62
            // and is stored as 62.
            int nRssi = -Convert.ToInt32(_tag.PeakRssiInDbm);

            RfidTag tag = new RfidTag(reader, nAntennaPort, nRssi, sEpc, _tag.PcBits);
            if (IsReservedRead) tag.Decode(new RfidBankData(RfidBankId.Reserved, ReservedBank));
            if (IsTidRead)      tag.Decode(new RfidBankData(RfidBankId.Tid, TidBank));
            if (IsUserRead)     tag.Decode(new RfidBankData(RfidBankId.User, UserBank));

            tag.Command = command;
            // Timestamps record when this conversion ran, not when the reader reported the tag.
            tag.FirstTimeSeen = DateTime.Now;
            tag.LastTimeSeen = tag.FirstTimeSeen;
            tag.SeenCount = (int)_tag.TagSeenCount;

            return tag;
        }

        public bool IsDone(ImpinjSequenceDescription opSequence)
        {
            // A failed read that finds the TID complete sets the counter to int.MaxValue, so
            // IsDone then holds for any sequence.
            return _opCompleteCount >= opSequence.GetCount();
        }

        public TagWriteOpResult WriteOpResult
        {
            get { return _writeOpResult; }
        }

        public TagLockOpResult LockOpResult
        {
            get { return _lockOpResult; }
        }

        public void ProcessTagOpWriteComplete(ImpinjReader reader, TagWriteOp writeOp, TagWriteOpResult result)
        {
            // Every write completion counts, whatever its status, and only the most recent result
            // is kept.
            _opCompleteCount++;
            _writeOpResult = result;
        }

        public void ProcessTagOpLockComplete(ImpinjReader reader, TagLockOp lockOp, TagLockOpResult result)
        {
            _opCompleteCount++;
            _lockOpResult = result;
        }

        public bool ProcessTagOpReadComplete(ImpinjReader reader, TagReadOp readOp, TagReadOpResult result)
        {
            // Counted before the status check, so failed reads also advance the sequence.
            _opCompleteCount++;
            if (result.Result != ReadResultStatus.Success)
            {
                // Fewer than 8 hex characters, meaning under two 16-bit words, is too little TID
                // to judge length from.
                if (string.IsNullOrEmpty(TidBank) || TidBank.Length < 8) return false;

                try
                {
                    // Compares the TID length declared in bits, converted to 16-bit words, with
                    // the words already held at 4 hex characters each. For example, 96 bits gives
                    // 6 words, and a 24-character TidBank also holds 6 words, so the read is
                    // finished.
                    bool isFinished = RfidTag.TID_BANK.GetTIDLengthInBit(TidBank) / 16 <= (TidBank.Length / 4);
                    // The assignment yields int.MaxValue, so the comparison returns true after the
                    // counter has been set.
                    return isFinished ? (_opCompleteCount = int.MaxValue) > 0 : false;
                }
                catch { return false; }

            }

            // Any other memory bank, such as EPC, stores nothing here but still counts and returns
            // true.
            switch (readOp.MemoryBank)
            {
                case MemoryBank.Reserved:   ReservedBank = result.Data.ToHexString().Replace(" ", ""); break;
                // TID reads are appended so that partial reads build up the bank, while Reserved
                // and User are replaced.
                case MemoryBank.Tid:        TidBank += result.Data.ToHexString().Replace(" ", ""); break;
                case MemoryBank.User:       UserBank = result.Data.ToHexString().Replace(" ", ""); break;
            }

            return true;
        }
    }
}
