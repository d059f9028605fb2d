/*
 * Turns a barcode template with {name:length} placeholders into an anchored regular expression,
 * then uses it to split barcodes into named values. ProcessTemplate builds a TemplateDescription
 * and caches it by template text in a static Hashtable shared by all calls. Parse matches a
 * barcode against that description and returns the captured values along with each key's length
 * text.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Text.RegularExpressions;

namespace Alnotor.StockTaking
{
	public class TemplateDescription
	{
		string regularExpression = "";
		Regex regEx;

		public NameValueCollection KeyToInfo;

		public TemplateDescription()
		{
		}

		public string RegularExpression
		{
			get { return regularExpression; }
			set
			{
				regularExpression = value;
				regEx = new Regex(regularExpression);
			}
		}

		public Regex   Regex
		{
			get { return regEx; }
		}
	}

	public class ParsingResult
	{
		public NameValueCollection Values = new NameValueCollection();
		public NameValueCollection PatternInfos = new NameValueCollection();

		public ParsingResult()
		{
		}
	}


	public class TemplateParser
	{
		static Hashtable templateToDescr = new Hashtable();

		//Строит регулярное выражение, соответствующее шаблону.
		//Возвращает null в случае неудачи
		public static TemplateDescription ProcessTemplate(string template)
		{
			TemplateDescription cachedTempl = templateToDescr[template] as TemplateDescription;
			if (cachedTempl != null)
				return cachedTempl;

			int pos = 0;
			string regEx = template;

            NameValueCollection keyToInfo = null;

			while (pos < template.Length)
			{
				//Ищем {....}
				int start = template.IndexOf('{', pos);
				if (start == -1)
					break;
				int end = template.IndexOf('}', start);
				if (end == -1)
					break;

				//внутри - НАЗВ_ПОЛЯ:ДЛИНА
				int colon = template.Substring(start, end - start).IndexOf(':');
				if (colon != -1)
					colon += start;

				int nameLen = colon == -1 ? end - start - 1 : colon - start - 1;
				int lenLen = colon == -1 ? 0 : end - colon - 1;

				// A placeholder with an empty name, such as {} or {:5}, is left unchanged in the
				// pattern.
				if(nameLen <= 0 || lenLen < 0)
				{
					pos = end + 1;
					continue;
				}

				string key = template.Substring(start + 1, nameLen);
				string lenStr = colon == -1 ? "" : template.Substring(colon + 1, lenLen);
				int len = 0;

				if(!lenStr.IsEmptyOrNull())
				{
					try
					{
						// A length written as 4.2 or 4,2 adds both parts, giving 6 characters. A
						// part that fails to parse counts as 0.
						string[] parts = lenStr.Split(new char[]{'.', ','});

						if(parts.Length > 1)
						{
							int len1 = 0, len2 = 0;
							try{ len1 = int.Parse(parts[0]); } catch {}
							try{ len2 = int.Parse(parts[1]); } catch {}

							len = len1 + len2;
						}
						else
							len = int.Parse(lenStr);
					}
					catch
					{
						// A non-numeric length falls back to its own character count, so "abc"
						// gives 3.
						len = lenStr.Length;
					}
				}

				//Нашли шаблон в строке - должны записать его в RegEx.

				//Для начала определимся, что именно записывать:
				string 
					patternWhole = template.Substring(start, end - start + 1),
					pattern;

				// A length of zero or less gives a greedy .* group. Otherwise {ART:6} becomes
				// (?<ART>.{6}).
				if(len > 0)
					pattern = "(?<" + key + ">.{" + len.ToString() + "})";
				else
					pattern = "(?<" + key + ">.*)";

				// Replace rewrites every occurrence of identical placeholder text at once.
				regEx = regEx.Replace(patternWhole, pattern);

                //Сохраним информацию о ключе
                if (keyToInfo == null)
                    keyToInfo = new NameValueCollection();
                keyToInfo[key] = lenStr;

				pos = end + 1;
			}

			//Приступаем к созданию шаблона для регулярного выражения - дополняем его \A и \Z, чтобы он был законченным и соответствовал всей строке
            if (keyToInfo == null || keyToInfo.Count == 0)
				return null; //не нашли ни одного выражения

			// \A and \Z make the pattern match the whole string, though \Z still allows one
			// trailing newline.
			regEx = "\\A" + regEx + "\\Z";

            //Запомним все-таки...
            TemplateDescription descr = new TemplateDescription();
            descr.RegularExpression = regEx;
            descr.KeyToInfo = keyToInfo;

            // Only successful results are cached, so a template without placeholders is rebuilt on
            // every call.
            templateToDescr[template] = descr;
            return descr;

		}

		//Разбирает строку на основе шаблона (описания в template)
		public static ParsingResult Parse(string barcode, TemplateDescription template)
		{
			Match m = template.Regex.Match(barcode);

			// A barcode that does not fit the anchored pattern returns null instead of a partial
			// result.
			if(!m.Success)
				return null;

			ParsingResult result = new ParsingResult();

            result.PatternInfos = template.KeyToInfo;

            foreach (string key in template.KeyToInfo.Keys)
            {
                // A group that took no part in the match adds no entry to Values.
                if (!m.Groups[key].Success)
                    continue;

                result.Values[key] = m.Groups[key].Value;
            }

			return result;
		}
	}
}
