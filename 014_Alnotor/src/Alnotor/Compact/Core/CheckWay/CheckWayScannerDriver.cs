/*
 * Reads barcode lines from a fixed serial device on a background Java thread and hands each line
 * to a callback. Init opens the port, exposes its input stream and starts ReadThread. Start and
 * Stop only toggle a flag that makes MSerialPort_OnReceived drop data, so the port keeps being
 * read while stopped. ReadThread splits incoming bytes at carriage returns and calls back into the
 * driver through a weak reference. Dispose or the finalizer runs Close, which interrupts the
 * thread, releases the port and drops the callback.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Serialport;
using Java.IO;
using Java.Lang;


namespace Alnotor.Compact.Core.CheckWay
{
    public class CheckWayScannerDriver : IDisposable
    {

        // Поток для чтения ответов с COM порта
        private ReadThread mReadThread;

        // Класс для работы с COM-портом
        private SerialPort mSerialPort;

        // Поток данных порта
        public System.IO.Stream mInputStream;

        // Статус порта
        private bool mIsAlive;

        // Действие на результат
        private Action<byte[]> resultAction;

        /// <summary>
        /// When true, parsed lines are discarded in MSerialPort_OnReceived instead of reaching
        /// resultAction.
        /// </summary>
        private bool stopped;


        public CheckWayScannerDriver(Action<byte[]> resultAction)
        {
            this.resultAction = resultAction;
        }

        ~CheckWayScannerDriver()
        {
            Close();
        }

        public bool IsAlive
        {
            get
            {
                return mIsAlive;
            }
        }

        public void Start()
        {
            // Has no effect until Init has opened the port.
            if (mSerialPort != null)
                stopped = false;
        }

        public void Stop()
        {
            if (mSerialPort != null)
                stopped = true;
        }

        public void Init(bool stopAfterInit = false)
        {
            try
            {
                if (mSerialPort == null)
                {
                    // Opens /dev/ttyS1 at 115200 baud, and only creates the port once. A failure
                    // here skips the rest, leaving mIsAlive false and no thread running.
                    mSerialPort = new SerialPort(new File("/dev/ttyS1"), 115200, 0);
                }
                // Set before the thread starts, so no early bytes slip through to the callback.
                if (stopAfterInit)
                    stopped = true;

                mInputStream = mSerialPort.InputStream;
                mReadThread = new ReadThread(this);
                mIsAlive = true;
                mReadThread.Start();

            }
            catch (System.Exception e)
            {
                Log.Write("Ошибка инициализации COM-порта", e, Log.LogType.VERBOSE);
            }
        }


        private void MSerialPort_OnReceived(byte[] data, int count)
        {
            if (stopped)
                return;

            if (data != null && count > 0)
            {
                // Copies exactly count bytes into a new array, because the caller's buffer is
                // larger and is refilled after the call. For example, count 5 hands on a 5-byte
                // array.
                var tmp = new byte[count];
                Array.Copy(data, tmp, count);
                resultAction(tmp);
            }
        }


        private void Close()
        {
            if (mReadThread != null)
            {
                // The thread is interrupted before the port is disposed. Its loop checks
                // IsInterrupted between reads.
                mReadThread.Interrupt();
                mReadThread.Dispose();
                mReadThread = null;
            }
            mIsAlive = false;
            if (mSerialPort != null)
            {
                mSerialPort.Dispose();
                mSerialPort = null;
            }
            resultAction = null;
        }


        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Close();
        }

        private class ReadThread : Thread
        {
            /// <summary>
            /// Weak, so the running thread does not keep the driver reachable and the driver's
            /// finalizer can still run Close.
            /// </summary>
            private WeakReference<CheckWayScannerDriver> driver;

            public ReadThread(CheckWayScannerDriver driver)
            {
                this.driver = new WeakReference<CheckWayScannerDriver>(driver);
            }


            public override void Run()
            {
                base.Run();

                while (!IsInterrupted)
                {
                    CheckWayScannerDriver driver;
                    if (this.driver.TryGetTarget(out driver))
                    {
                        if (driver.IsAlive)
                        {
                            try
                            {
                                var buffer = new byte[2560];
                                if (driver.mInputStream != null)
                                {
                                    int size = driver.mInputStream.Read(buffer, 0, 2560);

                                    // A read of more than 30 bytes waits 250 ms and reads once
                                    // more, appending the result. For example, 40 bytes and then
                                    // 12 gives size 52.
                                    if (size > 30)
                                    {
                                        Sleep(250);
                                        if (driver.mInputStream != null)
                                        {
                                            var buffer1 = new byte[2560];
                                            int size1 = driver.mInputStream.Read(buffer1, 0, 2560);
                                            for (int i = 0; i < size1; i++)
                                            {
                                                buffer[size + i] = buffer1[i];
                                            }
                                            size += size1;
                                        }
                                    }

                                    var buffer_new = new byte[2560];
                                    var size_new = 0;
                                    for (int i = 0; i < size; i++)
                                    {
                                        // Control bytes below 32 are never copied. Byte 13
                                        // (carriage return) ends a line and delivers it, and every
                                        // control byte adds a 250 ms pause.
                                        if (buffer[i] < 32)
                                        {
                                            if (buffer[i] == 13)
                                            {
                                                driver.MSerialPort_OnReceived(buffer_new, size_new);
                                                size_new = 0;
                                            }
                                            try
                                            {
                                                Sleep(250);
                                            }
                                            catch (InterruptedException) { }
                                        }
                                        else
                                        {
                                            buffer_new[size_new] = buffer[i];
                                            size_new++;
                                        }

                                    }
                                    // Bytes after the last carriage return are still delivered as
                                    // a line. For example, "ABC\r\nDE" yields "ABC" and then "DE",
                                    // with the line feed dropped.
                                    if (size_new > 0)
                                    {
                                        driver.MSerialPort_OnReceived(buffer_new, size_new);
                                    }

                                }
                                else
                                    break;
                            }
                            catch (IOException e)
                            {
                                // A read error is logged and ends the thread, which is not
                                // restarted.
                                Log.Write("Ошибка чтения COM-порта", e, Log.LogType.VERBOSE);
                                break;
                            }
                        }
                        else
                        {
                            // If the driver was never marked alive, the thread logs and exits.
                            Log.Write("Ошибка - сканер не инициализирован", Log.LogType.VERBOSE);
                            return;
                        }
                    }
                }
            }
        }
    }
}
