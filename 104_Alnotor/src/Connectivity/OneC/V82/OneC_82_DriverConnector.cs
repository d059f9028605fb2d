/*
 * Concrete connector for version 8.2: supplies the prefix V82, from which the base class builds
 * the ProgID V82.COMConnector or V82.Application, and the application name used in its log and
 * error messages.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V82
{
    // COM identity and display name from 076's copy of this class.
    [ProgId("Alnotor.Warehouse.OneC_82_DriverConnector"), Guid("739CF54B-8188-44ae-988E-1C28AD4D391B")]
    [Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.2 (Wi-Fi драйвер ТСД)")]
    public class OneC_82_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_82_DriverConnector() : base()
        {
        }

        public override string GetOneCApplicationTypeName()
        {
            return "V82";
        }

        public override string ApplicationName
        {
            get { return "«1С:Предприятие 8.2»"; }
        }
    }
}
