/*
 * Same two members as SUZModel's CreateMethodTypeEnum, but a distinct type.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public enum CreateMethodTypeEnum
    {
        SELF_MADE,

        CEM
    }
}
