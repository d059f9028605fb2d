namespace Alnotor.Evaluate
{
    /// <summary>
    /// Evaluates a data path (such as "Product.Name") against an object; a report template hands
    /// its paths to it instead of its own resolution when one is set.
    /// </summary>
    public interface IPathEvaluate
    {
        object GetPathValue(string path, object obj);
    }
}
