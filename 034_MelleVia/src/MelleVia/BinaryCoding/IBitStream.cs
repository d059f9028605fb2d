/*
 * Declares the COM contract of a bit stream. It covers reading and writing single bits, groups of
 * bits and bytes, separate read and write offsets, growing the stream by bits or bytes, and
 * conversion to bit, hex and byte-array forms. COM clients bind through IDispatch using DispIds
 * 100 to 127. Members that take or return long or ulong are hidden from COM, and so are both
 * indexers.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.BinaryCoding
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("564198CD-C07E-4c6b-9172-B470B0A4004C")]
    public interface IBitStream
    {
        [DispId(100)]
        void CopyTo(BitStream stream);
        [DispId(101)]
        void ExpandBits(int howMuchMore);
        [DispId(102)]
        void ExpandBytes(int howMuchBytes);
        [DispId(103), ComVisible(false)]
        long GetRange(int from, int to);
        [DispId(104)]
        bool IsEOF();
        [DispId(105)]
        int Length { get; }
        [DispId(106)]
        byte[] PeekBytes(int bitsCount);
        [DispId(107)]
        bool Read();
        [DispId(108), ComVisible(false)]
        long Read(int bitsCount);
        [DispId(109)]
        string ReadHex(int fromBit);
        [DispId(110)]
        int ReadOffset { get; set; }
        [DispId(111)]
        string ReadToEnd();
        [DispId(112), ComVisible(false)]
        long this[int index, int length] { get; set; }
        [DispId(113), ComVisible(false)]
        bool this[int index] { get; set; }
        /// <summary>
        /// useByteSeparator defaults to false, so callers may leave it out.
        /// </summary>
        [DispId(114)]
        string ToBitsString(bool useByteSeparator = false);
        [DispId(115)]
        byte[] ToBytesArray();
        [DispId(116)]
        byte[] ToBytesArray(int from, int length);
        [DispId(117)]
        byte[] ToDoubleBytesArray();
        [DispId(118)]
        byte[] ToDoubleBytesArray(int from, int length);
        [DispId(119)]
        string ToHexString();
        [DispId(120)]
        string ToString();
        [DispId(121)]
        void Write(bool bit);
        [DispId(122)]
        void Write(byte[] bytes);
        [DispId(123), ComVisible(false)]
        void Write(long value, int bitsCount);
        [DispId(124), ComVisible(false)]
        void Write(ulong value, int bitsCount);
        [DispId(125)]
        void WriteHex(string str);
        [DispId(126)]
        int WriteOffset { get; set; }
        /// <summary>
        /// Unlike the long-returning GetRange, this is visible to COM and returns the range as an
        /// int.
        /// </summary>
        [DispId(127)]
        int GetRangeValue(int from, int to);
    }
}
