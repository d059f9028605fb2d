/*
 * The in-process server context flag, used when creating COM objects.
 */
namespace DirectShowNETCF.Enums
{
    public enum CLSCTX_ : uint
    {
        INPROC_SERVER = 0x1
    }
}
