// Stand-in for DevExpress.XtraReports (DevExpress reporting): only the members the label designer (061) calls.
// A report control measures in the report's units: hundredths of an inch (100 dpi), as a control outside a report does.
namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        public float Dpi
        {
            get { return 100f; }
        }
    }
}
