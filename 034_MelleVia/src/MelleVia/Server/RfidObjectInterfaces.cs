/*
 * Declares the COM interfaces of the server object model. There is an event record with type name
 * and code, date, reader and transaction ids, and the object it concerns. There is also a list of
 * such events, and object info that links a name, external description, ids and article number to
 * an RfidTag. Every member has a fixed DispId except the collection's indexer.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.Server
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("8CDC2601-0367-456E-9667-1797EBEC59DE")]
    public interface IRfidObjectEvent
    {
        [DispId(100)]
        string EventType { get; set; }
        [DispId(101)]
        int EventTypeCode { get; set; }
        [DispId(102)]
        DateTime EventDate { get; set; }
        [DispId(103)]
        IRfidObjectInfo ObjectInfo { get; set; }
        [DispId(104)]
        string RfidReaderId { get; set; }
        /// <summary>
        /// DispId 105 is left unused in this interface, and the next member takes 106.
        /// </summary>
        [DispId(106)]
        string TransactionId { get; set; }
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("9E3BD9A3-8C8C-4341-9254-D644C5FFCB52")]
    public interface IRfidObjectEventCollection
    {
        /// <summary>
        /// Mirrors the members of IList&lt;RfidObjectEvent&gt; with the concrete event type,
        /// because COM cannot expose generic interfaces.
        /// </summary>
        [DispId(100)]
        int IndexOf(RfidObjectEvent item);
        [DispId(102)]
        void Insert(int index, RfidObjectEvent item);
        [DispId(103)]
        void RemoveAt(int index);
        /// <summary>
        /// The indexer is read-only here and carries no DispId.
        /// </summary>
        RfidObjectEvent this[int index] { get; }
        [DispId(104)]
        void Add(RfidObjectEvent item);
        [DispId(105)]
        void Clear();
        [DispId(106)]
        bool Contains(RfidObjectEvent item);
        [DispId(107)]
        void CopyTo(RfidObjectEvent[] array, int arrayIndex);
        [DispId(108)]
        int Count { get; }
        [DispId(109)]
        bool Remove(RfidObjectEvent item);
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("B6F5CDB4-EA50-45B8-A069-13C1B3C73357")]
    public interface IRfidObjectInfo
    {
        [DispId(100)]
        bool EASbit { get; set; }
        [DispId(101)]
        string ExternalObjectDescription { get; set; }
        [DispId(102)]
        string Name { get; set; }
        /// <summary>
        /// DispId 103 is left unused in this interface.
        /// </summary>
        [DispId(104)]
        DateTime RegisterDate { get; set; }
        [DispId(105)]
        RfidTag Tag { get; set; }
        [DispId(106)]
        string ExternalId { get; set; }
        [DispId(107)]
        string ArticleNumber { get; set; }
    }
}
