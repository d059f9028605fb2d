/*
 * Declares Zebra, an internal device entity hidden from COM that inherits all behaviour from
 * CashRegister and adds only a parameterless constructor.
 */
using Alnotor.DataCollection;
using Alnotor.Parsing;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Cashregister Emulator 
	/// </summary>
	[EntityType(EntityTypeCode.Device)]
	[EntityBind("Alnotor.Warehouse.Zebra")]
	[MultiLang.ml_DisplayTypeName("BLL9xw-650", "POS Zebra")]
	[ComVisible(false)]
	class Zebra : CashRegister
	{
        public Zebra()
            : base()
        {
           
        }
	}
}
