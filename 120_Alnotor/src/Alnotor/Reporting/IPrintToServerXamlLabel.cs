namespace Alnotor.Reporting
{
    /// <summary>
    /// Interface IPrintToServerXamlLabel
    /// </summary>
    public interface IPrintToServerXamlLabel
    {
        /// <summary>
        /// Adds the collection property to filled document.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        void AddCollectionProperty(string PropertyName);

        /// <summary>
        /// Prints the template to specified ZalvaVik Server.
        /// </summary>
        /// <param name="template">Compressed xaml template.</param>
        void Print(string template);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();

    }
}
