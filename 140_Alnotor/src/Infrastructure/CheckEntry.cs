/*
 * Lists three entries with fixed values: Everything 0, Server 1, Client 2; Everything is the
 * default.
 */
namespace Alnotor.Infrastructure
{
    public enum CheckEntry
    {
        Everything = 0,

        Server = 1,

        Client = 2
    }
}
