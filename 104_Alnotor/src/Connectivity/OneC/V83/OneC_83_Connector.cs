using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V83
{
    // COM identity and display name from 076's copy of this class.
    [ProgId("Alnotor.Warehouse.OneC_83_Connector"), Guid("CA8BC1AC-2606-487A-8A8A-B7783FFB7326"), ComVisible(false)]
    [Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.3")]
    public class OneC_83_Connector : OneC_ConnectorBase
    {
        public OneC_83_Connector()
        {
        }

        /// <summary>
        /// ProgID of the 8.3 COM connector, used by Initialize.
        /// </summary>
        public override string GetOneCConectorTypeName()
        {
            return "V83.COMConnector";
        }
    }
}
