using System;
using System.IO;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Holds sections parsed by Read, keyed by lower-cased section name; each maps lower-cased key
	/// to its raw value text.
	/// </summary>
	public class IniFile
	{
		private List<string>										_listStrings = new List<string>();
		private Dictionary<string, Dictionary<string, string>>		_dictIniFile = new Dictionary<string, Dictionary<string, string>>();

		public IniFile()
		{
		}

		/// <summary>
		/// Reads whole *.ini file into internal structures
		/// </summary>
		/// <param name="strFileName">[in] - *.ini file to read</param>
		/// <returns>True on success</returns>
		public bool Read(string strFileName)
		{
			string strSection = null;
			Dictionary<string, string> dictValues = null;

			try
			{
				using (TextReader reader = File.OpenText(strFileName))
				{ 
					string strCurrent;
					while ((strCurrent = reader.ReadLine()) != null)
					{
						if (strCurrent == "")
							continue;

						int nSectionStart = strCurrent.IndexOf('[');

						if (nSectionStart != -1)
						{
							int nSectionEnd = strCurrent.IndexOf(']', nSectionStart);
							
							if (nSectionEnd == -1)
								continue;

							// A section is stored only when the next header or end of file is
							// reached; a repeated section name makes Add throw, so Read returns
							// false.
							if (!string.IsNullOrEmpty(strSection)) 
								_dictIniFile.Add( strSection, dictValues );
							
							dictValues = new Dictionary<string, string>();
							nSectionStart++;
							// For "[Scan]" the name is "scan"; text outside the brackets is
							// ignored.
							strSection = strCurrent.Substring(nSectionStart, nSectionEnd - nSectionStart).ToLower();
							continue;
						}

						int nNameEnd = strCurrent.IndexOf('=');

						if (nNameEnd == -1)
							continue;

						string strName = strCurrent.Substring(0, nNameEnd).Trim().ToLower();
						nNameEnd++;
						// Everything after the first '=' is kept, trimmed, so "a = b=c" gives
						// "b=c".
						string strValue = strCurrent.Substring(nNameEnd, strCurrent.Length - nNameEnd).Trim();
						// A name=value line before any header leaves dictValues null and throws; a
						// repeated key also throws.
						dictValues.Add( strName, strValue );
					}

					if (!string.IsNullOrEmpty(strSection))
						_dictIniFile.Add( strSection, dictValues );
				}

				return true;
			}
			catch (Exception e)
			{
				Log.Write("IniFile.Read: " + strFileName, e);
				return false;
			}
		}

		/// <summary>
		/// Reads the value from internal structures
		/// </summary>
		/// <param name="strSection">[in] - name of the section</param>
		/// <param name="strKey">[in] - key in the section</param>
		/// <param name="nDefaultValue">[in] - default value if smthing goes wrong</param>
		/// <returns>A value of the key in the section</returns>
		public int GetValue(string strSection, string strKey, int nDefaultValue)
		{
			try
			{
				strSection = strSection.ToLower();
				Dictionary<string, string> dictSection;
				bool haveSection = _dictIniFile.TryGetValue(strSection, out dictSection);

				if (!haveSection)
					return nDefaultValue;

				strKey = strKey.ToLower();
				string strValue;
				bool haveKey = dictSection.TryGetValue(strKey, out strValue);

				if (!haveKey)
					return nDefaultValue;

				// A value starting with a sign returns the default here, so "-5" gives
				// the default, never -5; an empty value throws and is logged.
				if (!char.IsDigit(strValue[0]))
					return nDefaultValue;

				return int.Parse(strValue);
			}
			catch (Exception e)
			{
				Log.Write("IniFile.GetValue: " + strSection + ", " + strKey, e);
				return nDefaultValue;
			}				
		}
	}
}
