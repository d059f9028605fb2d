namespace Alnotor.Parsing
{
	/// <summary>
	/// Defines a single grammar item.
	/// </summary>
	public class GrammarRule : GrammarItem
	{
		bool isRoot;
		Grammar grammar;
		string nonterminal;
		string definitionString;
		GrammarRuleItem definition;
		string displayName;

		/// <summary>
		/// Occurs when TryParse method has being succeeded.
		/// </summary>
		public event GrammarRuleSuccessedEventHandler Successed;

		/// <summary>
		/// Occurs when TryParse method has being failed.
		/// </summary>
		public event GrammarRuleFailedEventHandler Failed;

		internal GrammarRule ( Grammar grammar, string nonterminal, string definition, string displayName )
		{
			this . grammar = grammar;
			this . nonterminal = nonterminal;
			this . displayName = displayName;

			this . definitionString = definition;
			// The definition text is parsed only once, here. Later use goes through the parsed
			// tree. Its Parent is this rule, so items can reach the rule.
			this . definition = GrammarRulesParser . ParseDefenition ( definition );
			this . definition . Parent = this;

			// The root flag is fixed at construction by comparing names. A later change of
			// GrammarRoot does not update it.
			this . isRoot = nonterminal == grammar . GrammarRoot;
		}
		
		/// <summary>
		/// Gets the <see cref="Grammar"/> object that this grammar rule belongs to.
		/// </summary>
		public Grammar Grammar
		{
			get { return this . grammar; }
		}

		/// <summary>
		/// Gets a nonterminal of the grammar rule.
		/// </summary>
		public string Nonterminal
		{
			get { return this . nonterminal; }
		}

		/// <summary>
		/// Gets a string representation of the grammar rule's definition.
		/// </summary>
		public string DefinitionString
		{
			get { return this . definitionString; }
		}

		/// <summary>
		/// Gets a structure that represents of the grammar rule's definition.
		/// </summary>
		public GrammarRuleItem Definition
		{
			get { return this . definition; }
		}

		/// <summary>
		/// Gets a human-readable name of the rule.
		/// </summary>
		public override string DisplayName
		{
			get { return this . displayName; }
		}

		/// <summary>
		/// Gets an identifier that refers to the rule.
		/// </summary>
		public override string ReferenceName
		{
			get { return this . nonterminal; }
		}

		/// <summary>
		/// Analyzes definition of the grammar rule and returns how it can be recursive; on the other hand, it returns -1.
		/// </summary>
		/// <returns>an index of a grammar item (a member of definition of the grammar rule) that is first recursive reference to the rule itself, or -1.</returns>
		/// <example>
		/// For the following definition:
		/// <code>addend 'plus' sum | addend</code>
		/// this method would return 0 because the first item of the first member of the definition is self-reference.
		/// </example>
		/// <example>
		/// For the following definition:
		/// <code>'(' sum ')' 'plus' sum | number</code>
		/// this method would return 3 because the fourth item (index 3) of the first member of the definition is self-reference.
		/// </example>
		public override int GetRecursiveness ()
		{
			return this . definition . GetRecursiveness ();
		}

		/// <summary>
		/// Gets a value indicating that CodeItem object returned from TryParse function should be cached.
		/// </summary>
		public override bool CachingEnabled
		{
			// Always true, so results of every rule are marked for caching. A cached result does
			// not run TryParseImpl again, so Successed or Failed may not be raised again for it.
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
			// Failed is raised before null is returned. Handlers run synchronously and see the
			// reader as the definition left it.
			var res = this . definition . TryParse ( reader, pc );

			if ( res == null )
			{
				if ( this . Failed != null )
					this . Failed ( this, new GrammarRuleFailedEventArgs ( this, reader, pc ) );

				return null;
			}
			else
			{
				// The definition's result is wrapped as the single child. The node in the tree is
				// then tagged with this rule rather than with the inner item.
				var result = new CodeItem ( reader, this, new[] { res } );

				// Successed handlers run before the result reaches the caller. Parsers relies on
				// this to add warnings during the parse.
				if ( this . Successed != null )
					this . Successed ( this, new GrammarRuleSuccessedEventArgs ( result, reader, pc ) );

				return result;
			}
		}

		/// <summary>
		/// Returns a string representation of the grammar rule.
		/// </summary>
		/// <returns>a string</returns>
		public override string ToString ()
		{
			return this.ToString(false);
		}

		string ToString ( bool included )
		{
			return this.definition.ToString();
		}
	}
}
