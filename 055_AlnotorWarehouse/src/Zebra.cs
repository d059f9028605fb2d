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
    Guid("98796D96-3957-43bf-80F7-69EEAAC607CC"),
    ProgId("Alnotor.Warehouse.Zebra"),
    ClassInterface(ClassInterfaceType.AutoDual)
    ]
    class Zebra : CashRegister
    {

    }
}
