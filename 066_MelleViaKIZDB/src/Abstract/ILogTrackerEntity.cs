/*
 * Declares the contract for entities that expose a read-only integer Id.
 */
namespace MelleVia.KIZ.DB.Abstract
{
    public interface ILogTrackerEntity
    {
        int Id { get; }
    }
}
