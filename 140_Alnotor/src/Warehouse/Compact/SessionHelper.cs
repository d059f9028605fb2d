using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	public static class SessionHelper
	{
		/// <summary>
		/// Runs code as an assignment program first and then retries it as an expression. It
		/// returns the changes gathered in lastChanges, or null when code is null. The list is
		/// cleared before and after each run so that changes never leak between calls.
		/// </summary>
		public static AssignChange[] EvaluateCode(string code, ILocalScope localScope, IList<AssignChange> lastChanges)
		{
			lastChanges.Clear();

			if (code == null)
				return null;

			Exception firstException = null;
			AssignChange[] changes = null;
			try
			{
				CompiledCode.Compile(code).Evaluate(localScope);
				// The changes are copied before the list is cleared, because the returned array
				// must outlive the shared list.
				changes = lastChanges.ToArray();
				lastChanges.Clear();
				return changes;
			}
			catch (ParsingException parsingEx)
			{
				// Parsing a simple function call such as "Foo" fails at parsing since this is not a valid assignment expression.
				// So we retry it as an expression below.
				firstException = parsingEx;
			}
			catch (Exception ex)
			{
				firstException = ex;
			}

			try
			{
				// Fallback: we try to eval the code as an ExpressionParser expression
				code = code.Trim().TrimStart('{').TrimEnd('}');
				CompiledExpression.Compile(code).Evaluate(localScope);
				changes = lastChanges.ToArray();
				lastChanges.Clear();
			}
			catch (Exception)
			{
				// The first failure is only logged, while the fallback's own exception is the one
				// rethrown to the caller.
				if (firstException != null)
				{
					Log.Write(LR.GetLog("EvaluateCode first attempt exception"), firstException, Log.LogType.Error);
				}

				throw;
			}

			return changes;
		}

		/// <summary>
		/// Strips any outer braces and evaluates. Failures are logged with the expression and
		/// rethrown.
		/// </summary>
		public static object EvaluateExpression(string expression, ILocalScope localScope)
		{
			try
			{
				if (expression != null)
					expression = expression.Trim().TrimStart('{').TrimEnd('}');
				return CompiledExpression.Compile(expression).Evaluate(localScope);
			}
			catch (Exception ex)
			{
				Log.Write(String.Format("ActionSession.EvaluateExpression({0}):", expression), ex);
				throw;
			}
		}

		/// <summary>
		/// Evaluate CompiledCode.
		/// At first attempt simple code, then expression code.
		/// Returning not evaluated source if all fails, 
		/// but error message is logged for debug purposes.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="scope"></param>
		/// <returns></returns>
		static object EvalCompiledCode(string name, ILocalScope scope)
		{
			// Nothing ever assigns this, so failures of the first attempt are swallowed and only
			// the expression error is logged and thrown.
			Exception evaluationError = null;

			try
			{
				return CompiledCode.Compile(name).Evaluate(scope);
			}
			catch
			{
				// no further action
			}

			try
			{
				var expressionStr = name.Trim().TrimStart('{').TrimEnd('}');
				var parserResult = ExpressionsParser.Parse(expressionStr);
				return CompiledExpression.Compile(parserResult.Body).Evaluate(scope);
			}
			catch (Exception ex)
			{
				if (evaluationError != null)
				{
					Log.Write(LR.GetLog("EvaluateCode first attempt exception"), evaluationError, Log.LogType.Error);
					throw evaluationError;
				}
				Log.Write(LR.GetLog("EvaluateCode CompiledExpression exception"), ex, Log.LogType.Error);
				// "throw ex" resets the exception's stack trace to this point.
				throw ex;
			}
		}

		/// <summary>
		/// Evaluate template into TextBlock that allow to concatenate values, and format output according to escape characters: *** This is merely a ***, {bold}bold {italic}and italic{{and not italic{{ but just bold{{{{normal.
		/// </summary>
		/// <remarks>Template itself have literals and expressions inside curl braces, also inside expressions may be defined other inner literals, and even inner expression with double curl braces. 
		/// <example>Name: {Name} {number {no}}, {firstname {f-name}} {lastname {s-name}} {firstname2 {f-name2}} {lastname2 {s-name2} } </example>
		/// </remarks>
		/// <param name="template">Template to be used for parsing, *This is a Template*"/></param>
		/// <param name="scope">current session to be used for variable evaluation</param>
		/// <returns></returns>
		public static TextBlock ProcessTemplate(string template, ILocalScope scope)
		{
			return ProcessTemplate(template, true, scope);
		}

		/// <summary>
		/// Evaluate template into TextBlock that allow to concatenate values, and format output according to escape characters: *This is* *a* simple template.<b/>
		/// For example:<b/>
		/// TextBlock tb = TextBlock.Parse("Name: {Name} {number {no}}");
		/// tb.Refresh(null, scope);
		/// </summary>
		/// <param name="template">Template to be used for parsing, *This is a Template*"/></param>
		/// <param name="removeUnnecessarySymbols">Remove unnecessary symbols</param>
		/// <param name="scope">current session to be used for variable evaluation</param>
		/// <returns></returns>
		public static TextBlock ProcessTemplate(string template, bool removeUnnecessarySymbols, ILocalScope scope)
		{
			return ProcessTemplate(null, template, removeUnnecessarySymbols, scope);
		}

		/// <summary>
		/// Evaluate template into TextBlock that allow to concatenate values, and format output according to escape characters: *This is* *a* simple template.<b/>
		/// For example:<b/>
		/// TextBlock tb = TextBlock.Parse("Name: {Field1} {number {Field2}}");<b/>
		/// tb.Refresh(flds, scope);
		/// </summary>
		/// <param name="source">Source to be used to have scope.GetVariableValue look for its fields, properties, like Field1</param>
		/// <param name="template">Template to be used for parsing, *This is a Template*"/></param>
		/// <param name="removeUnnecessarySymbols">Remove unnecessary symbols</param>
		/// <param name="scope">current session to be used for variable evaluation</param>
		/// <returns></returns>
		public static TextBlock ProcessTemplate(object source, string template, bool removeUnnecessarySymbols, ILocalScope scope)
		{
			return ProcessTemplate(source, template, removeUnnecessarySymbols, true, true, scope);
		}

		/// <summary>
		/// Evaluate template into TextBlock that allow to concatenate values, and format output according to escape characters: *This is* *a* {EMS} simple template.<b/>
		/// For example:<b/>
		/// TextBlock tb = TextBlock.Parse("Name: {Field1} {number {Field2}}");<b/>
		/// tb.Refresh(flds, scope);
		/// </summary>
		/// <param name="source">Source to be used to have scope.GetVariableValue look for its fields, properties, like Field1</param>
		/// <param name="template">Template to be used for parsing, *This is a Template*"/></param>
		/// <param name="removeUnnecessarySymbols">Remove unnecessary symbols</param>
		/// <param name="scope">current session to be used for variable evaluation</param>
		/// <param name="fTrim">Trim value of *qoutes*</param>
		/// <returns></returns>
		public static TextBlock ProcessTemplate(object source, string template, bool removeUnnecessarySymbols, bool throwExp, bool fTrim, ILocalScope scope)
		{
			try
			{
				// A null scope falls back to the default scope of the expression engine.
				scope = scope ?? CompiledExpression.DefaultLocalScope;
				var r = TextBlock.Parse(template, throwExp, fTrim);

				r.Refresh(source, scope);

				// Trimming happens after Refresh, so it works on the evaluated values.
				if (removeUnnecessarySymbols)
					r.Trim();

				return r;
			}
			catch (Exception ex)
			{
				Log.Write("ActionSession.ProcessTemplate(" + template + "):", ex);
				// On any failure a readable error block is returned instead of throwing, so
				// callers always get a TextBlock.
				return TextBlock.Parse(LR.Get("template processing error "));
			}
		}

		/// <summary>
		/// Resolve templated value into real data value that as double, string etc;
		/// </summary>
		/// <param name="name">Templated variable, as "{Name}" or "{{Name} {Age}}"</param>
		/// <param name="scope">Session</param>
		/// <returns></returns>
		public static object FindTemplateValue(string name, ILocalScope scope)
		{
			return FindTemplateValue(name, false, scope);
		}

		/// <summary>
		/// Returns plain text unchanged unless its first non-whitespace character is '{'. Otherwise
		/// it evaluates the text. Errors are logged and give null.
		/// </summary>
		public static object FindTemplateValue(string name, bool expressionGuaranteed, ILocalScope scope)
		{
			try
			{
				if (string.IsNullOrEmpty(name))
					return null;

				if (!expressionGuaranteed)
				{
					// Only the first non-whitespace character is checked. For example "  {A}" goes
					// on to evaluation, while "A {B}" comes back as it was.
					for (Int32 i = 0; i < name.Length; i++)
					{
						if (!Char.IsWhiteSpace(name[i]))
						{
							if (name[i] == '{')
								break;
							else
								return name;
						}
                    }
				}
                name = name.Trim();
                // These names are checked after Trim and ignore case, so " {NULL} " gives null and
                // "{Empty}" gives "".
                if (string.Equals(name, "{null}", StringComparison.OrdinalIgnoreCase))
                    return null;
                if (string.Equals(name, "{empty}", StringComparison.OrdinalIgnoreCase))
                    return "";
				// A single-character name "{" passes this check too, because its first and last
				// character are the same.
				if (name[0] == '{' && name[name.Length - 1] == '}')
				{
					Code result = null;
					result = TemplatesParser.Parse(name);
					// Only the first top-level "expr" token is evaluated. Any other parts of the
					// template are ignored.
					var tokInnerExpression = result.Body.FindFirstShallow("expr");
					var expr = CompiledExpression.Compile(tokInnerExpression);
					var value = expr.Evaluate(scope);
					// A TextBlock result is flattened to its formatted string, so callers get a
					// primitive value.
					if (value is TextBlock)
						return (value as TextBlock).ToFormattedString();
					return value;
				}
				else
				{
					return EvalCompiledCode(name, scope);
				}
			}
			catch (Exception ex)
			{
				Log.Write("ActionSession.FindTemplateValue(" + name + "):", ex);
				return null;
			}
		}
	}
}
