/*
 * Lists the states a code can be in, written to and read from JSON by member name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZModel
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CodeStatusEnum
    {
        /// <summary>
        /// UNKNOWN has value 0, so an unset field of this type reads as UNKNOWN.
        /// </summary>
        UNKNOWN,

        GENERATED,

        UTILISED,

        VERIFIED,

        REJECTED,

        DROPPED_OUT,

        PACKED,

        MISSED
    }
}
