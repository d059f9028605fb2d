/*
 * Parses INI-style text into a map from section name to a map from key to value, with section and
 * key names lowercased. Read fills the maps; IniReadValue returns a value as text and GetValue
 * returns it as an int. Both lowercase their arguments so lookups ignore case, and both fall back
 * to a default when the section or key is absent.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Alnotor
{
    public class IniFile
    {
        List<string> _listStrings = new List<string>();
        Dictionary<string, Dictionary<string, string>> _dictIniFile = new Dictionary<string, Dictionary<string, string>>();

        public IniFile()
        {
        }

        /// <summary>
        /// An ini file read from its path (114's UpdateService).
        /// </summary>
        public IniFile(string strFileName)
        {
            // Read's result is dropped. A missing or malformed file gives an object holding only
            // the sections stored before the failure, which is recorded only in the log.
            Read(strFileName);
        }

        /// <summary>
        /// The value of a key of a section ("" when missing).
        /// </summary>
        public string IniReadValue(string strSection, string strKey)
        {
            Dictionary<string, string> dictSection;
            string strValue;
            // A missing section or key gives "" rather than null. A null argument throws from
            // ToLower.
            if (_dictIniFile.TryGetValue(strSection.ToLower(), out dictSection) && dictSection.TryGetValue(strKey.ToLower(), out strValue))
                return strValue;
            return "";
        }

        public bool Read(string strFileName)
        {
            string strCurrentSection = null;
            Dictionary<string, string> dictCurrentSection = null;

            try
            {
                using (TextReader reader = File.OpenText(strFileName))
                {
                    while (true)
                    {
                        string strLine = reader.ReadLine();
                        if (strLine == null)
                        {
                            break;
                        }
                        if (strLine == "")
                        {
                            // Empty line
                            continue;
                        }

                        // Try read section
                        int nPos = strLine.IndexOf('[');
                        // Any line containing '[' with a later ']' counts as a section header,
                        // even one such as "k=[v]". A '[' with no closing ']' makes the line be
                        // ignored, since the else branch is not taken.
                        if (nPos != -1)
                        {
                            int nEndPos = strLine.IndexOf(']', nPos);
                            if (nEndPos != -1)
                            {
                                // Add section to dictionary
                                if (!string.IsNullOrEmpty(strCurrentSection))
                                {
                                    // A section is stored only when the next header or the end of
                                    // the file is reached. A header "[]" gives an empty name, so
                                    // the keys under it are never stored. A repeated section name
                                    // makes Add throw into the catch.
                                    _dictIniFile.Add(strCurrentSection, dictCurrentSection);
                                }
                                // Start new section
                                dictCurrentSection = new Dictionary<string, string>();
                                nPos++;
                                // For "[Main]", nPos moves from 0 to 1 and nEndPos is 5, so
                                // Substring(1, 4) gives "Main", stored as "main". The name is not
                                // trimmed, so "[ Main ]" gives " main ".
                                strCurrentSection = strLine.Substring(nPos, nEndPos - nPos).ToLower();
                            }
                        }
                        else
                        {
                            // Try read value
                            nPos = strLine.IndexOf('=');
                            // A line is split at its first '=', so "k=a=b" gives key "k" and value
                            // "a=b". Lines without '=' are ignored. A key before any header, or a
                            // repeated key in one section, throws into the catch.
                            if (nPos != -1)
                            {
                                // Get key from current string
                                string strKey = strLine.Substring(0, nPos).Trim().ToLower();
                                // Get value from current string after '='
                                nPos++;
                                // The key and value are trimmed, so "a = 1" stores the key "a"
                                // and the value "1".
                                string strValue = strLine.Substring(nPos, strLine.Length - nPos).Trim();
                                // Add value to dictionary in current section
                                dictCurrentSection.Add(strKey, strValue);
                            }
                        }
                    }

                    // Add last section to dictionary
                    if (!string.IsNullOrEmpty(strCurrentSection))
                    {
                        // The last section has no following header, so it is stored here.
                        _dictIniFile.Add(strCurrentSection, dictCurrentSection);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Sections stored before the failure stay in place.
                Log.Write("IniFile.Read: " + strFileName, ex);
                return false;
            }
        }
        public int GetValue(string strSection, string strKey, int nDefaultValue)
        {
            // Read section
            try
            {
                strSection = strSection.ToLower();
                Dictionary<string, string> dictSection;
                if (!_dictIniFile.TryGetValue(strSection, out dictSection))
                {
                    return nDefaultValue;
                }
                // Read value
                strKey = strKey.ToLower();
                string strValue;
                if (!dictSection.TryGetValue(strKey, out strValue))
                {
                    return nDefaultValue;
                }
                // Verify value
                if (!Char.IsDigit(strValue[0]))
                {
                    return nDefaultValue;
                }
                // This is reached only when the value starts with a digit. "-5" has already
                // returned the default, and an empty value has thrown IndexOutOfRangeException
                // into the catch. "12a" makes Parse throw FormatException, which also ends in the
                // catch with the default; "8080" returns 8080.
                return Int32.Parse(strValue);
            }
            catch (Exception ex)
            {
                Log.Write("IniFile.GetValue: " + strSection + ", " + strKey, ex);
                return nDefaultValue;
            }
        }
    }
}
