/*
 * Lists the outcomes of a license check as named integer values.
 */
using Aladdin.HASP;
using ICSharpCode.SharpZipLib.GZip;
using Alnotor.Warehouse.Licensing;

namespace Alnotor.Warehouse.Licensing
{
  public enum LicenseStatus
  {
    Ok = 0,
    OutOfDate = 1,
    WrongProgram = 2,
    Banned = 4
  }
}
