/*
 * Holds the decode API version as three constant enum parts.
 */
namespace Alnotor.Compact.Core.PointMobile.PM260
{ 
    public enum VERSION
    {
        DECODEAPI_VERSION_MAJOR = 1,
        DECODEAPI_VERSION_MINOR = 0,
        DECODEAPI_VERSION_BUGFIX = 8
    };
}
