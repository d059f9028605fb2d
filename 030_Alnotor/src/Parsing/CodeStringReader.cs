using System.Collections.Generic;

namespace Alnotor.Parsing
{
    /// <summary>
    /// <see cref="CodeReader"/> object that processes a single contiguous string.
    /// </summary>
    public class CodeStringReader : CodeReader
    {
        string text;         // wholly reading code
        int index = 0;       // current position
        int line = 0;        // current line number
        int column = 0;      // current column number

        /// <summary>
        /// Positions just after each '\r' read so far, in reading order. GetCodePosition searches
        /// them, so it only knows line breaks the reader has already passed.
        /// </summary>
        List<int> lines = new List<int>();

        public CodeStringReader(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Gets the wholly reading string.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
        }

        public override int CurrentPosition
        {
            get
            {
                return index;
            }
        }

        public override int CurrentLine
        {
            get
            {
                return line;
            }
        }
        
        public override int CurrentColumn
        {
            get
            {
                return column;
            }
        }

        /// <summary>
        /// Seeks the reading pointer to the specified absolute position from the beginning of the code.
        /// </summary>
        /// <param name="position">Position relative to the beginning of the code.</param>
        /// <remarks>
        /// Derived classes must calculate current Line and Column values in the reading pointer position.
        /// </remarks>
        public override void SeekTo(int position)
        {
            if (position < this.index)
            {
                // Backward: the line counts the line starts already recorded up to position, and
                // the column the symbols after the last line break before it.
                int k = lines.BinarySearch(position);
                this.line = k >= 0 ? k + 1 : ~k;
                this.column = 0;
                for (int i = System.Math.Min(position, text.Length) - 1; i >= 0 && text[i] != '\r' && text[i] != '\n'; i--)
                    this.column++;
                this.index = position;
            }
            while (this.index < position && this.index < text.Length)
                ReadOne();
            this.index = position;
        }

        public override CodePosition GetCodePosition(int position)
        {
            // A position equal to CodeLength is accepted and denotes the end of the text.
            if (position > CodeLength)
                throw new System.ArgumentOutOfRangeException();

            int a = 0, c = lines.Count;

            // Binary search for the last recorded line start before position; an exact hit is
            // reported as column 0 of that entry.
            while (a < c - 1)
            {
                int b = (a + c) / 2;
                if (lines[b] < position)
                    a = b;
                else
                    if (lines[b] > position)
                        c = b;
                    else
                        return new CodePosition(position, b + 1, 0);
            }

            if (lines.Count == 0 || position < lines[0])
                return new CodePosition(position, 0, position);
            else
            {
                // When the entry begins with '\r' or '\n' (the '\n' of a "\r\n" pair), that symbol
                // is not counted in the column. Example: for "ab\r\ncd", lines holds 3, text[3] is
                // '\n', and position 5 gives column 5 - 3 - 1 = 1.
                char k = lines[a] < text.Length ? text[lines[a]] : '\0';
                int off = 0;
                if (k == '\r' || k == '\n')
                    off = 1;
                return new CodePosition(position, a + 1, position - lines[a] - off);
            }
        }

        public override int CodeLength
        {
            get
            {
                return text.Length;
            }
        }
        /// <summary>
        /// Reads one symbol from the loading code.
        /// </summary>
        /// <returns>Symbol from the code or <c>null character</c> if end of file(stream) has reached.</returns>
        public override char ReadOne()
        {
            // At the end of text, returns '\0' without advancing, so a '\0' inside the text looks
            // the same; check IsEOF instead.
            if (index >= text.Length)
                return '\0';

            char c = text[index++];
            // Only '\r' starts a new line; '\n' just resets the column, so "\r\n" counts once and
            // a lone '\n' starts no line.
            if (c == '\r')
            {
                line++;
                if (lines.Count == 0 || lines[lines.Count - 1] < index)
                    lines.Add(index);
                column = 0;
            }
            else
                if (c == '\n')
                    column = 0;
                else
                    column++;

            return c;
        }

        /// <summary>
        /// Reads the specified chunk of code.
        /// </summary>
        public override string ReadCodeChunk(int position, int length)
        {
            return this.text.Substring(position, length);
        }

        public override int CompareCodeChunk(int position, string literal, System.StringComparison sc)
        {
            // Compares at most literal.Length symbols starting at position; 0 means the text there
            // equals literal under sc.
            return string.Compare(text, position, literal, 0, literal.Length, sc);
        }


    }
}
