// Written from its callers (066's entities, migrations and seed initializer): only the members they use.

namespace MelleVia.KIZ.DB.ReferenceBooks
{
    public enum MarcyroniaExchangeDocumentStates
    {
        Created,
        WaitForPrevious,
        Canceled,
        Error
    }
}
