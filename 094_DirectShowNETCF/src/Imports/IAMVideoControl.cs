/*
 * Declares the DirectShow video-control COM interface for querying and setting a pin's capture
 * mode flags and for reading its current and available frame rates. PreserveSig returns each
 * HRESULT as an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DirectShowNETCF.Structs;


namespace DirectShowNETCF.Imports
{

	#region IAMVideoControl

	[ComVisible(true), ComImport,
	Guid("6A2E0670-28E4-11D0-A18C-00A0C9118956"),
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IAMVideoControl
	{
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetCaps([In] IPin pPin, out uint pCapsFlags);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMode([In] IPin pPin, [In] uint Mode);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetMode([In] IPin pPin, out uint Mode);
        /// <summary>
        /// Frame rates are reported as frame durations in 100-nanosecond units, stored in a long.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetCurrentActualFrameRate([In] IPin pPin, 
			out long ActualFrameRate);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetMaxAvailableFrameRate([In] IPin pPin, [In] int iIndex, [In] Size Dimensions, out long MaxAvailableFrameRate );
        /// <summary>
        /// FrameRates points to an unmanaged array of ListSize long values, which the caller must
        /// copy out and free.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetFrameRateList([In] IPin pPin, [In] int iIndex,
			[In] Size Dimensions, out int ListSize,
			out IntPtr FrameRates );
	}

	#endregion
}
