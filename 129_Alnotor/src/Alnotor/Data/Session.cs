/*
 * Holds a single process-wide table of named objects and expands text placeholders against it.
 * Values live in a Hashtable reached through the indexer. The setter, Remove and ClearSession
 * raise ValueChanged, while SetWithoutEvent writes without raising it. ProcessTemplate finds each
 * {...} span and hands it to FindTemplateValue. FindTemplateValue returns literals and keywords
 * directly, walks dotted paths through the table by reflection or IExpandable, and sends any body
 * containing an arithmetic operator to CalcValue. CalcValue resolves each name in the expression
 * back through FindTemplateValue, substitutes invariant-culture text, evaluates it with MathParser
 * and can format the result through Format.
 */
#region Using directives

using System;
using System.Collections;
using System.Text.RegularExpressions;
using Alnotor.Warehouse;
using MathParser;

#endregion

namespace Alnotor.Data
{
	/// <summary>
	/// Класс, представляющий сессионную информацию, общую для всех задач и шаблонов
	/// </summary>
	public class Session
	{
		/// <summary>
		/// The constructor is private, so the only instance is the one handed out by ActiveSession.
		/// </summary>
		private Session()
		{
		}

		static private Session activeSession;

		/// <summary>
		/// Возвращает активную сессию, создавая её при первом обращении
		/// </summary>
		static public Session ActiveSession
		{
			get 
			{
				// The instance is created on the first read and reused by every later caller.
				if (activeSession == null)
					activeSession = new Session();
				return activeSession;
			}
		}

