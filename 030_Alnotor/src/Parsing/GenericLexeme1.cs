namespace Alnotor.Parsing
{
	/// <summary>
	/// Generic lexeme that parses characters defined by user (case-sensitive) code.
	/// </summary>
	public class GenericLexeme1 : Lexeme
	{
		/// <summary>
		/// Reference to a function that determines whether specified character can be part of the lexeme.
		/// </summary>
		/// <param name="c">character object</param>
		/// <returns>true if character is appropriate; on the other hand, false.</returns>
		public delegate bool CharacterPredicate ( char c );

		string name;
		string displayName;
		CharacterPredicate predicate;

		/// <summary>
		/// Initializes a new instance of <see cref="GenericLexeme1"/>.
		/// </summary>
		/// <param name="displayName">a name of the lexeme to be displayed to the user.</param>
		/// <param name="name">An identifier or machine-readable name of the lexeme.</param>
		/// <param name="predicate">A reference to a function that determines whether specified character can be part of the lexeme.</param>
		public GenericLexeme1 ( string displayName, string name, CharacterPredicate predicate )
		{
			this.displayName = displayName;
			this.name = name;
			this.predicate = predicate;
		}

		/// <summary>
		/// Gets an identificator or machine-readable name of the lexeme.
		/// </summary>
		public override string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Gets a human-readable name of the lexeme.
		/// </summary>
		public override string DisplayName
		{
			get { return this.displayName; }
		}

		/// <summary>
		/// Tries to take a token (a part of code) from <see cref="CodeReader"/> and returns a new <see cref="Token"/> object if succeeds.
		/// </summary>
		/// <param name="reader">An object that provides access to input code.</param>
		/// <param name="index">a zero-based index of the token in the <see cref="Lexer"/>. It is incremented after every token is taken.</param>
		/// <returns>A token (a part of code) that can be handled as an unit, without considering its parent and children.</returns>
		/// <remarks>
		/// Do not call this method directly. In most cases you might need to call this method of <see cref="Lexer"/> object.
		/// </remarks>
		public override Token TryParse ( CodeReader reader, int index )
		{
			// len counts the characters accepted by the predicate. A token is produced only when
			// len is at least 1.
			int len = 0;

			// Every exit that keeps a token calls DisableRollback first. The return null paths
			// leave the rollback point active when it is disposed.
			using ( var rp = reader.GetRollbackPoint () )
			{
				while ( !reader . IsEOF )
				{
					var ch = reader . ReadOne ();

					if ( !this . predicate ( ch ) )
					{
						if ( len == 0 )
							return null;
						else
						{
							// The character that failed the predicate was already consumed.
							// StepBack returns it so the next lexeme can read it.
							reader.StepBack();
							rp . DisableRollback ();
							return new Token ( reader, this, rp . Position, len );
						}
					}

					len++;
				}

				// End of input was reached with every character matching, so the token extends to
				// the end. Empty input yields null.
				if ( len > 0 )
				{
					rp . DisableRollback ();
					return new Token ( reader, this, rp . Position, len );
				}
			}

			return null;
		}
	}
}
