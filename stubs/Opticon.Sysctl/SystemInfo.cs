// Stand-in for Opticon's Opticon.Sysctl library (SystemInfo: the terminal's serial number and model name): only the
// members the Opticon drivers (157, 159) call. No terminal is attached to these machines, so the stand-in plays one
// whose values a test sets.
namespace Opticon.Sysctl
{
    public class SystemInfo
    {
        public static string Serial = "20141105007", Model = "H21";

        public string SerialNumber
        {
            get { return Serial; }
        }

        public string ModelName
        {
            get { return Model; }
        }
    }
}
