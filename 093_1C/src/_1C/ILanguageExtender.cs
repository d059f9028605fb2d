using System;
using System.Runtime.InteropServices;

namespace _1C
{
	/// <summary>
	/// Same binding rule as IAsyncEvent. Results come back through ref arguments, so each method
	/// keeps the shape of its COM slot.
	/// </summary>
	[Guid("AB634003-F13D-11d0-A459-004095E1DAEA")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILanguageExtender
	{
		void RegisterExtensionAs(ref string bstrExtensionName);

		void GetNProps(ref int plProps);

		/// <summary>
		/// The number returned here is the key that GetPropName, GetPropVal, SetPropVal and the
		/// IsProp checks take, so all of them must number properties the same way.
		/// </summary>
		void FindProp(string bstrPropName, ref int plPropNum);

		void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName);

		void GetPropVal(int lPropNum, ref object pvarPropVal);

		void SetPropVal(int lPropNum, ref object varPropVal);

		void IsPropReadable(int lPropNum, ref bool pboolPropRead);

		void IsPropWritable(int lPropNum, ref bool pboolPropWrite);

		void GetNMethods(ref int plMethods);

		/// <summary>
		/// The number returned here is the key that GetMethodName, GetNParams, GetParamDefValue,
		/// HasRetVal and the Call methods take. They must agree on it.
		/// </summary>
		void FindMethod(string bstrMethodName, ref int plMethodNum);

		void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName);

		void GetNParams(int lMethodNum, ref int plParams);

		void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue);

		void HasRetVal(int lMethodNum, ref bool pboolRetValue);

		/// <summary>
		/// Parameters travel as a SAFEARRAY by reference, so values the callee writes into it can
		/// flow back to the caller.
		/// </summary>
		void CallAsProc(int lMethodNum, [MarshalAs(UnmanagedType.SafeArray)] ref Array paParams);

		void CallAsFunc(int lMethodNum, ref object pvarRetValue, [MarshalAs(UnmanagedType.SafeArray)] ref Array paParam);
	}

}
