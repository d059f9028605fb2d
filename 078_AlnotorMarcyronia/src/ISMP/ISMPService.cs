using Alnotor.Common.Fresh;
using Alnotor.Common.Fresh.Http;
using Alnotor.Common.WMSModel.Authorization;
using Alnotor.Common.WMSModel.ExtentionServiceMessages;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.Codes;
using Alnotor.Marcyronia.General.GeneralModel.Communication;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.General.Kernel;
using Newtonsoft.Json.Linq;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General.Services.CIS;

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
