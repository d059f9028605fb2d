/*
 * Lists six status values numbered 0 to 5, from Created through ReleasedFromRegister.
 */
namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public enum StatusCode
    {
        Created = 0,
        Active = 1,
        OFDLocked = 2,
        DataCorruption = 3,
        LockedByInspector = 4,
        ReleasedFromRegister = 5
    }
}
