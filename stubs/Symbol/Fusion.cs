// Stand-in for the Symbol EMDK's Symbol.Fusion (the terminal's WLAN radio): one adapter with no signal, which raises no
// status change. Only the members SymbolNetworkManager (081) calls.
using System;

namespace Symbol.Fusion
{
    public enum FusionAccessType { StatisticsMode, CommandAppControl }
}

namespace Symbol.Fusion.WLAN
{
    public class StatusChangeArgs : EventArgs
    {
    }

    public class StatusChangeEventArgs : EventArgs
    {
    }

    public class Adapter
    {
        public enum SignalQualityRange { NoSignal, Poor, Fair, Good, Excellent }

        public SignalQualityRange SignalQuality { get { return SignalQualityRange.NoSignal; } }
        public int SignalStrength { get { return -100; } }
    }

    public class WLAN : IDisposable
    {
        public WLAN(FusionAccessType accessType)
        {
        }

        public Adapter[] Adapters { get; } = { new Adapter() };

        public event EventHandler<StatusChangeEventArgs> StatusChanged;

        public void Dispose()
        {
            StatusChanged = null;
        }
    }
}
