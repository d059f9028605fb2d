/*
 * Describes a scanner setting chosen from a fixed list: a key, a display alias, the selected
 * value, and entries that each pair a shown name with a stored value. The three-argument
 * constructor reuses the key as the alias; the parameterless one leaves everything null.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Barcoding.Preference
{
    public class ComboBoxTypeScannerSetting : IScannerSetting<String>
    {
        public ComboBoxTypeScannerSetting() { }
        public ComboBoxTypeScannerSetting(string key, List<ComboBoxTypeScannerSettingEntry> entries, string curValue)
            : this(key: key, entries: entries, curValue: curValue, alias: key.ToString())
        { }
        public ComboBoxTypeScannerSetting(string key, List<ComboBoxTypeScannerSettingEntry> entries, string curValue, string alias)
        {
            this.Alias = alias;
            this.Key = key;
            this.Value = curValue;
            this.Entries = entries;
        }
        public string Alias { get; set; }
        public string Key { get; set; }
        public List<ComboBoxTypeScannerSettingEntry> Entries { get; set; }
        public string Value { get; set; }
    }
    public class ComboBoxTypeScannerSettingEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
