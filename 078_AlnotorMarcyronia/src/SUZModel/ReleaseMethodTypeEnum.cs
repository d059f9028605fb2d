/*
 * Two release methods, production or import, with PRODUCTION as the default 0.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    public enum ReleaseMethodTypeEnum
    {
        PRODUCTION,

        IMPORT
    }
}
