/*
 * Wraps a compiled expression and an optional nested format, and turns the expression's current
 * value into a single child text block. Each refresh evaluates the expression against the given
 * scopes and, in demo mode, replaces the value with demo data. It then formats the value through
 * its own format, or through ComplexFormat.DefaultFormat when it has none, and stores the result
 * as the child. Display text, trimming, string output and hashing all delegate to that child, so
 * before the first refresh the block is empty whitespace with no children. The refresh result
 * reports whether the child changed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    public class ExpressionTextBlock : TextBlock
    {
        private CompiledExpression _expression;
        private ComplexFormat _format;
        private TextBlock _innerBlock;

        /// <summary>
        /// The format block is reparented to this block before it is wrapped, so its parent chain
        /// leads back here. A null format leaves _format null, and refresh then falls back to
        /// ComplexFormat.DefaultFormat.
        /// </summary>
        public ExpressionTextBlock(CompiledExpression expression, TextBlock format)
            : base(TextBlockType.Expression)
        {
            _expression = expression;
            if (format != null)
            {
                format.InternalSetParent(this);
                _format = new ComplexFormat(format);
            }
        }

        public CompiledExpression Expression
        {
            get
            {
                return _expression;
            }
        }

        public override string DisplayedText
        {
            get
            {
                if (_innerBlock != null)
                {
                    return _innerBlock.DisplayedText;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Rebuilds the source template. For example, source "a+b" gives "{a+b}" without a format,
        /// and "{a+b:0.00}" when the format's TemplatedText is "0.00".
        /// </summary>
        public override string TemplatedText
        {
            get
            {
                if (_format == null)
                {
                    return "{" + _expression.SourceCode + "}";
                }
                else
                {
                    return "{" + _expression.SourceCode + ":" + _format.TemplatedText + "}";
                }
            }
        }

        public override bool IsWhitespace
        {
            get
            {
                // Counts as whitespace until a refresh has produced a child, or when that child is
                // itself whitespace.
                return _innerBlock == null || _innerBlock.IsWhitespace;
            }
        }

        public override System.Collections.IEnumerable EnumerateInnerBlocks()
        {
            if (_innerBlock != null)
            {
                return new TextBlock[] { _innerBlock };
            }
            else
            {
                return base.EnumerateInnerBlocks();
            }
        }

        public override TextBlock GetChildAt(int childIndex)
        {
            if (_innerBlock != null && childIndex == 0)
            {
                return _innerBlock;
            }

            return null;
        }

        public override int ChildCount
        {
            get
            {
                return _innerBlock != null ? 1 : 0;
            }
        }

        public bool HasInnerBlock
        {
            get
            {
                return _innerBlock != null;
            }
        }

        public TextBlock InnerBlock
        {
            get
            {
                return _innerBlock;
            }
        }

        private bool IsDemoSource(object source)
        {
            if (source == null)
            {
                return false;
            }

            if (source is ListItem ||
                source is System.Windows.Forms.Control ||
                source is FormControl)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A demo transform needs three things at once: the formatter is in demo mode, the source
        /// is a list item, a Windows Forms control or a FormControl, and execution is in a
        /// document.
        /// </summary>
        private bool NeedDemoTransform(object source)
        {
            return Formatter.IsDemo && this.IsDemoSource(source) && TextMarkup.CoreUtils.ExecutionInDocument;
        }

        protected override bool RefreshImpl(object source, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            _lastRefreshLocalScope = localScope;

            object evaluation = _expression.Evaluate(localScope, globalScope, math);
            // A block produced directly by the expression is reparented here before any formatting
            // uses it.
            if (evaluation is TextBlock)
            {
                (evaluation as TextBlock).InternalSetParent(this);
            }

            // IsDemoAnyway takes precedence and uses the string transform for any source; only
            // otherwise does the source-based check decide.
            if (Formatter.IsDemoAnyway)
            {
                evaluation = Formatter.TransformToDemoStrings(evaluation);
            }
            else if (this.NeedDemoTransform(source))
            {
                evaluation = Formatter.TransformToDemo(evaluation);
            }

            ComplexFormat.RefreshResult formatted;
            try
            {
                if (_format != null)
                {
                    formatted = _format.Refresh(source, evaluation, localScope, globalScope, math);
                }
                else
                {
                    formatted = ComplexFormat.DefaultFormat.Refresh(source, evaluation, localScope, globalScope, math);
                }
            }
            catch (ParsingException)
            {
                // If formatting throws a ParsingException on a string value, the raw string is
                // used unformatted; for any other value the exception is rethrown.
                if (!(evaluation is string))
                {
                    throw;
                }

                formatted = new ComplexFormat.RefreshResult();
                formatted.FormattedString = evaluation as string;
            }

            // When the format yields a block, the child counts as changed if it is a different
            // instance or if the format reports a refresh.
            if (formatted.FormattedBlock != null)
            {
                bool refreshed = (object)_innerBlock != (object)formatted.FormattedBlock;
                _innerBlock = formatted.FormattedBlock;
                _innerBlock.InternalSetParent(this);
                return formatted.Refreshed | refreshed;
            }
            else
            {
                // When the format yields a string, the child counts as changed if there was none
                // or its formatted text differs. The child is re-parsed even when the text is
                // equal, so a new instance always replaces the old one.
                bool refreshed = _innerBlock == null || _innerBlock.ToFormattedString() != formatted.FormattedString;
                _innerBlock = TextBlock.Parse(formatted.FormattedString);
                _innerBlock.InternalSetParent(this);
                return refreshed;
            }
        }

        public override void TrimStart()
        {
            if (_innerBlock != null)
            {
                _innerBlock.TrimStart();
            }
        }

        public override void TrimEnd()
        {
            if (_innerBlock != null)
            {
                _innerBlock.TrimEnd();
            }
        }

        public override int GetHashCode()
        {
            // Seeds with 23 and folds in the displayed text and then the single child, multiplying
            // by 37 at each step. With no child, the result is 23*37 plus the hash of the empty
            // string.
            int result = 23;

            result = result * 37 + this.DisplayedText.GetHashCode();
            foreach (TextBlock childBlock in this.EnumerateInnerBlocks())
            {
                result = result * 37 + childBlock.GetHashCode();
            }

            return result;
        }

        public override void ToString(StringBuilder sb)
        {
            if (_innerBlock != null)
            {
                _innerBlock.ToString(sb);
            }
        }

        public override void ToFormattedString(StringBuilder sb)
        {
            if (_innerBlock != null)
            {
                _innerBlock.ToFormattedString(sb);
            }
        }
    }
}
