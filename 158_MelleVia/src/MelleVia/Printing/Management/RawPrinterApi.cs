using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Management;
using System.ComponentModel;


namespace MelleVia.Printing.Management
{
    [ComVisible(false)]
    public class RawPrinterApi
    {
        /// <summary>
        /// ResetSettings and GetAvailablePrinters compare a printer's pPrintProcessor with this
        /// name by exact, case-sensitive equality.
        /// </summary>
        public const string PrintProcessorName = "Clspprf";
        /// <summary>
        /// This is a file name with no path. AddPrintProcessor looks for it in the print processor
        /// directory, so the file must already be there when registering.
        /// </summary>
        private readonly string PRINT_PROC_DLL_CLRPPRF = "Clspprf.dll";
        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool AddPrintProcessor(
            string servername,
            string env,
            string path,
            string procName
            );

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool DeletePrintProcessor(
            string pName,
            string pEnvironment,
            string pPrintProcessorName
            );

        #region https://msdn.microsoft.com/en-us/library/windows/desktop/dd183507(v=vs.85)

        // https://msdn.microsoft.com/en-us/library/windows/desktop/dd183507(v=vs.85)
        public const int DM_DUPLEX = 0x1000; // Duplex or double-sided printing
        public const int DM_IN_BUFFER = 8;  // DM_IN_BUFFER and DM_OUT_BUFFER are combined with only DM_OUT_BUFFER. This type of call validates the members in the input DEVMODE structure and merges valid settings with the current configuration to produce a new DEVMODE structure. Unspecified settings will default to the print driver's current settings rather than the default DEVMODE settings. This setting does not change the DEVMODE structure for the printer object. Applications can use this call to verify print driver settings before using such settings for subsequent printing operations.        
        public const int DM_OUT_BUFFER = 2; // If this value (combined with DevModeOutput of IntPtr set to null) is given to the function, it returns the required buffer size of the DEVMODE structure. https://msdn.microsoft.com/en-us/library/windows/desktop/dd183411(v=vs.85).aspx        
        public const int PRINTER_ACCESS_ADMINISTER = 0x00000004;
        public const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        /// <summary>
        /// Evaluates to 0x000F000C (0x000F0000 | 0x4 | 0x8). A const may use PRINTER_ACCESS_USE
        /// even though it is declared below.
        /// </summary>
        public const int PRINTER_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE);
        public const int PRINTER_ACCESS_USE = 0x00000008;

