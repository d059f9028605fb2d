using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    /// <summary>
    /// Обуви по фильтру
    /// </summary>
    public class CISMarkedRespond : CISRespond
    {
    }
}
