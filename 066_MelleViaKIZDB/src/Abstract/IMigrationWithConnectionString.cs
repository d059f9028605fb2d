// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using Alnotor.Core;

namespace MelleVia.KIZ.DB.Abstract
{
    /// <summary>A migration that opens its own connection.</summary>
    public interface IMigrationWithConnectionString
    {
        void Set(string connectionString, ILog log);
    }
}
