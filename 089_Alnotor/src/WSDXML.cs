/*
 * Mirrors native WSDAPI structures with sequential Unicode layout, so fields keep the native
 * order. Opaque parts are held as IntPtr, leaving their contents to native code, while addresses
 * and URIs marshal as wide strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
	public enum WSDXML_NODE_TYPE
	{
		ElementType = 0,
		TextType = 1
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WSD_REFERENCE_PROPERTIES
	{
		public IntPtr Any;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WSD_REFERENCE_PARAMETERS
	{
		public IntPtr Any;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WSD_ENDPOINT_REFERENCE
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public String Address;

		public WSD_REFERENCE_PROPERTIES ReferenceProperties;

		public WSD_REFERENCE_PARAMETERS ReferenceParameters;

		public IntPtr PortType;

		public IntPtr ServiceName;

		public IntPtr Any;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WSDXML_TYPE
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public String Uri;

		public byte[] Table;
	}
}
