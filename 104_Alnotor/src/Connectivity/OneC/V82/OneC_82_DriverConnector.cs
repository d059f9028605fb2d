namespace Alnotor.Connectivity.OneC.V82
{
    public class OneC_82_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_82_DriverConnector() : base()
        {
        }

        /// <summary>
        /// Prefix for the ProgID; with Application mode this gives "V82.Application".
        /// </summary>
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
