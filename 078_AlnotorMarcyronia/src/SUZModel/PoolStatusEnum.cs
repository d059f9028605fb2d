/*
 * Four pool states with no JSON attribute, and PENDING at value 0.
 */
namespace Alnotor.Marcyronia.SUZModel
{
    public enum PoolStatusEnum
    {
        PENDING,
        REJECTED,
        READY,
        CLOSED
    }
}
