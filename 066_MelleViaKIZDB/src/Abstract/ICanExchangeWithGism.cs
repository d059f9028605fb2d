// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System;
using System.Collections.Generic;

namespace MelleVia.KIZ.DB.Abstract
{
    public interface ICanExchangeWithGism : ILockable, IHidable
    {
        int Id { get; }
        DocumentType DocumentType { get; }
        string DocumentTitle { get; }
        string DocumentTypeString { get; }
        int RowCount { get; }
        ICollection<MarcyroniaExchangeDocument> ExchangeDocuments { get; }
        MarcyroniaExchangeDocument LastExchangeDocument { get; }
        Guid? LastExchangeDocument_DocID { get; set; }
        void AddExchangeDocument(MarcyroniaExchangeDocument doc);
    }
}
