/*
 * Supplies the V82 COM connector ProgID; all connection logic is inherited.
 */
namespace Alnotor.Connectivity.OneC.V82
{
    public class OneC_82_Connector : OneC_ConnectorBase
    {
        public OneC_82_Connector()
        {
        }

        public override string GetOneCConectorTypeName()
        {
            return "V82.COMConnector";
        }
    }
}
