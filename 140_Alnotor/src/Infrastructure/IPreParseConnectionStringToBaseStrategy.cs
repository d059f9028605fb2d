namespace Alnotor.Infrastructure
{
    /// <summary>
    ///     Provide strategy for validation and pre-parsing of connection string to base conn params
    /// </summary>
    public interface IPreParseConnectionStringToBaseStrategy
    {
        /// <summary>
        ///     Determine connection string as invalid early and success
        /// </summary>
        /// <param name="connectionString">Connection string to base</param>
        bool IsInvalidConnectionString(string connectionString);

        /// <summary>
        ///     Converts input connection string to base conn params
        /// </summary>
        string ProcessConnectionString(string connectionString);
    }
}
