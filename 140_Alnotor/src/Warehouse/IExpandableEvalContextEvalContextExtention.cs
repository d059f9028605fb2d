namespace Alnotor.Warehouse
{
    using Parsing;

    /// <summary>
    ///     Provide extension of ObjectEvalContext with virtual fields
    /// </summary>
    public interface IExpandableEvalContextEvalContextExtention
    {
        /// <summary>
        ///     Fetch field from some processor
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="context">Context</param>
        object GetField(string fieldName, LocalScopeEvalScopeExtentionContext context);
    }
}
