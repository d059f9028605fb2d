/*
 * Declares the DirectShow base-filter COM interface through which a graph starts, pauses and stops
 * a filter, sets its clock and walks its pins. PreserveSig makes every method return its HRESULT.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DirectShowNETCF.Structs;


namespace DirectShowNETCF.Imports
{
	#region IBaseFilter

	/// <summary>
	/// Interface for COM objects that support IBaseFilter
	/// </summary>
	[ComVisible(true), ComImport,
	Guid("56a86895-0ad4-11ce-b03a-0020af0ba770"),
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IBaseFilter
	{
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetClassID(out Guid pClassID);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Stop();
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Pause();
        /// <summary>
        /// tStart is the stream start time in 100-nanosecond units.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Run([In]long tStart);
        /// <summary>
        /// filtState receives the stopped, paused or running codes that match _FilterState; the
        /// timeout is in milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetState([In]int dwMilliSecsTimeout, out int filtState);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int SetSyncSource([In, MarshalAs(UnmanagedType.IUnknown)] object pClock);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetSyncSource([MarshalAs(UnmanagedType.IUnknown)] out object pClock);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int EnumPins(out IEnumPins ppEnum);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int FindPin([In, MarshalAs(UnmanagedType.LPWStr)] string Id, out IPin ppPin);
        /// <summary>
        /// pInfo must point to caller-allocated memory, which the method fills with the filter's
        /// information.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int QueryFilterInfo([Out] IntPtr pInfo);
        /// <summary>
        /// The graph is passed as IUnknown and the name as a wide string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int JoinFilterGraph([In, MarshalAs(UnmanagedType.IUnknown) ] object pGraph, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int QueryVendorInfo([MarshalAs(UnmanagedType.LPWStr)] out string pVendorInfo);

	}

	#endregion
}
