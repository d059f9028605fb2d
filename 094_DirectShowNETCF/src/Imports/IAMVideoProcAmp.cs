/*
 * Declares the DirectShow video processing amplifier COM interface, which queries a property's
 * range and sets or gets its value with auto/manual flags. Methods return HRESULTs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DirectShowNETCF.Imports
{

	#region IAMVideoProcAmp

	[ComVisible(true), ComImport,
	Guid("C6E13360-30AC-11d0-A18C-00A0C9118956"),
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IAMVideoProcAmp
	{
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetRange([In] int Property, out int pMin, 
			out int pMax, out int pSteppingDelta, 
			out int pDefault, out int pCapsFlags);
        /// <summary>
        /// Flags take the same Auto = 1 and Manual = 2 bits as CameraControlFlags.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Set([In] int Property, [In] int lValue, [In]int Flags);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Get([In] int Property, out int lValue, out int Flags);
	}

	#endregion
}
