/*
 * Defines a contract to register, unregister and list print processors, returning a success flag
 * plus the Win32 error code.
 */
namespace MelleVia.Printing.Management
{
    public interface IRawRegisterPrinterProcessor
    {
        RawPrinterApiResult Register_Clrpprf();
        RawPrinterApiResult Unregister_Clrpprf();

        System.Collections.Generic.List<string> GetRegisteredPrintProcessors();
    }

    public struct RawPrinterApiResult
    {
        public bool Result;
        public int LastWin32Error;
    }
}
