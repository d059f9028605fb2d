/*
 * Declares a callback type whose handlers take a single string and return nothing.
 */
namespace MelleVia.Zebra.Messages
{
    public delegate void OnData(string data);
}
