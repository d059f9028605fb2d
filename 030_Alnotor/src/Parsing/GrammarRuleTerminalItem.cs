namespace Alnotor.Parsing
{
	/// <summary>
	/// Implements <see cref="GrammarRuleItem"/> object that refers to a terminal.
	/// </summary>
	public class GrammarRuleTerminalItem : GrammarRuleItem
	{
		string literal;

		internal GrammarRuleTerminalItem ( string literal )
		{
			this.literal = literal;
		}

		/// <summary>
		/// Gets a terminal.
		/// </summary>
		public string Literal
		{
			get { return this.literal; }
		}

		/// <summary>
		/// Gets an identifier that refers to the inside item.
		/// </summary>
		public override string ReferenceName
		{
			get { return this.literal; }
		}

		/// <summary>
		/// Gets a human-readable name of the rule.
		/// </summary>
		public override string DisplayName
		{
			get { return this.literal; }
		}

		/// <summary>
		/// Gets a value indicating that CodeItem object returned from TryParse function should be cached.
		/// </summary>
		public override bool CachingEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// Tries to convert a sequence of tokens to an object of <see cref="CodeItem"/> according to the definition of the grammar rule.
		/// </summary>
		/// <param name="reader">An object that provides access to tokens.</param>
		/// <param name="pc">A <see cref="ParsingSession"/> object.</param>
		/// <returns>an object of <see cref="CodeItem"/> if succeded; on the other hand, if failed, it returns null.</returns>
		/// <remarks>
		/// Do not call this method directly. In most cases you might need to call the parsing method of <see cref="Parser"/> object.
		/// </remarks>
		protected override CodeItem TryParseImpl ( TokensReader reader, ParsingSession pc )
		{
			using ( var rp = reader . GetRollbackPoint () )
			{
				// A null token means the reader has no more tokens, so the terminal cannot match.
				var token = reader . ReadOne ();
				if ( token == null )
					return null;

				// A terminal matches exactly one token. So a multi-character literal such as '=='
				// or '::' matches only if the lexer produces it as one token.
				if ( token.EqualsTo(this.literal) || pc.Parser.Grammar.IgnoreCase && string.Equals(token.ToString(), this.literal, System.StringComparison.OrdinalIgnoreCase) )
				{
					rp . DisableRollback ();
					// The item spans one token, starting where the rollback point was taken.
					return new CodeItem ( reader, this, rp . Position, 1 );
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a string representation of the current item.
		/// </summary>
		/// <returns>a string</returns>
		public override string ToString ()
		{
			// The quotes follow the syntax used for terminals in rule definitions, such as 'plus'.
			return "'" + literal + "'";
		}
	}
}
