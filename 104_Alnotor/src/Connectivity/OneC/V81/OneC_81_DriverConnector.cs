namespace Alnotor.Connectivity.OneC.V81
{
    public class OneC_81_DriverConnector : OneC_8_DriverConnectorBase
    {
        public OneC_81_DriverConnector() : base()
        {
        }

        /// <summary>
        /// Prefix for the ProgID; with Application mode this gives "V81.Application".
        /// </summary>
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
