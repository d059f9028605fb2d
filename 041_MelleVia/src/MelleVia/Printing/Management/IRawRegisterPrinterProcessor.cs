/*
 * Abstracts raw calls that register or unregister a print processor and list the registered
 * processors.
 */
using System.Collections.Generic;

namespace MelleVia.Printing.Management
{
    public interface IRawRegisterPrinterProcessor
    {
        RawPrinterApiResult Register_Clrpprf();
        RawPrinterApiResult Unregister_Clrpprf();
        List<string> GetRegisteredPrintProcessors();
    }
}
