/*
 * Republishes EpcFilterValue members as read-only properties of a COM-visible object, so COM
 * clients can get each filter value through IEpcFilterValues_Accessor. Each getter returns its
 * enum member unchanged, and the class keeps no state.
 */
using System;
using System.Runtime.InteropServices;
using MelleVia.GS1;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace MelleVia
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients see only the members declared on
    /// IEpcFilterValues_Accessor, so a property added here is reachable from COM only if the
    /// interface declares it too. The fixed Guid keeps the registered class identity the same
    /// across builds.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E2642E98-8E65-4542-93D6-171F0A70B603")]
    public class EpcFilterValues_Accessor : MarshalByRefObject, IEpcFilterValues_Accessor
    {
        /// <summary>
        /// Properties are grouped by scheme prefix (SGTIN, GDTI, SSCC), and each name matches the
        /// enum member it returns.
        /// </summary>
        public EpcFilterValue SGTIN_AllOthers { get { return EpcFilterValue.SGTIN_AllOthers; } }
        public EpcFilterValue SGTIN_PointOfSaleTradeItem { get { return EpcFilterValue.SGTIN_PointOfSaleTradeItem; } }
        public EpcFilterValue SGTIN_FullCaseForTransport { get { return EpcFilterValue.SGTIN_FullCaseForTransport; } }
        public EpcFilterValue SGTIN_Reserved1 { get { return EpcFilterValue.SGTIN_Reserved1; } }
        public EpcFilterValue SGTIN_PackTradeItemGrouping { get { return EpcFilterValue.SGTIN_PackTradeItemGrouping; } }
        public EpcFilterValue SGTIN_Reserved2 { get { return EpcFilterValue.SGTIN_Reserved2; } }
        public EpcFilterValue SGTIN_UnitLoad { get { return EpcFilterValue.SGTIN_UnitLoad; } }
        public EpcFilterValue SGTIN_UnitInsideTradeItem { get { return EpcFilterValue.SGTIN_UnitInsideTradeItem; } }
        public EpcFilterValue GDTI_AllOthers { get { return EpcFilterValue.GDTI_AllOthers; } }
        public EpcFilterValue GDTI_Reserved { get { return EpcFilterValue.GDTI_Reserved; } }
        public EpcFilterValue SSCC_AllOthers { get { return EpcFilterValue.SSCC_AllOthers; } }
        public EpcFilterValue SSCC_Reserved { get { return EpcFilterValue.SSCC_Reserved; } }
        public EpcFilterValue SSCC_FullCaseForTransport { get { return EpcFilterValue.SSCC_FullCaseForTransport; } }
        public EpcFilterValue SSCC_UnitLoad { get { return EpcFilterValue.SSCC_UnitLoad; } }
    }
}
