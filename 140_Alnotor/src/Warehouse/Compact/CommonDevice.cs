/*
 * Exposes static device services for a handheld: a lazily loaded MobileComputer object, a cached
 * device ID and name, a throttled battery level, reboot, call-button blocking and the raw hardware
 * ID. The static constructor starts a background thread that polls the last-input time once a
 * second and raises UserActivity, waking Current first. A separate power routine waits on a
 * message queue and a stop event and raises OnResume. The device object is taken from plugin
 * assemblies found beside the executable. The ID, name and battery getters fall back to fixed
 * values when it throws, and DisposeAll ends the polling thread and releases the device, audio and
 * camera objects.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Alnotor.Common;
using Alnotor.CompactForms;
using Alnotor.Licensing;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{
    public class CommonDevice
    {
        /// <summary>
        /// Waited on as the second handle in PowerNotifyThread; when it is signalled, that thread
        /// closes it and exits.
        /// </summary>
        private static IntPtr _eventStop = IntPtr.Zero;
        /// <summary>
        /// Set once MonitorUserActivity leaves its loop after disposal.
        /// </summary>
        private static bool stopListeningActivity = false;
        /// <summary>
        /// The monitor thread checks this after each one-second sleep; while it is true, polling is
        /// skipped but the thread keeps running.
        /// </summary>
        private static bool pauseMonitoring = false;
        /// <summary>
        /// Empty means the ID has not been fetched yet, so an empty result from the device is never
        /// treated as cached.
        /// </summary>
        private static string cacheDeviceId = "";
        /// <summary>
        /// MinValue makes the first GetBatteryLifePercent call query the device.
        /// </summary>
        private static DateTime batteryStatusTime = DateTime.MinValue;
        private static int batteryPercent = 100;
        /// <summary>
        /// Set by DisposeAll; the monitor thread exits at its next check.
        /// </summary>
        private static bool disposed = false;

        private const int ERROR_NOT_SUPPORTED = 50;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        public static event EventHandler OnResume;

        /// <summary>
        /// Runs on first use of any static member, so activity polling starts as soon as the class
        /// is touched. The thread is a background thread, so it never keeps the process alive, and
        /// it is registered with NightWatch before it starts.
        /// </summary>
        static CommonDevice()
        {

            Thread theThread = new Thread(MonitorUserActivity);
            NightWatch.AddThreadRef(theThread);
            theThread.Name = "User Activity";
            theThread.IsBackground = true;
            theThread.Priority = ThreadPriority.BelowNormal;
            theThread.Start();
        }

        /// <summary>
        /// Listens for power notifications until _eventStop is signalled and logs any error. The
        /// finally block stops the notification request and closes the queue on every exit path,
        /// including the return on the stop event.
        /// </summary>
        private static void PowerNotifyThread()
        {
            IntPtr msgQueue = IntPtr.Zero;
            IntPtr notifyHandle = IntPtr.Zero;

            try
            {
                NativeMethods.MSGQUEUEOPTIONS mo;
                mo = new NativeMethods.MSGQUEUEOPTIONS();
                // The native call needs the structure size filled in first.
                mo.dwSize = (uint)Marshal.SizeOf(mo);
                mo.dwFlags = 1;
                mo.bReadAccess = true;
                mo.dwMaxMessages = 0;
                // Messages longer than 16 bytes cannot be queued; the 4096-byte read buffer has
                // ample room.
                mo.cbMaxMessage = 16;

                msgQueue = NativeMethods.CreateMsgQueue("PowerMsgQueue", ref mo);
                if (NativeMethods.IsInvalidHandle(msgQueue))
                {
                    throw new Exception("CreateMsgQueue failed: " + NativeMethods.GetLastError());
                }
                // Notifications are requested with the flag value 2, and the same value is checked
                // again against the first four bytes of each message read below.
                notifyHandle = NativeMethods.RequestPowerNotifications(msgQueue, 2u);
                if (NativeMethods.IsInvalidHandle(notifyHandle))
                {
                    throw new Exception("RequestPowerNotifications failed: " + NativeMethods.GetLastError());
                }

                uint power_flags = 0;
                uint power_state_flags = 0;
                byte[] buffer = new byte[4096];
                // The order matters: WaitForMultipleObjects returns the index of the signalled
                // handle, so 0 means a queue message and 1 means the stop event.
                IntPtr[] objs = new[] { msgQueue, _eventStop };
                while (true)
                {
                    // Waits with no timeout; false means a signal on either handle is enough.
                    uint wr = NativeMethods.WaitForMultipleObjects(objs.Length, objs, false, -1);
                    switch (wr)
                    {
                        case 0:
                            // Reads with a one-second timeout; a failed read is ignored and the
                            // loop goes back to waiting.
                            if (NativeMethods.ReadMsgQueue(msgQueue, buffer, (uint)buffer.Length, ref power_flags, 1000, ref power_state_flags))
                            {
                                if (BitConverter.ToUInt32(buffer, 0) == 2u)
                                {
                                    OnPowerNotify();
                                }
                            }
                            break;
                        case 1:
                            if (!NativeMethods.IsInvalidHandle(_eventStop)) NativeMethods.CloseHandle(_eventStop);
                            return;
                        default:
                            // 0xFFFFFFFF is the wait-failure result, for which the Win32 error is
                            // logged; any other unexpected result is logged as is, and waiting
                            // continues.
                            if (wr == 0xFFFFFFFF)
                                Log.Write("PowerNotifyThread::WaitForMultipleObjects failed: " + NativeMethods.GetLastError());
                            else
                                Log.Write("PowerNotifyThread::WaitForMultipleObjects error: " + wr);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("PowerNotifyThread error", ex);
            }
            finally
            {
                if (!NativeMethods.IsInvalidHandle(notifyHandle))
                {
                    NativeMethods.StopPowerNotifications(notifyHandle);
                }
                if (!NativeMethods.IsInvalidHandle(msgQueue))
                {
                    NativeMethods.CloseMsgQueue(msgQueue);
                }
            }
        }

        /// <summary>
        /// The class type is passed as sender because no instance is involved.
        /// </summary>
        private static void OnPowerNotify()
        {
            if (OnResume != null)
            {
                OnResume(typeof(CommonDevice), EventArgs.Empty);
            }
        }

        /// <summary>
        /// Polls once a second. For example, if TickCount is 50000 and the last input was at 49400,
        /// the 600 ms gap is within 1000 and OnUserActivity runs. A last-input tick of zero counts
        /// as no input.
        /// </summary>
        private static void MonitorUserActivity()
        {
            while (true)
            {
                Thread.Sleep(1000);
                if (disposed)
                    break;
                if (pauseMonitoring)
                    continue;
                try
                {
                    uint currTickCount = NativeMethods.GetLastInputInfo();
                    long availTime = System.Environment.TickCount - (long)currTickCount;
                    if ((currTickCount != 0) && (availTime <= 1000) && !disposed) // ms
                        OnUserActivity();
                }
                catch
                {
                    // After an exception, the thread waits an extra second before the next poll,
                    // two seconds in total.
                    Thread.Sleep(1000);
                    continue;
                }
            }
            stopListeningActivity = true;
        }

        [Intellisense(false)]
        public static void PauseUserActivityMonitoring()
        {
            pauseMonitoring = true;
        }

        [Intellisense(false)]
        public static void RestartUserActivityMonitoring()
        {
            pauseMonitoring = false;
        }

        public static event EventHandler UserActivity;

        /// <summary>
        /// Wakes the device object before notifying subscribers; reading Current here can load the
        /// device object on the monitor thread if it is not loaded yet.
        /// </summary>
        private static void OnUserActivity()
        {
            if (Current != null)
                Current.Wakeup();
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            EventHandler handler = UserActivity;
            if (handler != null)
                handler(typeof(CommonDevice), EventArgs.Empty);
        }

        /// <summary>
        /// Only this assembly can create instances; every member shown here is static.
        /// </summary>
        internal CommonDevice()
        {
        }

        /// <summary>
        /// Backing store for Current; it is null until the first read and again after DisposeAll.
        /// </summary>
        static MobileComputer mobileComputer
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the first concrete MobileComputer subclass found in a Alnotor.Compact.Core.*.dll
        /// beside the executable. It skips the running file and *.Microsoft.dll. A file that fails
        /// to load is logged and skipped. If none qualifies, it falls back to the base
        /// MobileComputer.
        /// </summary>
        private static MobileComputer LoadSpecificDeviceObject()
        {
            string str;
            foreach (string assemblyFile in Directory.GetFiles(Helper.GetCurrentDirectory(out str), "Alnotor.Compact.Core.*"))
            {
                // The running file is matched case-insensitively, but the ".dll" extension test is
                // case-sensitive.
                if ((String.Compare(assemblyFile, str, true) != 0) && (Path.GetExtension(assemblyFile) == ".dll"))
                    if (!assemblyFile.EndsWith(".Microsoft.dll", StringComparison.OrdinalIgnoreCase))
                        try
                        {
                            Assembly assembly = Assembly.LoadFrom(assemblyFile);
                            foreach (Type type in assembly.GetTypes())
                            {
                                // Any type deriving from MobileComputer other than the base
                                // qualifies; the first one in GetTypes order is used.
                                if ((type != typeof(MobileComputer)) && (typeof(MobileComputer).IsAssignableFrom(type)))
                                {
                                    MobileComputer mobileComputer = (MobileComputer)Activator.CreateInstance(type);
                                    
                                    AssemblyName assemblyName=assembly.GetName();
                                    // The assembly is added to GlobalScope.Usings before the
                                    // instance is returned.
                                    GlobalScope.Usings.Add(assembly);
                                    Log.Write("Loaded assembly: " + assemblyName.FullName);
                                    return mobileComputer;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Write("Reflection integration dll error.", ex, Log.LogType.Error);
                        }
            }
            return new MobileComputer();
        }

        /// <summary>
        /// Loads the device object on the first read, and again after DisposeAll has cleared it.
        /// </summary>
        public static MobileComputer Current
        {
            get
            {
                if (mobileComputer == null)
                    InitMobileComputer();
                return mobileComputer;
            }
        }

        /// <summary>
        /// If loading throws, the base MobileComputer is used and the error is logged and shown in
        /// a message box; errors from single files are already handled inside
        /// LoadSpecificDeviceObject.
        /// </summary>
        private static void InitMobileComputer()
        {
            try
            {
                mobileComputer = LoadSpecificDeviceObject();
            }
            catch (Exception ex)
            {
                mobileComputer = new MobileComputer();
                Log.Write("catch " + mobileComputer.GetType().FullName);
                Log.Write(ex);
                MessageBox.Show(ex.Message);
            }
        }

        public static string GetDeviceId()
        {
            try
            {
                if (!String.IsNullOrEmpty(cacheDeviceId))
                    return cacheDeviceId;
                // The device's ID is passed through DeviceIdHelper.AddControlSymbols, and that
                // result is what gets cached and returned on later calls.
                cacheDeviceId = DeviceIdHelper.AddControlSymbols(Current.GetDeviceId());
                return cacheDeviceId;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                // The fallback contains the current ticks, so it differs on each call; it is not
                // cached, so the next call tries the device again.
                return "ErrorId!!![" + DateTime.Now.Ticks + "]";
            }
        }

        public static string GetDeviceName()
        {
            try
            {
                return Current.GetDeviceName();
            }
            catch
            {
                // Any failure yields the localized "Unknown" text.
                return LR.Get("Unknown");
            }
        }

        public static int GetBatteryLifePercent()
        {
            try
            {
                // Limits device queries to one per minute. For example, a read of 80 at 10:00:00
                // means a call at 10:00:45 returns the cached 80, while a call at 10:01:01 queries
                // again.
                if ((DateTime.Now - batteryStatusTime).TotalSeconds > 60)
                {
                    batteryPercent = Current.GetBatteryLifePercent();
                    batteryStatusTime = DateTime.Now;
                }
                return batteryPercent;
            }
            catch
            {
                // The timestamp is not updated on failure, so the next call queries the device
                // again.
                return 100;
            }
        }

        [Intellisense(false)]
        public static void DisposeAll()
        {
            // Set first so the monitor thread exits at its next check.
            disposed = true;
            AudioPlayer.DisposeStatic();
            if (mobileComputer != null)
            {
                mobileComputer.Dispose();
                // Cleared so that a later read of Current loads a new device object.
                mobileComputer = null;
            }
            CameraDevice.DisposeStatic();
        }

        [Intellisense(false)]
        public static void SoftReset()
        {
            int soft_key = 0;
            // Asks the HAL to reboot with no input or output buffers; the return value is not
            // checked.
            NativeMethods.KernelIoControl(NativeMethods.IOCTL_HAL_REBOOT, null, 0, null, 0,ref  soft_key);
        }


        /// <summary>
        /// Calls the device-ID IOCTL and grows the buffer until the data fits. The first DWORD
        /// carries the buffer size in and, on ERROR_INSUFFICIENT_BUFFER, the needed size out. For
        /// example, if 256 is too small and the driver reports 300, a 300-byte buffer holding 300
        /// in its first DWORD is tried again. An unsupported IOCTL or any other error throws.
        /// </summary>
        private static byte[] GetRawDeviceID()
        {
            int bytesReturned = 0;
            int bufferSize = 256;
            byte[] outputBuffer = new byte[bufferSize];
            bool isDone = false;

            Array.Copy(BitConverter.GetBytes(bufferSize), 0, outputBuffer, 0, 4);

            while (!isDone)
            {
                bool noError = NativeMethods.KernelIoControl(
                    NativeMethods.IOCTL_HAL_GET_DEVICEID,
                    null,
                    0,
                    outputBuffer,
                    bufferSize,
                    ref bytesReturned);
                if (noError)
                {
                    isDone = true;
                }
                else
                {
                    int lastError = Marshal.GetLastWin32Error();
                    switch (lastError)
                    {
                        case ERROR_NOT_SUPPORTED:
                            throw new NotSupportedException(
                                "IOCTL_HAL_GET_DEVICEID is not supported on this device", new Exception(lastError.ToString()));
                        case ERROR_INSUFFICIENT_BUFFER:
                            bufferSize = BitConverter.ToInt32(outputBuffer, 0); // returned size is stored in 1st 4 bytes of output buffer
                            outputBuffer = new byte[bufferSize];
                            Array.Copy(BitConverter.GetBytes(bufferSize), 0, outputBuffer, 0, 4);
                            break;
                        default:
                            throw new Exception("Unexpected error: " + lastError);
                    }
                }
            }
            return outputBuffer;
        }

        /// <summary>
        /// Возвращает значение Native IOCTL_HAL_GET_DEVICEID.
        /// </summary>
        /// <returns>Возвращает значение Native IOCTL_HAL_GET_DEVICEID.</returns>
        [Intellisense(false)]
        public static string GetSystemDeviceID()
        {
            // Reads offset and size pairs from bytes 4 to 19 and hex-encodes the two byte ranges,
            // joined by a dash. For example, two bytes 0A FF followed by one byte 05 give
            // "0AFF-05". Exceptions from GetRawDeviceID reach the caller.
            byte[] outputBuffer = GetRawDeviceID();
            // 1st DWORD: actual size of bytes
            int presetIDOffset = BitConverter.ToInt32(outputBuffer, 4);
            int preSize = BitConverter.ToInt32(outputBuffer, 8);
            int postIDOffset = BitConverter.ToInt32(outputBuffer, 12);
            int postSize = BitConverter.ToInt32(outputBuffer, 16);

            StringBuilder sb = new StringBuilder();
            for (int i = presetIDOffset; i < presetIDOffset + preSize; i++)
                sb.Append(string.Format("{0:X2}", outputBuffer[i]));
            sb.Append("-");
            for (int i = postIDOffset; i < postIDOffset + postSize; i++)
                sb.Append(string.Format("{0:X2}", outputBuffer[i]));
            return sb.ToString();
        }

        [Intellisense(false)]
        public static void BlockCallButton(bool block)
        {
            // Blocking makes sure nocall.exe is in \Windows, copying it from the application
            // folder if needed; if neither copy exists, the method returns without making changes.
            if (block)
            {
                try
                {
                    if (!File.Exists(@"\Windows\nocall.exe"))
                    {
                        string nocall = Path.Combine(Helper.GetCurrentDirectory(), "nocall.exe");
                        if (!File.Exists(nocall))
                            return;
                        File.Copy(nocall, @"\Windows\nocall.exe");
                    }
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Shell\Rai\:MSCPROG", true);
                    if (key == null)
                        return;
                    // Points the registry value "1" at nocall.exe, then ends any running
                    // cprog.exe.
                    key.SetValue("1", "nocall.exe");
                    System.Diagnostics.Process p = ToolHelp.GetProcess("cprog.exe");
                    if (p != null)
                        p.Kill();
                }
                catch (Exception ex)
                {
                    // Failures while blocking are logged, not thrown.
                    Log.Write("nocall",ex, Log.LogType.Error);
                }
            }
            else
            {
                // Unblocking runs outside any try block, so registry errors reach the caller.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Shell\Rai\:MSCPROG", true);
                if (key == null)
                    return;
                // Restores cprog.exe only while the value is still nocall.exe; any other value is
                // left as it is.
                if (key.GetValue("1", "").ToString() == "nocall.exe")
                    key.SetValue("1", "cprog.exe");
            }
        }
    }
}
