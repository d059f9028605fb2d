/*
 * Declares the DirectShow basic-audio dual interface for getting and setting playback volume and
 * stereo balance; each method returns an HRESULT.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#endregion

namespace DirectShowNETCF.Imports
{
	#region IBasicAudio

	[ComImport,
	Guid("56a868b3-0ad4-11ce-b03a-0020af0ba770"),
	InterfaceType( ComInterfaceType.InterfaceIsDual )]
	public interface IBasicAudio
	{
        /// <summary>
        /// Volume is in hundredths of a decibel: 0 is loudest, and negative values are quieter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int put_Volume([In] int lVolume);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int get_Volume(out int plVolume);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int put_Balance([In] int lBalance);
        [MethodImpl(MethodImplOptions.PreserveSig)]
		int get_Balance(out int plBalance);
	}

	#endregion
}
