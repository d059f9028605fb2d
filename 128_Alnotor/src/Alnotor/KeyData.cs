/*
 * A mutable value type that bundles a key code, a scan code, a time stamp and a Handled flag.
 * Because it is a struct, each copy changes independently.
 */
namespace Alnotor
{
    public struct KeyData
    {
        int _keyCode;
        int _scanCode;
        int _timeStamp;
        bool _handled;

        public int KeyCode { get { return _keyCode; } set { _keyCode = value; } }
        public int ScanCode { get { return _scanCode; } set { _scanCode = value; } }
        public int TimeStamp { get { return _timeStamp; } set { _timeStamp = value; } }
        public bool Handled { get { return _handled; } set { _handled = value; } }
    }
}
