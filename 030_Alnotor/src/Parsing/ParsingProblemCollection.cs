using System.Collections.ObjectModel;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Warnings and errors that a parse records without stopping.
    /// </summary>
    public class ParsingProblemCollection : Collection<ParsingProblem>
    {
    }
}
