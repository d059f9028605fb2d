/*
 * Three modes, Batch, Server and Online; Batch is the zero default.
 */
namespace Alnotor.ZalvaVik.Desktop
{
    public enum ProductsMode
    {
        Batch,
        Server,
        Online,
    }
}
