/*
 * Sends framed requests over a serial port and waits for one checksummed reply. Query writes the
 * request bytes and blocks on a reset event. The DataReceived handler runs on the port's event
 * thread, gathers the incoming bytes, keeps them in the shared buffer only if the checksum
 * matches, and signals the event. Query then wraps whatever buffer is present in a Respond; the
 * buffer is null after a timeout or a bad checksum. The port opens on the first query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;


namespace MelleVia.JalsaRia.Devices.KL9005S
{
    public class Protocol : IDisposable
    {
        private readonly SerialPort _serialPort;
        private readonly ManualResetEvent _waitingEvent = new ManualResetEvent(false);

        private byte[] _readBuffer;

        private Protocol()
        {
            this.QueryTimeout = 2000;
        }

        public Protocol(string portName, BaudRates baudRate):this()
        {
            _serialPort = new SerialPort(portName, ((int)baudRate));
            _serialPort.DataReceived += _serialPort_DataReceived;
        }

        public Protocol(string portName): this()
        {
            _serialPort = new SerialPort(portName);
            _serialPort.DataReceived += _serialPort_DataReceived;
        }

        public Respond Query(Request request)
        {
            return this.Query(request, this.QueryTimeout);
        }

        public int QueryTimeout { get; set; }

        private Respond Query(Request request, int timeoutMs)
        {
            CheckSerial(_serialPort);
            var originWriteTimeout = -1;
            try
            {
                originWriteTimeout = _serialPort.WriteTimeout;
                _serialPort.WriteTimeout = timeoutMs;

                // Clearing the buffer and resetting the event before writing stops a reply to an
                // earlier query from being returned for this one.
                _readBuffer = null;
                _waitingEvent.Reset();
                _serialPort.Write(request.Data, 0, request.Data.Length);

                _waitingEvent.WaitOne(timeoutMs);
            }
            catch
            {
            }
            finally
            {
                // Restores the caller's write timeout even when the write or the wait throws.
                _serialPort.WriteTimeout = originWriteTimeout;

            }

            return new Respond(_readBuffer);
        }

        void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            var bytes = new List<byte>();
            while (_serialPort.BytesToRead > 0)
            {

                bytes.Add((byte)_serialPort.ReadByte());

                if (_serialPort.BytesToRead == 0)
                {
                    // Pauses 20 ms whenever the input runs dry so the rest of a frame can arrive;
                    // the loop then checks again and ends only if nothing more came.
                    Thread.Sleep(20);
                }
            }

            var responseData = bytes.ToArray();
            if (responseData.Length != 0 && CheckCRC(responseData))
            {
                //Данные приняты правильно
                _readBuffer = responseData;
            }

            // Set even when the frame was rejected, so a bad reply ends the wait at once with a
            // null buffer.
            _waitingEvent.Set();
        }

        private void CheckSerial(SerialPort serialPort)
        {
            if (serialPort == null)
                throw new ArgumentNullException("serialPort");

            if (!serialPort.IsOpen)
                serialPort.Open();
        }

        public static bool CheckCRC(byte[] data)
        {
            var tmpData = data.ToList();
            tmpData.RemoveAt(tmpData.Count - 1);

            var selfCrc = data.Last();
            var crc = CalcCheckSum(tmpData);

            return selfCrc == crc;
        }

        public static byte CalcCheckSum(List<byte> data)
        {
            if (data == null || data.Count < 2)
                return 0;

            byte crc = 0;
            for (int i = 0; i < data.Count; i++)
            {
                crc = (byte)(crc + data[i]);
            }

            // Two's complement of the byte sum, so all frame bytes plus this value add up to zero
            // mod 256. For 10, 255, 2, 34 the sum is 301, which wraps to 45, giving 211.
            crc = (byte)(~crc + 1);
            return crc;
        }



        public void Close()
        {
            if (_serialPort.IsOpen)
                _serialPort.Close();
        }

        public void Dispose()
        {
            this.Close();
            _serialPort.DataReceived -= _serialPort_DataReceived;
        }

    }
}
