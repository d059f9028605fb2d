using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Parsing.Parsers
{
	/// <summary>
	/// Provides instances of predefined grammars and parsers.
	/// </summary>
	public static class Parsers
	{
		static Parser expressionsParser;
		static Parser templatesParser;

		/// <summary>
		/// Constructs static instance of predefined grammars and parsers.
		/// </summary>
		static Parsers ()
		{
			// Terminals match one token each, so "::", "==", "!=", ">=", "<=", "||" and "&&" are
			// literals here to come out as single tokens. The backslash-quote literal keeps an
			// escaped quote as one token, so qstring does not end on it.
			var genericPidginLexer = new Lexer ( new Lexeme[] { 
				Lexemes.Whitespace, Lexemes.Digits, Lexemes.Name, 
				new Literal("::"), new Literal("=="), new Literal("!="), new Literal(">="), new Literal("<="), new Literal("||"), new Literal("&&"),
				new Literal("\\\""), new Literal("\\0"),
				new OneOf("opening bracket", "opbr", "<{(", true), new OneOf("closing bracket", "clbr", ">})", true),
				Lexemes.Word, Lexemes.Symbol } );

			genericPidginLexer.SkipWhitespaces = true;

			var expressionsGrammar = new Grammar ( "expr" );
			AddExpressionParsingRules ( expressionsGrammar );
			expressionsParser = new Parser ( genericPidginLexer, expressionsGrammar );

			var templatesGrammar = new Grammar ( "template" );
			// A template is one or more formatted values, HTML nodes or text runs. Empty input
			// does not match.
			templatesGrammar . GrammarRules . Add ( "template", "(fv | html | text)+" );
			// Example: "{price:N2}" is '{', the expr "price", ':', the format "N2", then '}'.
			templatesGrammar . GrammarRules . Add ( "formatted value", "fv", "'{' expr (':' format)? ws? '}'");
			// The expression rules are added to this grammar too, so fv can refer to expr.
			AddExpressionParsingRules ( templatesGrammar );
			// A format takes tokens up to the first '}'. Inside a sysformat, "(0:...)" takes
			// tokens up to ')', so a '}' there does not end the formatted value.
			templatesGrammar . GrammarRules . Add ( "format", "(sysformat | !'}')+" );
			templatesGrammar . GrammarRules . Add ( "system format", "sysformat", "'(' '0' ':' sysformat_str ')'" );
			templatesGrammar . GrammarRules . Add ( "system format string", "sysformat_str", "!')'+" );
			// The closing tag is optional, so an opening tag with no matching close still parses
			// as html.
			templatesGrammar.GrammarRules.Add("html", "xmln_cl | (xmln_o template? xmln_c?)");
			templatesGrammar.GrammarRules.Add("HTML opening node", "xmln_o", "'<' ws? xmln (xml_attr)* ws? '>'");
			templatesGrammar.GrammarRules.Add("HTML closing node", "xmln_c", "'<' ws? '/' ws? xmln ws? '>'");
			templatesGrammar.GrammarRules.Add("HTML closed node", "xmln_cl", "'<' ws? xmln ws? '/' ws? '>'");
			// A name not listed here falls through to unknown_html_node. The parse still succeeds,
			// and its Successed handler records a warning.
			templatesGrammar.GrammarRules.Add("HTML node name", "xmln", "'r' | 'b' | 'i' | 'u' | 'hr' | 'br' | unknown_html_node");
			templatesGrammar.GrammarRules.Add("unknown HTML node", "unknown_html_node", "name" );
			templatesGrammar.GrammarRules.Add("HTML attribute", "xml_attr", "ws? name ws? '=' ws? qstring");
			// Text stops at every '{' and '<', so those characters always begin a formatted value
			// or an HTML node attempt.
			templatesGrammar . GrammarRules . Add ( "text", "!('{' | '<')+" );
			// The handler is looked up by nonterminal, so that rule must already be added.
			templatesGrammar .GrammarRules["unknown_html_node"].Successed += new GrammarRuleSuccessedEventHandler( unknown_html_node_Successed );
			templatesParser = new Parser ( genericPidginLexer, templatesGrammar );
		}

		static void unknown_html_node_Successed ( object sender, GrammarRuleSuccessedEventArgs e )
		{
			// The position is the code reader's current position when the rule succeeds, not the
			// start of the tag name.
			e.ParsingSession.Problems.Add ( new ParsingProblem ( ParsingProblemType.Warning, e.ParsingSession.CodeReader.CurrentCodePosition, "unknown HTML node '" + e.CodeItem.GetCode () + "'" ) );
		}

		static void AddExpressionParsingRules ( Grammar grammar )
		{
			#region grammar for expressions parser
			// Only one leading minus is accepted, and only before the whole expression.
			grammar.GrammarRules.Add ( "expression", "expr", "'-'? expr_e");
			grammar.GrammarRules.Add ( "expression entry", "expr_e", "ws expr_e | expr_e ws? mop ws? expr_e | '(' ws? expr ws? ')' | value | path" );
			grammar.GrammarRules.Add ( "value", "ws? ( number | qstring | true | false)" );
			grammar.GrammarRules.Add ( "path", "ws? global? ws? pathm (ws? '.' ws? pathm)*" );
			// '::' can match here only because the lexer emits it as a single token.
			grammar.GrammarRules.Add ( "global:: accessor", "global", "'global' ws? '::'" );
			grammar.GrammarRules.Add ( "path member", "pathm", "(mcall | name)" );
			grammar.GrammarRules.Add ( "method call", "mcall", "name ws? '(' argslist? ws? ')'" );
			grammar.GrammarRules.Add ( "list of arguments", "argslist", "expr (ws? ',' expr)*" );
			// The Digits lexeme does not take '.'. So "1.5" is three tokens: "1", ".", "5".
			grammar.GrammarRules.Add ( "number", "digits ('.' digits)?" );
			// The body is any tokens except a plain '"'. The escaped quote is a different token,
			// so it stays inside the string.
			grammar.GrammarRules.Add ( "qstring", "'\"' (!'\"')* '\"'" );
			grammar.GrammarRules.Add ( "true", "'true'" );
			grammar.GrammarRules.Add ( "false", "'false'" );
			grammar.GrammarRules.Add ( "mathematical operator", "mop", "'+' | '-' | '*' | '/' | '=' | '==' | '!=' | '<=' | '>=' | '|' | '||' | '&' | '&&' | '<' | '>'" );
			#endregion
		}

		/// <summary>
		/// Gets a predefined parser for parsing expressions.
		/// </summary>
		public static Parser ExpressionsParser
		{
			get { return expressionsParser; }
		}

		/// <summary>
		/// Gets a predefined parser for parsing templates.
		/// </summary>
		public static Parser TemplatesParser
		{
			get { return templatesParser; }
		}

		/// <summary>
		/// Gets the value of quoted string unescaped and without quote signs.
		/// </summary>
		/// <param name="codeItem">A code item parsed as a quoted string.</param>
		/// <returns>the unescaped value of the quoted string.</returns>
		public static string GetQStringValue ( CodeItem codeItem )
		{
			// Only items produced by the rule named "qstring" are accepted. Any other item throws
			// ArgumentException.
			if ( codeItem.GrammarItem.ReferenceName != "qstring" )
				throw new ArgumentException ( "codeItem is not a quoted string." );

			// This is the backslash-quote token text. It is the only escape turned back into a
			// character below.
			const string v = "\\\"";

			var sb = new StringBuilder ();
			var toks = new List<Token> ( codeItem.Tokens );

			// The first and last tokens are the quotes and are skipped. Example: the tokens for
			// "a\"b" yield a"b. Other tokens, including "\0", are appended as their raw text.
			for ( int i = 1; i < toks.Count - 1; i ++ )
			{
				var tok = toks [ i ];
				if ( tok . EqualsTo ( v ) )
					sb . Append ( '"' );
				else
					sb . Append ( tok.Value );
			}

			return sb.ToString ();
		}

		/// <summary>
		/// Provides constants of common names of grammars' rules.
		/// </summary>
		public static class CommonNames
		{
			/// <summary>
			/// Represents a name of a root rule of predefined <see cref="expressionsParser"/> grammar.
			/// </summary>
			public const string Expression = "expr";
			/// <summary>
			/// Represents a name of a mandatory element of predefined <see cref="expressionsParser"/> grammar.
			/// </summary>
			public const string ExpressionEntry = "expr_e";
			/// <summary>
			/// Represents a name of a numeric value rule.
			/// </summary>
			public const string Number = "number";
			/// <summary>
			/// Represents a name of a mathematical operator grammar rule of predefined <see cref="expressionsParser"/> grammar.
			/// </summary>
			public const string MathematicalOperator = "mop";
			/// <summary>
			/// Represents a name of a text lexeme of predefined <see cref="expressionsParser"/> grammar.
			/// </summary>
			public const string Name = "name";
			/// <summary>
			/// Represents a name of a path grammar rule of predefined <see cref="expressionsParser"/> grammar.
			/// </summary>
			public const string Path = "path";
			/// <summary>
			/// Represents a name of a path accessor element of a path.
			/// </summary>
			public const string GlobalAccessor = "global";
			/// <summary>
			/// Represents a name of a method call element of a path.
			/// </summary>
			public const string MethodCall = "mcall";
			/// <summary>
			/// Represents a name of a method's arguments list.
			/// </summary>
			public const string ArgumentsList = "argslist";
			/// <summary>
			/// Represents a name of a quoted string literal element.
			/// </summary>
			public const string String = "qstring";
			/// <summary>
			/// Represents a name of a literal that match any characters except templates syntax elements.
			/// </summary>
			public const string Text = "text";
						/// <summary>
			/// Represents a name of a root rule of predefined <see cref="templatesParser"/> grammar.
			/// </summary>
			public const string Template = "template";
			/// <summary>
			/// Represents a name of a formatted value element of template.
			/// </summary>
			public const string FormattedValue = "fv";
			/// <summary>
			/// Represents a name of a format element of a formatted value element of template.
			/// </summary>
			public const string Format = "format";
			/// <summary>
			/// Represents a name of a system format element of a format element of a formatted value.
			/// </summary>
			public const string SystemFormat = "sysformat";
			/// <summary>
			/// Represents a name of a system format value element of a system format element.
			/// </summary>
			public const string SystemFormatValue = "sysformat_str";
			/// <summary>
			/// Represents a name of a HTML rule of predefined <see cref="templatesParser"/> grammar.
			/// </summary>
			public const string HTML = "html";
			/// <summary>
			/// Represents a name of a HTML's opening tag grammar rule.
			/// </summary>
			public const string XmlOpenNode = "xmln_o";
			/// <summary>
			/// Represents a name of a HTML's closing tag grammar rule.
			/// </summary>
			public const string XmlCloseNode = "xmln_c";
			/// <summary>
			/// Represents a name of a HTML's closed tag grammar rule.
			/// </summary>
			public const string XmlClosedNode = "xmln_cl";
			/// <summary>
			/// Represents a name of a HTML's tag name lexeme.
			/// </summary>
			public const string XmlNodeName = "xmln";
			/// <summary>
			/// Represents a name of a HTML's attribute grammar rule.
			/// </summary>
			public const string XmlAttribute = "xml_attr";
		}
	}
}
