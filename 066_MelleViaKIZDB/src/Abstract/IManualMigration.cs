// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using Alnotor.Core;

namespace MelleVia.KIZ.DB.Abstract
{
    /// <summary>A migration whose hooks work on the database through the context.</summary>
    public interface IManualMigration
    {
        void Prepare(Context context, ILog log);
        void OnFinish(Context context, ILog log);
    }
}
