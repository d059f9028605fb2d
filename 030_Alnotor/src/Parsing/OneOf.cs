namespace Alnotor.Parsing
{
    /// <summary>
    /// Lexeme, that matches one or any count of chars from the specified list(string).
    /// </summary>
    public class OneOf : Lexeme
    {
        string name;
        string displayName;
        string chain;
        bool readSingleSymbol;

        /// <summary>
        /// Creates an instance of <see cref="OneOf"/> lexeme.
        /// </summary>
        /// <param name="displayName">Displayed name of the lexeme.</param>
        /// <param name="name">Lexeme identifying name.</param>
        /// <param name="chain">String with the list of valid symbols.</param>
        /// <param name="readSingleSymbol">Specify <c>true</c> to read only one symbol.</param>
        public OneOf(string displayName, string name, string chain, bool readSingleSymbol)
        {
            this.displayName = displayName;
            this.name = name;
            this.chain = chain;
            this.readSingleSymbol = readSingleSymbol;
        }

        /// <summary>
        /// The identifying name of this lexeme.
        /// </summary>
        public override string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// The display name of this lexeme.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        /// <summary>
        /// Gets the valid symbols list.
        /// </summary>
        public string Chain
        {
            get
            {
                return chain;
            }
        }

        /// <summary>
        /// Gets the flag indicating whether read only one symbol or all valid symbols.
        /// </summary>
        public bool SeadSingleSymbol
        {
            get
            {
                return readSingleSymbol;
            }
        }

        /// <summary>
        /// Parses the current lexeme from the given reader.
        /// </summary>
        /// <remarks>
        /// Returns <c>null</c> if parse fails, <c>Token.EOF</c> if end of the code has reached.
        /// </remarks>
        /// <param name="reader"><see cref="CodeReader"/> being parsing.</param>
        /// <param name="index">The token index relative to the entire stream.</param>
        /// <returns>Lexeme token or <c>null</c>.</returns>
        public override Token TryParse(CodeReader reader, int index)
        {
            // The loop stops only after reading the first symbol that is not in the chain, so on
            // success the reader may stand one symbol past the matched run.
            int len = 0;
            using (CodeReader.RollbackPoint rb = reader.GetRollbackPoint())
            {
                while (!reader.IsEOF)
                {
                    char c = reader.ReadOne();

                    if (this.chain.IndexOf(c) == -1)
                        break;
                    len++;

                    if (readSingleSymbol)
                        break;
                }

                // Nothing matched; rollback is still enabled, so leaving the using block puts the
                // reader back where this call started.
                if (len == 0)
                    return null;

                // Steps back over the rejected symbol. With readSingleSymbol, or when the run ends
                // at end of code, no extra symbol was read. Example: chain "0123456789" on "42x"
                // reads three symbols and gives len 2, so one step back leaves the reader on 'x'.
                if (reader.CurrentPosition > rb.Position + len)
                    reader.StepBack();

                // Keeps the consumed run; the token starts at the rollback position.
                rb.DisableRollback();

                return new Token(reader, this, rb.Position, len);
            }
        }
    }
}
