/*
 * Ties the CompareType enum to the generic enum editor and to the string converter by passing its
 * type to their base constructors.
 */
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Alnotor.Warehouse.Design;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class CompareTypeEditor : EnumTypeEditor
	{
		public CompareTypeEditor () : base ( typeof(Alnotor.Warehouse.CompareType) ) {}
	}
	
    internal class CompareTypeConverter : StringEnumConverter
    {
        public CompareTypeConverter() : base(typeof(CompareType)) { }
    }
}
