/*
 * Declares a CashRegister subclass that adds no behaviour beyond an empty constructor, and carries
 * only its attribute metadata.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using Alnotor.DataCollection;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// The attributes attach the barcode entity code, a bind name, display names and a fixed type
    /// GUID.
    /// </summary>
    [EntityType(EntityTypeCode.Barcodes)]
    [EntityBind("Alnotor.Warehouse.Zebra")]
    [Summary("ККМ Zebra", "")]
    [LocalizedName("Zebra", "")]
    [Guid("98796D96-3957-43bf-80F7-69EEAAC607CC")]
    class Zebra : CashRegister
    {
        //Конструктор
        public Zebra() { }
    }
}
