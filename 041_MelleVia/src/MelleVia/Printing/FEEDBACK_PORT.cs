/*
 * Names the connection (serial, USB or LAN) over which the printer returns its feedback.
 */
using System.IO.Ports;

namespace MelleVia.Printing
{
    public enum FEEDBACK_PORT
    {
        Serial = 0,
        USB = 1,
        LAN = 2
    }
}
