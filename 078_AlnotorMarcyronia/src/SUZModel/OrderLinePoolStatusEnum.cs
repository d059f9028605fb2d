/*
 * Six order line pool states, where REQUESTED, value 0, is what an unset field holds.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    public enum OrderLinePoolStatusEnum
    {
        REQUESTED,
        BEGIN,
        COMMIT,
        CLOSED,
        DELETED,
        REJECTED
    }
}