        /// <summary>
        /// Bit flags for dmFields that tell which DEVMODE members carry values. DM.Duplex has the
        /// same value as DM_DUPLEX.
        /// </summary>
        [Flags]
        public enum DM
        {
            /// <summary>
            ///     Changes the page orientation between portrait and landscape.
            /// </summary>
            Orientation             = 0x00000001,
            /// <summary>
            ///     Changes the size of the paper.
            /// </summary>
            PaperSize               = 0x00000002,
            /// <summary>
            ///     Changes the length of the paper. If you set this member, you must also set the dmPaperWidth member.
            /// </summary>
            PaperLength             = 0x00000004,
            /// <summary>
            ///     Changes the width of the paper. If you set this member, you must also set the dmPaperLength member.
            /// </summary>
            PaperWidth              = 0x00000008,
            /// <summary>
            ///     Changes the scaling factor for the printed page.
            /// </summary>
            Scale                   = 0x00000010,
            /// <summary>
            ///     Changes the x-coordinate of the printable area. This value represents the amount of nonprintable area on the left edge of the page. 
            ///     Printable coordinates are relative to this origin; therefore, positive coordinates print to the right and toward the middle of the page.
            /// </summary>
            Position                = 0x00000020,
            /// <summary>
            ///     Determines the number of logical pages that are printed per physical page. For example, to print two logical pages on a physical page, 
            ///     specify 2-up. To get a list of available n-up (nup) printing choices supported by this printer, send IOCTL_PRINTER_QUERY_JOB_INFO multiple times.
            /// </summary>
            NUP                     = 0x00000040,
            /// <summary>
            ///     Changes the display orientation from portrait to landscape.
            /// </summary>
            DisplayOrientation      = 0x00000080,
            /// <summary>
            ///     Changes the number of copies to print. If the printer driver does not support multiple copies, this member has no effect.
            /// </summary>
            Copies                  = 0x00000100,
            /// <summary>
            ///     Selects the default paper bin from which the printer gets paper. To determine the available bin types, 
            ///     call the DeviceCapabilities function with the DC_BINNAMES value.
            /// </summary>
            DefaultSource           = 0x00000200,
            /// <summary>
            ///     Selects the resolution setting for a printer. If one or both of the dmPrintQuality or dmYResolution members are not specified, 
            ///     the printer uses dmPrintQuality for both x and y resolution. To find available print quality settings, call the DeviceCapabilities 
            ///     function with the DC_ENUMRESOLUTIONS value.
            /// </summary>
            PrintQuality            = 0x00000400,
            /// <summary>
            ///     Selects color or monochrome printing on color printers.
            /// </summary>
            Color                   = 0x00000800,
            /// <summary>
            ///     Selects duplex or double-sided printing for printers capable of duplex printing.
            /// </summary>
            Duplex                  = 0x00001000,
            /// <summary>
            ///     Changes the y-resolution of the printer. If the printer supports this feature, both x- and y-resolution may be independently set. 
            ///     The x-resolution setting may be accessed by dmPrintQuality.
            /// </summary>
            YResolution             = 0x00002000,
            /// <summary>
            ///     Selects TrueType font options.
            /// </summary>
            TTOption                = 0x00004000,
            /// <summary>
            ///     Changes the collation of multiple copies of a document. This member is ignored when a DEVMODE is passed to the
            ///     ResetDC function and is used only if the dmCopies member is greater than 1.
            /// </summary>
            Collate                 = 0x00008000,
            /// <summary>
            ///     Changes a member of the DEVMODE structure. The dmFormName member is a null-terminated string that specifies the form name of the sheet on 
            ///     which you want to print—for example, Letter, Legal, or Executive. To get the form names supported by the printer, call the EnumForms function.
            /// </summary>
            FormName                = 0x00010000,
            /// <summary>
            ///     Changes the number of pixels per logical inch. Printer drivers do not support this member.
            /// </summary>
            LogPixels               = 0x00020000,
            /// <summary>
            ///     Changes the color resolution, in bits per pixel, of the display device—for example, 4 bits for 16 colors, 8 bits for 256 colors,
            ///     or 16 bits for 65,536 colors. Display drivers use this member.
            /// </summary>
            BitsPerPixel            = 0x00040000,
            /// <summary>
            ///     Changes the pel width of the display device, in pixels. Display drivers use this member.
            /// </summary>
            PelsWidth               = 0x00080000,
            /// <summary>
            ///     Changes the pel height of the display device, in pixels. Display drivers use this member.
            /// </summary>
            PelsHeight              = 0x00100000,
            /// <summary>
            ///     Specifies the device’s display mode. Display drivers use this member.
            /// </summary>
            DisplayFlags            = 0x00200000,
            /// <summary>
            ///     Specifies the device’s display frequency, in hertz (cycles per second). This member is used by display drivers. A nonzero value indicates 
            ///     an interlaced display mode.
            /// </summary>
            DisplayFrequency        = 0x00400000,
            /// <summary>
            ///     Selects ICM, CMS, or color management options.
            /// </summary>
            ICMMethod               = 0x00800000,
            /// <summary>
            ///     Selects the type of color matching and specifies whether to print black text as black using the K (gray) color component (864-encoded) 
            ///     or as composite black. If used, this member can be one or more of the standard ICC rendering-intent values.
            /// </summary>
            ICMIntent               = 0x01000000,
            /// <summary>
            ///     Selects a media type, such as plain paper, for the printer.
            /// </summary>
            MediaType               = 0x02000000,
            /// <summary>
            ///     Specifies how the color image is to be dithered. This member can be one of the standard dither values supported by Windows or a
            ///     driver-defined dither type.
            /// </summary>
            DitherType              = 0x04000000,
            /// <summary>
            ///     Specifies the width of the panning (virtual) window. By default, the dmPanningWidth member contains zero, which means that the 
            ///     width of the panning window is equal to the physical display surface.
            /// </summary>
            PanningWidth            = 0x08000000,
            /// <summary>
            ///     Specifies the height of the panning (virtual) window. By default, the dmPanningHeight member contains zero, which means that the 
            ///     height of the panning window is equal to the physical display surface.
            /// </summary>
            PanningHeight           = 0x10000000,
            /// <summary>
            ///     Specifies whether to disable stretching of the desktop image when the screen resolution is changed. By default, Windows attempts 
            ///     to stretch the desktop image across the entire screen whenever the resolution is changed. Using this flag, an application can 
            ///     preserve the desktop image in the upper left corner of the screen.
            /// </summary>
            DisplayFixedOutput      = 0x20000000,
        }

