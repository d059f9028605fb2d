/*
 * Parse phases of a StackNode; TryParseEnter is the default value.
 */
namespace Alnotor.Parsing
{
    public enum StackNodeParseState
    {
        TryParseEnter,
        TryParseExit,
        TryParseImplEnter,
        TryParseImplExit,
        TryParseImplIteration,
        GotResult,
    }
}
