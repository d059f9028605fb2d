/*
 * Filter states from stopped through running, plus extra None and Error values.
 */
namespace DirectShowNETCF.Enums
{
    public enum _FilterState
    {
        State_Stopped = 0,
        State_Paused = 1,
        State_Running = 2,
        State_None = 3,
        State_Error = 4
    }
}
