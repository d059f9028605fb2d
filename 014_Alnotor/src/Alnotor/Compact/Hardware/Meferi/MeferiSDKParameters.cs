namespace Alnotor.Compact.Hardware.Meferi
{
    /// <summary>
    /// The Meferi SDK's parameter values that MeferiBarcodeScanner sets through its ScanManager (in no part; written from
    /// its callers): where the scan result goes, as key events or as the scan broadcast the scanner's receiver takes.
    /// </summary>
    public static class MeferiSDKParameters
    {
        public enum OutputMode
        {
            Key,
            Broadcast
        }
    }
}
