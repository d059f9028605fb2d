/*
 * Same two members as SUZModel's SerialNumberTypeEnum, kept as its own type.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public enum SerialNumberTypeEnum
    {
        SELF_MADE,

        OPERATOR
    }
}
