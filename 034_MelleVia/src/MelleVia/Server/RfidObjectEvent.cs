using System;
using System.Runtime.InteropServices;

namespace MelleVia.Server
{
    using Alnotor.DataCollection.Xml;
    
    /// <summary>
    /// Событие жизненного цикла объекта, зафиксированное сервером RFID
    /// </summary>
    [ComVisible(true)]
    [Guid("83C75870-DC76-4868-908F-90713CB19853")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelleVia.RfidObjectEvent")]
    public class RfidObjectEvent : MarshalByRefObject, IRfidObjectEvent
    {
        /// <summary>
        /// Системный номер записи
        /// </summary>
        [ComVisible(false)]
        public long Num { get; set; }

        /// <summary>
        /// Дата и время фиксации события
        /// </summary>
        public DateTime EventDate { get; set; }

        /// <summary>
        /// Идентификатор транзакции, в ходе которой
        /// жизненный цикл прошел необходимые этапы и был
        /// закончен
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// Идентификатор основного объекта, дифференцированный по типу,
        /// к которому относится событие
        /// </summary>
        public IRfidObjectInfo ObjectInfo { get; set; }

        /// <summary>
        /// Код события
        /// </summary>
        [ComVisible(false)]
        public RfidObjectEventCode EventCode { get; set; }

        /// <summary>
        /// Тип события строкой
        /// </summary>
        public string EventType
        {
            // EventCode is hidden from COM, so COM clients see the code only through this member
            // name, e.g. "Sell", or through EventTypeCode.
            get { return EventCode.ToString(); }
            set
            {
                // Case is ignored, so "sell" and "SELL" both give Sell. An unknown name makes
                // Enum.Parse throw, and EventCode keeps its previous value.
                EventCode = ( RfidObjectEventCode )Enum.Parse( typeof( RfidObjectEventCode ), value, true );
            }
        }

        /// <summary>
        /// Тип события числом
        /// </summary>
        public int EventTypeCode
        {
            get { return ( int )EventCode; }
            // The cast is not checked, so an integer with no matching member is stored as it is.
            set { EventCode = ( RfidObjectEventCode )value; }
        }


        /// <summary>
        /// Идентификатор считывателя
        /// </summary>
        public string RfidReaderId { get; set; }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public RfidObjectEvent()
        {
            
        }
    }
}