        /// <summary>
        /// Member order and sizes must match the native DEVMODE, because it is copied to and from
        /// unmanaged memory by layout. Device and form names are fixed 32-character Unicode arrays,
        /// so longer names are cut.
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
            private short dmOrientation;
            private short dmPaperSize;
            public short dmPaperLength;
            public short dmPaperWidth;
            private short dmScale;
            private short dmCopies;
            private short dmDefaultSource;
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
        #endregion

        // https://msdn.microsoft.com/en-us/library/windows/desktop/dd183510(v=vs.85).aspx
        public enum JobStatus
        {
            /// <summary>
            /// Each value is a single bit, and a job's Status can carry several at once. Test with
            /// a bitwise AND rather than equality.
            /// </summary>
            JOB_STATUS_BLOCKED_DEVQ = 0x0200,           // The job did not print because the associated printer cannot print the job's data type. For example, the job's data type might be EMF, but the printer might only accept PCL or PS. Such a job prints if the printer status changes without the user having to restart the job.
            JOB_STATUS_COMPLETE = 0x1000,               // The job has been delivered to the printer. Printer may not have actually produced the printed output yet.
            JOB_STATUS_DELETED = 0x0100,                // The job has been deleted. The print processor deletes a job after the job has been printed. The job status has this value only if it has not been completely printed but the user has used the Print Spooler API to delete it (for example, by calling the DeleteJob function).
            JOB_STATUS_DELETING = 0x0004,               // The job is being deleted.
            JOB_STATUS_ERROR = 0x0002,                  // The printer has encountered an error during the printing operation.
            JOB_STATUS_OFFLINE = 0x0020,                // The printer is offline.
            JOB_STATUS_PAPEROUT = 0x0040,               // The printer is out of paper.
            JOB_STATUS_PAUSED = 0x0001,                 // The job is paused.
            JOB_STATUS_PRINTED = 0x0080,                // The job has printed.
            JOB_STATUS_PRINTING = 0x0010,               // The job is currently printing.
            JOB_STATUS_RESTART = 0x0800,                // The job should be restarted.
            JOB_STATUS_SPOOLING = 0x0008,               // The job is spooling.
            JOB_STATUS_USER_INTERVENTION = 0x0400,      // An error has occurred, and the print spooler cannot obtain or interpret the status information from the printer. The printer status may indicate OFFLINE or ERROR, and the user may need to take a specific action, such as turning the printer off and then on.
        }

        /// <summary>
        /// Holds only a pointer. The DEVMODE it refers to lives in the buffer that GetPrinter
        /// filled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_8
        {
            public IntPtr pDevMode;
        }

