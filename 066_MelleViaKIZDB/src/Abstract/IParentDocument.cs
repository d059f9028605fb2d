/*
 * Extends IWithoutSendingDocument with child documents, whose states decide whether the parent can
 * be edited.
 */
using System.Collections.Generic;
using MelleVia.KIZ.DB.Documents;

namespace MelleVia.KIZ.DB.Abstract
{
    public interface IParentDocument : IWithoutSendingDocument
    {
        IEnumerable<ICanExchangeWithGismChild> Children { get; }
    }
}
