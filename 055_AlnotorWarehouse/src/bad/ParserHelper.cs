using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
namespace Alnotor.Warehouse.bad
{

	/// <summary>
	/// TemplateDescription
	/// </summary>
	public class TemplateDescription
	{
		public string RegularExpression
		{
			get { return regularExpression; }
			set
			{
				regularExpression = value;
				regEx = new Regex(regularExpression);
			}
		}

		public Regex Regex
		{
			get { return regEx; }
		}

		public TemplateDescription()
		{
		}

		private Regex regEx = null;
		private string regularExpression = "";

		public NameValueCollection KeyToInfo = null;
	}

	public class ParsingResult
	{
		public ParsingResult()
		{
		}

		public NameValueCollection Values = new NameValueCollection();
		public NameValueCollection PatternInfos = new NameValueCollection();
	}

	/// <summary>
	/// Пример создания шаблона:
	/// 
	///	"\{SERIAL:11,2} \{PROD:11,04} \{ART:013,0} \{LEVY:03} \{SHF:5,0} \{PAN:03} \{DATE:08}</br>";
	/// </summary>
	public class TemplateParser
	{
		public TemplateParser()
		{
		}
		static Hashtable templateToDescr = new Hashtable();// : string -> TemplateDescription		

		/// <summary>
		/// public static TemplateDescription template:
		/// "\{SERIAL:11,2} \{PROD:11,04} \{ART:013,0} \{LEVY:03} \{SHF:5,0} \{PAN:03} \{DATE:08}</br>";
		/// </summary>
		/// <param name="template"></param>
		/// <returns></returns>
		public static TemplateDescription ProcessTemplate(string template)
		{
			TemplateDescription d = templateToDescr[template] as TemplateDescription;
			if (d != null) return d;
			int nCur = 0;
			string regEx = template;
			NameValueCollection keyToInfo = null;
			while (nCur < template.Length)
			{
				// Each field in the template has the form {name:pattern}. The search for ':' and
				// '}' starts from the brace found before it, so a field that is not closed ends
				// the scan.
				int nStart = template.IndexOf('{', nCur);
				if (nStart == -1) break;
				int nSep = template.IndexOf(':', nStart);
				if (nSep == -1) break;
				int nEnd = template.IndexOf('}', nSep);
				if (nEnd == -1) break;

				int nNameLength = nSep - nStart - 1;
				int nPatLength = nEnd - nSep - 1;
				// A field with an empty name is skipped. An empty pattern passes this check and
				// leads to a match-anything group.
				if (nNameLength <= 0 || nPatLength < 0)
				{
					nCur = nEnd + 1; continue;
				}
				string name = template.Substring(nStart + 1, nNameLength);
				string pat = template.Substring(nSep + 1, nPatLength);

				// pat may be like "19.0"
				int len;
				try
				{
					// A pattern such as "2.1" or "2,1" gives a fixed width equal to the sum of its
					// parts, here 3. A part that is not a number counts as 0, so "x,y" gives 0.
					string[] ss = pat.Split(new char[]{ '.', ','});
					if (ss.Length > 1)
					{
						int c1 = 0;
						int c2 = 0;
						try { c1 = int.Parse(ss[0]); }
						catch { }
						try { c2 = int.Parse(ss[1]); }
						catch { }
						len = c1 + c2;
					}
					else
						len = int.Parse(pat);
				}
				catch (Exception)
				{
					// A single pattern that is not a number uses its own text length as the width,
					// so "ab" gives 2 and "" gives 0.
					len = pat.Length;
				}

				string removing = template.Substring(nStart, nEnd - nStart + 1);
				string adding;
				// For example, {A:3}-{B:2.1} becomes (?<A>.{3})-(?<B>.{3}). A width of 0 becomes
				// .* and matches any length.
				if (len > 0) adding = "(?<" + name + ">" + ".{" + len.ToString() + "})";
				else adding = "(?<" + name + ">" + @".*)";
				// String.Replace swaps every copy of this exact field text at once, so a field
				// repeated in the template becomes a group at each of its places.
				regEx = regEx.Replace(removing, adding);
				if (keyToInfo == null) keyToInfo = new NameValueCollection();
				keyToInfo[name] = pat;
				nCur = nEnd + 1;
			}
			// A template with no usable fields returns null and is not added to the cache, so it
			// is parsed again on each call.
			if (keyToInfo == null || keyToInfo.Count == 0) return null;
			// \A and \Z anchor the pattern to the whole barcode. \Z also lets the barcode end with
			// a single trailing newline.
			regEx = @"\A" + regEx + @"\Z";
			TemplateDescription res = new TemplateDescription();
			res.RegularExpression = regEx;
			res.KeyToInfo = keyToInfo;
			templateToDescr[template] = res;
			return res;
		}

		public static ParsingResult Parse(string barcode, TemplateDescription template)
		{
			Regex regEx = template.Regex;
			Match m = regEx.Match(barcode); // parse barcode
			if (!m.Success) return null;
			ParsingResult res = new ParsingResult();
			// This field holds the template's own KeyToInfo instance, so it is the same collection
			// and not a copy.
			res.PatternInfos = template.KeyToInfo;
			foreach (string key in template.KeyToInfo.Keys)
			{
				// Values gets an entry only for groups that took part in the match. A key with no
				// matching group is left out and does not get an empty value.
				if (m.Groups[key].Success)
				{
					res.Values[key] = m.Groups[key].Value;
				}
			}
			return res;
		}
	}
}
