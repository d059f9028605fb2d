/*
 * ParseSelect compiles an expression string and returns what ParseSelectForPanel makes of it.
 * SelectParseResult holds those parts: strings start empty, arrays start null.
 */
namespace Alnotor.Parsing
{
    public class ControlPanelAssist
    {	

		public static SelectParseResult ParseSelect(string expression)
		{			
			var ce = CompiledExpression.Compile(expression);
			return ce.ParseSelectForPanel();
		}
			
		public class SelectParseResult
		{
			public bool first;
			public string variable = "";
			public string from="";
			public string tableAlias = "";
			public string where = "";
			public string[] fields;
			public string[] aggregateFields;
			public string[] groupBy;
			public string[] sortBy;
		}
   }
}
