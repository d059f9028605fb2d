using System;
using System.Collections;
using System.Text;

namespace MelleVia
{
    /// <summary>
    /// Splits one delimited line with a table-driven state machine. Quotes group fields that
    /// contain separators, and a doubled quote inside quotes yields one quote.
    /// </summary>
    public class CsvParser
    {
        /// <summary>
        /// The row is the current state and the column is the input: 0 = quote, 1 = separator, 2 =
        /// other, 3 = end of line. States 5 and 6 are terminal and stay put whatever input follows.
        /// </summary>
        static int[][] aActionDecider = new int[9][]
            {
                new int[] {2, 0, 1, 5},
                new int[] {1, 0, 1, 5},
                new int[] {4, 3, 3, 6},
                new int[] {4, 3, 3, 6},
                new int[] {2, 8, 1, 7},
                new int[] {5, 5, 5, 5},
                new int[] {6, 6, 6, 6},
                new int[] {5, 5, 5, 5},
                new int[] {0, 0, 0, 0},
            };
        /// <summary>
        /// ParseLine takes single line of csv file and outputs it as list of string parsed according to csv spec.
        /// </summary>
        /// <param name="strInputString">Single text line from csv file</param>
        /// <param name="separator">Character which separates fields in csv data</param>
        /// <param name="FieldsCount">Amount of fields that should be returned, e.g. if csv record have lesser number of fields - all additional fields will be null</param>
        /// <returns>List of string with parsed fields</returns>
        public static ArrayList ParseLine(string strInputString, char separator, int FieldsCount = 0)
        {
            if (strInputString == null || strInputString == string.Empty)
                return new ArrayList();

            //Check for allowed comments string
            string trimmedInput = strInputString.Trim();
            // A line whose first non-blank character is '#' is treated as a comment and returns no
            // fields.
            if (trimmedInput.Length > 0 && trimmedInput[0] == '#')
                return new ArrayList();

            int i = 0, charCount;
            StringBuilder strProcessedString;
            ArrayList alParsedCsv;

            charCount = strInputString.Length;
            strProcessedString = new StringBuilder("");
            alParsedCsv = new ArrayList();
            int action = 0;
            for (i = 0; i < charCount; i++)
            {
                // The action number returned by the table doubles as the next state. PerformAction
                // may overwrite it (states 7 and 8).
                action = aActionDecider[action][GetInputID(strInputString[i], separator)];
                PerformAction(ref action, strInputString[i], ref strProcessedString, ref alParsedCsv);
            }
            // End of line is fed as a virtual input so the last field is flushed.
            action = aActionDecider[action][3];
            PerformAction(ref action, '\0', ref strProcessedString, ref alParsedCsv);

            // Missing trailing fields are padded with null so callers can index up to
            // FieldsCount-1. Extra fields are kept.
            if (alParsedCsv.Count < FieldsCount)
            {
                int missingCount = FieldsCount - alParsedCsv.Count;
                for (int l = 0; l < missingCount; l++)
                {
                    alParsedCsv.Add(null);
                }
            }
            return alParsedCsv;
        }
        /// <summary>
        /// GetInputID converts character into virtual input ID for state machine. This function can be updated if action decider table is updated. Initially expected inputs are 0 = <" character>, 1 = <Separator character>, 2 = <allOtherChar, includes '\0'>
        /// <param name="chrInput">Input character from csv file stream</param>
        /// <param name="separator"> Character which separates fields in csv data</param>
        /// </summary>
        private static int GetInputID(char chrInput, char separator)
        {
            if (chrInput == '"')
            {
                return 0;
            }
            else if (chrInput == separator)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// PerformAction takes current state of input machine and accordingly modifies string and/or array with string elements
        /// <param name="intCurrState">Current state from state machine transition array, and returns it modified via ref keyword accordingly to action performed.</param>
        /// <param name="chrInputChar">Single character which is ready to be acted upon</param>
        /// <param name="strElem">String which is used to store current CSV element being parsed for adding it to entire record parse results list.</param>
        /// <param name="alParsedCsv">ArrayList where processed csv record fields are stored as parse action is being performed entierly.</param>
        /// </summary>
        private static void PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref ArrayList alParsedCsv)
        {
            switch (intCurrState)
            {
                case 0:     //Add string and reset string builder to empty state for new string, method no.1
                    {
                        var tmp = strElem.ToString();
                        alParsedCsv.Add(tmp);
                        strElem = new StringBuilder();
                        break;
                    }
                case 1:     //Append chrInputChar character and without action
                    {
                        strElem.Append(chrInputChar);
                        break;
                    }

                case 3:     //Append chrInputChar character inside quotes
                    {
                        strElem.Append(chrInputChar);
                        break;
                    }
                case 4:     //Append chrInputChar character after a quote inside quotes
                    {
                        strElem.Append(chrInputChar);
                        break;
                    }
                case 5:     //Add string, method no.2 
                    {
                        var tmp = strElem.ToString();
                        alParsedCsv.Add(tmp);
                        break;
                    }
                // State 6 is reached from a malformed quoted field, for example one that is still
                // open at end of line. The whole record is discarded.
                case 6:     //Clear list
                    {
                        alParsedCsv.Clear();
                        break;
                    }
                // The previous char appended was the closing quote, so it is removed before the
                // field is stored.
                case 8:     //Go back step in string builder and add string, method no.1
                    {
                        strElem.Remove(strElem.Length - 1, 1);
                        var tmp = strElem.ToString();
                        alParsedCsv.Add(tmp);
                        strElem = new StringBuilder();
                        intCurrState = 0; //switch to it forced manually
                        break;
                    }
                case 7:     //Go back step in string builder and add string, method no.2 ; same as state #8
                    {
                        strElem.Remove(strElem.Length - 1, 1);
                        var tmp = strElem.ToString();
                        alParsedCsv.Add(tmp);
                        strElem = new StringBuilder();
                        intCurrState = 5; //switch to it forced manually
                        break;
                    }
            }
        }
    }
}
