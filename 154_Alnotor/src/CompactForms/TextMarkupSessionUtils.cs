/*
 * Reads and assigns template values by compiling a name into an expression and evaluating it
 * against a local scope. That scope is the one passed in, the active session scope, or a temporary
 * session built on top of it with extra variables. Braced templates are cut down to bare names
 * before they are compiled. Assignments store the value under a fixed temporary variable and then
 * evaluate "name = temp". Failures are logged and returned as null or an empty string instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using static Alnotor.CompactForms.TextMarkup;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
	class TextMarkupSessionUtils : ITextMarkupSessionUtils
	{
		const string TEMP_SESSION_VALUE = "___value___";

		#region Utility methods

		ILocalScope GetCurrentLocalScope()
		{
			var ls = CoreUtils.ActiveSessionLocalScope;
			return ls != null ? ls : CompiledExpression.DefaultLocalScope;
		}

		/// <summary>
		/// Declares every update key in a temporary session built on the current scope, then sets
		/// each value.
		/// </summary>
		ILocalScope GetLocalScope(KeyValuePair<string, object>[] sessionUpdates)
		{
			ILocalScope ls = GetCurrentLocalScope();
			string[] names = new string[sessionUpdates.Length];
			for (int i = 0; i < sessionUpdates.Length; i++)
			{
				names[i] = sessionUpdates[i].Key;
			}
			var cs_ = CoreUtils.CreateTempSession(ls, names);
			foreach (var kvp in sessionUpdates)
			{
				cs_.SetVariableValue(kvp.Key, kvp.Value);
			}
			return cs_;
		}

		#endregion

		/// <summary>
		/// Trims the template and strips one outer pair of braces: " {a.b} " gives "a.b", and "{}"
		/// gives "".
		/// </summary>
		string ExtractName(string template)
		{
			if (String.IsNullOrEmpty(template))
			{
				return "";
			}
			var name = template.Trim();
			if (String.IsNullOrEmpty(name))
			{
				return "";
			}
			if (name[0] == '{' && name[name.Length - 1] == '}')
			{
				return name.Substring(1, name.Length - 2);
			}
			return name;
		}

		public object ExtractTemplate(string template, ILocalScope localScope)
		{
			var name = ExtractName(template);
			var result = GetVariable(name, localScope);
			return result;
		}

		public object ExtractTemplate(string template, KeyValuePair<string, object>[] sessionUpdates)
		{
			var ls = GetLocalScope(sessionUpdates);
			var name = ExtractName(template);
			try
			{
				var ce = CompiledExpression.Compile(name);
				var result = ce.Evaluate(ls);
				return result;
			}
			catch (Exception ex)
			{
				Log.Write(String.Format("TextMarkup::ExtractTemplate('{0}') failed", name), ex);
				return null;
			}
		}

		public void SetTemplateValue(string template, object value)
		{
			var name = ExtractName(template);
			SetVariable(name, value);
		}

		public void SetTemplateValue(string template, object value, KeyValuePair<string, object>[] sessionUpdates)
		{
			var ls = GetLocalScope(sessionUpdates);
			var name = ExtractName(template);
			SetVariable(name, value, ls);
		}

		public object GetVariable(string name, ILocalScope localScope)
		{
			try
			{
				ILocalScope ls = GetCurrentLocalScope();
				if (localScope != null)
					ls = localScope;
				// An empty name or a missing scope yields null without compiling.
				if (String.IsNullOrEmpty(name) || ls == null)
					return null;
				var ce = CompiledExpression.Compile(name);
				return ce.Evaluate(ls);
			}
			catch (Exception ex)
			{
				Log.Write(String.Format("TextMarkup::GetVariable('{0}') failed", name), ex);
				return null;
			}
		}

		public void SetVariable(string name, object value)
		{
			SetVariable(name, value, GetCurrentLocalScope());
		}

		public void SetVariable(string name, object value, ILocalScope scope)
		{
			if (String.IsNullOrEmpty(name) || scope == null)
			{
				return;
			}
			try
			{
				name = ExtractName(name);
				// The value goes through a scope variable because the compiled assignment text
				// cannot hold an arbitrary object; "{x}" becomes "x = ___value___".
				scope.SetVariableValue(TEMP_SESSION_VALUE, value);
				var c_ = CompiledExpression.Compile(String.Format("{0} = {1}", name, TEMP_SESSION_VALUE));
				c_.Evaluate(scope);
			}
			catch (Exception ex)
			{
				Log.Write("TextMarkup.SessionUtils.SetVariable", ex);
			}
		}

		public string GetTemplateValueCached(string template, string objectTemplateName, object value, ref TextBlock tb, ref int fastIndex)
		{
			if (String.IsNullOrEmpty(template))
			{
				return "";
			}
			// A template without braces first tries direct field lookup. A negative fastIndex
			// afterwards means the lookup did not apply, so the code falls through to parsing.
			if (!template.Contains("{"))
			{
				// This is an expandable field template, fast path
				object val = CoreUtils.GetExpandableFieldValue(value, template, ref fastIndex);
				if (fastIndex >= 0)
				{
					if (val == null)
						return "";
					return val.ToString();
				}
			}
			// Ok, this is a real textblock case
			if (tb == null)
			{
				try
				{
					tb = TextBlockParser.Parse(template);
				}
				catch (Exception ex)
				{
					Log.Write("GetTextBlockValueCached", ex);
					return "";
				}
			}
			// The object is bound under objectTemplateName, so expressions in the block can refer
			// to it by that name.
			var ls = CoreUtils.CreateTempSession(GetCurrentLocalScope(), new string[]{ objectTemplateName });
			ls.SetVariableValue(objectTemplateName, value);
			tb.Refresh(this, ls, CompiledExpression.DefaultGlobalScope);
			var result = tb.ToString();
			if (result == null)
			{
				return "";
			}
			return result.ToString();
		}

		public string EvaluteTemplate(string template, ILocalScope localScope)
		{
			try
			{
				// Unlike the cached variant, this parses the template on every call.
				if (localScope == null)
					localScope = GetCurrentLocalScope();
				var tb = TextBlockParser.Parse(template);
				tb.Refresh(this, localScope, CompiledExpression.DefaultGlobalScope);
				var result = tb.ToString();
				if (result == null)
				{
					return "";
				}
				return result.ToString();
			}
			catch (Exception ex)
			{
				Log.Write("EvaluteTemplate", ex);
				return "";
			}
		}
	}
}
