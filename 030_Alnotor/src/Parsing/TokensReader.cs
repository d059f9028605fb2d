using System;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
	/// <summary>
	/// Reader of tokens.
	/// </summary>
    public class TokensReader
    {
		
		private IEnumerator<Token> tokensEnumerator;

		private int currentPosition;
        private bool tokensDepleted = false;
        private List<Token> tokensRead = new List<Token>();
		
		/// <summary>
		/// Создает читатель исходного кода.
		/// </summary>
		/// <param name="tokens"></param>
        public TokensReader(IEnumerable<Token> tokens)
        {
            this.tokensEnumerator = tokens.GetEnumerator();
            // This primes the buffer with the first token, if there is one, and then rewinds. The
            // buffer is kept one token ahead of the position, so IsEOF can answer without reading
            // further.
            this.ReadOne();
            this.SeekTo(0);
        }

		/// <summary>
        /// Returns current stream position (zero-based)
		/// </summary>
		public int CurrentPosition
		{
			get { return currentPosition; }
		}

		/// <summary>
		/// The token at the current position, not read yet; null at the end (the RFID command parser's problem report;
		/// written from it).
		/// </summary>
		public Token CurrentToken
		{
			get { return currentPosition < tokensRead.Count ? tokensRead[currentPosition] : null; }
		}

		/// <summary>
		/// Establishes new position of a stream.
		/// </summary>
		/// <param name="position"></param>
		public void SeekTo(int position)
		{
			// Only buffered positions are reachable, up to and including one past the last
			// buffered token. Seeking ahead of what has been read is not supported.
			if(position <= tokensRead.Count)
				currentPosition = position;
			else
				throw new NotSupportedException();
		}

		/// <summary>
		/// Returns current position for transparent rollback.
		/// </summary>
		/// <returns></returns>
		public RollbackPoint GetRollbackPoint()
		{
			return new RollbackPoint(this, this.CurrentPosition);
		}

		/// <summary>
		/// Читает один токен из кода
		/// </summary>
		public Token ReadOne()
		{
			// A token already buffered, with another buffered after it, is returned without
			// touching the source.
			if (currentPosition < tokensRead.Count - 1)
            {
                return tokensRead[currentPosition++];
            }
			else
			{
				// At the last buffered token, one more token is fetched ahead before returning.
				// With three tokens, the reads return t0, t1, t2 and then null, and IsEOF turns
				// true after t2.
				if (currentPosition == tokensRead.Count - 1)
				{
					tokensDepleted = !tokensEnumerator.MoveNext();
                    if (!tokensDepleted)
					    tokensRead.Add(tokensEnumerator.Current);
                    return tokensRead[currentPosition++];
				}
				// This branch is reached only when the position equals the buffer count, as during
				// the first read from the constructor.
				if (tokensDepleted)
                    return null;
				tokensDepleted = !tokensEnumerator.MoveNext();
				if (tokensDepleted)
                    return null;
                tokensRead.Add(tokensEnumerator.Current);
                currentPosition++;
                return tokensEnumerator.Current;
			}
		}
		
		/// <summary>
		/// Возвращает часть кода по позиции и длине.
		/// </summary>
		/// <param name="position">позиция</param>
		/// <param name="length">длина</param>
		/// <returns>код</returns>
        public IEnumerable<Token> GetCodeChunk(int position, int length)
        {
            // As an iterator, this range check runs on the first enumeration, not when the method
            // is called. Only already-buffered tokens can be served.
            if (position + length > tokensRead.Count)
                throw new NotSupportedException();
            for (int i = 0; i < length; i++)
                yield return tokensRead[position + i];
        }
		
		/// <summary>
		/// Признак конца потока.
		/// </summary>
		public bool IsEOF
		{
			get 
			{
                // End of stream means the position is past every buffered token and the source is
                // exhausted.
                if (this.currentPosition < this.tokensRead.Count)
                    return false;
                return this.tokensDepleted;
			}
		}

		/// <summary>
		/// Transparent rollback point, used for nested parsing.
		/// </summary>
		public class RollbackPoint : IDisposable
		{
            private TokensReader reader;
			private int position;
			private bool disabled = false;
			private bool rollbacked = false;

            internal RollbackPoint(TokensReader reader, int position)
			{
				this.reader = reader;
				this.position = position;
			}

			public int Position
			{
				get { return position; }
			}

			public void DisableRollback()
			{
				disabled = true;
			}

			public bool Rollback()
			{
				// A point rolls back at most once and never after DisableRollback. The return
				// value tells whether the reader moved.
				if (disabled || rollbacked)
					return false;

				reader.SeekTo(position);

				rollbacked = true;

				return true;
			}

			/// <summary>
			/// Dispose rolls back, so a using block undoes reads on every exit, including early
			/// returns and exceptions.
			/// </summary>
			void IDisposable.Dispose()
			{
				Rollback();
			}
		}
	}
}
