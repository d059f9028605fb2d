/*
 * Concrete connector for version 8.1: supplies the prefix V81, from which the base class builds
 * the ProgID V81.COMConnector or V81.Application, and the application name used in its log and
 * error messages.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V81
{
    // COM identity and display name from 076's copy of this class.
    [ProgId("Alnotor.Warehouse.OneC_81_DriverConnector"), Guid("BB4E7DE6-F517-4ec1-9F9B-210C13C3196C")]
    [Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.1 (Wi-Fi драйвер ТСД)")]
    public class OneC_81_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_81_DriverConnector() : base()
        {
        }

        public override string GetOneCApplicationTypeName()
        {
            return "V81";
        }

        public override string ApplicationName
        {
            get { return "«1С:Предприятие 8.1»"; }
        }
    }
}
