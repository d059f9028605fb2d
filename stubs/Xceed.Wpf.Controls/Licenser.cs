// Stand-in for Xceed's WPF toolkit (Xceed.Wpf.Controls, commercial, not served by any registry). StockTaking's Main
// calls only Licenser.LicenseKey, the toolkit's own licence placeholder: the key is kept and nothing checks it.
namespace Xceed.Wpf.Controls
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
