/*
 * Splits a reply string into tokens with a table-driven state machine that keeps a stack of
 * states. ParseResult reads one character at a time, takes the first row for the top state whose
 * check accepts it, runs that row's action and then pushes, keeps or pops states. Tokens are bare
 * or double-quoted and separated by whitespace; a backslash escapes the next character, and \x
 * with two hex digits adds that byte as a character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Intermec.DataCollection.RFID;
using MelleVia;

namespace Alnotor.Compact.Core.Intermec
{
	class BriResultParser_old
	{
		/// <summary>
		/// PopState, PopState2, PopState3 and Same are never pushed; as a nextState they tell
		/// ParseResult to pop one, two or three states, or to leave the stack alone.
		/// </summary>
		private enum States
		{
			Start,
			PopState,
			PopState2,
			PopState3,
			Same,
			LookupString,
			ReadUString,
			ReadQString,
			ReadEscaped,
			ReadDigit1,
			ReadDigit2,
		}

		/// <summary>
		/// escapedString holds the hex digits of a \x escape; index is kept only for the error
		/// message.
		/// </summary>
		private class Session
		{
			public Int32 index = 0;
			public Stack<States> states = new Stack<States>();

			public StringBuilder currentString = new StringBuilder();
			public StringBuilder escapedString = new StringBuilder();
			public List<String> readData = new List<String>();
		}

		private delegate void Action(Session p, char c);
		private class Line
		{
			public Predicate<char> check;
			public States nextState;
			public Action action;
		}
		/// <summary>
		/// Rows are tried in order, so the catch-all isAny row must stay last. Example: for H
		/// "a\x41" the stack grows Start, LookupString, ReadQString, ReadEscaped, ReadDigit1,
		/// ReadDigit2; the second digit pops three states back to ReadQString with 'A' (0x41)
		/// appended, and the closing quote emits "aA" and pops to LookupString.
		/// </summary>
		private static Dictionary<States, Line[]> table = new Dictionary<States, Line[]>
		{
			{
				States.Start,
				new Line []
				{
					new Line { check = isH, action = aSkip, nextState = States.LookupString},
					new Line { check = isWhitespase, action = aSkip, nextState = States.PopState},
					new Line { check = isAny, action = aPush, nextState = States.ReadUString},
				}
			},
			{
				States.LookupString,
				new Line []
				{
					new Line { check = isWhitespase, action = aSkip, nextState = States.Same},
					new Line { check = isQuote, action = aSkip, nextState = States.ReadQString},
					new Line { check = isAny, action = aPush, nextState = States.ReadUString},
				}
			},
			{
				States.ReadUString,
				new Line []
				{
					new Line { check = isWhitespase, action = aPop, nextState = States.LookupString},
					new Line { check = isEscape, action = aSkip, nextState = States.ReadEscaped},
					new Line { check = isAny, action = aPush, nextState = States.Same},
				}
			},
			{
				States.ReadQString,
				new Line []
				{
					new Line { check = isEscape, action = aSkip, nextState = States.ReadEscaped},
					new Line { check = isQuote, action = aPop, nextState = States.PopState},
					new Line { check = isAny, action = aPush, nextState = States.Same},
				}
			},
			{
				States.ReadEscaped,
				new Line []
				{
					new Line { check = isX, action = aSkip, nextState = States.ReadDigit1},
					new Line { check = isAny, action = aPush, nextState = States.PopState},
				}
			},
			{
				States.ReadDigit1,
				new Line []
				{
					new Line { check = isDigit, action = aPushE, nextState = States.ReadDigit2},
					new Line { check = isAny, action = aDigitExpected, nextState = States.Start},
				}
			},
			{
				States.ReadDigit2,
				new Line []
				{
					new Line { check = isDigit, action = aPushE_PopE, nextState = States.PopState3},
					new Line { check = isAny, action = aDigitExpected, nextState = States.Start},
				}
			},
		};


		public List<String> ParseResult(String result)
		{
			Session session = new Session();
			session.states.Push(States.Start);
			for (int i = 0; i < result.Length; i++)
			{
				States state = session.states.Peek();
				session.index = i;
				bool matched = false;
				foreach (Line line in table[state])
				{
					if (line.check(result[i]))
					{
						line.action(session, result[i]);
						if (line.nextState == States.PopState)
							session.states.Pop();
						else if (line.nextState == States.PopState2)
						{
							session.states.Pop();
							session.states.Pop();
						}
						else if (line.nextState == States.PopState3)
						{
							session.states.Pop();
							session.states.Pop();
							session.states.Pop();
						}
						else if (line.nextState != States.Same)
							session.states.Push(line.nextState);
						matched = true;
						break;
					}
				}
				if (!matched)
					throw new ArgumentException();
			}
			// A bare token at the end of the input has no whitespace after it to emit it, so it is
			// added here.
			if (session.currentString.Length > 0)
				session.readData.Add(session.currentString.ToString());
			return session.readData;
		}

		static bool isWhitespase(char c) { return char.IsWhiteSpace(c); }
		static bool isEscape(char c) { return c == '\\'; }
		static bool isQuote(char c) { return c == '"'; }
		static bool isX(char c) { return c == 'x'; }
		static bool isH(char c) { return c == 'H'; }
		static bool isDigit(char c) { return char.IsDigit(c) || "ABCDEF".IndexOf(char.ToUpper(c)) != -1; }

		static bool isAny(char c) { return true; }

		static void aSkip(Session p, char c) { }
		static void aPush(Session p, char c) { p.currentString.Append(c); }
		/// <summary>
		/// Emits the token even if it is empty, so "" yields an empty string.
		/// </summary>
		static void aPop(Session p, char c)
		{
			p.readData.Add(p.currentString.ToString());
			p.currentString = new StringBuilder();
		}
		static void aPushE(Session p, char c)
		{
			p.escapedString.Append(c);
		}
		/// <summary>
		/// Parses the two digits as one hex byte (0-255) and appends it as a char; for example, 7e
		/// gives 126, which is '~'.
		/// </summary>
		static void aPushE_PopE(Session p, char c)
		{
			p.escapedString.Append(c);
			String s = p.escapedString.ToString();
			p.currentString.Append((Char)Byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
			p.escapedString = new StringBuilder();
		}
		/// <summary>
		/// Throws at once, so the row's nextState of Start is never applied.
		/// </summary>
		static void aDigitExpected(Session p, char c)
		{
			throw new ArgumentException(String.Format("Error parsing the result: digit expected at position {0}.", p.index));
		}
	}
}
