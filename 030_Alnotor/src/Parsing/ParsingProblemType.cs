/*
 * Severity of a reported parsing problem: warning or error.
 */
namespace Alnotor.Parsing
{
    public enum ParsingProblemType
    {
        Warning,
        Error
    }
}
