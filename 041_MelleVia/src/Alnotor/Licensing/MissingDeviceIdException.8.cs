using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Alnotor.Licensing;

namespace Alnotor.Licensing
{
  /// <summary>Индикатор невозможности опознать лицензию, потому что отсутствует информация, необходимая для этого. В настоящий момент, это может быть только TerminalId.</summary>
  [ComVisible(false)]
  public partial class MissingDeviceIdException : LicensingException
  {
    /// <summary>
    /// Условный идентификатор терминала, на который выдавалась лицензия.
    /// </summary>
    public string TerminalId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // Returns the stored identifier unchanged. The getter does no null or empty check, so
        // callers must handle a missing value themselves.
        return this.terminalId;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeModule()
    {
      // Delegates module setup to the protection loader. NoInlining keeps this as a distinct call.
      ProtectionRuntime.Loader.Initialize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AlwaysTrue()
    {
      // A constant result that callers can use as a condition.
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AlwaysFalse()
    {
      return false;
    }
  }
}
