using KeyEventArgs = Android.Views.View.KeyEventArgs;

namespace Alnotor.Compact.Hardware.Meferi
{
    /// <summary>
    /// How the Meferi scanner fires its beam (MeferiAxis.cs: SimpleBeamStrategy, ToggleAwareBeamStrategy; chosen and
    /// called by MeferiBarcodeScanner); in no part, written from its implementers.
    /// </summary>
    internal interface IMeferiBeamStrategy
    {
        bool TryStartFiringBeam();
        bool TryStopFiringBeam();
        void HandleKeyDown(KeyEventArgs e);
        void HandleKeyUp(KeyEventArgs e);
        void OnScannerEnabled(bool wasOff);
        void OnScannerToggled();
    }
}
