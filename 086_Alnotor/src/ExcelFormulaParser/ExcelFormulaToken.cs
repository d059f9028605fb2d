/*
 * Holds one token from formula parsing: its text, its type and its subtype. SaveWithTemplate reads
 * these values to rebuild formulas, and the setters are internal, so the values can be changed
 * only within this assembly.
 */
using System;

namespace ExcelFormulaParser
{
    public class ExcelFormulaToken
    {
        private string value;
        private ExcelFormulaTokenType type;
        private ExcelFormulaTokenSubtype subtype;

        private ExcelFormulaToken()
        {
        }

        /// <summary>
        /// Tokens made without a subtype get Nothing, which the formula rewriting treats as plain
        /// text to copy.
        /// </summary>
        internal ExcelFormulaToken(string value, ExcelFormulaTokenType type)
            : this(value, type, ExcelFormulaTokenSubtype.Nothing)
        {
        }

        internal ExcelFormulaToken(string value, ExcelFormulaTokenType type, ExcelFormulaTokenSubtype subtype)
        {
            this.value = value;
            this.type = type;
            this.subtype = subtype;
        }

        public string Value
        {
            get { return value; }
            internal set { this.value = value; }
        }

        public ExcelFormulaTokenType Type
        {
            get { return type; }
            internal set { type = value; }
        }

        public ExcelFormulaTokenSubtype Subtype
        {
            get { return subtype; }
            internal set { subtype = value; }
        }
    }
}
