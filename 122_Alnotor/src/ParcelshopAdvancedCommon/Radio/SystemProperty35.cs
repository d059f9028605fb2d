/*
 * Names the numeric code 143 as WiFiStateConnected.
 */
namespace ParcelshopAdvancedCommon.Radio
{
    public enum SystemProperty35 : int
    {
        WiFiStateConnected = 143,
    }
}
