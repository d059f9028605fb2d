/*
 * Wraps Windows print spooler calls from winspool.drv, plus a WMI printer query, to register or
 * remove the Clspprf print processor, move a printer off it, read printer and job settings, update
 * a job and read raw printer bytes. Each method that needs a printer opens its own handle, with
 * the access level set in PRINTER_DEFAULTS, then closes it and frees native memory in a finally
 * block, so no handle outlives a call. Variable-size printer and job data use two calls: one with
 * an empty buffer to learn the size, and one to fill an AllocHGlobal buffer that is then copied
 * into a managed struct.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Management;

namespace MelleVia.Printing.Management
{
    [ComVisible(false)]
    public class RawPrinterApi
    {
        /// <summary>
        /// Library file name passed as the path argument when registering; the registered processor
        /// name is PrintProcessorName, without the extension.
        /// </summary>
        private readonly string PRINT_PROC_DLL_CLRPPRF = "Clspprf.dll";

        /// <summary>
        /// Name under which the processor is registered and removed. ResetSettings and
        /// GetAvailablePrinters compare a printer's pPrintProcessor against it to tell whether the
        /// printer uses it.
        /// </summary>
        public const string PrintProcessorName = "Clspprf";

        // DocumentProperties() 
        public const int DM_DUPLEX = 0x1000;
        /// <summary>
        /// Mode bits for DocumentProperties; the call in ResetSettings passes mode 0, which asks
        /// only for the DEVMODE size.
        /// </summary>
        public const int DM_IN_BUFFER = 0x0008;
        public const int DM_OUT_BUFFER = 0x0002;

        // The printer is equal to or greater than the specified level. For more information, <see cref="PRINTER_ACCESS_RIGHTS"/>.
        public const int PRINTER_ACCESS_ADMINISTER = 0x00000004;
        public const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        /// <summary>
        /// Evaluates to 0x000F0000 | 0x4 | 0x8 = 0x000F000C; a C# constant may refer to
        /// PRINTER_ACCESS_USE even though it is declared on the next line. ResetSettings and
        /// ReadPrinter request this level, while the read-only methods request only
        /// PRINTER_ACCESS_USE.
        /// </summary>
        public const int PRINTER_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE);
        public const int PRINTER_ACCESS_USE = 0x00000008;

        /// <summary>
        /// With a null server and environment, the processor is added on the local machine for the
        /// current environment; the path names a DLL file that must sit in the spooler's print
        /// processor directory.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool AddPrintProcessor(string servername, string env, string path, string procName);
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeletePrintProcessor(string pName, string pEnvironment, string pPrintProcessorName);

        /// <summary>
        /// ExactSpelling binds to the wide OpenPrinterW entry, and CharSet.Auto marshals szPrinter
        /// as Unicode on Windows to match it. PRINTER_DEFAULTS is passed by reference, so its
        /// DesiredAccess decides what the returned handle may do.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterW", SetLastError = true,
              CharSet = CharSet.Auto, ExactSpelling = true,
              CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, ref PRINTER_DEFAULTS pd);

        [DllImport("winspool.Drv", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// The device name is marshalled as a wide-character string to match the entry point.
        /// The only call in this file passes a null output buffer and fMode 0.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter,
            [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetPrinter(IntPtr hPrinter, int dwLevel, IntPtr pPrinter, int dwBuf, out int dwNeeded);
        /// <summary>
        /// No CharSet is set, but the only argument carrying text is the IntPtr buffer.
        /// StructureToPtr writes its strings as Unicode because PRINTER_INFO_2 uses CharSet.Auto,
        /// which matches SetPrinterW.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "SetPrinterW", SetLastError = true)]
        private static extern bool SetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int Command);

        /// <summary>
        /// Level selects the job structure written to pJob; pcbNeeded and pcReturned report the
        /// bytes required and the number of jobs written.
        /// </summary>
        [DllImport("Winspool.drv", EntryPoint = "EnumJobsW", SetLastError = true)]
        public static extern bool EnumJobs(IntPtr hPrinter, int FirstJob, int NoJobs, int Level, IntPtr pJob, int cbBuf,    out int pcbNeeded, out int pcReturned);
        /// <summary>
        /// Called by GetJob(string, int) twice: first with a zero-size buffer to learn pcbNeeded,
        /// then with a buffer of that size.
        /// </summary>
        [DllImport("Winspool.drv", EntryPoint = "GetJobW", SetLastError = true)]
        public static extern bool GetJob(IntPtr hPrinter, int JobId, int Level, IntPtr pJob, int cbBuf, out int pcbNeeded);
        /// <summary>
        /// JobId is uint here to match _JOB_INFO_2.JobId, which lets the instance SetJob pass
        /// job.JobId directly.
        /// </summary>
        [DllImport("Winspool.drv", EntryPoint = "SetJobW", SetLastError = true)]
        public static extern bool SetJob(IntPtr hPrinter, uint JobId, int Level, IntPtr pJob, int Command);

        /// <summary>
        /// Reads into caller-owned native memory; pNoBytesRead reports how many of the cbBuf bytes
        /// were filled.
        /// </summary>
        [DllImport("Winspool.drv", SetLastError = true)]
        public static extern bool ReadPrinter(IntPtr hPrinter, IntPtr buf, int cbBuf, out int pNoBytesRead);
        [DllImport("Winspool.drv", SetLastError = true)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr buf, int cbBuf, out int pcWritten);

        /// <summary>
        /// Returns the new job identifier, or zero on failure. DOCINFO is a class, so it is
        /// marshalled by reference as the DOC_INFO_1 pointer that level 1 expects.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterW", SetLastError = true)]
        public static extern int StartDocPrinter(IntPtr hPrinter, Int32 level, DOCINFO di);

        [DllImport("winspool.Drv", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean EndDocPrinter(IntPtr hPrinter);

        /// <summary>
        /// The ANSI EnumPortsA entry pairs with PORT_INFO_2, whose strings marshal as ANSI by
        /// default; the int result is nonzero on success.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "EnumPortsA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EnumPorts(string pName, int Level, IntPtr lpbPorts, int cbBuf, ref int pcbNeeded, ref int pcReturned);

        /// <summary>
        /// The Win32 BOOL result is declared as IntPtr, so callers test it against IntPtr.Zero to
        /// detect failure. pcbNeeded and pcReturned come back as the bytes needed and the number of
        /// entries.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr EnumPrintProcessors(string pName, string pEnvironment, uint Level, IntPtr pPrintProcessorInfo, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);
        #region public methods

        /// <summary>
        /// Register print processor 
        /// </summary>
        /// <param name="name">Print processor name</param>
        /// <param name="dllName">Dll name</param>
        /// <returns>Result</returns>
        public bool RegisterPrintProcessor(string name, string dllName)
        {
            // Unlike Register_Clrpprf, this returns the raw result without capturing the Win32
            // error code. A caller that wants the reason must call Marshal.GetLastWin32Error
            // itself, before any other interop call.
            return AddPrintProcessor(null, null, dllName, name);
        }

        public RawPrinterApiResult Register_Clrpprf()
        {
            return Execute(() => AddPrintProcessor(null, null, PRINT_PROC_DLL_CLRPPRF, PrintProcessorName));
        }

        public RawPrinterApiResult Unregister_Clrpprf()
        {
            // A null server and environment target the local machine and current environment, as
            // in registration.
            return Execute(() => DeletePrintProcessor(null, null, PrintProcessorName));
        }

        /// <summary>
        /// Runs one spooler call and packs its result. The error code is read immediately after the
        /// call, before any other interop call can overwrite it, and only on failure, so
        /// LastWin32Error is 0 whenever Result is true. This relies on SetLastError = true on the
        /// imported functions.
        /// </summary>
        private RawPrinterApiResult Execute(Func<bool> action)
        {
            var result = action();
            int lastWin32Error = 0;
            if (!result)
                lastWin32Error = Marshal.GetLastWin32Error();
            return new RawPrinterApiResult { Result = result, LastWin32Error = lastWin32Error };
        }

        /// <summary>
        /// Resets printer settings to default requed the emulator 
        /// </summary>
        /// <param name="printerName">Printer name</param>
        public void ResetSettings(string printerName)
        {
            // Both pointers start at zero so the finally block can tell what was actually acquired
            // when an earlier step throws.
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr pPrinter = IntPtr.Zero;

            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();
            pDefaults.pDatatype = IntPtr.Zero;
            pDefaults.pDevMode = IntPtr.Zero;
            // Full access is requested because the handle is later used for SetPrinter at level 2,
            // which changes printer settings.
            pDefaults.DesiredAccess = PRINTER_ALL_ACCESS;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pDefaults))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                int needed;

                // Size query: with no buffer this call fails by design and only fills needed, so
                // its return value is ignored. A needed of 0 or less means the printer could not
                // even be sized.
                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out needed);
                if (needed <= 0)
                    throw new Exception("Unable to allocate memory");

                // The buffer holds the PRINTER_INFO_2 header followed by the strings and DEVMODE
                // it points to, so it must stay allocated until SetPrinter has run.
                pPrinter = Marshal.AllocHGlobal(needed);

                if (!GetPrinter(hPrinter, 2, pPrinter, needed, out needed))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // The copy turns string pointers into managed strings, while IntPtr fields such as
                // pDevMode keep pointing into pPrinter.
                PRINTER_INFO_2 info = (PRINTER_INFO_2)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_2));

                // With a null output buffer and mode 0, this returns the DEVMODE size for the
                // printer. Zero or a negative value is treated as failure and raised as a plain
                // Exception rather than a Win32Exception.
                if (DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0) <= 0)
                    throw new Exception("Ошибка изменения настроек принтера");

                // Only a printer currently set to Clspprf is moved to the built-in winprint
                // processor. Any other processor is left as is, but the settings are still written
                // back below.
                if (info.pPrintProcessor == PrintProcessorName)
                {
                    info.pPrintProcessor = "winprint";
                }
                // A null security descriptor tells SetPrinter at level 2 to leave the printer's
                // security unchanged.
                info.pSecurityDescriptor = IntPtr.Zero;

                // Writes the edited struct over the start of the same buffer, so pDevMode still
                // points at the DEVMODE that GetPrinter placed there. fDeleteOld is false because
                // the old string pointers point into this buffer and were never separately
                // allocated.
                Marshal.StructureToPtr(info, pPrinter, false);
                // Command 0 applies the level 2 data rather than pausing, resuming or purging the
                // printer.
                if (!SetPrinter(hPrinter, 2, pPrinter, 0))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                // Runs on success and on every throw; the handle is closed and the buffer freed
                // only if each was obtained.
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
                if (pPrinter != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pPrinter);
                }
            }
        }

        /// <summary>
        /// Reads level 2 settings with use-only access. The returned struct's strings are managed
        /// copies, but its pDevMode and pSecurityDescriptor point into the buffer freed in the
        /// finally block, so callers may rely only on its string and number fields.
        /// </summary>
        public PRINTER_INFO_2 GetPrinterInfo(string printerName)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr pPrinter = IntPtr.Zero;

            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();
            pDefaults.pDatatype = IntPtr.Zero;
            pDefaults.pDevMode = IntPtr.Zero;
            pDefaults.DesiredAccess = PRINTER_ACCESS_USE;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pDefaults))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                int needed;

                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out needed);
                if (needed <= 0)
                    throw new Exception("Unable to allocate memory");

                pPrinter = Marshal.AllocHGlobal(needed);

                if (!GetPrinter(hPrinter, 2, pPrinter, needed, out needed))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // The copy is made before finally frees pPrinter and closes the handle.
                return (PRINTER_INFO_2)Marshal.PtrToStructure(pPrinter, typeof(PRINTER_INFO_2));
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
                if (pPrinter != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pPrinter);
                }
            }
        }

        /// <summary>
        /// Reads one job at level 2 using the two-call size pattern. The calls inside resolve to
        /// the static extern GetJob overload because their first argument is an IntPtr handle. As
        /// with GetPrinterInfo, the IntPtr fields of the result point into a buffer freed before
        /// return.
        /// </summary>
        public _JOB_INFO_2 GetJob(string printerName, int jobId)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr pJob = IntPtr.Zero;

            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();
            pDefaults.pDatatype = IntPtr.Zero;
            pDefaults.pDevMode = IntPtr.Zero;
            pDefaults.DesiredAccess = PRINTER_ACCESS_USE;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pDefaults))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                int needed = 0;
                GetJob(hPrinter, jobId, 2, IntPtr.Zero, 0, out needed);
                // If the size query reports 0 bytes, a default struct with JobId 0 and null
                // strings is returned instead of throwing, so callers must check JobId.
                if (needed == 0)
                    return new _JOB_INFO_2();

                pJob = Marshal.AllocHGlobal(needed);

                if (!GetJob(hPrinter, jobId, 2, pJob, needed, out needed))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                return (_JOB_INFO_2)Marshal.PtrToStructure(pJob, typeof(_JOB_INFO_2));
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
                if (pJob != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pJob);
                }
            }
        }

        /// <summary>
        /// Writes a job's level 2 fields back. The struct is marshalled into a fresh buffer, and
        /// job is a copy, so clearing pDevMode here does not change the caller's value.
        /// </summary>
        public bool SetJob(string printerName, _JOB_INFO_2 job)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr pJob = IntPtr.Zero;

            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();
            pDefaults.pDatatype = IntPtr.Zero;
            pDefaults.pDevMode = IntPtr.Zero;
            pDefaults.DesiredAccess = PRINTER_ACCESS_USE;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pDefaults))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // A pDevMode taken from GetJob points into memory that GetJob has already freed,
                // so it is cleared before the struct is marshalled.
                job.pDevMode = IntPtr.Zero;
                // The buffer holds only the fixed-size struct; StructureToPtr allocates the
                // strings separately and stores their pointers. fDeleteOld is false since the
                // fresh buffer contains no earlier pointers.
                pJob = Marshal.AllocHGlobal(Marshal.SizeOf(job));
                Marshal.StructureToPtr(job, pJob, false);
                // Resolves to the extern SetJob through the uint JobId. Command 0 sets the job
                // info without pausing, resuming or cancelling the job. The bool is returned as
                // is, with no error code captured.
                return SetJob(hPrinter, job.JobId, 2, pJob, 0);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
                if (pJob != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pJob);
                }
            }
        }

        /// <summary>
        /// Opens the printer with full access, starts a document, and does a single read of at most
        /// 1024 bytes. Returns null if the document cannot be started, an empty array if the read
        /// fails or yields nothing, and otherwise exactly the bytes read; for example, a read
        /// reporting 300 bytes gives a 300-byte array.
        /// </summary>
        public byte[] ReadPrinter(string printerName)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr pRawData = IntPtr.Zero;

            PRINTER_DEFAULTS pDefaults = new PRINTER_DEFAULTS();
            pDefaults.pDatatype = IntPtr.Zero;
            pDefaults.pDevMode = IntPtr.Zero;
            pDefaults.DesiredAccess = PRINTER_ALL_ACCESS;

            // Tracks whether EndDocPrinter is owed, so the finally block ends the document only
            // when StartDocPrinter succeeded.
            bool printDocStarted = false;
            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pDefaults))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                DOCINFO docInfo = new DOCINFO();
                docInfo.pDocName = "ttt";

                // Level 1 matches DOCINFO, which carries only a document name here, with a null
                // output file and data type.
                if (StartDocPrinter(hPrinter, 1, docInfo) == 0)
                    return null;
                printDocStarted = true;

                pRawData = Marshal.AllocHGlobal(1024);
                int bytesRead = 0;
                if (!ReadPrinter(hPrinter, pRawData, 1024, out bytesRead) || bytesRead == 0)
                    return new byte[0];

                var bytes = new byte[bytesRead];
                Marshal.Copy(pRawData, bytes, 0, bytesRead);
                return bytes;
            }
            finally
            {
                // Order matters: the document is ended while the handle is still open, then the
                // handle is closed and the buffer freed.
                if (printDocStarted)
                    EndDocPrinter(hPrinter);
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
                if (pRawData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pRawData);
                }
            }
        }

        /// <summary>
        /// Get the list of printers
        /// </summary>
        /// <param name="onlyConnected">Only printers that use the print processor</param>
        /// <returns>Printers list</returns>
        public string[] GetAvailablePrinters(bool onlyConnected = true)
        {
            // Lists printers through WMI Win32_Printer. With onlyConnected false, every name is
            // returned; otherwise each printer is opened through GetPrinterInfo and kept only if
            // its print processor is Clspprf.
            List<string> printerNames = new List<string>();
            // string.Format with no arguments returns the query text unchanged.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("SELECT * from Win32_Printer"));
            foreach (ManagementObject printer in searcher.Get())
            {
                string name = printer.Properties["Name"].Value as string;
                if (!onlyConnected)
                    printerNames.Add(name);
                else
                {
                    // Any failure opening or reading one printer is swallowed, so that printer is
                    // simply left out and the loop continues.
                    try
                    {
                        PRINTER_INFO_2 printerInfo = GetPrinterInfo(name);
                        if (printerInfo.pPrintProcessor == RawPrinterApi.PrintProcessorName)
                            printerNames.Add(name);
                    }
                    catch
                    { }
                }
            }
            return printerNames.ToArray();
        }

        /// <summary>
        /// Uses a single fixed 1 MB buffer with no retry: if the list needs more, the call fails
        /// and an exception is thrown. A null server and environment list the local processors for
        /// the current environment.
        /// </summary>
        public List<string> GetRegisteredPrintProcessors()
        {
            List<string> printProcessors = new List<string>();
            // The same variable is both the buffer size passed in and, after the call, the byte
            // count the spooler needed.
            uint needed = 1048576; // 1 MB is likely to be enough
            uint returned = 0;

            // Allocated before try, so if allocation itself throws there is nothing to free.
            IntPtr pPrintProcessorEnumBuffer = Marshal.AllocHGlobal((int)needed);

            try
            {
                if (EnumPrintProcessors(null, null, 1, pPrintProcessorEnumBuffer, needed, ref needed, ref returned) == IntPtr.Zero)
                    throw new Exception("Невозможно получить список принтпроцессоров");

                IntPtr buffer = pPrintProcessorEnumBuffer;
                // Level 1 returns that many consecutive PRINTPROCESSOR_INFO_1 entries, each
                // holding one string pointer. The cursor therefore advances by the pointer size,
                // for example 8 bytes in a 64-bit process, while the strings themselves are stored
                // further on in the same buffer.
                for (uint i = 0; i < returned; i++)
                {
                    // Get the array element at the offset, starting with the offset at the beginning of the array
                    PRINTPROCESSOR_INFO_1 data = (PRINTPROCESSOR_INFO_1)
                        Marshal.PtrToStructure(buffer, typeof(PRINTPROCESSOR_INFO_1));
                    // Increment the offset by the size of the structure information to go to the next element when looping enumeration is complete
                    buffer += Marshal.SizeOf(data);

                    // PtrToStructure already copied the name into a managed string, so it survives
                    // the freeing of the buffer.
                    printProcessors.Add(data.pName);
                }
            }
            finally
            {
                if (pPrintProcessorEnumBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pPrintProcessorEnumBuffer);
                }
            }

            return printProcessors;
        }

        #endregion

        #region Data Structures used in API calls

        // winspool.h
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class DOCINFO
        {
            /// <summary>
            /// Sequential fields with CharSet.Auto lay this out as DOC_INFO_1 (document, output
            /// file, data type); null fields are sent as null pointers.
            /// </summary>
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        /// <summary>
        /// Eight ushorts with Pack 2 give the 16-byte SYSTEMTIME layout that _JOB_INFO_2.Submitted
        /// embeds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;

            /// <summary>
            /// Bounds of the SYSTEMTIME range. The DateTime conversion maps them to
            /// DateTime.MinValue and MaxValue, since the upper bound lies beyond what DateTime can
            /// hold.
            /// </summary>
            public static readonly SystemTime MinValue;
            public static readonly SystemTime MaxValue;

            static SystemTime()
            {
                MinValue = new SystemTime(1601, 1, 1);
                MaxValue = new SystemTime(30827, 12, 31, 23, 59, 59, 999);
            }

            public SystemTime(DateTime dt)
            {
                dt = dt.ToUniversalTime();     // SetSystemTime expects the SYSTEMTIME in UTC            
                Year = Convert.ToUInt16(dt.Year);
                Month = Convert.ToUInt16(dt.Month);
                // The weekday converts through the enum's numeric value, so Sunday becomes 0.
                DayOfWeek = Convert.ToUInt16(dt.DayOfWeek);
                Day = Convert.ToUInt16(dt.Day);
                Hour = Convert.ToUInt16(dt.Hour);
                Minute = Convert.ToUInt16(dt.Minute);
                Second = Convert.ToUInt16(dt.Second);
                Milliseconds = Convert.ToUInt16(dt.Millisecond);
            }

            public SystemTime(ushort year, ushort month, ushort day, ushort hour = 0,
                              ushort minute = 0, ushort second = 0, ushort millisecond = 0)
            {
                Year = year;
                Month = month;
                Day = day;
                Hour = hour;
                Minute = minute;
                Second = second;
                Milliseconds = millisecond;
                // This constructor does not work out the weekday, so it is left at 0. Equality
                // ignores DayOfWeek, so the static bounds still compare equal to spooler values
                // that have a weekday set.
                DayOfWeek = 0;
            }

            /// <summary>
            /// Year 0, as in an unset time, and the minimum both map to DateTime.MinValue, and the
            /// maximum maps to DateTime.MaxValue. Anything else is read as UTC with milliseconds
            /// dropped, then converted to local time; for example, Hour 10, Minute 5, Milliseconds
            /// 500 becomes 10:05:00.000 UTC before conversion.
            /// </summary>
            public static implicit operator DateTime(SystemTime st)
            {
                if (st.Year == 0 || st == MinValue)
                    return DateTime.MinValue;
                if (st == MaxValue)
                    return DateTime.MaxValue;
                return new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, 0, DateTimeKind.Utc).ToLocalTime();
            }

            /// <summary>
            /// Compares every field except DayOfWeek, so two values that differ only in weekday are
            /// equal.
            /// </summary>
            public static bool operator ==(SystemTime s1, SystemTime s2)
            {
                return (s1.Year == s2.Year
                        && s1.Month == s2.Month
                        && s1.Day == s2.Day
                        && s1.Hour == s2.Hour
                        && s1.Minute == s2.Minute
                        && s1.Second == s2.Second
                        && s1.Milliseconds == s2.Milliseconds
                        );
            }

            public static bool operator !=(SystemTime s1, SystemTime s2)
            {
                return !(s1 == s2);
            }

            public override bool Equals(object obj)
            {
                // Other types fall back to the value-type comparison, which returns false for an
                // object of a different type.
                if (obj is SystemTime)
                    return (SystemTime)obj == this;
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Mirrors the Unicode DEVMODE layout, with 32-character device and form names stored
        /// inline; dmFields holds DM flags telling which later fields carry valid values. Fields
        /// without an access modifier are private but still occupy their slots, so the order must
        /// not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DEVMODE
        {
            public const int CCHDEVICENAME = 32;
            public const int CCHFORMNAME = 32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public DM dmFields;
            short dmOrientation;
            short dmPaperSize;
            public short dmPaperLength;
            public short dmPaperWidth;
            short dmScale;
            short dmCopies;
            short dmDefaultSource;
            public short dmPrintQuality;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        // winspool.h
        [FlagsAttribute]
        public enum DM
        {
            /// <summary>
            /// Bits for DEVMODE.dmFields; Duplex 0x1000 is the same bit as the DM_DUPLEX constant.
            /// </summary>
            Orientation = 0x00000001,
            PaperSize = 0x00000002,
            PaperLength = 0x00000004,
            PaperWidth = 0x00000008,
            Scale = 0x00000010,
            Position = 0x00000020,
            NUP = 0x00000040,
            DisplayOrientation = 0x00000080,
            Copies = 0x00000100,
            DefaultSource = 0x00000200,
            PrintQuality = 0x00000400,
            Color = 0x00000800,
            Duplex = 0x00001000,
            YResolution = 0x00002000,
            TTOption = 0x00004000,
            Collate = 0x00008000,
            FormName = 0x00010000,
            LogPixels = 0x00020000,
            BitsPerPixel = 0x00040000,
            PelsWidth = 0x00080000,
            PelsHeight = 0x00100000,
            DisplayFlags = 0x00200000,
            DisplayFrequency = 0x00400000,
            ICMMethod = 0x00800000,
            ICMIntent = 0x01000000,
            MediaType = 0x02000000,
            DitherType = 0x04000000,
            PanningWidth = 0x08000000,
            PanningHeight = 0x10000000,
            DisplayFixedOutput = 0x20000000
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINTL
        {
            public Int32 x;
            public Int32 y;
        }

        /// <summary>
        /// Status values from JOB_INFO_2. A job's Status can combine several bits, for example
        /// PRINTING 16 plus PRINTED 128 gives 144. Since the enum lacks Flags, such a value has no
        /// named member, so test individual bits with a bitwise AND.
        /// </summary>
        public enum JobStatus
        {
            /// <summary>
            /// The job cannot be printed by the current printer driver, usually because the driver does not recognize the data format.
            /// </summary>
            JOB_STATUS_BLOCKED_DEVQ = 512,
            JOB_STATUS_COMPLETE = 4096,
            JOB_STATUS_DELETED = 256,
            JOB_STATUS_DELETING = 4,
            JOB_STATUS_ERROR = 2,
            JOB_STATUS_OFFLINE = 32,
            JOB_STATUS_PAPEROUT = 64,
            JOB_STATUS_PAUSED = 1,
            JOB_STATUS_PRINTED = 128,
            JOB_STATUS_PRINTING = 16,
            JOB_STATUS_RESTART = 2048,
            JOB_STATUS_SPOOLING = 8,
            JOB_STATUS_USER_INTERVENTION = 1024,
        }

        /// <summary>
        /// https://stackoverflow.com/questions/5658317/setprinter-addjob
        /// https://docs.microsoft.com/en-us/previous-versions/windows/desktop/legacy/ms535115(v%3Dvs.85)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct _JOB_INFO_2
        {
            /// <summary>
            /// The job identifier
            /// </summary>
            public uint JobId;
            /// <summary>
            /// Printer name.
            /// </summary>
            public string pPrinterName;
            /// <summary>
            /// Client name 
            /// </summary>
            public string pMachineName;
            /// <summary>
            /// User name
            /// </summary>
            public string pUserName;
            /// <summary>
            /// Document name
            /// </summary>
            public string pDocument;
            /// <summary>
            /// Name of the user to notify
            /// </summary>
            public string pNotifyName;
            /// <summary>
            /// Field order must follow the native JOB_INFO_2, because GetJob copies from this exact
            /// sequence and SetJob writes into it; string fields marshal as Unicode under
            /// CharSet.Auto, matching GetJobW and SetJobW.
            /// </summary>
            public string pDatatype;
            /// <summary>
            /// Print processor name
            /// </summary>
            public string pPrintProcessor;
            /// <summary>
            /// Print processor parameters
            /// </summary>
            public string pParameters;
            public string pDriverName;
            /// <summary>
            /// typedef struct _DEVMODE in <see cref="DEVMODE"/>
            /// </summary>
            public IntPtr pDevMode;
            /// <summary>
            /// Job status
            /// </summary>
            public string pStatus;
            /// <summary>
            /// Kept as a raw pointer; like pDevMode, after GetJob it points into that method's
            /// buffer.
            /// </summary>
            public IntPtr pSecurityDescriptor;
            public JobStatus Status;
            public uint Priority;
            public uint Position;
            public uint StartTime;
            public uint UntilTime;
            public uint TotalPages;
            public Int32 Size;
            /// <summary>
            /// Submission time in UTC as an embedded 16-byte SYSTEMTIME; assigning it to a DateTime
            /// gives local time through the implicit conversion.
            /// </summary>
            public SystemTime Submitted;
            public UInt32 Time;
            public UInt32 PagesPrinted;
        }

        /// <summary>
        /// Level 2 printer settings read by GetPrinterInfo and ResetSettings and written back by
        /// ResetSettings, so the field order and Unicode string marshalling must match
        /// PRINTER_INFO_2W.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_2
        {
            /// <summary>
            /// App. for printers on network
            /// </summary>
            public string pServerName;
            public string pPrinterName;
            /// <summary>
            /// App. for printers on network
            /// </summary>
            public string pShareName;
            public string pPortName;
            public string pDriverName;
            public string pComment;
            public string pLocation;
            /// <summary>
            /// Contains default print settings 
            /// see <see cref="DEVMODE"/>
            /// </summary>
            public IntPtr pDevMode;
            public string pSepFile;
            /// <summary>
            /// Print processor name
            /// </summary>
            public string pPrintProcessor;
            /// <summary>
            /// Data type
            /// </summary>
            public string pDatatype;
            public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            /// <summary>
            /// (any positive value), задается в OS как default
            /// </summary>
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            /// <summary>
            /// A bit mask of printer states, kept as a raw uint.
            /// </summary>
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
        }

        /// <summary>
        /// Level 8 structure holding only a DEVMODE pointer for the printer's global defaults.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_8
        {
            public IntPtr pDevMode;
        }

        /// <summary>
        /// There is no StructLayout attribute: C# structs are sequential by default and their
        /// strings marshal as ANSI by default, matching the EnumPortsA import.
        /// </summary>
        public struct PORT_INFO_2
        {
            public string pPortName;
            public string pMonitorName;
            public string pDescription;
            public PortType fPortType;
            internal int Reserved;
        }

        /// <summary>
        /// Passed to OpenPrinter. Zero datatype and DEVMODE pointers leave the printer's defaults
        /// in place, and DesiredAccess sets the rights: read-only methods ask for
        /// PRINTER_ACCESS_USE, while those that change settings or read data ask for
        /// PRINTER_ALL_ACCESS.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public int DesiredAccess;
        }

        /// <summary>
        /// Flag bits in PORT_INFO_2.fPortType; a port can carry several at once, such as write plus
        /// read giving 3.
        /// </summary>
        [Flags()]
        public enum PortType : int
        {
            write = 0x1,
            read = 0x2,
            redirected = 0x4,
            net_attached = 0x8
        }
        /// <summary>
        /// One string pointer per entry. LPTStr follows the Auto character set of
        /// EnumPrintProcessors, so names are read as Unicode, and the struct's size is the step
        /// used when walking the enumeration buffer.
        /// </summary>
        public struct PRINTPROCESSOR_INFO_1
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pName;
        }
        #endregion
    }
}
