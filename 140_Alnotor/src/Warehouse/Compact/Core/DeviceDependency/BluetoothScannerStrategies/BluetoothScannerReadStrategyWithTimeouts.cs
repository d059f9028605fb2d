/*
 * Reads barcode data from a Bluetooth stream in a blocking loop and raises BarcodeFoundEvent with
 * each decoded string. Each pass reads up to 256 bytes with cancellation, waits so the rest of the
 * barcode can arrive, then appends whatever ReadLastBlock returns. A first read that is only the
 * single-byte end marker ends the loop. An exception whose message contains "closed" also ends it;
 * any other exception pauses 300 ms before the next pass.
 */
using System;
using System.Text;
using System.Threading;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.BluetoothScannerStrategies
{
    class BluetoothScannerReadStrategyWithTimeouts : IBluetoothScannerReadStrategy
    {
        private const int _bufferSize = 256;
        public const int TIMEOUT_FOR_HANDLING_BUFFER_BEFORE_READING = 150;
        
        private const int _pipeCharacterASCIICode = 166;
        private const int _timeoutForExceptionHandling = 300;
        
        private readonly BluetoothStream _btStream;
        private readonly int _additionalTimeout;
        private CancellationToken _cancellationToken;

        public event Action<string> BarcodeFoundEvent;
        public bool IsReadingNow { get; private set; }

        public BluetoothScannerReadStrategyWithTimeouts(BluetoothStream btStream, CancellationToken cancellationToken, int additionalTimeout = 0)
        {
            _btStream = btStream;
            _cancellationToken = cancellationToken;
            _additionalTimeout = additionalTimeout;
        }

        public void ReadProcess()
        {
            // A call made while a read pass is in progress returns at once. The flag is set at the
            // top of each pass and cleared in finally, so it is true only during a pass.
            if (IsReadingNow)
            {
                return;
            }
            
            while (true)
            {
                try
                {
                    IsReadingNow = true;
                    byte[] bufferPackage = new byte[_bufferSize];
                    
                    int count = _btStream.ReadWithCancelation(bufferPackage, 0, _bufferSize ,_cancellationToken);

                    if (count > 0)
                    {
                        // A lone end marker as the first read of a pass ends reading entirely.
                        if (count == 1 && bufferPackage[0] == _pipeCharacterASCIICode)
                        {
                            break;
                        }

                        string barcodeBuffer = Encoding.UTF8.GetString(bufferPackage, 0, count);
                        
                        // The pause is 150 ms plus the configured extra; with additionalTimeout
                        // 50, the follow-up read happens after 200 ms.
                        Thread.Sleep(TIMEOUT_FOR_HANDLING_BUFFER_BEFORE_READING + _additionalTimeout);

                        count = _btStream.ReadLastBlock(bufferPackage, 0, _bufferSize);
                        // A follow-up read that is only the marker is dropped without ending the
                        // loop, and the text from the first read is still raised.
                        if (count != 1 || bufferPackage[0] != _pipeCharacterASCIICode)
                        {
                            if (count > 0)
                            {
                                string barcodeString = Encoding.UTF8.GetString(bufferPackage, 0, count);
                                barcodeBuffer += barcodeString;
                            }
                        }

                        BarcodeFoundEvent?.Invoke(barcodeBuffer);
                    }
                }
                catch (Exception exception)
                {
                    // Closure is detected from the exception text. The finally block still clears
                    // IsReadingNow when the loop breaks.
                    if (exception.Message.Contains("closed"))
                    {
                        break;
                    }

                    Thread.Sleep(_timeoutForExceptionHandling);
                }
                finally
                {
                    IsReadingNow = false;
                }
            }
        }
    }
}
