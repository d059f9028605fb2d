/*
 * Exposes an RFID driver to the 1C platform as a COM object that implements the add-in interfaces.
 * Each ILanguageExtender call is forwarded unchanged, through the _1C.Proxy view of one Wrapper1C
 * instance. Init, Done and GetInfo go straight to that wrapper. SetLocale only changes the culture
 * of the calling thread.
 */
using _1C;

using System;
using System.Runtime.InteropServices;

namespace AddIn
{
	/// <summary>
	/// The Guid and ProgId are the identity COM registration uses to create this object, so
	/// changing either one changes how the host finds it.
	/// </summary>
	[Guid("BFB86EB2-60F5-4918-B2F4-9E507E6281F7")]
	[ProgId("AddIn.Alnotor.RfidDriver_Impl")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]	
	public class CSharpComDriver1C : ICSharpComDriver1C, _1C.ILanguageExtender, _1C.IInitDone
	{
		public CSharpComDriver1C() 
		{
		}


		/// <summary>
		/// Created once per COM instance, so all method numbers, property values and init state
		/// live in this wrapper and not in this class.
		/// </summary>
		private Wrapper1C _wrapper = new Wrapper1C();
		/// <summary>
		/// Arguments arrive as a SAFEARRAY, and the ref array and return value are passed on so
		/// that changes the wrapper makes flow back to the caller.
		/// </summary>
		public void CallAsFunc(int lMethodNum, ref object pvarRetValue, [MarshalAs(UnmanagedType.SafeArray)] ref System.Array paParam)
		{
 			((_1C.Proxy)(_wrapper)).CallAsFunc(lMethodNum, ref pvarRetValue, ref paParam);
		}

		public void CallAsProc(int lMethodNum, [MarshalAs(UnmanagedType.SafeArray)] ref System.Array paParams)
		{
 			((_1C.Proxy)(_wrapper)).CallAsProc(lMethodNum, ref paParams);
		}

		public void FindMethod(string bstrMethodName, ref int plMethodNum)
		{
 			((_1C.Proxy)(_wrapper)).FindMethod(bstrMethodName, ref plMethodNum);
		}

		public void FindProp(string bstrPropName, ref int plPropNum)
		{
 			((_1C.Proxy)(_wrapper)).FindProp(bstrPropName, ref plPropNum);
		}

		public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
		{
 			((_1C.Proxy)(_wrapper)).GetMethodName(lMethodNum, lMethodAlias, ref pbstrMethodName);
		}

		public void GetNMethods(ref int plMethods)
		{
 			((_1C.Proxy)(_wrapper)).GetNMethods(ref plMethods);
		}

		public void GetNParams(int lMethodNum, ref int plParams)
		{
 			((_1C.Proxy)(_wrapper)).GetNParams(lMethodNum, ref plParams);
		}

		public void GetNProps(ref int plProps)
		{
 			((_1C.Proxy)(_wrapper)).GetNProps(ref plProps);
		}

		public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
		{
 			((_1C.Proxy)(_wrapper)).GetParamDefValue(lMethodNum, lParamNum, ref pvarParamDefValue);
		}

		public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
		{
 			((_1C.Proxy)(_wrapper)).GetPropName(lPropNum, lPropAlias, ref pbstrPropName);
		}

		public void GetPropVal(int lPropNum, ref object pvarPropVal)
		{
 			((_1C.Proxy)(_wrapper)).GetPropVal(lPropNum, ref pvarPropVal);
		}

		public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
		{
 			((_1C.Proxy)(_wrapper)).HasRetVal(lMethodNum, ref pboolRetValue);
		}

		public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
		{
 			((_1C.Proxy)(_wrapper)).IsPropReadable(lPropNum, ref pboolPropRead);
		}

		public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
		{
 			((_1C.Proxy)(_wrapper)).IsPropWritable(lPropNum, ref pboolPropWrite);
		}

		public void RegisterExtensionAs(ref string bstrExtensionName)
		{
 			((_1C.Proxy)(_wrapper)).RegisterExtensionAs(ref bstrExtensionName);
		}

		public void SetPropVal(int lPropNum, ref object varPropVal)
		{
 			((_1C.Proxy)(_wrapper)).SetPropVal(lPropNum, ref varPropVal);


		}

		/// <summary>
		/// The host's connection object is marshalled as IDispatch and handed to the wrapper for it
		/// to keep for later use.
		/// </summary>
		public void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection)
		{
			_wrapper.Init(pConnection);

		}

		public void Done()
		{
			_wrapper.Done();
		}

		/// <summary>
		/// The info array is passed by ref, so the wrapper fills in the values that are returned to
		/// the host.
		/// </summary>
		public void GetInfo([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref object[] pInfo)
		{
			_wrapper.GetInfo(ref pInfo);
		}


        /// <summary>
        /// Only the exact string "rus" selects ru-RU. Any other value, including "RUS" or an empty
        /// string, falls back to en-US. Both the formatting culture and the UI culture are set.
        /// </summary>
        public void SetLocale(string language)
        {
			if (language == "rus")
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("ru-RU");
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("ru-RU");
			}
			else
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
			}
		}
    }
}
