/*
 * Declares the DirectShow camera-control COM interface for reading a property's range and getting
 * or setting its value with auto/manual flags. PreserveSig makes each method return its HRESULT
 * instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DirectShowNETCF.Imports
{

	#region IAMCameraControl

	[ComVisible(true), ComImport,
	Guid("C6E13370-30AC-11D0-A18C-00A0C9118956"),
	InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
	public interface IAMCameraControl
	{
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int GetRange([In] int Property, out int pMin, 
			out int pMax, out int pSteppingDelta,
			out int pDefault, out int pCapsFlags);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Set([In] int Property, [In]int lValue, [In]int Flags);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int Get([In] int Property, out int Value, out int Flags);
	}

	#endregion
}
