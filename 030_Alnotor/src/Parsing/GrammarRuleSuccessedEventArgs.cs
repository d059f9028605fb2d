using System;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Contains information about result of success execution of <see cref="GrammarRule"/> object's TryParse method.
	/// </summary>
	public class GrammarRuleSuccessedEventArgs : EventArgs
	{
		CodeItem codeItem;
		TokensReader tokensReader;
		ParsingSession pc;

		/// <summary>
		/// Initializes a new instance of <see cref="GrammarRuleSuccessedEventArgs"/> class.
		/// </summary>
		/// <param name="codeItem">An object that has been constructed by the TryParse method.</param>
		/// <param name="tokensReader">A <see cref="TokensReader"/> object that has been passed to the TryParse method.</param>
		/// <param name="pc">A <see cref="ParsingSession"/> object that has been passed to the TryParse method.</param>
		public GrammarRuleSuccessedEventArgs ( CodeItem codeItem, TokensReader tokensReader, ParsingSession pc )
		{
			// The objects are kept by reference. The reader is the one the rule parsed with, so at
			// event time it stands after the matched tokens. Reading from it inside a handler
			// moves that shared reader.
			this.codeItem = codeItem;
			this.tokensReader = tokensReader;
			this.pc = pc;
		}

		/// <summary>
		/// An object that has been constructed by the TryParse method.
		/// </summary>
		public CodeItem CodeItem
		{
			get { return this.codeItem; }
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
	}
}
