using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;

namespace Alnotor.Warehouse.Compact.Core.Rfid
{
	/// <summary>
	/// A BRI command parser.
	/// </summary>
	public class RfidBriParser : Parser
	{
		/// <summary>
		/// A BRI command grammar.
		/// </summary>
		private static Grammar gramar;

		/// <summary>
		/// Static constructor, builds the grammar.
		/// </summary>
		static RfidBriParser()
		{
			var g = new Grammar("command");

			g.GrammarRules.Add("command", "read | write");
			// A read takes zero or more comma-separated blocks, with optional whitespace around
			// each comma.
			g.GrammarRules.Add("read", "'read' ws (rblock ws? (',' ws? rblock)* )?");
			// A read block may carry a name before '='. It gives the memory bank, start and
			// length, as in string(EPC:0,4).
			g.GrammarRules.Add("rblock", "(name ws? '=' ws?)? datatype ws? '(' bank ':' from ',' length ')'");
			g.GrammarRules.Add("write", "'write' ws (wblock ws? (',' ws? wblock)* )?");
			g.GrammarRules.Add("wblock", "datatype ws? '(' bank ':' from ',' length ')' ws? '=' ws? name");
			g.GrammarRules.Add("datatype", "'string' | 'int' | 'bin'");
			// A bank is a single digit or the name EPC or UII.
			g.GrammarRules.Add("bank", "digit | 'EPC' | 'UII'");
			g.GrammarRules.Add("from", "number");
			g.GrammarRules.Add("length", "number");

			// The grammar is built once and shared by every parser instance.
			gramar = g;
		}

		/// <summary>
		/// Builds the parser.
		/// </summary>
		public RfidBriParser() : base(ExpressionsParser.Lexer, gramar) {}
	}
}
