/*
 * Cached outcome of a parse attempt: not cached, success, failure or soft failure.
 */
namespace Alnotor.Parsing
{
    public enum ParsingCachedState
    {
        NotCached,
        Success,
        Fail,
        SoftFail
    }
}
