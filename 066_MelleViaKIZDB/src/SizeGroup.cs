// Written from its callers (066's entities, migrations and seed initializer): only the members they use.

namespace MelleVia.KIZ.DB
{
    public enum SizeGroup
    {
        NA_Number,
        EU_Letter
    }
}