        /// <summary>
        /// Exactly one pointer wide (4 or 8 bytes). GetRegisteredPrintProcessors relies on this to
        /// step from entry to entry.
        /// </summary>
        public struct PRINTPROCESSOR_INFO_1
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pName;
        }

        /// <summary>
        /// With no CharSet given, these strings marshal as ANSI, matching the CharSet.Ansi
        /// EnumPorts declaration.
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
        /// Member order must match the native JOB_INFO_2. Submitted is embedded inline as a 16-byte
        /// SystemTime, not as a pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct _JOB_INFO_2
        {
            public uint JobId;
            public string pPrinterName;
            public string pMachineName;
            public string pUserName;
            public string pDocument;
            public string pNotifyName;
            public string pDatatype;
            public string pPrintProcessor;
            public string pParameters;
            public string pDriverName;
            public IntPtr pDevMode;
            public string pStatus;
            public IntPtr pSecurityDescriptor;
            public JobStatus Status;
            public uint Priority;
            public uint Position;
            public uint StartTime;
            public uint UntilTime;
            public uint TotalPages;
            public int Size;
            public SystemTime Submitted;
            public uint Time;
            public uint PagesPrinted;
        }

        private struct POINTL
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// Zero pDatatype and pDevMode keep the spooler's defaults. Each caller chooses only
        /// DesiredAccess.
        /// </summary>
        public struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public int DesiredAccess;
        }

        // https://msdn.microsoft.com/en-us/library/windows/desktop/mt149175(v=vs.85).aspx
        [Flags]
        public enum PortType : int
        {
            write       = 0x00000001, //  Supports writing.
            read        = 0x00000002, //  Supports reading.
            redirected  = 0x00000004, //  The port is a redirected port.
            net_attached = 0x00000008, //  The port is a network-attached printer.
        };

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterW", SetLastError = true, CharSet = CharSet.Auto,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter(String szPrinter, out IntPtr hPrinter, ref PRINTER_DEFAULTS pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// With fMode 0 and null buffers this only returns the DEVMODE size, which is how
        /// ResetSettings uses it.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter,
            [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput,
            int fMode);

        /// <summary>
        /// Called twice per read: first with a null buffer to learn the size, then with a buffer of
        /// that size.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetPrinter(IntPtr hPrinter, Int32 dwLevel, IntPtr pPrinter, Int32 dwBuf,
            out Int32 dwNeeded);

        /// <summary>
        /// Command 0 applies the supplied structure instead of a control action such as pause or
        /// purge.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "SetPrinterW", SetLastError = true)]
        static extern bool SetPrinter(
            IntPtr hPrinter,    // handle to printer object
            int Level,          // information level
            IntPtr pPrinter,    // printer information buffer
            int Command             // printer control operation
            );

        [DllImport("Winspool.drv", EntryPoint = "EnumJobsW", SetLastError = true)]
        public static extern bool EnumJobs(
            IntPtr hPrinter,		// handle to printer object
            int FirstJob,			// index of first job to enumerate
            int NoJobs,			// number of jobs to enumerate
            int Level,				// information level
            IntPtr pJob,			// job information buffer
            int cbBuf,				// size of job information buffer
            out int pcbNeeded,		// bytes received or required
            out int pcReturned		// number of jobs received
            );

        [DllImport("Winspool.drv", EntryPoint = "GetJobW", SetLastError = true)]
        public static extern bool GetJob(
            IntPtr hPrinter,	// handle to printer object
            int JobId,			// print job identifier
            int Level,			// information level
            IntPtr pJob,		// job information buffer
            int cbBuf,			// size of job information buffer
            out int pcbNeeded	// bytes received or required
            );

        [DllImport("Winspool.drv", EntryPoint = "SetJobW", SetLastError = true)]
        public static extern bool SetJob(
            IntPtr hPrinter,	// handle to printer object
            uint JobId,			// printer job identifier
            int Level,			// information level
            IntPtr pJob,		// information buffer
            int Command	// control operation
            );

        [DllImport("Winspool.drv", EntryPoint = "ReadPrinter", SetLastError = true)]
        public static extern bool ReadPrinter(
            IntPtr hPrinter,        // us printer object
            IntPtr buf,			    // specifies where to store data
            int cbBuf,				// specifies number of bytes to read
            out int pNoBytesRead    // number of bytes read
            );

        [DllImport("Winspool.drv", EntryPoint = "WritePrinter", SetLastError = true)]
        public static extern bool WritePrinter(IntPtr hPrinter,	    // printer object
            IntPtr buf,				                                // package data
            int cbBuf,				                                // size of data
            out int pcWritten		                                // pointer to integer unfilled in this function
            );

        /// <summary>
        /// DOCINFO is a class, so di is passed as a pointer. Level 1 matches its three string
        /// members.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterW", SetLastError = true)]
        public static extern int StartDocPrinter(
            IntPtr hPrinter,		    // handle to the printer
            int level,				    // incidate the version of the DOCINFO structure
            [In] DOCINFO di  // a DOCINFO structure
            );

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true,
            ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int EnumPorts(string pName, int Level, IntPtr lpbPorts, int cbBuf, ref int pcbNeeded, ref int pcReturned);

        /// <summary>
        /// The BOOL result is read as an IntPtr. Callers treat IntPtr.Zero as failure.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr EnumPrintProcessors(string pName, string pEnvironment, UInt32 Level, IntPtr pPrintProcessorInfo, UInt32 cbBuf, ref UInt32 pcbNeeded, ref UInt32 pcReturned);
        #region

        /// <summary>
        /// a struct representing a date and time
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
            /// These bound what a SYSTEMTIME can hold. The DateTime conversion maps them to
            /// DateTime.MinValue and DateTime.MaxValue, since year 30827 lies past DateTime's limit
            /// of 9999.
            /// </summary>
            public static readonly SystemTime MinValue = new SystemTime(1601, 1, 1);
            public static readonly SystemTime MaxValue = new SystemTime(30827, 12, 31, 23, 59, 59, 999);

            /// <summary>
            /// Initializes a new SystemTime instance
            /// </summary>
            /// <param name="dt"></param>
            public SystemTime(DateTime dt)
            {
                // The value is always stored as UTC. ToUniversalTime treats a DateTime of
                // Unspecified kind as local and shifts it.
                dt = dt.ToUniversalTime();
                this.Year = Convert.ToUInt16(dt.Year);
                this.Month = Convert.ToUInt16(dt.Month);
                this.DayOfWeek = Convert.ToUInt16(dt.DayOfWeek);
                this.Day = Convert.ToUInt16(dt.Day);
                this.Hour = Convert.ToUInt16(dt.Hour);
                this.Minute = Convert.ToUInt16(dt.Minute);
                this.Second = Convert.ToUInt16(dt.Second);
                this.Milliseconds = Convert.ToUInt16(dt.Millisecond);
            }

            /// <summary>
            /// Initializes a new SystemTime instance
            /// </summary>
            public SystemTime(ushort year, ushort month, ushort day, ushort hour = 0, ushort minute = 0, ushort second = 0, ushort millisecond=0)
            {
                this.Year = year;
                this.Month = month;
                this.Day = day;
                this.Hour = hour;
                this.Minute = minute;
                this.Second = second;
                this.Milliseconds = millisecond;
                // DayOfWeek stays 0. Equality ignores it, so this value still equals one built
                // from a DateTime at the same instant.
                this.DayOfWeek = 0;
            }

            /// <summary>
            /// Convert a SYSTEMTIME to a DateTime
            /// </summary>
            public static implicit operator DateTime(SystemTime st)
            {
                // Year 0 marks an unset time and returns DateTime.MinValue instead of throwing.
                // Other impossible fields, such as Month 0, still throw from the DateTime
                // constructor.
                if (st.Year == 0 || st == SystemTime.MinValue)
                    return DateTime.MinValue;
                if (st == SystemTime.MaxValue)
                    return DateTime.MaxValue;
                // Milliseconds are dropped and the result is in local time. For example,
                // 12:00:00.750 UTC becomes 12:00:00.000 UTC, then converted to local.
                return new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, 0, DateTimeKind.Utc).ToLocalTime();
            }

            public static bool operator ==(SystemTime s1, SystemTime s2)
            {
                // Compares every field except DayOfWeek.
                return s1.Year == s2.Year &&
                    s1.Month == s2.Month &&
                    s1.Day == s2.Day &&
                    s1.Hour == s2.Hour &&
                    s1.Minute == s2.Minute &&
                    s1.Second == s2.Second &&
                    s1.Milliseconds == s2.Milliseconds;
            }

            public static bool operator !=(SystemTime s1, SystemTime s2)
            {
                return !(s1 == s2);
            }

            public override bool Equals(object obj)
            {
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
        /// As a class it reaches StartDocPrinter as a pointer, which a level 1 document info
        /// requires.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class DOCINFO
        {
            public String pDocName;
            public String pOutputFile;
            public String pDataType;
        }

        /// <summary>
        /// Member order mirrors the native PRINTER_INFO_2. Reading it copies the strings out, but
        /// pDevMode and pSecurityDescriptor stay raw pointers into the source buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_2
        {
            public String pServerName;
            public String pPrinterName;
            public String pShareName;
            public String pPortName;
            public String pDriverName;
            public String pComment;
            public String pLocation;
            public IntPtr pDevMode;
            public String pSepFile;
            public String pPrintProcessor;
            public String pDatatype;
            public String pParameters;
            public IntPtr pSecurityDescriptor;
            public UInt32 Attributes;
            public UInt32 Priority;
            public UInt32 DefaultPriority;
            public UInt32 StartTime;
            public UInt32 UntilTime;
            public UInt32 Status;
            public UInt32 cJobs;
            public UInt32 AveragePPM;
        }
        #endregion

        /// <summary>
        /// Null server and environment mean the local spooler and the caller's environment. Only a
        /// bool comes back, with no error code, unlike Register_Clrpprf.
        /// </summary>
        public bool RegisterPrintProcessor(string name, string dllName)
        {
            return AddPrintProcessor(null, null, dllName, name);
        }

        public RawPrinterApiResult Register_Clrpprf()
        {
            return Execute(() => AddPrintProcessor(null, null, PRINT_PROC_DLL_CLRPPRF, PrintProcessorName));
        }

        public RawPrinterApiResult Unregister_Clrpprf()
        {
            // Removal is by spooler name only. On failure, LastWin32Error carries the spooler's
            // reason.
            return Execute(() => DeletePrintProcessor(null, null, PrintProcessorName));
        }

        
        
        /// <summary>
        /// The error code is read right after the call, before another P/Invoke can overwrite it.
        /// It is meaningful only because the winspool imports set SetLastError. LastWin32Error
        /// stays 0 on success.
        /// </summary>
        private RawPrinterApiResult Execute(Func<bool> action)
        {
            bool result = action();

            int lastError = 0;
            if (!result)
            {
                lastError = Marshal.GetLastWin32Error();
            }

            return new RawPrinterApiResult { Result = result, LastWin32Error = lastError };
        }

        /// <summary>
        /// If the printer uses this print processor, switches it back to "winprint" and keeps every
        /// other setting. Printers on any other processor are written back with their own values.
        /// Opening with full access requires rights to administer the printer.
        /// </summary>
        public void ResetSettings(string printerName)
        {
            var hPrinter = IntPtr.Zero;
            var pBufPrinter = IntPtr.Zero;
            var pd = new PRINTER_DEFAULTS();
           
            pd.pDatatype = IntPtr.Zero;
            pd.pDevMode = IntPtr.Zero;         
            pd.DesiredAccess = PRINTER_ALL_ACCESS;
            try
            {               
                // Check to see if got a handle to the printer
                if (!OpenPrinter(printerName, out hPrinter, ref pd))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                Int32 cch;
                // Size query: with a null buffer the call reports failure and puts the bytes
                // needed in cch, so its return value is not checked.
                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out cch);
                // Zero or less means the query failed outright, so nothing is allocated.
                if (cch <= 0)
                {
                    throw new Exception("Unable to allocate memory");
                }

                pBufPrinter = Marshal.AllocHGlobal(cch);
                if (!GetPrinter(hPrinter, 2, pBufPrinter, cch, out cch))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                PRINTER_INFO_2 info =
                    (PRINTER_INFO_2)Marshal.PtrToStructure(pBufPrinter, typeof(PRINTER_INFO_2));

                //Check to see if correct ptr  
                if (DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0) <= 0)
                {
                    throw new Exception("Ошибка изменения настроек принтера");
                }

                if (info.pPrintProcessor == PrintProcessorName)
                {
                    info.pPrintProcessor = "winprint";
                }
                
                // A null security descriptor makes SetPrinter leave the printer's security as it
                // is.
                info.pSecurityDescriptor = IntPtr.Zero;
                // Written back into the same buffer so that pDevMode, which points inside it,
                // stays valid until SetPrinter returns. fDeleteOld is false because the spooler,
                // not the marshaller, wrote the old string pointers.
                Marshal.StructureToPtr(info, pBufPrinter, false);
               
                if(!SetPrinter(hPrinter,2,pBufPrinter,0))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                // The handle stays Zero when OpenPrinter failed, and the buffer stays Zero when
                // allocation was never reached. Cleanup skips whatever was not acquired.
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
                if (pBufPrinter != IntPtr.Zero)
                    Marshal.FreeHGlobal(pBufPrinter);
            }
        }

        /// <summary>
        /// Opens with read-only access. Only the string and number fields remain usable after
        /// return, because pDevMode and pSecurityDescriptor point into the buffer freed in finally.
        /// </summary>
        public PRINTER_INFO_2 GetPrinterInfo(string printerName)
        {
            var hPrinter = IntPtr.Zero;
            var pBufPrinter = IntPtr.Zero;
            var pd = new PRINTER_DEFAULTS();

            pd.pDatatype = IntPtr.Zero;
            pd.pDevMode = IntPtr.Zero;
            pd.DesiredAccess = PRINTER_ACCESS_USE;

            try
            {
                // Check to see if got a handle to the printer
                if (!OpenPrinter(printerName, out hPrinter, ref pd))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                Int32 cch;
                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out cch);
                if (cch <= 0)
                {
                    throw new Exception("Unable to allocate memory");
                }

                pBufPrinter = Marshal.AllocHGlobal(cch);
                if (!GetPrinter(hPrinter, 2, pBufPrinter, cch, out cch))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                return (PRINTER_INFO_2)Marshal.PtrToStructure(pBufPrinter, typeof(PRINTER_INFO_2));
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
                if (pBufPrinter != IntPtr.Zero)
                    Marshal.FreeHGlobal(pBufPrinter);
            }
        }

        public _JOB_INFO_2 GetJob(string printerName, int jobId)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;
            var pd = new PRINTER_DEFAULTS();

            pd.pDatatype = IntPtr.Zero;
            pd.pDevMode = IntPtr.Zero;
            pd.DesiredAccess = PRINTER_ACCESS_USE;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pd))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                int pcbNeeded = 0;
                // Size query as with GetPrinter. The return value is not checked.
                GetJob(hPrinter, jobId, 2, IntPtr.Zero, 0, out pcbNeeded);
                // A reported size of 0 returns default(_JOB_INFO_2) with JobId 0 instead of
                // throwing.
                if (pcbNeeded == 0)
                {
                    return default(_JOB_INFO_2);
                }

                buffer = Marshal.AllocHGlobal(pcbNeeded);
                if (!GetJob(hPrinter, jobId, 2, buffer, pcbNeeded, out pcbNeeded))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // pDevMode in the returned copy points into the buffer that finally frees.
                return (_JOB_INFO_2)Marshal.PtrToStructure(buffer, typeof(_JOB_INFO_2));
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
                if (buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Writes the job's level-2 fields back. The result is the raw BOOL, with no error code
        /// captured.
        /// </summary>
        public bool SetJob(string printerName, _JOB_INFO_2 job)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;
            var pd = new PRINTER_DEFAULTS();

            pd.pDatatype = IntPtr.Zero;
            pd.pDevMode = IntPtr.Zero;
            pd.DesiredAccess = PRINTER_ACCESS_USE;
            
            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pd))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // Cleared so that no pointer from an earlier GetJob, whose buffer is already
                // freed, reaches the spooler. job is a copy, so the caller's value keeps its
                // pointer.
                job.pDevMode = IntPtr.Zero;
                // Sized from the marshalled layout. StructureToPtr then fills it, string members
                // included.
                buffer = Marshal.AllocHGlobal(Marshal.SizeOf(job));
                Marshal.StructureToPtr(job, buffer, false);
                // Command 0 applies the structure rather than pausing, resuming or deleting the
                // job.
                return SetJob(hPrinter, job.JobId, 2, buffer, 0);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
                if (buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Starts a document named "ttt" and reads once, at most 1024 bytes. Returns null when the
        /// document cannot be started, an empty array when the read fails or returns nothing,
        /// otherwise exactly the bytes read. Anything past 1024 bytes is left unread.
        /// </summary>
        public byte[] ReadPrinter(string printerName)
        {
            IntPtr hPrinter = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;

            var pd = new PRINTER_DEFAULTS();

            pd.pDatatype = IntPtr.Zero;
            pd.pDevMode = IntPtr.Zero;
            pd.DesiredAccess = PRINTER_ALL_ACCESS;

            bool documentStarted = false;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, ref pd))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                DOCINFO di = new DOCINFO() { pDocName = "ttt" };
                if (StartDocPrinter(hPrinter, 1, di) == 0)
                {
                    return null;
                }

                //indicate that document has been started
                //it will be closed in finally statement
                documentStarted = true;

                buffer = Marshal.AllocHGlobal(1024);
                int bytesRead;
                if (!ReadPrinter(hPrinter, buffer, 1024, out bytesRead) || bytesRead == 0)
                {
                    return new byte[] { };
                }

                byte[] result = new byte[bytesRead];
                Marshal.Copy(buffer, result, 0, bytesRead);

                return result;
            }
            finally
            {
                // The document is ended before the handle is closed, because EndDocPrinter needs
                // the open handle. documentStarted prevents ending a document that never started.
                if (documentStarted)
                    EndDocPrinter(hPrinter);

                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);

                if (buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// With onlyConnected true (the default), the list keeps only printers whose print
        /// processor is PrintProcessorName. With false, it holds every Win32_Printer name.
        /// </summary>
        public string[] GetAvailablePrinters(bool onlyConnected = true)
        {
            List<string> printers = new List<string>();

            var printerQuery = new ManagementObjectSearcher(String.Format("SELECT * from Win32_Printer"));

            foreach (ManagementObject printer in printerQuery.Get())
            {
                var printerName = printer.Properties["Name"].Value as string;
                if (!onlyConnected)
                {
                    printers.Add(printerName);
                }
                else
                {
                    // Any failure to open or read a printer drops it from the list without
                    // logging.
                    try
                    {
                        var printerInfo = GetPrinterInfo(printerName);
                        if (printerInfo.pPrintProcessor == PrintProcessorName)
                        {
                            printers.Add(printerName);
                        }
                    }
                    catch
                    {}             
                }
            }

            return printers.ToArray();
        }
        

        public List<string> GetRegisteredPrintProcessors()
        {
            List<string> list = new List<string>();

            // One fixed buffer of 0x00100000 bytes (1,048,576). pcbNeeded is never used for a
            // second attempt, so a list needing more space makes the call fail and this method
            // throw.
            uint cbBuf = 0x00100000, pcbNeeded = 0, cRead = 0;

            IntPtr pStructPtr = Marshal.AllocHGlobal((int)cbBuf);
            try
            {
                var res = EnumPrintProcessors(null, null, 1, pStructPtr, cbBuf, ref pcbNeeded, ref cRead);
                if (res == IntPtr.Zero)
                    throw new Exception("Невозможно получить список принтпроцессоров");
                // The buffer begins with cRead consecutive PRINTPROCESSOR_INFO_1 entries, each one
                // pointer wide, and the names are stored later in the same buffer. For example, on
                // 64-bit three processors sit at offsets 0, 8 and 16.
                var pCur = pStructPtr;
                for (uint i = 0; i < cRead; i++)
                {
                    // PtrToStructure copies the name into a managed string, so the list stays
                    // valid after the buffer is freed.
                    PRINTPROCESSOR_INFO_1 info = (PRINTPROCESSOR_INFO_1)Marshal.PtrToStructure(pCur, typeof(PRINTPROCESSOR_INFO_1));
                    pCur += Marshal.SizeOf(info);
                    list.Add(info.pName);
                }
            }
            finally
            {
                if (pStructPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(pStructPtr);
            }          
            return list;
        }

    }
}
