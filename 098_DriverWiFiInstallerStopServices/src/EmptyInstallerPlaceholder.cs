/*
 * Declares an empty public class that has no members or behavior.
 */
namespace DriverWiFiInstaller.StopServices
{
    public class EmptyInstallerPlaceholder
    {
    }
}
