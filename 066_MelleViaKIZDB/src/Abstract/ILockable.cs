// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;

namespace MelleVia.KIZ.DB.Abstract
{
    public interface ILockable
    {
        DateTime? LockDateTime { get; set; }
        bool IsLocked { get; set; }
    }
}