		/// <summary>
		/// Object-like доступ по имени объекта.
		/// </summary>
		public object this[string name]
		{
			get
			{
				// The Hashtable indexer yields null for a missing name, so an absent entry and a
				// null-valued entry look the same here; Contains tells them apart.
				return sessionObjects[name];
			}
            set
            {
                // The comparison is by reference, because both sides are typed object. Assigning
                // an equal but distinct string or boxed number therefore still counts as a change
                // and fires ValueChanged.
                if (sessionObjects[name] != value)
                {
                    sessionObjects[name] = value;
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
		}

        /// <summary>
        /// Writes to the same table as the indexer but never notifies ValueChanged listeners, even
        /// when the value differs.
        /// </summary>
        internal void SetWithoutEvent(string name, object value)
        {
            sessionObjects[name] = value;
        }


		/// <summary>
		/// Проверяет, содержит ли сессия объект с указанным именем.
		/// </summary>
		/// <param name="name">Имя объекта, который надо найти</param>
		/// <returns><b>True</b> если объект существует, в противном случае <b>false</b></returns>
		public bool Contains(string name)
		{
			return sessionObjects.ContainsKey(name);
		}

        /// <summary>
        /// Выбрасывается при каждом изменении Session
        /// </summary>
        public event EventHandler ValueChanged;


		/// <summary>
		/// Очищает сессию
		/// </summary>
		public void ClearSession()
		{
			// The event is raised even when the table was already empty.
			sessionObjects.Clear();
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Удалить объект из сессии
		/// </summary>
		public void Remove(string name)
		{
			// A missing name is ignored by Hashtable.Remove, but the event is still raised.
			sessionObjects.Remove(name);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Обработать шаблон
		/// </summary>
		public string ProcessTemplate(string template)
		{
		    // Any exception during scanning or lookup replaces the whole output with a localized
		    // error text, not a partly expanded string.
		    try
		    {
		        if (template == "")
		            return "";

		        int pos = 0;
		        string res = template;

		        // Positions come from the original template while replacements go into res, so
		        // substituted values are never rescanned for braces.
		        while (pos < template.Length)
		        {
		            int start = template.IndexOf('{', pos);
		            if (start == -1)
		            {
		                break;
		            }
		            // A placeholder runs from a '{' to the first '}' after it. When no '}' is
		            // left, scanning stops and the remaining text is kept unchanged.
		            int end = template.IndexOf('}', start);
		            if (end == -1)
		            {
		                break;
		            }

		            int len = end - start + 1;

		            if (len <= 0)
		            {
		                pos = start;
		                continue;
		            }
		            else
		            {
		                string val = template.Substring(start, len);
		                // A null lookup result is written as an empty string.
		                object valObj = FindTemplateValue(val);
		                string valStr = "";

		                if (valObj != null)
		                {
		                    // Dates always print as dd/MM/yyyy with invariant separators, whatever
		                    // the current culture.
		                    if (valObj is DateTime)
		                        valStr = ((DateTime) valObj).ToString("dd/MM/yyyy",
		                            System.Globalization.CultureInfo.InvariantCulture);
		                    else
		                        valStr = valObj.ToString();
		                }
		                // Replace swaps every copy of this placeholder at once. For "{a}-{a}" with
		                // a = 1 the first pass gives "1-1", and the second match finds nothing
		                // left to replace.
		                res = res.Replace(val, valStr);

		                pos = end + 1;
		            }

		        }

		        return res;
		    }
		    catch (Exception)
		    {
		        return LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\Session\\Session.cs:129");
		    }
		}

        /// <summary>
        /// Matches dotted names such as Order.Total but also numeric literals such as 2.5;
        /// CalcValue skips the matches that do not start with a letter.
        /// </summary>
        static Regex regex = new Regex(@"(\w+\.)*\w+", RegexOptions.Singleline);

		/// <summary>
		/// Вычисляет значение арифметического выражения с переменными сессии.
		/// </summary>
		public object CalcValue(string s)
		{
			string v, fmt;
			// Text after the first ':' is the output format. "a*2:(0:F1)" splits into expression
			// "a*2" and format "(0:F1)".
			int pos = s.IndexOf(":");
			if (pos == -1)
			{
				v = s;
				fmt = "";
			}
			else
			{
				fmt = s.Substring(pos+1);
				v = s.Substring(0, pos);
			}
            // Spaces are removed so the regex sees each dotted name as one unbroken match.
            v = v.Replace(" ", "");

            string res = v.Clone() as string;
            bool containsVars = false;

            int shift = 0;
            Match m = regex.Match(v);
            // Matches that do not start with a letter are number literals and are skipped.
            while (m.Success)
            {
                if (m.Value.Length == 0 || !char.IsLetter(m.Value[0])) { m = m.NextMatch(); continue; }
                // Each name is resolved as a placeholder, so dotted paths and CurrentDate also
                // work inside expressions.
                var vrValue = FindTemplateValue("{" + m.Value + "}");
                // A missing or empty variable is substituted as 0 but does not mark the expression
                // as having variables. DateTime.MinValue does not mark it either.
                if (vrValue == null || vrValue == (object)"")
                    vrValue = 0;
                else 
                {
                    if (vrValue is DateTime)
                    {
                        if (((DateTime)vrValue) != DateTime.MinValue)
                            containsVars = true;
                    }
                    else
                        containsVars = true;
                }
                string value;
                // Substitution uses the invariant culture, so the parser always sees '.' as the
                // decimal point.
                if (vrValue is double)
                    value = ((double)vrValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
                else if( vrValue is DateTime)
                    value = ((DateTime)vrValue).ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
                else
                    value = Convert.ToString(vrValue, System.Globalization.CultureInfo.InvariantCulture);

                // Only this match is replaced, so a name inside a longer one is left alone.
                res = res.Remove(m.Index + shift, m.Length).Insert(m.Index + shift, value);
                // shift is the total length change so far, which keeps the indices of later
                // matches, measured in v, aligned with res. For "a+b" with a = 10, res becomes
                // "10+b" and shift is 1, so b at index 2 in v is replaced at index 3.
                shift += value.Length - m.Length;
                m=m.NextMatch();
            }

            // When no variable had a usable value, nothing is evaluated: "x*2" with x unset yields
            // an empty string.
            if (!containsVars)
                return "";

            double val=0;

			try
			{
                Parser parser = new Parser(Mode.DEG);
                if (parser.Evaluate(res))
                {
                    val = parser.Result;
                }
                else
                {
                    // On a parse failure the substituted text is returned. FindTemplateValue
                    // treats that as no result only when it equals the text it passed in.
                    return res;      // Ошибка в выражении
                }

                // With format "(0:F1)" and a result of 6, Format applies "{0:F1}".
                if (fmt!=string.Empty)
                    return Format(val, fmt);

				return val;
			}
			catch (Exception)
			{
				// Exceptions from the parser or from formatting give null.
				return null;
			}
		}

        public static string Format(object obj, string format)
        {
            if (obj == null)
                return "";
			// Parentheses stand in for braces because ProcessTemplate ends a placeholder at the
			// first '}'. "(0:N2)" becomes "{0:N2}".
			format = format.Replace("(", "{");
			format = format.Replace(")", "}");
			try
			{
				// Format is used with the current culture, unlike the invariant-culture
				// substitutions in CalcValue.
				return string.Format(format, obj);
			}
			catch
			{
				// An invalid format string gives a localized error text instead of throwing.
				return LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\Session\\Session.cs:226");
			}
		}

		/// <summary>
		/// Находит значение шаблона
		/// </summary>
		/// <param name="name">Шаблон вида {имя.свойство:формат}</param>
		public object FindTemplateValue(string name)
		{
			// Null and empty input both yield null.
			if(name == null || name == string.Empty)
				return null;

			try
			{
				name = name.Trim();
				object result = null;
				// Text that does not start with '{' is a literal and comes back trimmed but
				// otherwise unchanged.
				if(!name.StartsWith("{"))
					return name;

				// The keywords {null} and {empty} give null and an empty string without touching
				// the table.
				if (name == "{null}" )
					return null;

				if (name == "{empty}" )
					return "";

				if (name[0] == '{' && name[name.Length-1] == '}')
					name = name.Substring(1, name.Length-2);

				string format = "";

				int fmtPos = name.IndexOf(":");
				string body = name;

				// Requiring fmtPos > 0 means a ':' in the first position is not taken as a format
				// separator.
				if (fmtPos > 0)
				{
					format = name.Substring(fmtPos + 1);
					body = name.Substring(0, fmtPos);
				}

				// Any of these characters sends the body to CalcValue, so a name containing '-' is
				// also treated as an expression.
				if (body.IndexOfAny(new char[]{'+', '-', '/', '*','^'}) >= 0)
				{
					result = CalcValue(name);
					// CalcValue receives the text including its format. A null result, or one
					// whose text equals the input, falls through to an ordinary lookup.
					if (result != null && result.ToString() != name)
					{
                        // Decimal results are turned into double so callers get one numeric type.
                        if (result is decimal)
                            result = Convert.ToDouble(result);
						return result;						
					}
					else
						result = null;
				}

				name = body;
				string[] parts = name.Split(new char[]{'.'});
				if (parts.Length == 0)
					return null;

				// CurrentDate is a built-in root that returns the current local time instead of a
				// table entry.
				if (parts[0] == "CurrentDate")
					result = DateTime.Now;
				else
					result = sessionObjects[parts[0]];
				if (parts.Length == 1)
				{
					if (format != string.Empty)
						return Format(result, format);
					return result;
				}

                if (result == null)
                    return null;

				// "Order.Items.Count" reads the table entry Order, then the public property Items,
				// then Count. A segment ending in "()" calls a public parameterless method. Other
				// segments try a public property first, then IExpandable.GetField.
				for(int i = 1; i < parts.Length; i++)
				{
					try
					{
                        if (parts[i].EndsWith("()"))
                        {
                            System.Reflection.MethodInfo mi = result.GetType().GetMethod(parts[i].Substring(0, parts[i].Length - 2), new Type[0]);
                            if (mi != null)
                            {
                                result = mi.Invoke(result, null);
                                continue;
                            }
                        }
                        else
                        {
                            System.Reflection.PropertyInfo pi = result.GetType().GetProperty(parts[i]);
                            if (pi != null)
                            {
                                result = pi.GetValue(result, null);
                                continue;
                            }

                            if (result is IExpandable)
                            {
                                result = (result as IExpandable).GetField(parts[i]);
                                continue;
                            }
                        }
					}
					catch (Exception)
					{
						// An exception while reading a member yields null, not the error text
						// produced by the outer handler.
						return null;
					}
					// Reached when a segment matched nothing, including a "()" segment with no
					// such method, which does not fall back to a property.
					return null;
				}

				if (format != string.Empty)
					return Format(result, format);
				return result;
			}
			catch (Exception)
			{
				// Any other failure returns the localized error text followed by the name being
				// resolved.
				return LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\Session\\Session.cs:343") + name;
			}
		}

		/// <summary>
		/// Session variables set
		/// </summary>
		Hashtable sessionObjects = new Hashtable();
	}
}
