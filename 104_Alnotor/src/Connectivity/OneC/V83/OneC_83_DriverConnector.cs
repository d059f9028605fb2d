/*
 * A driver-based connector variant for version 8.3. Its own code only reports an application type
 * name and a display name to OneC_8_DriverConnectorBase.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V83
{
    // COM identity and display name from 076's copy of this class.
    [ProgId("Alnotor.Warehouse.OneC_83_DriverConnector"), Guid("0E63A0E8-1FA7-478F-9A8E-28F6304A69BD"), ComVisible(false)]
    [Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.3 (Wi-Fi драйвер ТСД)")]
    public class OneC_83_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_83_DriverConnector()
        {

        }

        /// <summary>
        /// Returns the short name V83, not a full ProgID like the COM connector subclasses.
        /// </summary>
        public override string GetOneCApplicationTypeName()
        {
            return "V83";
        }

        public override string ApplicationName { get { return "«1С:Предприятие 8.3»"; } }
    }
}
