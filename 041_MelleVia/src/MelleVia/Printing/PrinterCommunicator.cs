/*
 * Sends command text to a label printer and reads its reply, either over TCP to Host:Port or
 * through handles from UsbPrinterResolver.OpenUSBPrinter, as chosen by IsNetwork at construction.
 * Communicate and Communicate2 dispatch to a network or USB path; SendRequestToPrinter adds
 * retries; CommunicateNetwork2 waits for an ending tag. USB exchanges write through one handle,
 * then repeatedly reopen a read handle and poll with timed asynchronous reads, while each network
 * call opens its own TcpClient. ClearPrinterBuffer drains stale printer output before some
 * exchanges so it is not mistaken for the new reply.
 */
using Alnotor;
using MelleVia.Printing.Postek;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Zebra.PrintingName;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace MelleVia.Printing
{
    public class PrinterCommunicator
    {
        #region Definitions

        /// <summary>
        /// Upper bound on Read calls per network reply. ClearPrinterBufferNetwork also uses its
        /// value, 1000, as a minimum receive timeout in milliseconds.
        /// </summary>
        protected const int MAX_ATTEMPTS_NETWORK_READ = 1000;

        private string PrinterName { get; set; }

        /// <summary>
        /// Passed with PrinterName to UsbPrinterResolver.OpenUSBPrinter on every USB open.
        /// </summary>
        private string DirectPrinterUSBPath { get; set; }


        private bool IsNetwork { get; set; }

        private string Host { get; set; }

        private int Port { get; set; }

        /// <summary>
        /// All settings are fixed here. The properties are private and nothing else in the class
        /// sets them, so one instance keeps talking to one printer over one transport.
        /// </summary>
        public PrinterCommunicator(string printerName, string directPrinterUSBPath, bool isNetwork, string host, int port)
        {
            PrinterName = printerName;
            DirectPrinterUSBPath = directPrinterUSBPath;
            IsNetwork = isNetwork;
            Host = host;
            Port = port;
        }

        #endregion Definitions


        #region Communicate

        /// <summary>
        /// Sends over TCP (SendOverTheNetwork) or USB (CommunicateLocal2), and repeats on an
        /// exception or, when needFeedback is set, on an empty reply. repeatCounter starts at 1 and
        /// is raised before each try, and another try is allowed only while it is at most
        /// numberOfRepetitions. With 3, the tries see 2, 3 and 4, so the third failure rethrows or
        /// returns the empty reply. With 0 or 1, only one try is made. A final exception is logged
        /// before it is rethrown.
        /// </summary>
        public string SendRequestToPrinter(string request, bool needFeedback, byte numberOfRepetitions, int maxWaitInMs = 3000)
        {
            try
            {
                AppLog.Write("Send Data to printer: " + request, null, AppLog.LogType.Information);
                string strOutput = string.Empty;
                int repeatCounter = 1;
                bool sendFailed;

                do
                {
                    sendFailed = false;
                    repeatCounter++;

                    try
                    {
                        if (IsNetwork)
                            strOutput = SendOverTheNetwork(request, needFeedback, maxWaitInMs);
                        else
                            strOutput = CommunicateLocal2(request, needFeedback, maxWaitInMs);

                        AppLog.Write(String.Format("Data from printer: {0} is null? - {1}", strOutput, string.IsNullOrEmpty(strOutput)), null, AppLog.LogType.Warning);
                    }
                    // Возникла проблема, повторение очень нужной/полезной отправки печати в принтер
                    catch
                    {
                        if (repeatCounter <= numberOfRepetitions)
                        {
                            sendFailed = true;
                            // Inside a do-while, continue jumps to the loop condition, where
                            // sendFailed being true forces another pass.
                            continue; //Repeat sending
                        }

                        throw;
                    }

                } 
                // Не получили ответ от печатающиего устройства - попробуем ещё раз... для PPLZ типа принтеров приходится повторять до тех пор пока не получим ответ
                while (sendFailed || (strOutput.Equals(string.Empty) && (repeatCounter <= numberOfRepetitions && needFeedback)));
                return strOutput;
            }
            catch (Exception ex)
            {
                AppLog.Write(ex, AppLog.LogType.Error);
                throw;
            }
        }

        /// <summary>
        /// Opens a new connection and writes request one byte per char via Utils.GetBytes, with no
        /// line ending added. With needFeedback, the first Read blocks for up to maxWaitInMs and
        /// throws IOException if nothing arrives, which SendRequestToPrinter counts as a failed
        /// try. Returns empty when no reply is wanted or the client is not connected.
        /// </summary>
        private string SendOverTheNetwork(string request, bool needFeedback, int maxWaitInMs)
        {
            try
            {
                using (TcpClient connection = new System.Net.Sockets.TcpClient())
                {
                    connection.SendTimeout = 3000;
                    connection.ReceiveTimeout = maxWaitInMs;

                    // connect to printer
                    // can be done once and keep connection alive during server work
                    connection.Connect(Host, Port);

                    if (connection.Connected)
                    {
                        NetworkStream netstream = connection.GetStream();
                        byte[] arr = Postek.Utils.GetBytes(request);
                        netstream.Write(arr, 0, arr.Length);

                        if (needFeedback)
                        {
                            // Each Read takes up to 32768 bytes. Reading stops as soon as
                            // DataAvailable reports nothing buffered, so bytes arriving after a
                            // pause are not part of this reply.
                            byte[] dataFromServer = new byte[32768];
                            StringBuilder sb = new StringBuilder();

                            //Read the server response
                            do
                            {
                                int readBytesCount = netstream.Read(dataFromServer, 0, dataFromServer.Length);
                                string serverResponse = Postek.Utils.GetString(dataFromServer, 0, readBytesCount);
                                sb.Append(serverResponse);
                            } while (netstream.DataAvailable);

                            return sb.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Clears pending printer output first (ClearPrinterBuffer with 500) so leftovers are not
        /// taken as this reply. It then sends network printers to CommunicateNetwork and USB
        /// printers to CommunicateLocal2.
        /// </summary>
        public string Communicate2(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            ClearPrinterBuffer(500);

            try
            {
                if (IsNetwork)
                {
                    return CommunicateNetwork(zpl, readResponse, maxWaitInMs);
                }
                else
                {
                    return CommunicateLocal2(zpl, readResponse, maxWaitInMs);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Writes zpl as code page 1252 through a write handle, then polls in passes, each on a
        /// freshly opened read handle. A pass ends when a 200 ms wait for BeginRead runs out or a
        /// read returns 0. Empty passes repeat every 50 ms until more than maxWaitInMs of
        /// wall-clock time has passed, then it returns an empty string without logging a reply. The
        /// first pass that collects bytes ends polling, and those bytes are decoded and logged.
        /// </summary>
        public string CommunicateLocal2(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            _logCommunicateInput(zpl, readResponse, maxWaitInMs);

            int sizeArr = 8192;

            try
            {
                var enc = Encoding.GetEncoding(1252);

                //Write zpl into printer
                using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, false, true))
                using (FileStream printFile = new FileStream(fileHandle, FileAccess.ReadWrite, sizeArr, true))
                {
                    // The write handle is disposed before reading starts, so the read loop always
                    // works on handles it opens itself.
                    printFile.Write(enc.GetBytes(zpl), 0, enc.GetByteCount(zpl));
                    printFile.Flush();
                    printFile.Flush();
                    printFile.Close();
                }

                if (!readResponse)
                {
                    return String.Empty;
                }

                int timeoutMs = 50;
                string trueResponse = String.Empty;

                // The whole reply must fit in sizeArr (8192) bytes; copying past the end of
                // trueBuffer makes Buffer.BlockCopy throw to the caller.
                byte[] trueBuffer = new byte[sizeArr];
                byte[] tempBuffer = new byte[sizeArr];
                int len = sizeArr;
                int bytesRead = 0;

                int noDataCounter = 0;

                // The no-reply deadline is measured from after the write, so maxWaitInMs covers
                // only waiting for the reply.
                DateTime waitStarted = DateTime.Now;
                while (true)
                {
                    //Try to read response
                    using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, true, true))
                    using (FileStream printFile = new FileStream(fileHandle, FileAccess.Read, sizeArr, true))
                    {
                        while (true)
                        {
                            IAsyncResult result = printFile.BeginRead(tempBuffer, 0, sizeArr, null, null);
                            // WaitOne returns true only if the read finished within 200 ms;
                            // otherwise br stays 0 and the pass ends.
                            bool TIMEOUT = result.AsyncWaitHandle.WaitOne(200);
                            int br = 0;
                            if (TIMEOUT)
                            {
                                br = printFile.EndRead(result);
                            }
                            if (br <= 0)
                                break;

                            Buffer.BlockCopy(tempBuffer, 0, trueBuffer, bytesRead, br);
                            noDataCounter = 0;
                            bytesRead += br;
                            len -= br;
                        }
                        printFile.Close();
                    }

                    //Stop trying if we've got something
                    if (bytesRead == 0)
                    {
                        if ((DateTime.Now - waitStarted).TotalMilliseconds > maxWaitInMs)
                        {
                            return string.Empty;
                        }
                        timeoutMs = timeoutMs + 150;
                        Thread.Sleep(50);
                        continue;
                    }
                    // noDataCounter is reset whenever bytes arrive and is still 0 here, so polling
                    // ends after the first pass that got data.
                    if (noDataCounter == 0)
                        break;

                    noDataCounter++;
                    Thread.Sleep(50);
                }

                trueResponse = Encoding.GetEncoding(1252).GetString(trueBuffer, 0, bytesRead);

                _logCommunicateOutput(trueResponse);

                return trueResponse;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same dispatch as Communicate2 but without the upfront clear. The USB path goes to
        /// CommunicateLocal3, which clears by itself with 100.
        /// </summary>
        public string Communicate(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            try
            {
                if (IsNetwork)
                {
                    return CommunicateNetwork(zpl, readResponse, maxWaitInMs);
                }
                else
                {
                    return CommunicateLocal3(zpl, readResponse, maxWaitInMs);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes zpl as code page 1252 to a USB write handle opened for the printerName argument.
        /// Every exception is caught and dropped, so CommunicateLocal3 goes on to read even if
        /// nothing was written.
        /// </summary>
        private void WriteInBuffer(string printerName, string zpl, int sizeArr)
        {
            try
            {
                var enc = Encoding.GetEncoding(1252);

                using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(printerName, DirectPrinterUSBPath, false, true))
                using (FileStream printFile = new FileStream(fileHandle, FileAccess.ReadWrite, sizeArr, true))
                {
                    printFile.Write(enc.GetBytes(zpl), 0, enc.GetByteCount(zpl));
                    printFile.Flush();
                    printFile.Flush();
                    printFile.Close();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Polls like CommunicateLocal2 but with a 100 ms wait per read and a counter instead of a
        /// clock. timeoutMs starts at 50 and grows by 150 per empty pass, and the method logs and
        /// returns empty once it exceeds maxWaitInMs. For 5000 that is the 35th empty pass (50 + 34
        /// × 150 = 5150). Each pass also sleeps 50 ms and may wait up to 100 ms, so the counter
        /// does not track elapsed time. Open and read errors are not caught here.
        /// </summary>
        public string ReadBuffer(string printerName, int sizeArr, int maxWaitInMs)
        {
            string trueResponse = String.Empty;

            int timeoutMs = 50;

            byte[] trueBuffer = new byte[sizeArr];
            byte[] tempBuffer = new byte[sizeArr];
            int len = sizeArr;
            int bytesRead = 0;

            int noDataCounter = 0;

            while (true)
            {
                //Try to read response
                using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, true, true))
                using (FileStream printFile = new FileStream(fileHandle, FileAccess.Read, sizeArr, true))
                {
                    while (true)
                    {
                        IAsyncResult result = printFile.BeginRead(tempBuffer, 0, sizeArr, null, null);
                        bool TIMEOUT = result.AsyncWaitHandle.WaitOne(100);
                        int br = 0;
                        if (TIMEOUT)
                        {
                            br = printFile.EndRead(result);
                        }
                        if (br <= 0)
                            break;

                        Buffer.BlockCopy(tempBuffer, 0, trueBuffer, bytesRead, br);
                        noDataCounter = 0;
                        bytesRead += br;
                        len -= br;
                    }
                    printFile.Close();
                }

                //Stop trying if we've got something
                if (bytesRead == 0)
                {
                    if (timeoutMs > maxWaitInMs)
                    {
                        AppLog.Write("Communicator.ReadBuffer. Ответа от принтера нет!");
                        return String.Empty;
                    }
                    timeoutMs = timeoutMs + 150;
                    Thread.Sleep(50);
                    continue;
                }
                if (noDataCounter == 0)
                    break;

                noDataCounter++;
                Thread.Sleep(50);
            }

            trueResponse = Encoding.GetEncoding(1252).GetString(trueBuffer, 0, bytesRead);

            _logCommunicateOutput(trueResponse);

            return trueResponse;
        }

        /// <summary>
        /// Steps run in a fixed order: drain stale input (ClearPrinterBufferLocal with 100), write
        /// (errors swallowed by WriteInBuffer), then, if wanted, read through ReadBuffer with 8192
        /// bytes. Draining first keeps old output from being returned as this reply.
        /// </summary>
        public virtual string CommunicateLocal3(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            _logCommunicateInput(zpl, readResponse, maxWaitInMs);

            int sizeArr = 8192;

            ClearPrinterBufferLocal(100);
            //Write zpl into printer

            WriteInBuffer(PrinterName, zpl, sizeArr);

            if (!readResponse)
            {
                return String.Empty;
            }

            return ReadBuffer(PrinterName, sizeArr, maxWaitInMs);
        }

        /// <summary>
        /// Port label used only in log lines: host:port for TCP, the word USB otherwise.
        /// </summary>
        private string GetCommunicationPrinterInfo()
        {
           if (IsNetwork)
               return String.Format("TCPIP: {0}:{1}", Host, Port);
           else
               return "USB";
        }

        /// <summary>
        /// Called by the Communicate* methods before sending. It writes a blank separator, then the
        /// printer name with its transport, the wait limit, and the command text.
        /// </summary>
        protected void _logCommunicateInput(string zpl, bool readResponse, int maxWaitInMs)
        {
            AppLog.Write(" ");
            AppLog.Write(String.Format("=========== Отправка данных в принтер {0}. Порт: {1} ============", PrinterName, GetCommunicationPrinterInfo()));
            AppLog.Write("Ждем ответа от принтера не более: " + maxWaitInMs.ToString() + " msek");
            AppLog.Write("Команда в принтер: >> " + zpl);
        }

        /// <summary>
        /// Closes the log block opened by _logCommunicateInput. The USB no-reply returns do not
        /// reach it.
        /// </summary>
        protected void _logCommunicateOutput(string outputStr) 
        {            
            AppLog.Write("Ответ принтера: << " + outputStr);
            AppLog.Write("=========== Конец обмена с принтером ===========\r\n");
        }

        /// <summary>
        /// USB exchange with a 2048-byte buffer. It writes, waits a fixed 500 ms, then polls the
        /// way ReadBuffer does (100 ms per read, counter +150 per empty pass compared with
        /// maxWaitInMs). Any exception is logged before being rethrown, and a reply over 2048 bytes
        /// makes BlockCopy throw.
        /// </summary>
        public virtual string CommunicateLocal(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            _logCommunicateInput(zpl, readResponse, maxWaitInMs);

            int sizeArr = 2048;

            try
            {
                var enc = Encoding.GetEncoding(1252);

                //Write zpl into printer
                using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, false, true))
                using (FileStream printFile = new FileStream(fileHandle, FileAccess.ReadWrite, sizeArr, true))
                {
                    printFile.Write(enc.GetBytes(zpl), 0, enc.GetByteCount(zpl));
                    printFile.Flush();
                    printFile.Flush();
                    printFile.Close();
                }

                if (!readResponse)
                {
                    return String.Empty;
                }

                //Time until reading timed out
                int timeoutMs = 50;
                
                //Wait a bit for response to become available at the port
                Thread.Sleep(500);

                string trueResponse = String.Empty;

                byte[] trueBuffer = new byte[sizeArr]; //Array to hold chunks until response fully read
                byte[] tempBuffer = new byte[sizeArr]; //Temp array to hold data
                int len = sizeArr;
                int bytesRead = 0;

                int noDataCounter = 0;

                //Try to read response
                while (true)
                {
                    //Open communications
                    using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, true, true))
                    using (FileStream printFile = new FileStream(fileHandle, FileAccess.Read, sizeArr, true))
                    {
                        //See how much there is in the port
                        while (true)
                        {
                            //Try async read...
                            IAsyncResult result = printFile.BeginRead(tempBuffer, 0, sizeArr, null, null);
                            bool TIMEOUT = result.AsyncWaitHandle.WaitOne(100);
                            int br = 0;
                            if (TIMEOUT)
                            {
                                br = printFile.EndRead(result);
                            }
                            if (br <= 0)
                                break;

                            Buffer.BlockCopy(tempBuffer, 0, trueBuffer, bytesRead, br); //Permenant chunk array
                            noDataCounter = 0;
                            bytesRead += br;
                            len -= br;
                        }
                        printFile.Close();
                    }


                    //Stop trying if we've got something
                    if (bytesRead == 0)
                    {
                        // With maxWaitInMs 5000, this gives up on the 35th empty pass (50 + 34 ×
                        // 150 = 5150).
                        if (timeoutMs > maxWaitInMs)
                        {
                            AppLog.Write("CommunicateLocal. Ответа от принтера нет!");
                            return String.Empty;
                        }
                        timeoutMs = timeoutMs + 150;
                        Thread.Sleep(50);
                        continue;
                    }
                    
                    if (noDataCounter == 0)
                        break;

                    noDataCounter++;
                    Thread.Sleep(50);
                }

                trueResponse = Encoding.GetEncoding(1252).GetString(trueBuffer, 0, bytesRead);

                _logCommunicateOutput(trueResponse);

                return trueResponse;
            }
            catch (Exception ex)
            {
                AppLog.Write("Ошибка чтения из буфера принтера: " + ex);
                throw;
            }
        }

        /// <summary>
        /// needs to be overriden by Sato printer communicator
        /// </summary>
        protected virtual void SendNetworkData(NetworkStream mynetworkstream, string networkData)
        {
            // Default send for CommunicateNetwork: StreamWriter with its default UTF-8 encoding,
            // WriteLine appending Environment.NewLine, then Flush. The writer is not disposed,
            // because disposing it would close the NetworkStream needed for the reply.
            StreamWriter outputStream = new StreamWriter(mynetworkstream);
            outputStream.WriteLine(networkData);
            outputStream.Flush();
        }

        /// <summary>
        /// TCP exchange on a new connection per call. ReceiveTimeout is maxWaitInMs but at least
        /// 3000 (1000 gives 3000, 5000 gives 5000), and it bounds the first Read. The command goes
        /// out through the virtual SendNetworkData. Connect failures and exchange failures are each
        /// wrapped in an Exception naming printer, host and port. The connection is closed in
        /// finally, including on the no-reply return.
        /// </summary>
        public virtual string CommunicateNetwork(string zpl, bool readResponse = true, int maxWaitInMs = 5000)
        {
            _logCommunicateInput(zpl, readResponse, maxWaitInMs);

            try
            {
                TcpClient connection = new System.Net.Sockets.TcpClient();

                try
                {
                    connection.SendTimeout = 3000;
                    connection.ReceiveTimeout = maxWaitInMs > 3000 ? maxWaitInMs : 3000;
                    connection.Connect(Host, Port);
                }
                catch (Exception ex)
                {
                    throw new Exception(
                        string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.",
                        PrinterName, Host, Port),
                        ex);
                }

                if (connection.Connected)
                {
                    try
                    {
                        NetworkStream mynetworkstream = connection.GetStream();
                        
                        SendNetworkData(mynetworkstream, zpl);

                        if (!readResponse)
                        {
                            return String.Empty;
                        }

                        StringBuilder sb = new StringBuilder();
                        string trueResponse = String.Empty;

                        byte[] tempBuffer = new byte[8192];
                        int attempts;
                        // Reading stops when a read times out (the IOException is swallowed,
                        // leaving bytesRead 0), when the peer closes (Read returns 0), or after
                        // MAX_ATTEMPTS_NETWORK_READ reads. After the first chunk, ReadTimeout
                        // drops to 50 ms, so the reply ends at the first short silence. If nothing
                        // arrives at all, an empty reply is logged and returned.
                        for (attempts = 0; attempts < MAX_ATTEMPTS_NETWORK_READ; attempts++)
                        {
                            int bytesRead = 0;
                            try
                            {
                                bytesRead = mynetworkstream.Read(tempBuffer, 0, tempBuffer.Length);

                                if (bytesRead > 0)
                                    sb.Append(Encoding.GetEncoding(1252).GetString(tempBuffer, 0, bytesRead));
                            }
                            catch(IOException)
                            { }
                           
                            if (bytesRead == 0)
                            {
                                break;
                            }
                            mynetworkstream.ReadTimeout = 50;
                            Thread.Sleep(20);
                        }

                        trueResponse = sb.ToString();

                        _logCommunicateOutput(trueResponse);

                        return trueResponse;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(
                            string.Format("Ошибка обмена данными с сетевым принтером '{0}' - '{1}:{2}'.",
                            PrinterName, Host, Port), 
                            ex);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                else
                {
                    throw new Exception(
                       string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.", 
                       PrinterName, Host, Port));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes zpl with its own StreamWriter (not SendNetworkData, so the Sato override does not
        /// apply), then polls ReadNetwork every 100 ms until one burst equals endingTag, alone or
        /// followed by CRLF. Text arriving together with the tag does not match. No match within
        /// the timeout throws TimeoutException after closing; it sits outside the wrapping catch,
        /// so callers see it unwrapped. A null endingTag already equals the initial null res, so
        /// nothing is read and null is returned.
        /// </summary>
        public virtual string CommunicateNetwork2(string zpl, string endingTag, bool readResponse = true, int maxWaitInMs = 5000)
        {
            _logCommunicateInput(zpl, readResponse, maxWaitInMs);
            try
            {
                TcpClient connection;
                connection = new TcpClient();
                try
                {
                    connection.SendTimeout = 3000;
                    connection.ReceiveTimeout = maxWaitInMs > 3000 ? maxWaitInMs : 3000;
                    connection.Connect(Host, Port);
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.",
                        PrinterName, Host, Port), ex);
                }

                if (connection.Connected)
                {

                    // Overall deadline for the ending tag: five minutes from just after the write.
                    TimeSpan timeout = new TimeSpan(0, 0, 5, 0); //здесь задается таймаут на ожидание получения тега-окончания. формат: (день,час,мин,сек)
                    string res = null;
                    bool timedOut = false;

                    try
                    {
                        NetworkStream mynetworkstream = connection.GetStream();
                        StreamWriter outputStream = new StreamWriter(mynetworkstream);
                        outputStream.WriteLine(zpl);
                        outputStream.Flush();

                        if (!readResponse)
                        {
                            return String.Empty;
                        }

                        DateTime tsKernelStart = DateTime.Now;

                        while (!(res == endingTag || res == endingTag + "\r\n")) //ждем появления тега-окончания в ответе принтера
                        {
                            // Before any data, a call waits the full ReceiveTimeout and returns
                            // empty on timeout. Once data has arrived, ReadNetwork leaves the
                            // stream's ReadTimeout at 50 ms for all later calls.
                            res = ReadNetwork(mynetworkstream);
                            if (!String.IsNullOrEmpty(res))
                            {
                                _logCommunicateOutput(res);
                            }
                            if ((DateTime.Now - tsKernelStart) > timeout) //если в течение времени timeout тег-окончание так и не появился - время ожидания принтера истекло
                            {
                                AppLog.Write("Ожидание тега-окончания '" + endingTag + "' в ответе заняло больше, чем " + timeout.ToString());
                                timedOut = true;
                                break;
                            }
                            Thread.Sleep(100); //если ответ принтера еще не содержит тег-окончания - опрашиваем его повторно
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Ошибка обмена данными с сетевым принтером '{0}' - '{1}:{2}'.",
                        PrinterName, Host, Port), ex);
                    }
                    finally
                    {
                        connection.Close();
                    }

                    if (timedOut)
                    {
                        throw new TimeoutException("Ни один из ответов принтера не содержал тега-окончание '" + endingTag + "'. Тайм-аут: " + timeout.ToString() + ". Скорее всего не дождались окончания операции.");
                    }

                    return res;
                }
                else
                    throw new Exception(string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.",
                        PrinterName, Host, Port));

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Same burst read as CommunicateNetwork: it blocks for the first chunk, decodes chunks as
        /// code page 1252, and stops on a timeout, a zero read, or MAX_ATTEMPTS_NETWORK_READ reads.
        /// Timeouts are logged instead of thrown. A printer that keeps sending holds it for at
        /// least 20 s of sleeps (1000 × 20 ms).
        /// </summary>
        private static string ReadNetwork(NetworkStream mynetworkstream)
        {
            StringBuilder sb = new StringBuilder();

            byte[] tempBuffer = new byte[8192];
            for (int attempts = 0; attempts < MAX_ATTEMPTS_NETWORK_READ; attempts++)
            {
                int bytesRead = 0;
                try
                {
                    bytesRead = mynetworkstream.Read(tempBuffer, 0, tempBuffer.Length);

                    if (bytesRead > 0)
                        sb.Append(Encoding.GetEncoding(1252).GetString(tempBuffer, 0, bytesRead));
                }
                catch (IOException ex)
                { AppLog.Write("ReadNetwork", ex); }

                if (bytesRead == 0)
                {
                    break;
                }
                mynetworkstream.ReadTimeout = 50;
                Thread.Sleep(20);
            }

            return sb.ToString();
        }
        #endregion Communicate

        #region Clear printer buffer
        /// <summary>
        /// waitInMs means a quiet-pass budget on USB and a minimum receive timeout on TCP; see the
        /// two methods.
        /// </summary>
        public void ClearPrinterBuffer(int waitInMs = 0)
        {
            if (IsNetwork)
                ClearPrinterBufferNetwork(waitInMs);
            else
                ClearPrinterBufferLocal(waitInMs);
        }

        /// <summary>
        /// Discards pending USB input. Each pass reopens a read handle and reads 1024-byte chunks
        /// until a 100 ms wait runs out or a read returns 0, and any data resets attemptCounter to
        /// 0. Between passes the counter grows by 150 with a 50 ms sleep. With 500, the checks see
        /// 0, 150, 300, 450 and 600, so it stops on the fifth pass counting the last one that got
        /// data. With 0 it stops after one pass. Errors are logged with the printer name and
        /// rethrown.
        /// </summary>
        public virtual void ClearPrinterBufferLocal(int waitInMs = 0)
        {
            AppLog.Write("Очистка локального буфера принтера, задержка: " + waitInMs.ToString() + " мсек");

            try
            {
                int attemptCounter = 0;

                while (true)
                {
                    //Open communications
                    using (SafeFileHandle fileHandle = UsbPrinterResolver.OpenUSBPrinter(PrinterName, DirectPrinterUSBPath, true, true))
                    using (FileStream printFile = new FileStream(fileHandle, FileAccess.Read, 1024, true))
                    {
                        byte[] tempBuffer = new byte[1024];
                        //See how much there is in the port
                        while (true)
                        {
                            //Try async read...
                            IAsyncResult result = printFile.BeginRead(tempBuffer, 0, 1024, null, null);
                            bool TIMEOUT = result.AsyncWaitHandle.WaitOne(100);
                            int br = 0;
                            if (TIMEOUT)
                            {
                                br = printFile.EndRead(result);
                            }
                            if (br <= 0)
                                break;

                            attemptCounter = 0;
                        }
                        printFile.Close();
                    }

                    if (attemptCounter >= waitInMs)
                    {
                        break;
                    }
                    else
                    {
                        attemptCounter = attemptCounter + 150;
                        Thread.Sleep(50);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Write(String.Format("Clear printer buffer for '{0}'", PrinterName), ex);
                throw;
            }
        }

        /// <summary>
        /// Makes one Read of up to 1024 bytes on a new connection and discards them; a receive
        /// timeout (IOException) ends quietly. ReceiveTimeout is waitInMs but at least
        /// MAX_ATTEMPTS_NETWORK_READ in milliseconds, so 500 gives 1000 and 2000 gives 2000. Other
        /// failures are wrapped with printer, host and port, and the connection is closed in
        /// finally.
        /// </summary>
        public virtual void ClearPrinterBufferNetwork(int waitInMs = 0)
        {
            AppLog.Write("Очистка сетевого буфера принтера, задержка: " + waitInMs.ToString() + " мсек" );

            try
            {
                TcpClient connection = new System.Net.Sockets.TcpClient();

                try
                {
                    connection.ReceiveTimeout = waitInMs > MAX_ATTEMPTS_NETWORK_READ ? waitInMs : MAX_ATTEMPTS_NETWORK_READ;
                    connection.Connect(Host, Port);
                }
                catch (Exception ex)
                {
                    throw new Exception(
                       string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.",
                       PrinterName, Host, Port),
                       ex);
                }

                if (connection.Connected)
                {
                    try
                    {
                        NetworkStream mynetworkstream = connection.GetStream();
                        byte[] tempBuffer = new byte[1024];

                        try
                        {
                            mynetworkstream.Read(tempBuffer, 0, 1024);
                        }
                        catch(IOException)
                        {
                            return; //timeout reached
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(
                            string.Format("Ошибка обмена данными с сетевым принтером '{0}' - '{1}:{2}'.",
                            PrinterName, Host, Port),
                            ex);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                else
                {
                    throw new Exception(
                       string.Format("Не удалось подключиться к сетевому принтеру '{0}' - '{1}:{2}'.", PrinterName, Host, Port));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
