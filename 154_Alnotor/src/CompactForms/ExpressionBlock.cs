/*
 * Pairs a compiled expression with a view block used as its format; both are stored once, at
 * construction.
 */
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
	public class ExpressionBlock : ViewBlock
	{
		private CompiledExpression _expression;
		private ViewBlock _vbFormat;

		public ExpressionBlock(CompiledExpression expression, ViewBlock vbFormat)
		{
			_expression = expression;
			_vbFormat   = vbFormat;
		}
	}
}
