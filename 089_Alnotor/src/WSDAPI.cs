/*
 * Binds the native wsdapi.dll factory functions that create a device host and a discovery
 * provider. Each comes in two overloads, one taking an IWSDXMLContext object and one taking a raw
 * pointer. The created object comes back through an out parameter, and the int return carries the
 * native status code. The struct and enums describe a discovered service, query constraints and
 * update actions.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
	public struct WS_Discovery_Service
	{
		public String Address;
		public String Types;
		public String ServiceId;
	}

	public enum PropertyConstraint
	{
		QC_EQUALS = 0,
		QC_NOTEQUAL = 1,
		QC_LESSTHAN = 2,
		QC_LESSTHANOREQUAL = 3,
		QC_GREATERTHAN = 4,
		QC_GREATERTHANOREQUAL = 5,
		QC_STARTSWITH = 6,
		QC_EXISTS = 7,
		QC_DOESNOTEXIST = 8,
		QC_CONTAINS = 9
	}

	public enum QueryUpdateAction
	{
		QUA_ADD = 0,
		QUA_REMOVE = 1,
		QUA_CHANGE = 2
	}

	public static class WSDAPI
	{
		/// <summary>
		/// This overload takes a context object; the overload below passes IntPtr, which
		/// allows IntPtr.Zero for no context.
		/// </summary>
		[DllImport("wsdapi.dll")]
		public static extern int WSDCreateDeviceHost([In, MarshalAs(UnmanagedType.LPWStr)]String pszLocalId, [In]IWSDXMLContext pContext, out IWSDDeviceHost ppDeviceHost);

		[DllImport("wsdapi.dll")]
		public static extern int WSDCreateDeviceHost([In, MarshalAs(UnmanagedType.LPWStr)]String pszLocalId, [In]IntPtr pContext, out IWSDDeviceHost ppDeviceHost);

		[DllImport("wsdapi.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern int WSDCreateDiscoveryProvider([In]IWSDXMLContext pContext, out IWSDiscoveryProvider ppProvider);

		[DllImport("wsdapi.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern int WSDCreateDiscoveryProvider([In]IntPtr pContext, out IWSDiscoveryProvider ppProvider);
	}
}
