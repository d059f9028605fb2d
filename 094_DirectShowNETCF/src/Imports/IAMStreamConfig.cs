/*
 * Declares the DirectShow stream-configuration COM interface for listing a pin's supported media
 * types and setting one; methods return HRESULTs as ints.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DirectShowNETCF.Structs;


namespace DirectShowNETCF.Imports
{
	#region IAMStreamConfig

	[ComVisible(true), ComImport,
	Guid("C6E13340-30AC-11D0-A18C-00A0C9118956"),
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IAMStreamConfig
	{
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int SetFormat([In] AMMediaType pmt);
        /// <summary>
        /// Formats come back as raw unmanaged pointers, so callers must marshal and free them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetFormat(out IntPtr  pmt);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetNumberOfCapabilities(out int piCount, out int piSize);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetStreamCaps([In] int iIndex, 
			out IntPtr ppmt, [In]IntPtr pSCC);
	}

	#endregion
}
