namespace Alnotor.Barcoding.Preference
{
    /// <summary>
    /// The list of settings (SwitchTypeScannerSetting, ComboBoxTypeScannerSetting) that the scanner and
    /// the settings screen pass to each other as XML.
    /// </summary>
    public class ScannerSettings : System.Collections.CollectionBase
    {
        public ScannerSettings() { }
        public void Add(object setting)
        {
            this.InnerList.Add(setting);
        }
    }
}
