using System;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Source of the code symbols for the lexer, with positions that can be sought back to.
    /// </summary>
    public abstract class CodeReader
    {
        /// <summary>
        /// Gets the position of the next symbol, from the beginning of the code.
        /// </summary>
        public abstract int CurrentPosition { get; }

        public abstract int CurrentLine { get; }

        public abstract int CurrentColumn { get; }

        /// <summary>
        /// Gets the count of symbols in the code.
        /// </summary>
        public abstract int CodeLength { get; }

        /// <summary>
        /// Seeks the reading pointer to an absolute position.
        /// </summary>
        public abstract void SeekTo(int position);

        /// <summary>
        /// Gets the line and column of a position.
        /// </summary>
        public abstract CodePosition GetCodePosition(int position);

        /// <summary>
        /// Reads one symbol.
        /// </summary>
        public abstract char ReadOne();

        /// <summary>
        /// Gets the code of a range of positions.
        /// </summary>
        public abstract string ReadCodeChunk(int position, int length);

        /// <summary>
        /// Compares the code at a position with a literal; 0 means equal.
        /// </summary>
        public abstract int CompareCodeChunk(int position, string literal, StringComparison sc);

        /// <summary>
        /// Gets a value indicating that every symbol has been read.
        /// </summary>
        public bool IsEOF
        {
            get { return this.CurrentPosition >= this.CodeLength; }
        }

        /// <summary>
        /// Gets the line and column of the current position.
        /// </summary>
        public CodePosition CurrentCodePosition
        {
            get { return this.GetCodePosition(this.CurrentPosition); }
        }

        /// <summary>
        /// Gives back the symbol read last.
        /// </summary>
        public void StepBack()
        {
            this.SeekTo(this.CurrentPosition - 1);
        }

        /// <summary>
        /// Returns the current position for transparent rollback.
        /// </summary>
        public RollbackPoint GetRollbackPoint()
        {
            return new RollbackPoint(this, this.CurrentPosition);
        }

        /// <summary>
        /// Position to return to: disposing it seeks back unless DisableRollback was called.
        /// </summary>
        public class RollbackPoint : IDisposable
        {
            private CodeReader reader;
            private int position;
            private bool disabled = false;

            internal RollbackPoint(CodeReader reader, int position)
            {
                this.reader = reader;
                this.position = position;
            }

            public int Position
            {
                get { return this.position; }
            }

            public void DisableRollback()
            {
                this.disabled = true;
            }

            void IDisposable.Dispose()
            {
                if (!this.disabled)
                {
                    this.reader.SeekTo(this.position);
                    this.disabled = true;
                }
            }
        }
    }
}
