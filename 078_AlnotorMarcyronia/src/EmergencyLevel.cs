/*
 * Defines three emergency levels; No has the underlying value zero.
 */
namespace Alnotor.Marcyronia
{
    public enum EmergencyLevel
    {
        No, Error, Critical
    }
}
