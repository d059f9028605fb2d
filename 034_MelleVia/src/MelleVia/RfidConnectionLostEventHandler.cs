/*
 * Callback signature for reporting a lost RFID connection, carrying only the sender.
 */
namespace MelleVia
{
    public delegate void RfidConnectionLostEventHandler(object sender);
}
