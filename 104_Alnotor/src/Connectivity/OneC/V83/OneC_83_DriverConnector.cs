namespace Alnotor.Connectivity.OneC.V83
{
    public class OneC_83_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_83_DriverConnector()
        {

        }

        /// <summary>
        /// Application type name for 8.3, returned to the driver base.
        /// </summary>
        public override string GetOneCApplicationTypeName()
        {
            return "V83";
        }

        public override string ApplicationName { get { return "«1С:Предприятие 8.3»"; } }
    }
}
