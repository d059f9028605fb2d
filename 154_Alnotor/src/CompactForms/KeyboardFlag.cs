namespace Alnotor.CompactForms.WindowsInput.Native
{
    /// <summary>
    /// The flags of a keyboard INPUT (winuser.h's KEYEVENTF_*) that InplaceKeyboardKeyGenerator sends; written from it.
    /// </summary>
    internal enum KeyboardFlag : uint
    {
        UNICODE = 0x0004
    }
}
