/*
 * Declares callback signatures for scanner-data and image events.
 */
namespace DecodeApi.net
{
    // Delegete function definition - Start

    public delegate void ScannerEventHandler(string data, uint nLen, uint barType, int err);
    /// <summary>
    /// Unlike the scanner callback, this carries no data or type.
    /// </summary>
    public delegate void ImageEventHandler(uint nLen, int err);
}
