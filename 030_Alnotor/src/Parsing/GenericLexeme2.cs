namespace Alnotor.Parsing
{
	/// <summary>
	/// Generic lexeme that parses characters defined by user (case-sensitive) code.
	/// </summary>
	public class GenericLexeme2 : Lexeme
	{
		/// <summary>
		/// Reference to a function that determines whether specified character is appropriate for a position in a sequence.
		/// </summary>
		/// <param name="c">character object</param>
		/// <returns>true if character is appropriate; on the other hand, false.</returns>
		public delegate bool CharacterPredicate ( char c );

		string name;
		string displayName;
		CharacterPredicate first;
		CharacterPredicate rest;

		/// <summary>
		/// Initializes a new instance of <see cref="GenericLexeme2"/>.
		/// </summary>
		/// <param name="displayName">a name of the lexeme to be displayed to the user.</param>
		/// <param name="name">An identifier or machine-readable name of the lexeme.</param>
		/// <param name="first">A reference to a function that determines whether specified character can be a first character in a sequence.</param>
		/// <param name="rest">A reference to a function that determines whether specified character can be part of the lexeme.</param>
		public GenericLexeme2 ( string displayName, string name, CharacterPredicate first, CharacterPredicate rest )
		{
			this.displayName = displayName;
			this.name = name;
			this.first = first;
			this.rest = rest;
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
			// len counts the characters accepted so far. It also selects the predicate: first for
			// the opening character, rest for every later one.
			int len = 0;

			// Every exit that keeps a token calls DisableRollback first. The return null paths
			// leave the rollback point active when it is disposed.
			using ( var rp = reader.GetRollbackPoint () )
			{
				while ( !reader . IsEOF )
				{
					var ch = reader . ReadOne ();

					// A leading character rejected by first means no token, even if rest would
					// accept it.
					if ( len == 0 ? !this . first ( ch ) : !this . rest ( ch ) )
					{
						if ( len == 0 )
							return null;
						else
						{
							// The rejected character has already been read. StepBack gives it back
							// so the next lexeme starts on it.
							reader.StepBack();
							rp . DisableRollback ();
							return new Token ( reader, this, rp . Position, len );
						}
					}

					len++;
				}

				// Input ended while every character matched, so the token runs to the end. Empty
				// input or no accepted character gives null.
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
