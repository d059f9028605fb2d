/*
 * Supplies the V81 COM connector ProgID; all connection logic is inherited.
 */
namespace Alnotor.Connectivity.OneC.V81
{
    public class OneC_81_Connector : OneC_ConnectorBase
    {
        public OneC_81_Connector()
        {

        }

        public override string GetOneCConectorTypeName()
        {
            return "V81.COMConnector";
        }
    }
}
