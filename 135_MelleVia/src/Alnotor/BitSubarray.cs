/*
 * Presents a window of another bit array, shifted by a fixed bit offset, as a bit array of its
 * own. Every read, write and bulk copy adds the offset and passes through to the source, so
 * changes show up in the source at once, and the window stores no bits. Its length is either
 * fixed, or it tracks the source when given as -1.
 */
using System;

namespace Alnotor
{
    public class BitSubarray: IBitArray
    {
        private IBitArray source;
        private int offset;
        /// <summary>
        /// -1 marks an open window, whose length is recomputed from the source each time it is
        /// read.
        /// </summary>
        private int length;

        public BitSubarray(IBitArray source, int offset): this(source, offset, -1){}
        public BitSubarray(IBitArray source, int offset, int length)
        {
            if (source == null) throw new ArgumentNullException("source");
            this.source = source;
            this.offset = offset;
            this.length = length;
        }

        #region IBitArray Members

        /// <summary>
        /// Open window example: a source of 40 bits with offset 8 gives a Length of 32.
        /// </summary>
        public int Length { get { return length == -1 ? source.Length - offset : length; } }

        public bool this[int index]
        {
            get { return source[index + offset]; }
            set { source[index + offset] = value; }
        }

        public void CopyTo(byte [] destination, int destinationIndexInBits, BitsOrder destinationBitsOrder,
            int sourceIndexInBits, int bitsCount)
        {
            source.CopyTo(destination, destinationIndexInBits, destinationBitsOrder,
                    sourceIndexInBits + offset, bitsCount);
        }

        public void CopyFrom(byte[] source, int sourceIndexInBits, int destinationIndexInBits,
            BitsOrder destinationBitsOrder, int bitsCount)
        {
            this.source.CopyFrom(source, sourceIndexInBits, destinationIndexInBits + offset, destinationBitsOrder, bitsCount);
        }

        public void Expand(uint howMuchBytes)
        {
            source.Expand(howMuchBytes);
            // A fixed-length window grows by the bits in the byte count given, while the source grows in
            // bytes; an open window follows the source on its own.
            if (length != -1) length += (int)howMuchBytes * 8;
        }

        #endregion
    }
}
