using Alnotor.Parsing;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Alnotor.Parsing engine (030) through the calls the warehouse code makes:
    /// CompiledExpression.Compile(text).Evaluate(scope) and CompiledCode.Compile(code).Evaluate(scope).
    /// </summary>
    public class ParsingTests
    {
        [Fact]
        public void ExpressionWithPrecedenceVariableAndCallEvaluates()
        {
            var scope = new LocalScope();
            scope.SetVariableValue("x", 5);

            object result = CompiledExpression.Compile("2 + x * 3 - global::System.Math.Max(x, 4)").Evaluate(scope);

            Assert.Equal(12, result);
        }

        [Fact]
        public void ScriptWithLoopAndBranchReturnsItsValue()
        {
            var scope = new LocalScope();

            object result = CompiledCode.Compile(
                "{ s = 0; i = 1;\r\n while (i <= 4) { s = s + i; i = i + 1; }\r\n if (s > 5) return s * 2; else return 0; }")
                .Evaluate(scope);

            Assert.Equal(20, result);
            Assert.Equal(5, scope.GetVariableValue("i"));
        }

        [Fact]
        public void BreakInLoopSkipsTheStatementsAfterIt()
        {
            object result = CompiledCode.Compile(
                "{ i = 0; j = 0;\r\n while (i < 5) { i = i + 1; if (i == 2) break; j = i; }\r\n return i * 10 + j; }")
                .Evaluate(new LocalScope());

            Assert.Equal(21, result);
        }

        [Fact]
        public void TemplateFindsFormattedValueAndWarnsOfUnknownHtmlNode()
        {
            Code code = Alnotor.Parsing.Parsers.TemplatesParser.Parse("Total: {price:N2} <b>ok</b><x/>");

            Assert.Equal("price", code.Body.FindFirstShallow("fv").FindFirstShallow("expr").GetCode());
            Assert.Equal("N2", code.Body.FindFirstShallow("format").GetCode());
            Assert.Contains(code.Problems, p => p.Description == "unknown HTML node 'x'");
        }

        [Fact]
        public void SyntaxErrorGivesParsingExceptionWithPosition()
        {
            var e = Assert.Throws<ParsingException>(() => CompiledExpression.Compile("1 + * 2"));

            Assert.Equal(4, e.CodePosition.Position);
        }
    }
}
