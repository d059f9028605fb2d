/*
 * Stores settings as strings under case-insensitive keys and tracks whether anything changed. Add
 * and the indexer setter set the change flag, while Add with registerChange false loads entries
 * without marking them; the typed getters parse the stored text.
 */
using System;
using System.Collections.Generic;

namespace Special.Configuration
{
    public class AppSettingsSection : Dictionary<string, string>
    {
        bool haveChanges;

        internal AppSettingsSection()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        public bool HaveChanges
        {
            get { return haveChanges; }
        }

        public new void Add(string key, string value)
        {
            // Marks a change and lowercases the key; the comparer ignores case anyway, so only the
            // stored spelling differs.
            Add(key.ToLower(), value, true);
        }
        public void Add(string key, string value, bool registerChange)
        {
            if (registerChange) haveChanges = true;
            base.Add(key, value);
        }

        public new string this[string key]
        {
            get
            {
                // A missing key or a null value both read as an empty string instead of throwing.
                if (!ContainsKey(key)) return "";
                string val = base[key];
                if (val == null) return "";
                return val;
            }
            set
            {
                haveChanges = true;
                base[key] = value;
            }
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool GetBoolean(string key, bool deflt)
        {
            if (!ContainsKey(key)) return deflt;
            try
            {
                // Any text other than true or false in some casing, including the empty string
                // from a null value, falls back to deflt.
                return bool.Parse(this[key]);
            }
            catch
            {
                return deflt;
            }
        }

        public int GetInt32(string key)
        {
            if (!ContainsKey(key)) return 0;
            // Unlike GetBoolean, unparsable text here throws; a missing key gives 0.
            return int.Parse(this[key]);
        }

        public bool Contains(string key)
        {
            return ContainsKey(key);
        }
    }
}
