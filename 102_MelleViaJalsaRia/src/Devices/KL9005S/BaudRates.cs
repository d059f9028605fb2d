/*
 * Supported serial speeds; each value equals its rate in bits per second and is cast to int when
 * the port is built.
 */
namespace MelleVia.JalsaRia.Devices.KL9005S
{
    /*--------------Baud Rate Definitions---------------*/
    public enum BaudRates {
        Baud4800    = 4800,
        Baud9600    = 9600,
        Baud19200   = 19200,
        Baud38400   = 38400,
        Baud57600   = 57600,
        Baud115200  = 115200,
        Baud230400  = 230400,
    };
}
