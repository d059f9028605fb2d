/*
 * Window message used for graph event notification, and the DirectShow completion event code.
 */
namespace DirectShowNETCF.Enums
{
    public enum NotifyMessages
    {
        WM_GRAPHNOTIFY = (0x8000 + 1) // WM_APP + 1
        ,EC_COMPLETE = 0x01
    }
}
