// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using Alnotor.Core;

namespace MelleVia.KIZ.DB.Abstract
{
    /// <summary>A migration with hooks run before and after it.</summary>
    public interface ISimpleMigration
    {
        void Prepare(ILog log);
        void OnFinish(ILog log);
    }
}
