using System;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Barcoding;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// ККМ Zebra
    /// </summary>
    [
    EntityType(EntityTypeCode.Entity),
    EntityBind("Alnotor.Warehouse.Zebra"),
    Summary("ККМ", ""),
    LocalizedName("Zebra", ""),
    Guid("ED41998B-8808-43EA-8D65-87A4AA594CA1"),
    ProgId("Alnotor.Warehouse.Zebra"),
    ClassInterface(ClassInterfaceType.AutoDual)
    ]
    class Zebra : CashRegister
    {

    }
}
