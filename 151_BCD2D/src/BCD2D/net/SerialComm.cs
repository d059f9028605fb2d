using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BCD2D.net
{
	/// <summary>
	/// This class represents the serial communication object
	/// It also handles communication between terminal & serial COM PORT
	/// </summary>

	public class SerialComm
	{
		#region PRIVATE VARIABLES

		/// <summary>
		/// Also passed as the access mask in Acctype, so its bits are added to GENERIC_READ |
		/// GENERIC_WRITE as well as serving as the creation disposition.
		/// </summary>
		private const uint EXISTING				= 3;
		private const uint GENERIC_READ			= 0x80000000;
		private const uint GENERIC_WRITE		= 0x40000000;
		private const int INVALID_HANDLE		= -1;
		/// <summary>
		/// Size of the output queue requested from SetupComm, of the transmit buffer, and the upper
		/// limit of any single ReceiveData read.
		/// </summary>
		private const int PACKAGE_SIZE			= 256;

		/// <summary>
		/// A named event, so every SerialComm instance in the process opens the same kernel event
		/// rather than a private one.
		/// </summary>
		private const string ClosePortEventName = "ClosePort";

		CommTimeout		commTimeout;
		DeviceControlBlock	dcb;

		/// <summary>
		/// Empty string means OpenPort makes no open call and leaves the handle as IntPtr.Zero.
		/// </summary>
		public string	sPort;

		IntPtr		hPort;
		IntPtr		ClosePortEvent;
		/// <summary>
		/// Starts unsignaled; CreateCommThread blocks on it until the monitor thread has set the
		/// port's event mask.
		/// </summary>
		ManualResetEvent ThreadEvent = new ManualResetEvent(false);

		uint		iTransmitBufferSize;
		uint		Acctype;

		byte[]	bTransmitBuffer;

		#endregion

		#region external functions

		[DllImport("coredll.dll", EntryPoint = "CreateFileW", SetLastError=true)]
		// Loads a file for access. Use for COM port
		private static extern IntPtr CECreateFileW(string lpFileName,	//The pointer to the file name
			uint dwDesiredAccess,	// The requested access to the file
			uint dwShareMode,		// Share Mode
			IntPtr lpSecurityAttributes,// The file's Security Attributes	
			uint dwCreationDisposition,	// Specifies which action to take when file exists or NOT
			uint dwFlagsAndAttributes,	// File attributes and flags
			IntPtr hTemplateFile);				// A handle with GENERIC_READ access to a template file.

		[DllImport("coredll.dll", EntryPoint = "SetupComm", SetLastError=true)]
		// Configures a communication resource.
		private static extern int CESetupComm( IntPtr  hFile,		// the communications resource
			uint  dwInQueue,	// the size of the device's internal input buffer
			uint  dwOutQueue	// the size of the device's internal output buffer
			);

		[DllImport("coredll.dll", EntryPoint = "ReadFile", SetLastError=true)]
		// Reads data from a file, starting at the position indicated by the file pointer.
		// After the read operation has been completed, the file pointer is adjusted by the 
		// number of characters actually read, unless the file handle is created 
		//  with the overlapped attribute. 
		// If the file handle is created with the overlapped attribute, ReadFile 
		// is expected to return FALSE with GetLastError() returning ERROR_IO_PENDING.
		// In which case the file pointer need NOT be updated.
		private static extern bool ReadFile(IntPtr hFile,	//Handle for file to read
			byte[] lpBuffer,	//pointer to buffer receiving the data
			uint nNumberOfBytesToRead,	// number of bytes to read
			ref int lpNumberOfBytesRead,	// number of bytes read
			IntPtr lpOverlapped			// pointer to structure for data  
			);

		[DllImport("coredll.dll", EntryPoint = "WriteFile", SetLastError=true)]
		// Writes data to a file .
		// Writing occurs at the position specified by the file pointer if the file
		// is not opened with pointer specified by the overlapped structure.
		private static extern int CEWriteFile(IntPtr hFile,	//Handle for file to write to
			byte[] lpBuffer,	// Data to write
			uint nNumberOfBytesToRead,	// number of bytes to write
			ref int lpNumberOfBytesRead,// pointer to number of bytes written
			IntPtr lpOverlapped);		// pointer to structure for overlapped I/O

		[DllImport("coredll.dll", EntryPoint = "SetCommMask", SetLastError=true)]
		// Configures an event mask for a communications resource.
		private static extern int CESetCommMask(IntPtr handle, // Handle for the serial port to configure
			EventFlags dwEvtMask		// Bit flags for the events mask to be set
			);

		[DllImport("coredll.dll", EntryPoint = "SetCommState", SetLastError=true)]
		// Configures a communications resource with the settings 
		// specified by a DCB structure.
		private static extern int CESetCommState(IntPtr hFile,	// Handle representing serial port to configure
			 DeviceControlBlock dcb
			);

		[DllImport("coredll.dll", EntryPoint = "SetCommTimeouts", SetLastError=true)]
		// Establishes the timeout parameters for any read or write operations from a communications resource.
		private static extern int CESetCommTimeouts(IntPtr hFile,	// Handle representing comms port
			CommTimeout timeouts			// pointer to struct for timeout parameters
			);

		[DllImport("coredll.dll", EntryPoint = "WaitCommEvent", SetLastError=true)]
		private static extern int CEWaitCommEvent( IntPtr hFile, ref EventFlags lpEvtMask, IntPtr lpOverlapped );

		[DllImport("coredll.dll", EntryPoint = "GetCommModemStatus", SetLastError=true)]
		private static extern int CEGetCommModemStatus( IntPtr hFile, ref uint lpModemStat );

		[DllImport("coredll.dll", EntryPoint = "WaitForSingleObject", SetLastError=true)]
		private static extern int CEWaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		[DllImport("coredll.dll", EntryPoint = "EventModify", SetLastError=true)]
		private static extern int CEEventModify( IntPtr hEvent, uint function );

		[DllImport("coredll.dll", EntryPoint = "CreateEvent", SetLastError=true)]
		private static extern IntPtr CECreateEvent(IntPtr lpEventAttributes, int bManualReset, int bInitialState, string lpName);

		[DllImport("coredll.dll", EntryPoint = "CloseHandle", SetLastError=true)]
		// Closes an open object handle.
		private static extern int CECloseHandle(IntPtr hObject);

		#endregion

		#region PUBLIC PROPERTIES

		public string Port
		{
			get { return sPort; }
			set { sPort = value; }
		}

		public uint BaudRate
		{
			get { return dcb.BaudRate; }
		}


		public int Parity
		{
			get { return dcb.Parity; }
		}

		#endregion
		
		#region Constructor

		public SerialComm()
		{
			iTransmitBufferSize = PACKAGE_SIZE;
			dcb = new DeviceControlBlock();
			dcb.BaudRate = 9600;
			dcb.Size = 8;
			dcb.Parity = 0;
			dcb.StopBits = 1;

			// With the constants above this is 0xC0000003: read and write access plus the low bits
			// of EXISTING.
			Acctype = EXISTING | GENERIC_READ | GENERIC_WRITE;

			ClosePortEvent = IntPtr.Zero;

			bTransmitBuffer	= new byte[iTransmitBufferSize];
			
			// Manual-reset and initially unsignaled, so once ClosePort signals it, it stays
			// signaled until reset elsewhere.
			ClosePortEvent = CECreateEvent( IntPtr.Zero, Convert.ToInt32( true ), Convert.ToInt32( false ), ClosePortEventName );
		}

		#endregion

		#region Setup Communication

		/// <summary>
		/// This method initializes all required resources to setup communication with device
		/// </summary>

		private void SetupComm()
		{
			CESetupComm( hPort, 0, iTransmitBufferSize );
		}

		/// <summary>
		/// This method is a wrapper over unmanaged Windows CE communication API
		/// which opens communication with target device
		/// </summary>

		public IntPtr OpenPort()
		{
			// The port name must be non-null; a null name throws here before any native call is
			// made.
			hPort = (sPort.Length == 0) ? IntPtr.Zero : 
					CECreateFileW(sPort, Acctype, 0, IntPtr.Zero, EXISTING, 0, IntPtr.Zero );

			return hPort;
		}
		

		/// <summary>
		/// This method sets the time out parameter of the communication
		/// </summary>

		private void SetConnectionTimeOut()
		{
			// These values are stored in the field and then passed to CESetCommTimeouts.
			commTimeout = new CommTimeout();
			// With uint.MaxValue as the interval and both totals at 0, a read returns at once with
			// whatever bytes are already queued, possibly zero.
			commTimeout.ReadIntervalTimeout = uint.MaxValue;
			commTimeout.ReadTotalTimeoutConstant = 0;
			commTimeout.ReadTotalTimeoutMultiplier = 0;
			commTimeout.WriteTotalTimeoutConstant = 5;
			commTimeout.WriteTotalTimeoutMultiplier = 0;
			CESetCommTimeouts( hPort, commTimeout );
		}


		/// <summary>
		/// Initialize resources REQUIRED to setup communication with 
		/// target device
		/// </summary>

		public void Init()
		{
			// The order matters: the queue, state and event mask all need the handle this call
			// returns.
			hPort = OpenPort();			// Open specified id port
			if( hPort == (IntPtr)INVALID_HANDLE )
				throw new BarcodeException( "Unable to open port " + sPort );
			SetupComm();				// Setup communication specifications ( comm size only ) 
			SetDCB();					// Setup Device Control Block ( baudrate, #of bits, False,etc )
			SetConnectionTimeOut();		// Setup Timeout specifications
			// Blocks until the monitor thread has started and set its event mask.
			CreateCommThread();			// Monitor COM port events
		}



		#endregion 

#region Communication Events

		/// <summary>
		/// This method manages port communication events for incoming
		/// and outgoing data
		/// </summary>

		private void CommThread()
		{
			// Examines a COM port to check for events
			// Associates an event mask to the COM port and reports events 
			// that are specified in the event mask.

			EventFlags 	productEvent	= EventFlags.NONE;

			// The mask is set before ThreadEvent is signaled, so Init cannot return before event
			// reporting is on.
			CESetCommMask( hPort, EventFlags.ALL );

			try
			{
				ThreadEvent.Set();

				// ClosePort sets the handle to INVALID_HANDLE, so this loop stops after the next
				// wait returns.
				while( hPort != (IntPtr)INVALID_HANDLE )
				{
					// A failed wait, for example after the handle has been closed, ends
					// monitoring. The thread waits up to 1000 ms on the close event and then
					// clears ThreadEvent.
					if( !(Convert.ToBoolean( CEWaitCommEvent( hPort, ref productEvent, IntPtr.Zero ) ) ) )
					{
						CEWaitForSingleObject( ClosePortEvent, 1000 );
						ManualResetEvent threadEvent = ThreadEvent;
						if( threadEvent != null )
							threadEvent.Reset();
						break;
					}
					
					// The mask is set again after each event, so the next wait still watches every
					// event in ALL.
					CESetCommMask( hPort, EventFlags.ALL );
				}
			}
			catch(Exception e)
			{
				// Rethrowing the caught object resets the stack trace.
				throw e;
			}
		}

		private void CreateCommThread()
		{
			Thread th = new Thread( new ThreadStart( CommThread ) );
			// Above-normal priority, so port events are taken ahead of the UI thread.
			th.Priority = ThreadPriority.AboveNormal;
			th.Start();

			ThreadEvent.WaitOne();
		}
#endregion
		#region Send/Receive Data from Device

		/// <summary>
		/// This methods sends data to the device connected to serial port
		/// </summary>
		/// <param name="Data">Data to send</param>
		public void Send( byte[] Data, uint nLen )
		{
			int		iBytesWritten = 0;
			uint	iNoOfBytesToWrite = nLen;

			// Only the first nLen bytes are sent; nLen must not be more than Data.Length.
			CEWriteFile( hPort, Data, iNoOfBytesToWrite, ref iBytesWritten, IntPtr.Zero );
		}

		// 直接读取数据，把数据返回给调用者.
		public int ReceiveData(byte[] Recvbuffer, int buflen)
		{
			int		iBytesRead	= 0;
			// At most PACKAGE_SIZE bytes are read per call: a 1000-byte buffer still reads 256. A
			// null buffer gives a size of 256 and is passed on unchanged.
			uint	iBytesToRead = (Recvbuffer == null || Recvbuffer.Length >= PACKAGE_SIZE) ? (uint)PACKAGE_SIZE : (uint)Recvbuffer.Length;

			// The return value is the byte count only; 0 can mean either nothing was queued or the
			// read failed.
			ReadFile( hPort, Recvbuffer, iBytesToRead, ref iBytesRead, IntPtr.Zero );
			return iBytesRead;
		}



		public void Send( byte Data )
		{
			byte[]	Buffer = new byte[1];
			uint	NumofBytesToRead = 1;
			int		test = 0;

			Buffer[0] = Data;

			CEWriteFile( hPort, Buffer, NumofBytesToRead, ref test, IntPtr.Zero );
			GC.Collect();
		}



		public void ClosePort()
		{
			// If CloseHandle fails, the handle is kept and the close event is not signaled, so the
			// monitor loop goes on.
			if( !(Convert.ToBoolean( CECloseHandle( hPort ) )) )
			{
				return;
			}

			hPort = (IntPtr)INVALID_HANDLE;

			// 3 is EVENT_SET in Flags, so this signals the close event.
			CEEventModify( ClosePortEvent, 3 );
		}

		/// <summary>
		/// Only drops managed references; the port handle and the close event are not released
		/// here.
		/// </summary>
		public void Dispose()
		{
			bTransmitBuffer = null;
			commTimeout = null;
			ThreadEvent = null;
		}

		#endregion

		#region Miscellaneous Functions		


		private void SetDCB()
		{			
			// The block is passed as a class, so it is marshaled by reference.
			CESetCommState(hPort, dcb);
		}


		#endregion
		
		/// <summary>
		/// Bit values handed to SetCommMask and WaitCommEvent; ALL is the OR of every flag from
		/// RXCHAR through POWER.
		/// </summary>
		enum EventFlags : uint 
		{
			NONE		= 0x0,
			RXCHAR		= 0x0001,
			RXFLAG		= 0x0002,
			TXEMPTY		= 0x0004,
			CTS			= 0x0008,
			DSR     	= 0x0010,
			RLSD		= 0x0020,
			BREAK		= 0x0040,
			ERR			= 0x0080,
			RING		= 0x0100,
			PERR		= 0x0200,
			RX80FULL	= 0x0400,
			EVENT1		= 0x0800,
			EVENT2		= 0x1000,
			POWER		= 0x2000,
			ALL			= 0x3FFF,
		};

		/// <summary>
		/// Function codes for EventModify.
		/// </summary>
		enum Flags : int 
		{
			EVENT_PULSE	= 1,
			EVENT_RESET	= 2,
			EVENT_SET	= 3,
		}

		/// <summary>
		/// Mirrors the native DCB. Its layout is what is marshaled to SetCommState.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		class DeviceControlBlock
		{
			public uint	DCBlength = (uint)Marshal.SizeOf(typeof(DeviceControlBlock));
			public uint	BaudRate;
			public uint	fFlags = 1;		// fBinary
			public ushort	wReserved;
			public ushort	XonLim;
			public ushort	XoffLim;
			public byte	Size;
			public byte	Parity;
			public byte	StopBits;
			public byte	XonChar;
			public byte	XoffChar;
			public byte	ErrorChar;
			public byte	EofChar;
			public byte	EvtChar;
			public ushort	wReserved1;
		}

		/// <summary>
		/// Field order must stay as it is, because the layout is what the native timeouts call
		/// would read.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		class CommTimeout
		{
			public uint ReadIntervalTimeout;
			public uint ReadTotalTimeoutMultiplier;
			public uint ReadTotalTimeoutConstant;
			public uint WriteTotalTimeoutMultiplier;
			public uint WriteTotalTimeoutConstant;
		}
	};
}
