/*
 * Lists three execution contexts with fixed values 0 to 2; Client (0) is the default.
 */
namespace Alnotor.Platform
{
    public enum ExecutionContextType
    {
        Client = 0,

        Server = 1,

        Agnostic = 2
    }
}
