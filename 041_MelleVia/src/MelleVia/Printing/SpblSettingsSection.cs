/*
 * Names printer settings sections; members take implicit values from zero, so Common is the
 * default.
 */
namespace MelleVia.Printing
{
    public enum SpblSettingsSection
    {
        Common,
        Notification,
        IEEE1284,
        RS_232C,
        LAN,
        USB,
        WLAN,
        Bluetooth,
        EXT,
        RFID,
        SBPL,
        SZPL,
        SIPL,
        SDPL,
        STCL,
        AEP,
        SEPL
    }

}
