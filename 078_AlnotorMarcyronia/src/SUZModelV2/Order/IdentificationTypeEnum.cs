/*
 * Same three members as SUZModel's IdentificationTypeEnum, but a separate type.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Order
{
    public enum IdentificationTypeEnum
    {
        PRINTED,

        GLUED,

        HINGED
    }
}
