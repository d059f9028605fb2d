namespace Alnotor.Parsing
{
    /// <summary>
    /// Non-critical parsing problem(error or warning).
    /// </summary>
    public class ParsingProblem
    {
        ParsingProblemType type;
        CodePosition codePosition;
        string description;
        GrammarItem grammarItem;
        CodeItem codeItem;

        /// <summary>
        /// Creates an instance of <see cref="ParsingProblem"/> class.
        /// </summary>
        /// <param name="type">Problem type.</param>
        /// <param name="cp">Position of the problem.</param>
        /// <param name="description">Description of the problem.</param>
        /// <param name="grammarItem">Corresponding <see cref="GrammarItem"/>.</param>
        public ParsingProblem(ParsingProblemType type, CodePosition cp, string description, GrammarItem grammarItem)
        {
            // This overload leaves codeItem null. The three-argument constructor reaches it
            // through a (GrammarItem) cast, since a bare null would match both four-argument
            // overloads and not compile.
            this.type = type;
            this.codePosition = cp;
            this.description = description;
            this.grammarItem = grammarItem;
        }

        /// <summary>
        /// Creates an instance of <see cref="ParsingProblem"/> class.
        /// </summary>
        /// <param name="type">Problem type.</param>
        /// <param name="cp">Position of the problem.</param>
        /// <param name="description">Description of the problem.</param>
        /// <param name="codeItem">Corresponding <see cref="CodeItem"/>.</param>
        public ParsingProblem(ParsingProblemType type, CodePosition cp, string description, CodeItem codeItem)
        {
            this.type = type;
            this.codePosition = cp;
            this.description = description;
            // codeItem must not be null: its GrammarItem is read here, which throws
            // NullReferenceException on null.
            this.grammarItem = codeItem.GrammarItem;
            this.codeItem = codeItem;
        }

        /// <summary>
        /// Creates an instance of <see cref="ParsingProblem"/> class.
        /// </summary>
        /// <param name="type">Problem type.</param>
        /// <param name="cp">Position of the problem.</param>
        /// <param name="description">Description of the problem.</param>
        public ParsingProblem(ParsingProblemType type, CodePosition cp, string description) :
            this(type, cp, description, (GrammarItem)null)
        {
        }

        /// <summary>
        /// Gets the type of this problem.
        /// </summary>
        public ParsingProblemType ProblemType
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets the position of this problem.
        /// </summary>
        public CodePosition CodePosition
        {
            get
            {
                return this.codePosition;
            }
        }

        /// <summary>
        /// Gets the description of this problem.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// Returns the corresponding <see cref="GrammarItem"/>,
        /// containing certain grammar rule.
        /// </summary>
        public GrammarItem GrammarItem
        {
            get
            {
                return this.grammarItem;
            }
        }

        /// <summary>
        /// Returns the corresponding <see cref="CodeItem"/>.
        /// </summary>
        public CodeItem CodeItem
        {
            get
            {
                return this.codeItem;
            }
        }

        public override string ToString()
        {
            return "(" + codePosition.Line.ToString() + "," + codePosition.Column + "): " + (type == ParsingProblemType.Error ? "error" : "warning") + ": " + description;
        }
    }
}
