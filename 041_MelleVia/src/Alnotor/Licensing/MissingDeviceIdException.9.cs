/*
 * Exposes, on this part of the licensing exception class, a read-only view of the stored terminal
 * identifier.
 */
using System;
using SECURITY_DESCRIPTOR = System.IntPtr;
using SIZE_T = System.IntPtr;
using PSECURITY_DESCRIPTOR = System.IntPtr;
using PACL = System.IntPtr;
using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
	[ComVisible(false)]
	public partial class MissingDeviceIdException : LicensingException
	{
		/// <summary>
		/// With no setter, callers can read this value but cannot change it through the property.
		/// </summary>
		public string TerminalId
		{
			get { return terminalId; }
		}
	}
}
