/*
 * Declares four named values; Default comes first, so it equals zero.
 */
namespace Alnotor.Infrastructure
{


    public enum CheckEntry
    {
        Default,
        Everything,
        Server,
        Client,
    }
}
