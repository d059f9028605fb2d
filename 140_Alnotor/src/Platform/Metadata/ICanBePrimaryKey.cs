/*
 * Exposes one read-only PrimaryKey flag that each implementing type reports.
 */
namespace Alnotor.Platform.Metadata
{
    public interface ICanBePrimaryKey
    {
        bool PrimaryKey { get; }
    }
}
