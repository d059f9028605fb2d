/*
 * Parses comma- or semicolon-separated text into a DataTable with a table-driven state machine.
 * LoadToDataTable pulls one line at a time from ReadLine. ReadLine classifies each character with
 * GetInputID, looks up the next state in the shared table and lets PerformAction append to the
 * current field, emit it or discard the line. The first line that is not a comment sets the
 * columns, later lines fill rows from index 0, and the widest value in each column sets a width
 * hint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Controls;
using Alnotor.Windows.Controls;

namespace Alnotor.Excel
{
    public class CsvOperations
    {
        #region CsvParser

        /// <summary>
        /// Row is the current state and column the input class (0 quote, 1 separator, 2 other, 3
        /// end of line); the value is the next state, which PerformAction also treats as the action
        /// to run.
        /// </summary>
        static int[][] aActionDecider;

        static CsvOperations()
        {
            aActionDecider = new int[9][];

            // State 0, start of field: a quote opens a quoted field, a separator emits an empty
            // field, and other text starts an unquoted one; state 1 differs only in discarding the
            // line on a quote.
            aActionDecider[0] = new int[] { 2, 0, 1, 5 };
            aActionDecider[1] = new int[] { 6, 0, 1, 5 };
            // States 2 and 3, inside quotes: separators are plain text, and end of line discards
            // the line, so a quoted field cannot span lines.
            aActionDecider[2] = new int[] { 4, 3, 3, 6 };
            aActionDecider[3] = new int[] { 4, 3, 3, 6 };
            // State 4 follows a quote inside quotes: a second quote goes back to 2 leaving one
            // literal quote, a separator closes the field through 8, end of line closes it through
            // 7, and other text discards the line.
            aActionDecider[4] = new int[] { 2, 8, 6, 7 };
            aActionDecider[5] = new int[] { 5, 5, 5, 5 };
            aActionDecider[6] = new int[] { 6, 6, 6, 6 };
            aActionDecider[7] = new int[] { 5, 5, 5, 5 };
            aActionDecider[8] = new int[4];
        }

        #endregion

        #region Switches

        #region LoadToDataTable(string csv, bool parseColumnNames)

        /// <summary>
        /// Converts the character-separated string to a new DataTable.
        /// </summary>
        /// <param name="csv">The character-separated string to be converted.</param>
        /// <param name="parseColumnNames">True if column names need to be generated from the first row</param>
        /// <returns>The DataTable that was constructed.</returns>
        public static DataTable LoadToDataTable(string csv, bool parseColumnNames)
        {
            DataTable ret = new DataTable();
            LoadToDataTable(new StringReader(csv), ret, parseColumnNames);
            return ret;
        }
        
        #endregion

        #region LoadToDataTable(TextReader csv, bool parseColumnNames)

        /// <summary>
        /// Converts the character-separated string to a new DataTable.
        /// </summary>
        /// <param name="csv">The character-separated string to be converted.</param>
        /// <param name="parseColumnNames">True if column names need to be generated from the first row</param>
        /// <returns>The DataTable that was constructed.</returns>
        public static DataTable LoadToDataTable(TextReader csv, bool parseColumnNames)
        {
            DataTable ret = new DataTable();
            LoadToDataTable(csv, ret, parseColumnNames);
            return ret;
        }

        #endregion

        #region LoadToDataTable(string csv, DataTable dt, bool parseColumnNames)

        /// <summary>
        /// Converts the character-separated string to an existing DataTable.
        /// </summary>
        /// <param name="csv">The character-separated string to be converted.</param>
        /// <param name="dt">The DataTable to be updated.</param>
        /// <param name="parseColumnNames">True if column names need to be generated from the first row</param>
        public static void LoadToDataTable(string csv, DataTable dt, bool parseColumnNames)
        {
            LoadToDataTable(new StringReader(csv), dt, parseColumnNames);
        }

        #endregion

        #region LoadToDataTable(TextReader csv, DataTable dt, bool parseColumnNames)

        /// <summary>
        /// The first line that is not a comment defines the columns; each later line with fields is
        /// written to row wpos, overwriting rows already in dt before new ones are added.
        /// </summary>
        public static void LoadToDataTable(TextReader csv, DataTable dt, bool parseColumnNames)
        {
            List<string> firstLine;
            // Comment lines return null and are skipped; a malformed first line returns an empty
            // list and ends the loop without creating columns.
            do
            {
                firstLine = ReadLine(csv);
            }
            while (firstLine == null && csv.Peek() != -1);

            List<int> colsUsed = new List<int>();

            if (firstLine != null)
                for (int i = 0; i < firstLine.Count; i++)
                {
                    if (parseColumnNames)
                    {
                        // Headers match existing columns by name; a repeated header maps both
                        // fields to one column, and the later field's value wins.
                        DataColumn col = dt.Columns[firstLine[i]];
                        if (col == null)
                        {
                            col = dt.Columns.Add();
                            if (firstLine[i].Length > 0)
                                col.ColumnName = firstLine[i];
                            col.Caption = firstLine[i];
                            col.DataType = typeof(string);                        
                        }
                        colsUsed.Add(dt.Columns.IndexOf(col));
                    }
                    else
                    {
                        // Without header parsing the first line only sets the column count, naming
                        // columns "1", "2" and so on.
                        DataColumn col = dt.Columns.Add();
                        col.ColumnName = (i + 1).ToString();
                        col.Caption = col.ColumnName;
                        col.DataType = typeof(string);
                        colsUsed.Add(dt.Columns.IndexOf(col));
                    }
                }

            int wpos = 0;

            // Longest value per column index, counted over data lines only.
            Dictionary<int, int> padding = new Dictionary<int, int>();

            while (csv.Peek() != -1)
            {
                List<string> fields = ReadLine(csv);
                // Skips comment and malformed lines; an empty line still yields one empty field
                // and so a row.
                if (fields == null || fields.Count == 0)
                    continue;

                while (colsUsed.Count < fields.Count)
                {
                    DataColumn col = dt.Columns.Add();
                    col.DataType = typeof(string);
                    colsUsed.Add(dt.Columns.IndexOf(col));
                }

                for (int i = 0; i < fields.Count; i++)
                {
                    int l = 0;
                    padding.TryGetValue(colsUsed[i], out l);
                    if (l < fields[i].Length)
                        padding[colsUsed[i]] = fields[i].Length;
                }

                // Existing rows are reused in order and only missing ones appended; cells past the
                // line's last field keep their previous value.
                if (dt.Rows.Count < wpos + 1)
                    dt.Rows.Add();

                for (int i = 0; i < fields.Count; i++)
                    dt.Rows[wpos][colsUsed[i]] = fields[i];

                wpos++;
            }

            // Width is 7 per character with a floor of 70: a longest value of 15 characters gives
            // 105, one of 5 gives 70.
            foreach (var pad in padding)
                if (dt.Columns.Count > pad.Key)
                    dt.Columns[pad.Key].ExtendedProperties[Spreadsheet.ColumnWidthProperty] = Math.Max(70, pad.Value* 7);
        }

        #endregion

        #region ReadLine(TextReader csv)

        /// <summary>
        /// Returns the line's fields, null for a null reader or for a line starting with '#'
        /// (consumed through its break), or an empty list when the line is malformed.
        /// </summary>
        private static List<string> ReadLine(TextReader csv)
        {
            if (csv == null)
                return null;

            if (csv.Peek() == '#')
            {
                while (true)
                {
                    var ci = csv.Read();
                    if (ci == -1)
                        break;
                    var c = (char)ci;
                    // \r, \n, \r\n and \n\r each count as one break, so a pair does not produce an
                    // extra empty line.
                    if (c == '\r')
                    {
                        if (csv.Peek() == '\n')
                            csv.Read();
                        break;
                    }
                    if (c == '\n')
                    {
                        if (csv.Peek() == '\r')
                            csv.Read();
                        break;
                    }
                }

                return null;
            }

            StringBuilder newRow = new StringBuilder();
            List<string> finalData = new List<string>();

            int intCurrState = 0;

            while (true)
            {
                var ci = csv.Read();
                if (ci == -1)
                    break;
                var c = (char)ci;
                if (c == '\r')
                {
                    if (csv.Peek() == '\n')
                        csv.Read();                    
                    break;
                }
                if (c == '\n')
                {
                    if (csv.Peek() == '\r')
                        csv.Read();                    
                    break;
                }

                intCurrState = aActionDecider[intCurrState][GetInputID(c)];
                PerformAction(ref intCurrState, c, ref newRow, ref finalData);
            }

            // End of line is input class 3 and closes the last field. Example: a,"b,c" emits "a"
            // at the comma, appends the closing quote in state 4, and action 7 trims it, giving
            // "b,c".
            intCurrState = aActionDecider[intCurrState][3];
            PerformAction(ref intCurrState, char.MinValue, ref newRow, ref finalData);

            return finalData;
        }

        #endregion

        #region GetInputID(char chrInput)

        /// <summary>
        /// Returns the vocabulary ID of the character sent
        /// </summary>
        /// <param name="chrInput">Character in question</param>
        /// <returns>0 = '"', 1 = ',' or ';', 2 for all other characters</returns>
        private static int GetInputID(char chrInput)
        {
            if (chrInput == '\"')
                return 0;
            else if (chrInput == ',' || chrInput == ';')
                return 1;
            else
                return 2;
        }
        
        #endregion

        #region PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref List<string> alParsedCsv)

        /// <summary>
        /// strElem holds the field in progress and alParsedCsv the line's fields; actions 7 and 8
        /// overwrite the state for the next lookup.
        /// </summary>
        private static void PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref List<string> alParsedCsv)
        {
            string newStr = null;
            // State 2 has no case: an opening quote, or the second of a doubled quote, adds
            // nothing.
            switch (intCurrState)
            {
                case 0:
                    newStr = strElem.ToString();
                    alParsedCsv.Add(newStr);
                    strElem = new StringBuilder();
                    break;
                // In state 4 the appended character is a quote that actions 7 and 8 later strip.
                case 1:
                case 3:
                case 4:
                    strElem.Append(chrInputChar);
                    break;
                // Adds the pending field; reached only at end of line.
                case 5:
                    newStr = strElem.ToString();
                    alParsedCsv.Add(newStr);
                    break;
                case 6:
                    alParsedCsv.Clear();
                    break;
                case 7:
                    strElem.Remove(strElem.Length - 1, 1);
                    newStr = strElem.ToString();
                    alParsedCsv.Add(newStr);
                    strElem = new StringBuilder();
                    intCurrState = 5;
                    break;
                // Strips the closing quote, adds the field and restarts at state 0 after the
                // separator.
                case 8:
                    strElem.Remove(strElem.Length - 1, 1);
                    newStr = strElem.ToString();
                    alParsedCsv.Add(newStr);
                    strElem = new StringBuilder();
                    intCurrState = 0;
                    break;
            }
        }

        #endregion

        #endregion
    }
}
