using System;
using System.Runtime.InteropServices;
using MultiLang;


namespace Alnotor.Win32
{
    /// <summary>
    /// Emulation (and little extend) of System class
    /// </summary>
	public class Notify
	{
        /// <summary>
        /// Declared with SetLastError = true, so the native error code can be read with
        /// Marshal.GetLastWin32Error right after a failed call.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool CeRunAppAtEvent(string pwszAppName, int lWhichEvent);

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private Notify()
		{
		}

        /// <summary>
        /// Identify system event for notification
        /// </summary>
		public enum NotificationEvent
		{
			/// <summary> No event </summary>
			None = 0,
			/// <summary> Registers for notifications of changes to the system time </summary>
			TimeChange = 1,  
			/// <summary> Registers for notifications of sync end </summary>
			SyncEnd = 2,      
			/// <summary> Registers for notifications of change to AC power </summary>
			OnACPower = 3,  
			/// <summary> Registers for notifications of change to Off AC power </summary>
			OffACPower = 4, 
			/// <summary> Registers for notifications of net connect </summary>
			NetConnect = 5,
			/// <summary> Registers for notifications of net disconnect </summary>
			NetDisconnect = 6, 
			/// <summary> Registers for notifications of change in the list of installed devices </summary>
			DeviceChange = 7,  
			/// <summary> Registers for notifications of detection of an IR device </summary>
			IRDiscovered = 8,
			/// <summary> Registers for notifications of detection of an RS-232 device </summary>
			RS232Detected = 9,
			/// <summary> Registers for notifications of PC sync end </summary>
			RestoreEnd = 10, 
			/// <summary> Registers for notifications of device wakeup </summary>
			Wakeup = 11, 
			/// <summary> Registers for notifications of time zone changes</summary>
			TimeZoneChange = 12, 
			/// <summary> Registers for notifications of changes in the friendly name of the device </summary>
			MachineNameChange = 13, 
			/// <summary> Registers for notifications of RNDIS Peer-to-Peer connections </summary>
			RndisFNDetected = 14,	
			/// <summary> Registers for notifications of changes for IS Proxy  </summary>
			InternetProxyChange = 15
		}
        /// <summary>
        /// Start application at specified event
        /// </summary>
        /// <param name="appName">Name of calling application</param>
        /// <param name="whichEvent">For which event we would like to call an application</param>
		public static void RunAppAtEvent(string appName, NotificationEvent whichEvent)
        {
            // The enum value is passed as its raw int, so the members must keep their numbers for
            // the native call to receive the intended event. A false return becomes a plain
            // Exception with a translated message.
            if (!CeRunAppAtEvent(appName, (int)whichEvent))
                throw new Exception(TR.Translate("AYRoYg-131", "Cannot Set Notification Handler"));
        }
	}
}
