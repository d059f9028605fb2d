/*
 * Read-only contract for a keyed scanner setting with a display alias and a typed value.
 * SwitchTypeScannerSetting implements it for on/off values with public setters, and its
 * two-argument constructor uses the key as the alias.
 */
namespace Alnotor.Barcoding.Preference
{
    public interface IScannerSetting<T>
    {
        string Alias { get; }
        string Key { get; }
        T Value { get; }
    }
    public class SwitchTypeScannerSetting : IScannerSetting<bool>
    {
        public SwitchTypeScannerSetting() { }

        public SwitchTypeScannerSetting(string key, bool value)
            : this(key: key, value: value, alias: key.ToString())
        { }

        public SwitchTypeScannerSetting(string key, bool value, string alias)
        {
            this.Key = key;
            this.Value = value;
            this.Alias = alias;
        }
        public string Alias { get; set; }
        public string Key { get; set; }
        public bool Value { get; set; }
    }
}
