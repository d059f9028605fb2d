namespace Alnotor.Warehouse
{
    /// <summary>
    ///     Describes a container in facility
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        ///     Creates container from text
        /// </summary>
        /// <param name="barcode">Barcode</param>
        /// <returns>New container</returns>
        Container Create(string barcode);

        /// <summary>
        ///     Creates container from template support item
        /// </summary>
        /// <param name="barcode">Object wrapper for barcode</param>
        /// <returns>New container</returns>
        Container Create(TemplateSupportItemObjectWrapper barcode);
    }
}
