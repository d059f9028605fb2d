/*
 * Two receive methods, physical or electronic, with PHYSICAL as the default 0.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    public enum ReceiveMethodTypeEnum
    {
        PHYSICAL,
        ELECTRONIC
    }
}
