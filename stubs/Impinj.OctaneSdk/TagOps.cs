// Stand-in for the Octane SDK's tags, tag data, op sequences and their results (see ImpinjReader.cs): a read op gives
// the words of a bank, a write op changes them, a lock op succeeds on the tag it reaches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Impinj.OctaneSdk
{
    public enum MemoryBank { Reserved = 0, Epc = 1, Tid = 2, User = 3 }
    public enum SequenceTriggerType { None, ExecutionCount }
    public enum TagLockState { None, Lock, Unlock, Permalock, Permaunlock }
    public enum ReadResultStatus { Success, NonspecificTagError, NoResponseFromTag, NonspecificReaderError, MemoryOverrunError }
    public enum WriteResultStatus { Success, TagMemoryOverrunError, TagMemoryLockedError, InsufficientPower, NonspecificTagError, NoResponseFromTag }
    public enum LockResultStatus { Success, InsufficientPower, NonspecificTagError, NoResponseFromTag }

    public class TagData
    {
        internal byte[] Bytes;

        internal TagData(byte[] bytes)
        {
            Bytes = bytes;
        }

        public static TagData FromHexString(string hex)
        {
            hex = (hex ?? "").Replace(" ", "");
            return new TagData(Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray());
        }

        public static TagData FromUnsignedInt(uint value)
        {
            return new TagData(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        public static TagData FromWord(ushort value)
        {
            return new TagData(new[] { (byte)(value >> 8), (byte)value });
        }

        /// <summary>The words in hex, separated by spaces.</summary>
        public string ToHexString()
        {
            return string.Join(" ", Enumerable.Range(0, (Bytes.Length + 1) / 2)
                .Select(i => string.Concat(Bytes.Skip(i * 2).Take(2).Select(b => b.ToString("X2")))));
        }
    }

    public class Tag
    {
        public TagData Epc { get; set; }
        public ushort PcBits { get; set; }
        public ushort AntennaPortNumber { get; set; }
        public double PeakRssiInDbm { get; set; }
        public ushort TagSeenCount { get; set; }
    }

    public class TagReport
    {
        public List<Tag> Tags { get; } = new List<Tag>();
    }

    public class TargetTag
    {
        public MemoryBank MemoryBank { get; set; }
        public ushort BitPointer { get; set; }
        public string Data { get; set; }
        public string Mask { get; set; }

        internal bool Matches(FieldTag tag)
        {
            return string.IsNullOrEmpty(Data) || tag.Matches(MemoryBank, BitPointer, Data);
        }
    }

    public class TagOpSequence
    {
        private static int _lastId;

        public uint Id { get; set; } = (uint)Interlocked.Increment(ref _lastId);
        public TargetTag TargetTag { get; } = new TargetTag();
        public List<TagOp> Ops { get; } = new List<TagOp>();
        public SequenceTriggerType SequenceStopTrigger { get; set; }
    }

    public abstract class TagOp
    {
        private static int _lastId;

        public ushort Id { get; } = (ushort)Interlocked.Increment(ref _lastId);
        public TagData AccessPassword { get; set; }

        internal abstract TagOpResult Run(FieldTag fieldTag, Tag tag);
    }

    public class TagReadOp : TagOp
    {
        public MemoryBank MemoryBank { get; set; }
        public ushort WordPointer { get; set; }
        public ushort WordCount { get; set; }

        internal override TagOpResult Run(FieldTag fieldTag, Tag tag)
        {
            byte[] bank = fieldTag.Banks[(int)MemoryBank];
            bool fits = (WordPointer + WordCount) * 2 <= bank.Length;
            return new TagReadOpResult
            {
                Tag = tag,
                OpId = Id,
                Result = fits ? ReadResultStatus.Success : ReadResultStatus.MemoryOverrunError,
                Data = new TagData(fits ? bank.Skip(WordPointer * 2).Take(WordCount * 2).ToArray() : new byte[0]),
            };
        }
    }

    public class TagWriteOp : TagOp
    {
        public MemoryBank MemoryBank { get; set; }
        public ushort WordPointer { get; set; }
        public TagData Data { get; set; }

        internal override TagOpResult Run(FieldTag fieldTag, Tag tag)
        {
            byte[] bank = fieldTag.Banks[(int)MemoryBank];
            int start = WordPointer * 2;
            if (start + Data.Bytes.Length > bank.Length)
                Array.Resize(ref bank, start + Data.Bytes.Length);
            Array.Copy(Data.Bytes, 0, bank, start, Data.Bytes.Length);
            fieldTag.Banks[(int)MemoryBank] = bank;
            return new TagWriteOpResult { Tag = tag, OpId = Id, Result = WriteResultStatus.Success, NumWordsWritten = (ushort)(Data.Bytes.Length / 2) };
        }
    }

    public class TagLockOp : TagOp
    {
        public TagLockState EpcLockType { get; set; }
        public TagLockState AccessPasswordLockType { get; set; }
        public TagLockState UserLockType { get; set; }

        internal override TagOpResult Run(FieldTag fieldTag, Tag tag)
        {
            return new TagLockOpResult { Tag = tag, OpId = Id, Result = LockResultStatus.Success };
        }
    }

    public class TagOpResult
    {
        public Tag Tag { get; set; }
        public ushort OpId { get; set; }
    }

    public class TagReadOpResult : TagOpResult
    {
        public ReadResultStatus Result { get; set; }
        public TagData Data { get; set; }
    }

    public class TagWriteOpResult : TagOpResult
    {
        public WriteResultStatus Result { get; set; }
        public ushort NumWordsWritten { get; set; }
    }

    public class TagLockOpResult : TagOpResult
    {
        public LockResultStatus Result { get; set; }
    }

    public class TagOpReport
    {
        public List<TagOpResult> Results { get; set; } = new List<TagOpResult>();
    }
}
