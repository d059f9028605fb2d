// Written from its callers (066's entities, migrations and seed initializer): only the members they use.

namespace MelleVia.KIZ.DB
{
    public interface IDirectoryItemBase
    {
        string Name { get; set; }
    }
}
