/*
 * Holds a grid of signed bytes for QR encoding, addressed by (x, y) but stored row-major as [y,
 * x]. The extensions copy it into a TriStateMatrix, skipping cells that hold -1 and turning other
 * cells into true or false.
 */
using System;

namespace Gma.QrCodeNet.Encoding.Common
{
    /// <summary>
    /// A class which wraps a 2D array of bytes.
    /// </summary>
    public sealed class ByteMatrix
    {
        /// <summary>
        /// Indexed [row, column]; the indexer swaps the order so callers pass x first.
        /// </summary>
        private readonly sbyte[,] m_Bytes;

        internal sbyte this[int x, int y]
        {
            get
            {
                return m_Bytes[y, x];
            }
            set
            {
                m_Bytes[y, x] = value;
            }
        }

        /// <summary>
        /// Dimension 1 is columns, because the storage is [height, width].
        /// </summary>
        internal int Width
        {
            get
            {
                return m_Bytes.GetLength(1);
            }
        }

        internal int Height
        {
            get
            {
                return m_Bytes.GetLength(0);
            }
        }

        internal ByteMatrix(int width, int height)
        {
            m_Bytes = new sbyte[height, width];
        }

        internal void Clear(sbyte value)
        {
            // Fills every cell in row order through ForAll.
            this.ForAll((x, y, matrix) => matrix[x, y] = value);
        }

        /// <summary>
        /// Visits every cell, with y in the outer loop, and passes this matrix along so the action
        /// can write to it.
        /// </summary>
        internal void ForAll(Action<int, int, ByteMatrix> action)
        {
            for (var y = 0; y < this.Height; y++)
            {
                for (var x = 0; x < this.Width; x++)
                {
                    action(x, y, this);
                }
            }
        }
    }

    internal static class ByteMatrixExtensions
    {
        /// <summary>
        /// Sized from Width alone, so the result is square. Cell (i, j) is read from byteMatrix at
        /// x=j, y=i. Cells holding -1 are left unset, non-zero becomes true and 0 becomes false,
        /// all tagged NoMask.
        /// </summary>
        internal static TriStateMatrix ToBitMatrix(this ByteMatrix byteMatrix)
        {
            var bitMatrix = new TriStateMatrix(byteMatrix.Width);
            for (var i = 0; i < byteMatrix.Width; i++)
            {
                for (var j = 0; j < byteMatrix.Height; j++)
                {
                    if (byteMatrix[j, i] != -1)
                        bitMatrix[i, j,MatrixStatus.NoMask] = byteMatrix[j, i] != 0 ;
                }
            }
            return bitMatrix;
        }

        /// <summary>
        /// Same copy as ToBitMatrix, but the cells are tagged MatrixStatus.Data instead of NoMask.
        /// </summary>
        internal static TriStateMatrix ToPatternBitMatrix(this ByteMatrix byteMatrix)
        {
            var bitMatrix = new TriStateMatrix(byteMatrix.Width);
            for (var i = 0; i < byteMatrix.Width; i++)
            {
                for (var j = 0; j < byteMatrix.Height; j++)
                {
                    if (byteMatrix[j, i] != -1)
                        bitMatrix[i, j,MatrixStatus.Data] = byteMatrix[j, i] != 0;
                }
            }
            return bitMatrix;
        }
    }
}
