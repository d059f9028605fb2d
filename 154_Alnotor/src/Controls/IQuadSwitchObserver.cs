namespace Alnotor.Controls
{
    /// <summary>
    /// Told when a four-state switch changes its state (in no part: written from its callers, QuadSwitch and 140's
    /// QuadStatePreference; as TristateSwitch.2.cs's ITristateSwitchObserver).
    /// </summary>
    public interface IQuadSwitchObserver
    {
        void OnCheckStateChange(QuadSwitch switchView, QuadState state);
    }
}
