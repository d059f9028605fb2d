using System;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Contains information about failure of <see cref="GrammarRule"/> object's TryParse method.
	/// </summary>
	public class GrammarRuleFailedEventArgs : EventArgs
	{
		GrammarRule grammarRule;
		TokensReader tokensReader;
		ParsingSession pc;

		/// <summary>
		/// Initializes a new instance of <see cref="GrammarRuleFailedEventArgs"/> class.
		/// </summary>
		/// <param name="grammarRule">A <see cref="GrammarRule"/> object that failed to parse required code.</param>
		/// <param name="tokensReader">A <see cref="TokensReader"/> object that has been passed to the TryParse method.</param>
		/// <param name="pc">A <see cref="ParsingSession"/> object that has been passed to the TryParse method.</param>
		public GrammarRuleFailedEventArgs ( GrammarRule grammarRule, TokensReader tokensReader, ParsingSession pc )
		{
			// The objects are kept by reference. Any read a handler makes through TokensReader
			// moves the same reader the rule was parsing with, and the parse continues from there.
			this.grammarRule = grammarRule;
			this.tokensReader = tokensReader;
			this.pc = pc;
		}

		/// <summary>
		/// A <see cref="GrammarRule"/> object that failed to parse required code.
		/// </summary>
		public GrammarRule GrammarRule
		{
			get { return this.grammarRule; }
		}

		/// <summary>
		/// A <see cref="TokensReader"/> object that has been passed to the TryParse method.
		/// </summary>
		public TokensReader TokensReader
		{
			get { return this.tokensReader; }
		}

		/// <summary>
		/// A <see cref="ParsingSession"/> object that has been passed to the TryParse method.
		/// </summary>
		public ParsingSession ParsingSession
		{
			get { return this.pc; }
		}

		/// <summary>
		/// Where in the code the rule failed: the reader's position (the RFID command parser's problem report; written from it).
		/// </summary>
		public CodePosition CodePosition
		{
			get { return this.pc.CodeReader.CurrentCodePosition; }
		}
	}
}
