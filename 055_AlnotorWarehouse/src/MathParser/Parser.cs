using System;
using System.Globalization;

namespace MathParser
{
    /// <summary>
    /// Evaluates an arithmetic expression: numbers (invariant culture), + - * / % ^, brackets,
    /// unary minus, the constants pi and e, and abs, sqrt, round, floor, ceiling, exp, ln, log, sin,
    /// cos, tan, with angles in the parser's mode.
    /// </summary>
    public class Parser
    {
        private readonly Mode mode;
        private string text;
        private int pos;

        public Parser(Mode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// The value of the last expression Evaluate accepted.
        /// </summary>
        public double Result { get; private set; }

        /// <summary>
        /// Evaluates the expression; false when it is not a valid expression.
        /// </summary>
        public bool Evaluate(string expression)
        {
            if (string.IsNullOrEmpty(expression))
                return false;
            text = expression;
            pos = 0;
            try
            {
                double value = ParseSum();
                SkipSpaces();
                if (pos != text.Length)
                    return false;
                Result = value;
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private double ParseSum()
        {
            double value = ParseProduct();
            while (true)
            {
                SkipSpaces();
                if (Take('+')) value += ParseProduct();
                else if (Take('-')) value -= ParseProduct();
                else return value;
            }
        }

        private double ParseProduct()
        {
            double value = ParsePower();
            while (true)
            {
                SkipSpaces();
                if (Take('*')) value *= ParsePower();
                else if (Take('/')) value /= ParsePower();
                else if (Take('%')) value %= ParsePower();
                else return value;
            }
        }

        private double ParsePower()
        {
            double value = ParseUnary();
            SkipSpaces();
            if (Take('^'))
                return Math.Pow(value, ParsePower());
            return value;
        }

        private double ParseUnary()
        {
            SkipSpaces();
            if (Take('-')) return -ParseUnary();
            if (Take('+')) return ParseUnary();
            return ParseAtom();
        }

        private double ParseAtom()
        {
            SkipSpaces();
            if (Take('('))
            {
                double value = ParseSum();
                SkipSpaces();
                if (!Take(')'))
                    throw new FormatException("')' expected");
                return value;
            }
            int start = pos;
            if (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
            {
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    pos++;
                if (pos < text.Length && (text[pos] == 'e' || text[pos] == 'E'))
                {
                    int mark = pos++;
                    if (pos < text.Length && (text[pos] == '+' || text[pos] == '-')) pos++;
                    if (pos < text.Length && char.IsDigit(text[pos]))
                        while (pos < text.Length && char.IsDigit(text[pos])) pos++;
                    else
                        pos = mark;
                }
                return double.Parse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            while (pos < text.Length && char.IsLetter(text[pos]))
                pos++;
            string name = text.Substring(start, pos - start).ToLowerInvariant();
            if (name.Length == 0)
                throw new FormatException("value expected");
            if (name == "pi") return Math.PI;
            if (name == "e") return Math.E;
            double arg = ParseAtom();
            switch (name)
            {
                case "abs": return Math.Abs(arg);
                case "sqrt": return Math.Sqrt(arg);
                case "round": return Math.Round(arg);
                case "floor": return Math.Floor(arg);
                case "ceiling": return Math.Ceiling(arg);
                case "exp": return Math.Exp(arg);
                case "ln": return Math.Log(arg);
                case "log": return Math.Log10(arg);
                case "sin": return Math.Sin(ToRadians(arg));
                case "cos": return Math.Cos(ToRadians(arg));
                case "tan": return Math.Tan(ToRadians(arg));
            }
            throw new FormatException("unknown function " + name);
        }

        private double ToRadians(double angle)
        {
            switch (mode)
            {
                case Mode.DEG: return angle * Math.PI / 180;
                case Mode.GRAD: return angle * Math.PI / 200;
                default: return angle;
            }
        }

        private bool Take(char c)
        {
            if (pos < text.Length && text[pos] == c)
            {
                pos++;
                return true;
            }
            return false;
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }
    }
}
