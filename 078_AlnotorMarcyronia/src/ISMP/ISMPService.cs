using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Newtonsoft.Json.Linq;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;

namespace Alnotor.Marcyronia.ISMP
{
    /// <summary>
    /// Marcyronia service that is used for sending requests to marcyronia service given by Russia government
    /// </summary>
    public class ISMPService : ISMPServiceBase
    {
        /// <summary>
        /// Created instance of class to send requests to marcyronia service given by Russian government 
        /// </summary>
        public ISMPService() : base()
        {
        }
    }
}
