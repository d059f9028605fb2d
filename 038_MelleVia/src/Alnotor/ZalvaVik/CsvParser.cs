namespace Alnotor.ZalvaVik
{
    using System;
    using System.Collections;
    using System.Text;
    using global::Alnotor.Warehouse;

    /// <summary>Разбберем все поля в строке и вернем список строковых ячеек</summary>
    public class CsvParser
    {
        /// <summary>
        /// Classifies a character as 0 for a double quote, 1 for the separator and 2 for anything
        /// else. The quote is checked first, so it wins even if the separator itself is '"'.
        /// </summary>
        private static int GetInputID(char chrInput, char separator)
        {
            switch(chrInput)
            {
                case '"'  : return 0;
                default   : return chrInput == separator ? 1 : 2;
            }
        }

        /// <summary>
        /// The current state itself picks the action. The builder and the list are passed by ref
        /// because some actions replace the builder with a new one, and the caller must see that
        /// new instance.
        /// </summary>
        private static void PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref ArrayList alParsedCsv)
        {
            String strElemContent = default(String);
            int intAction = intCurrState;

            switch(intAction)
            {
                // Конец очередной ячейки: 
                case 0 :
                    // Closes the current cell: its text goes into the list and a fresh builder
                    // starts the next cell.
                    strElemContent = strElem.ToString();
                    AddElement(alParsedCsv, strElemContent);
                    strElem = new StringBuilder();
                    return;
                // Добавить символ в текущую ячейку: 
                case 1 :
                // States 1, 3 and 4 all simply append the character to the current cell.
                case 3 :
                case 4 :
                    AppendChar(strElem, chrInputChar);
                    return;
                // Добавить последнюю ячейку: 
                case 5 :
                    // Adds the final cell without resetting the builder, because no further cell
                    // follows it.
                    strElemContent = strElem.ToString();
                    AddElement(alParsedCsv, strElemContent);
                    return;
                //  Сбросить разобранные ячейки: 
                case 6 :
                    // Discards every cell parsed so far, for example when the whole line is
                    // rejected.
                    ClearList(alParsedCsv);
                    return;
                case 7 :
                    {
                        StringBuilder elem = strElem;
                        // Drops the last character that was already appended, such as a closing
                        // quote, before saving the cell. The builder must hold at least one
                        // character; if it is empty, Remove gets -1 and throws.
                        RemoveChars(elem, GetBuilderLength(elem) - 1, 1);
                        strElemContent = strElem.ToString();
                        AddElement(alParsedCsv, strElemContent);
                        strElem = new StringBuilder();
                        // After saving, this forces the state to 5, the same state as adding the
                        // last cell.
                        intCurrState = 5;
                        return;
                    }
                case 8 :
                    {
                        StringBuilder elem = strElem;
                        RemoveChars(elem, GetBuilderLength(elem) - 1, 1);
                        strElemContent = strElem.ToString();
                        AddElement(alParsedCsv, strElemContent);
                        strElem = new StringBuilder();
                        // Same as state 7, but the state returns to 0 so parsing continues with
                        // the next cell.
                        intCurrState = 0;
                        return;
                    }
                // Any other state leaves the builder and the list unchanged.
                default :
                    return;
            }
        }

        /// <summary>
        /// The next state for the current state (row) and the input kind (column: quote, separator, other). States: 0 a
        /// cell ends (or the line starts), 1 an unquoted cell, 2 inside quotes after an opening quote or the second of a doubled one
        /// (not kept), 3 inside quotes, 4 a quote inside quotes (kept: it closes the cell, or is the first of a doubled one),
        /// 8 a closing quote before a separator.
        /// </summary>
        private static readonly int[,] Transitions =
        {
            { 2, 0, 1 },
            { 1, 0, 1 },
            { 4, 3, 3 },
            { 4, 3, 3 },
            { 2, 8, 3 },
        };

        /// <summary>
        /// The cells of one line, split at the separator outside double quotes (';' when none is given, as 053's
        /// converters read); a cell's enclosing quotes are dropped and
        /// a doubled quote inside them reads as one. An empty line gives no cells, and a line whose quotes are not closed
        /// gives none either.
        /// </summary>
        public static ArrayList ParseLine(string line, char separator = ';')
        {
            ArrayList cells = new ArrayList();
            if (string.IsNullOrEmpty(line)) return cells;

            StringBuilder cell = new StringBuilder();
            int state = 0;
            foreach (char c in line)
            {
                // The new state's action runs: 8 closes a quoted cell and goes back to 0.
                state = Transitions[state, GetInputID(c, separator)];
                PerformAction(ref state, c, ref cell, ref cells);
            }
            // At the end of the line: the last cell is added (7 first drops its closing quote); open quotes reject it.
            int end = state == 4 ? 7 : (state == 2 || state == 3) ? 6 : 5;
            PerformAction(ref end, '\0', ref cell, ref cells);
            return cells;
        }

        /// <summary>Конструктор анализатора CSV</summary>
        public CsvParser()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetInputKind(char chrInput, char separator)
        {
            return GetInputID(chrInput, separator);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object first, object second)
        {
            // The == operator on strings compares values, not references, and two nulls count as
            // equal.
            return (string)first == (string)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            // Trim removes leading and trailing whitespace only and leaves inner spaces untouched.
            return ((string)text).Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendString(object builder, object text)
        {
            return ((StringBuilder)builder).Append((string)text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetListCount(object list)
        {
            return ((ArrayList)list).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int AddElement(object list, object value)
        {
            return ((ArrayList)list).Add(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AppendChar(object builder, char symbol)
        {
            return ((StringBuilder)builder).Append(symbol);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearList(object list)
        {
            ((ArrayList)list).Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveChars(object builder, int start, int length)
        {
            // Start plus length must not be past the end of the builder, and start must not be
            // negative.
            return ((StringBuilder)builder).Remove(start, length);
        }
    }
}
