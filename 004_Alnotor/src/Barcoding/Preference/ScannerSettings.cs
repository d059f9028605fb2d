namespace Alnotor.Barcoding.Preference
{
    /// <summary>
    /// The list of settings (SwitchTypeScannerSetting, ComboBoxTypeScannerSetting) that the scanner and
    /// the settings screen pass to each other as XML; an ArrayList, which the XmlSerializer writes and
    /// fills back item by item.
    /// </summary>
    public class ScannerSettings : System.Collections.ArrayList
    {
    }
}
