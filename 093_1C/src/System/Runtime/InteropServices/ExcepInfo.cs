using System;

namespace System.Runtime.InteropServices
{
	/// <summary>
	/// The COM EXCEPINFO structure that the 1C host's IErrorLog.AddError takes by reference: the error that an
	/// add-in reports to the host. Field order and types are those of the native structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ExcepInfo
	{
		public short wCode;
		public short wReserved;
		[MarshalAs(UnmanagedType.BStr)]
		public string bstrSource;
		[MarshalAs(UnmanagedType.BStr)]
		public string bstrDescription;
		[MarshalAs(UnmanagedType.BStr)]
		public string bstrHelpFile;
		public int dwHelpContext;
		public IntPtr pvReserved;
		public IntPtr pfnDeferredFillIn;
		public int scode;
	}
}
