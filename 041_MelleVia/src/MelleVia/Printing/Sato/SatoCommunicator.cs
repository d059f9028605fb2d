//--------------------------------------------------------------------------    
// В этом кодировочном классе переопределяем метод посылки строки в сетевой принтер
//--------------------------------------------------------------------------

using System.Net.Sockets;
using System.Text;

namespace MelleVia.Printing.Sato
{
    /// <summary>
    /// PrinterCommunicator variant that changes only how CommunicateNetwork puts the command on the
    /// socket.
    /// </summary>
    class SatoCommunicator : PrinterCommunicator
    {
        public SatoCommunicator(string printerName, string directPrinterUSBPath, bool isNetwork, string host, int port) : base(printerName, directPrinterUSBPath, isNetwork, host, port) { }

        /// <summary>
        /// Sends the string as code page 1252 bytes with no line ending added, instead of the base
        /// StreamWriter.WriteLine.
        /// </summary>
        protected override void SendNetworkData(NetworkStream mynetworkstream, string networkData)
        {
            byte[] arr = Encoding.GetEncoding(1252).GetBytes(networkData);

            mynetworkstream.Write(arr, 0, arr.Length);
            mynetworkstream.Flush();
        }
    }
}
