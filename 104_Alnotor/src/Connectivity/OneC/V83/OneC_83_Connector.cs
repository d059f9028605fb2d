namespace Alnotor.Connectivity.OneC.V83
{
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
