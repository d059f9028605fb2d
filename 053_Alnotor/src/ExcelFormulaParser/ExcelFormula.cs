using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ExcelFormulaParser
{
    /// <summary>
    /// An Excel formula ("=SUM(B2:B9)*2") split into tokens, in order; the converters rewrite the Range operands of a
    /// template's formulas for the rows a filled document adds. Text without a leading "=" is one operand.
    /// </summary>
    public class ExcelFormula : IEnumerable<ExcelFormulaToken>
    {
        private readonly List<ExcelFormulaToken> tokens = new List<ExcelFormulaToken>();

        public ExcelFormula(string formula)
        {
            Formula = formula ?? "";
            if (!Formula.StartsWith("="))
            {
                if (Formula.Length > 0) AddOperand(Formula);
                return;
            }
            Tokenize(Formula.Substring(1));
        }

        public string Formula { get; private set; }

        public int Count { get { return tokens.Count; } }

        public ExcelFormulaToken this[int index] { get { return tokens[index]; } }

        public IEnumerator<ExcelFormulaToken> GetEnumerator()
        {
            return tokens.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return tokens.GetEnumerator();
        }

        private void Add(string value, ExcelFormulaTokenType type, ExcelFormulaTokenSubtype subtype)
        {
            tokens.Add(new ExcelFormulaToken(value, type, subtype));
        }

        private void AddOperand(string text)
        {
            double number;
            ExcelFormulaTokenSubtype subtype;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                subtype = ExcelFormulaTokenSubtype.Number;
            else if (text.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || text.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                subtype = ExcelFormulaTokenSubtype.Logical;
            else
                subtype = ExcelFormulaTokenSubtype.Range;
            Add(text, ExcelFormulaTokenType.Operand, subtype);
        }

        /// <summary>
        /// True when the last token ends an operand (so '+' or '-' that follows is infix, not a sign).
        /// </summary>
        private bool AfterOperand
        {
            get
            {
                if (tokens.Count == 0) return false;
                ExcelFormulaToken last = tokens[tokens.Count - 1];
                return last.Type == ExcelFormulaTokenType.Operand || last.Subtype == ExcelFormulaTokenSubtype.Stop
                       || last.Type == ExcelFormulaTokenType.OperatorPostfix;
            }
        }

        private void Tokenize(string text)
        {
            var open = new Stack<ExcelFormulaTokenType>();
            var word = new StringBuilder();
            Action flush = () =>
            {
                if (word.Length > 0) AddOperand(word.ToString());
                word.Clear();
            };
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"')
                {
                    flush();
                    var literal = new StringBuilder();
                    for (i++; i < text.Length; i++)
                    {
                        if (text[i] == '"' && i + 1 < text.Length && text[i + 1] == '"') { literal.Append('"'); i++; }
                        else if (text[i] == '"') break;
                        else literal.Append(text[i]);
                    }
                    Add(literal.ToString(), ExcelFormulaTokenType.Operand, ExcelFormulaTokenSubtype.Text);
                }
                else if (c == '\'' || c == '[')
                {
                    // A quoted sheet name or a bracketed part belongs to the reference being read.
                    char end = c == '\'' ? '\'' : ']';
                    word.Append(c);
                    for (i++; i < text.Length; i++)
                    {
                        word.Append(text[i]);
                        if (text[i] == end) break;
                    }
                }
                else if (c == '#' && ErrorAt(text, i) != null)
                {
                    flush();
                    string error = ErrorAt(text, i);
                    Add(error, ExcelFormulaTokenType.Operand, ExcelFormulaTokenSubtype.Error);
                    i += error.Length - 1;
                }
                else if (c == ' ')
                {
                    flush();
                    Add(" ", ExcelFormulaTokenType.Whitespace, ExcelFormulaTokenSubtype.Nothing);
                }
                else if (c == '(')
                {
                    if (word.Length > 0)
                    {
                        Add(word.ToString(), ExcelFormulaTokenType.Function, ExcelFormulaTokenSubtype.Start);
                        word.Clear();
                        open.Push(ExcelFormulaTokenType.Function);
                    }
                    else
                    {
                        Add("", ExcelFormulaTokenType.Subexpression, ExcelFormulaTokenSubtype.Start);
                        open.Push(ExcelFormulaTokenType.Subexpression);
                    }
                }
                else if (c == ')')
                {
                    flush();
                    Add("", open.Count > 0 ? open.Pop() : ExcelFormulaTokenType.Subexpression, ExcelFormulaTokenSubtype.Stop);
                }
                else if (c == ',' || c == ';')
                {
                    flush();
                    if (open.Count > 0 && open.Peek() == ExcelFormulaTokenType.Function)
                        Add(c.ToString(), ExcelFormulaTokenType.Argument, ExcelFormulaTokenSubtype.Nothing);
                    else
                        Add(c.ToString(), ExcelFormulaTokenType.OperatorInfix, ExcelFormulaTokenSubtype.Union);
                }
                else if (c == '%')
                {
                    flush();
                    Add("%", ExcelFormulaTokenType.OperatorPostfix, ExcelFormulaTokenSubtype.Nothing);
                }
                else if ("+-*/^&=<>".IndexOf(c) >= 0 && !(word.Length > 0 && (c == '+' || c == '-') && IsExponent(word)))
                {
                    flush();
                    if ((c == '+' || c == '-') && !AfterOperand)
                        Add(c.ToString(), ExcelFormulaTokenType.OperatorPrefix, ExcelFormulaTokenSubtype.Nothing);
                    else if (c == '<' || c == '>' || c == '=')
                    {
                        string op = c.ToString();
                        if (i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>'))) op += text[++i];
                        Add(op, ExcelFormulaTokenType.OperatorInfix, ExcelFormulaTokenSubtype.Logical);
                    }
                    else
                        Add(c.ToString(), ExcelFormulaTokenType.OperatorInfix,
                            c == '&' ? ExcelFormulaTokenSubtype.Concatenation : ExcelFormulaTokenSubtype.Math);
                }
                else
                    word.Append(c);
            }
            flush();
        }

        private static readonly string[] Errors = { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };

        private static string ErrorAt(string text, int i)
        {
            foreach (string error in Errors)
                if (string.CompareOrdinal(text, i, error, 0, error.Length) == 0) return error;
            return null;
        }

        /// <summary>
        /// A number written with an exponent ("1.5E") takes its sign as part of it.
        /// </summary>
        private static bool IsExponent(StringBuilder word)
        {
            string w = word.ToString();
            double mantissa;
            return w.Length > 1 && (w.EndsWith("E") || w.EndsWith("e"))
                   && double.TryParse(w.Substring(0, w.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out mantissa);
        }
    }
}
