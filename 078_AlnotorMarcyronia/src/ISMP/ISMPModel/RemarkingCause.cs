using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    /// <summary>
    /// Причина перемаркировки
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<RemarkingCause>))]
    public enum RemarkingCause
    {
        UNKNOWN,
        KM_SPOILED,
        KM_LOST,
        KM_DESTROYED
    };
}
