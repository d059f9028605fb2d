// Stand-in for the Symbol MT2000 SDK's Symbol.MT2000.ScannerServices (the MT2000's scanner service, which holds the
// Bluetooth link of its cradle): the service is not running here. Only the members the MT2000 driver (146) calls.
namespace Symbol.MT2000.ScannerServices
{
    public static class ScannerServicesClient
    {
        public static bool IsServiceRunning { get; private set; }

        public static void StopService()
        {
            IsServiceRunning = false;
        }
    }
}
