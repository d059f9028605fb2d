/*
 * Two creation methods, with no converter attribute, so Json.NET writes them as numbers by
 * default.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    public enum CreateMethodTypeEnum
    {
        SELF_MADE,

        CEM
    }
}
