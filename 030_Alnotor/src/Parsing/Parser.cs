using System;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Парсер по данной грамматике.
	/// </summary>
	public class Parser
	{
		private Lexer lexer;

		private Grammar grammar;

        /// <summary>
        /// The cache is keyed by the full source text, is per parser, has no size limit and is not
        /// locked. Only the string overload uses it.
        /// </summary>
        private Dictionary<string, Code> codeCache = new Dictionary<string, Code>();
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="lexer">монитор лексем</param>
		/// <param name="grammar">грамматика</param>
		public Parser(Lexer lexer, Grammar grammar)
		{
			this.lexer = lexer;
			this.grammar = grammar;
		}
		
		/// <summary>
		/// Used lexer.
		/// </summary>
		public Lexer Lexer
		{
			get { return this.lexer; }
		}

        /// <summary>
		/// Used grammar.
		/// </summary>
		public Grammar Grammar
		{
			get { return this.grammar; }
		}

        private event ParsingSuccessedEventHandler AfterMatch;

        /// <summary>
        /// Parsing successfully finished
        /// </summary>
        public event ParsingSuccessedEventHandler ParsingSuccessed
		{
            add 
            {
                // Subscribing and unsubscribing are serialized on this parser instance.
                lock (this)
                    this.AfterMatch += value;
            }
            remove 
            {
                lock (this)
                    this.AfterMatch -= value; 
            }
		}

		/// <summary>
		/// Разбирает код и возвращает его структурное представление.
		/// </summary>
        /// <param name="code">тектс кода</param>
        /// <returns>C#-код</returns>
		/// <exception cref="ParserException">ошибка в грамматике или не соответствие токенной последовательности этой грамматике</exception>
		public Code Parse(string code)
		{
            Code result;
            // A cache hit returns the same Code object as before, and ParsingSuccessed is not
            // raised again.
            if (this.codeCache.TryGetValue(code, out result))
                return result;
            result = this.Parse(new CodeStringReader(code));
            this.codeCache.Add(code, result);
            return result;
		}

		/// <summary>
		/// Разбирает код и возвращает его структурное представление.
		/// </summary>
		/// <param name="codeReader">читатель кода</param>
		/// <returns>C#-код</returns>
		/// <exception cref="ParserException">ошибка в грамматике или не соответствие токенной последовательности этой грамматике</exception>
		public Code Parse(CodeReader codeReader)
		{
            IEnumerable<Token> tokens = this.lexer.Tokenize(codeReader);
			TokensReader reader = new TokensReader(tokens);

            // A grammar whose root rule is missing fails before any token is read.
            GrammarRule rule = this.grammar.GrammarRules[this.grammar.GrammarRoot];
            

            if (rule == null)
                throw new InvalidOperationException();

            ParsingSession pc = new ParsingSession(this, codeReader);


            CodeItem item = rule.TryParse(reader, pc);

			// Matching only a prefix of the input counts as failure, and the error is the last one
			// the session recorded.
			if (item == null || !reader.IsEOF)
                throw pc.GetLastParsingError();

            // This walks every token and reads its text once before collapsing. The string itself
            // is discarded.
            item.ToString();

            // The tree is collapsed before handlers, the caller and the cache see it.
            item.CollapseCode();

			// The result shares the session's problem collection rather than a copy of it.
			Code result = new Code(item, pc.Problems);
            
            if(AfterMatch != null)
                AfterMatch(this, new ParsingSuccessedEventArgs(result));

            return result;
		}
    }
}
