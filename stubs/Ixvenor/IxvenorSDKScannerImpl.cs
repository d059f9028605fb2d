// Stand-in for the Ixvenor terminals' scanner SDK (IxvenorSDKScannerImpl): only the members 132's SDK scanner calls. No
// reader is attached to these machines, and no part's MobileComputer hands the SDK scanner out, so the stand-in is a reader
// that never decodes: DecodeEvent (132's Ixvenor.DecodeEventArgs, the SDK's event data, compiled with it) is not raised.
using System;

namespace Ixvenor
{
    public class IxvenorSDKScannerImpl
    {
        public event EventHandler<DecodeEventArgs> DecodeEvent;

        public void SetTriggerMode(bool trigger) { }
        public void Start() { }
        public void Stop() { }
        public void Enable() { }
        public void Disable() { }
    }
}
