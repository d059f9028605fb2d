// Stand-in for the Ixvenor terminals' scanner SDK (IxvenorSDKScannerImpl): only the members 132's SDK scanner calls. No
// reader is attached to these machines, so the stand-in plays one: a test fires a read with Decode, which raises DecodeEvent
// (132's Ixvenor.DecodeEventArgs, the SDK's event data, compiled with it) while the reader is started and enabled.
using System;

namespace Ixvenor
{
    public class IxvenorSDKScannerImpl
    {
        /// <summary>The reader the driver made last.</summary>
        public static IxvenorSDKScannerImpl Last;

        bool started, enabled;

        public event EventHandler<DecodeEventArgs> DecodeEvent;

        public IxvenorSDKScannerImpl()
        {
            Last = this;
        }

        public void SetTriggerMode(bool trigger)
        {
        }

        public void Start() { started = true; }
        public void Stop() { started = false; }
        public void Enable() { enabled = true; }
        public void Disable() { enabled = false; }

        /// <summary>Plays a read: raised only while the reader is started and enabled.</summary>
        public bool Decode(string barcode, byte type)
        {
            EventHandler<DecodeEventArgs> handler = DecodeEvent;
            if (!started || !enabled || handler == null)
                return false;
            handler(this, new DecodeEventArgs(barcode, type));
            return true;
        }
    }
}
