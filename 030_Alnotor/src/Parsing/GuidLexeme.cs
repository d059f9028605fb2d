/*
 * Recognizes a GUID in braces, with hex groups of 8, 4, 4, 4 and 12 digits, as a single token.
 * TryParse feeds one character at a time into a small state machine: stateCharCounter counts the
 * hex digits left in the current group, and blockNumber counts segment changes, which tells
 * ProcessDash how long the next group is. On reaching OK the reader stays past the text and a
 * token is returned; a bad character or end of input gives null.
 */
using System.Diagnostics;

namespace Alnotor.Parsing
{
    public class GuidLexeme : Lexeme
    {
        private enum GuidLexemeState
        {
            OpenBr,
            HexDigit,
            Dash,
            CloseBr,
            OK,
            Failed,
        }

        #region Lexeme members

        public override string Name
        {
            get { return "guid"; }
        }
        public override string DisplayName
        {
            get { return "guid"; }
        }

        public override Token TryParse(CodeReader reader, int index)
        {
            GuidLexemeState state = GuidLexemeState.OpenBr;
            // Trace: '{' sets blockNumber to 2 with 8 digits due; each finished group and each
            // dash adds one, so the dashes reach 4, 6, 8 and 10, the last group ends at 11, and
            // '}' makes 12 after 38 characters.
            int stateCharCounter = 0;
            int blockNumber = 1;
            int charCounter = 0;

            using (CodeReader.RollbackPoint rp = reader.GetRollbackPoint())
            {
                while (!reader.IsEOF)
                {
                    char c = reader.ReadOne();
                    state = Process(c, state, ref blockNumber, ref stateCharCounter);
                    charCounter++;

                    if (state == GuidLexemeState.Failed)
                    {
                        return null;
                    }

                    if (state == GuidLexemeState.OK)
                    {
                        // Only this path disables rollback before the rollback point is disposed.
                        rp.DisableRollback();
                        return new Token(reader, this, rp.Position, charCounter);
                    }
                }
            }

            return null;
        }

        private GuidLexemeState Process(char c, GuidLexemeState state, ref int blockNumber, ref int stateCharCounter)
        {
            switch (state)
            {
                case GuidLexemeState.OpenBr:
                    return ProcessOpenBr(c, ref blockNumber, ref stateCharCounter);
                case GuidLexemeState.HexDigit:
                    return ProcessHexDigit(c, ref blockNumber, ref stateCharCounter);
                case GuidLexemeState.Dash:
                    return ProcessDash(c, ref blockNumber, ref stateCharCounter);
                case GuidLexemeState.CloseBr:
                    return ProcessCloseBr(c, ref blockNumber, ref stateCharCounter);
            }

            // OK and Failed never reach this method, because TryParse returns on them first.
            return state;
        }

        private GuidLexemeState ProcessOpenBr(char c, ref int blockNumber, ref int stateCharCounter)
        {
            if (c != '{')
            {
                return GuidLexemeState.Failed;
            }

            stateCharCounter = 8;
            blockNumber++;
            return GuidLexemeState.HexDigit;
        }
        private GuidLexemeState ProcessHexDigit(char c, ref int blockNumber, ref int stateCharCounter)
        {
            // char.IsDigit also accepts non-ASCII Unicode decimal digits, while letters are
            // limited to ASCII a-f and A-F.
            if (char.IsDigit(c) || ((c >= 'a') && (c <= 'f')) || ((c >= 'A') && (c <= 'F')))
            {
                stateCharCounter--;
                if (stateCharCounter == 0)
                {
                    blockNumber++;
                    if (blockNumber == 11)
                    {
                        return GuidLexemeState.CloseBr;
                    }
                    return GuidLexemeState.Dash;
                }
                return GuidLexemeState.HexDigit;
            }

            return GuidLexemeState.Failed;
        }
        private GuidLexemeState ProcessDash(char c, ref int blockNumber, ref int stateCharCounter)
        {
            if (c != '-')
            {
                return GuidLexemeState.Failed;
            }

            blockNumber++;
            // Dashes 4, 6 and 8 open 4-digit groups; dash 10 opens the final 12-digit group.
            if (blockNumber == 4 || blockNumber == 6 || blockNumber == 8)
            {
                stateCharCounter = 4;
            }
            else if (blockNumber == 10)
            {
                stateCharCounter = 12;
            }

            return GuidLexemeState.HexDigit;
        }
        private GuidLexemeState ProcessCloseBr(char c, ref int blockNumber, ref int stateCharCounter)
        {
            if (c != '}')
            {
                return GuidLexemeState.Failed;
            }
            blockNumber++;
            return GuidLexemeState.OK;
        }

        #endregion
    }
}
