/*
 * Explicitly numbered three-state setting; zero is Default, so an uninitialised field reads
 * Default.
 */
namespace Alnotor.Warehouse.Compact
{
  public enum ContinuousModeState
  {
    Default = 0,
    Always = 1,
    Never = 2
  }
}
