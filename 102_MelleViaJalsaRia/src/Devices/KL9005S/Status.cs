/*
 * Status byte values read from index 3 of a reply frame. Only ERR_NONE counts as success in
 * Respond, and a few other values feed its IResult flags.
 */
namespace MelleVia.JalsaRia.Devices.KL9005S
{
    /*--------------Error Code Definitions---------------*/
    public enum Status : byte
    {
        ERR_NONE            = 0x00,
        ERR_GENERAL         = 0x01,
        ERR_PAR_SET_FAILED  = 0x02,
        ERR_PAR_GET_FAILED  = 0x03,
        ERR_NO_TAG          = 0x04,
        ERR_READ_FAILED     = 0x05,
        ERR_WRITE_FAILED    = 0x06,
        ERR_LOCK_FAILED     = 0x07,
        ERR_ERASE_FAILED    = 0x08,

        Unknow_09 = 0x09,
        Unknow_0A = 0x0A,

        ERR_CMD             = 0xFE,
        ERR_UNDEFINED       = 0xFF
    }
}
