// The WPD (portable device) COM interfaces, moved here from Warehouse/Interfaces.generated.cs: the device
// exchange of 115 uses them, the model does not.
using System;
using System.Runtime.InteropServices;

namespace PortableDeviceApiLib
{
	/// <summary>
	/// ComImport interface bound by vtable: method order, GUID and signatures must match the native
	/// interface exactly.
	/// </summary>
	[Guid("10ECE955-CF41-4728-BFA0-41EEDF1BBF19")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[ComVisible(false)]
	public interface IEnumPortableDeviceObjectIDs
	{
		/// <summary>
		/// pObjIDs receives a single string, so each call can return at most one object ID.
		/// pcFetched reports how many came back, and zero means the enumeration is exhausted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Next([In] uint cObjects, [MarshalAs(UnmanagedType.LPWStr)] out string pObjIDs, [In] [Out] ref uint pcFetched);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Skip([In] uint cObjects);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumPortableDeviceObjectIDs ppenum);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Cancel();
	}
	[Guid("625E2DF8-6392-4CF0-9AD1-3CFA5F17775C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[ComVisible(false)]
	public interface IPortableDevice
	{
		/// <summary>
		/// Open must succeed before the other methods are used. Close releases the connection.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Open([In] [MarshalAs(UnmanagedType.LPWStr)] string pszPnPDeviceID, [In] [MarshalAs(UnmanagedType.Interface)] IPortableDeviceValues pClientInfo);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SendCommand([In] uint dwFlags, [MarshalAs(UnmanagedType.Interface)] [In] IPortableDeviceValues pParameters, [MarshalAs(UnmanagedType.Interface)] out IPortableDeviceValues ppResults);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Content([MarshalAs(UnmanagedType.Interface)] out IPortableDeviceContent ppContent);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Capabilities([MarshalAs(UnmanagedType.Interface)] out IPortableDeviceCapabilities ppCapabilities);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Cancel();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close();

		/// <summary>
		/// The cookie returned here is the only handle Unadvise accepts. Keep it for as long as the
		/// callback stays registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Advise([In] uint dwFlags, [In] [MarshalAs(UnmanagedType.Interface)] IPortableDeviceEventCallback pCallback, [In] [MarshalAs(UnmanagedType.Interface)] IPortableDeviceValues pParameters, [MarshalAs(UnmanagedType.LPWStr)] out string ppszCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Unadvise([In] [MarshalAs(UnmanagedType.LPWStr)] string pszCookie);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetPnPDeviceID([MarshalAs(UnmanagedType.LPWStr)] out string ppszPnPDeviceID);
	}
}
