/*
 * Binds two general enum helpers, a type editor and a string converter, to the
 * OneC_77ApplicationType enum by passing its type to their base constructors.
 */
using System.Drawing.Design;
using Alnotor.Connectivity.OneC.V77;

namespace Alnotor.Warehouse.Design
{
    internal class OneC_77ApplicationTypeEditor : EnumTypeEditor
    {

        public OneC_77ApplicationTypeEditor()
            : base(typeof(OneC_77ApplicationType))
        { 
        }

    }

    internal class OneC_77ApplicationTypeConverter : StringEnumConverter
    {

        public OneC_77ApplicationTypeConverter()
            : base(typeof(OneC_77ApplicationType))
        { 
        }

    }

}
