using System;
using System.Runtime.InteropServices;

namespace _1C
{
   /// <summary>
   /// The 1C external-component language interface. Methods map to vtable slots by position, so
   /// their order must stay as declared; results come back through ref arguments.
   /// </summary>
   [ComVisible(true),
   Guid("AB634003-F13D-11d0-A459-004095E1DAEA"),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface ILanguageExtender
   {
      void RegisterExtensionAs(ref string bstrExtensionName);
      void GetNProps(ref int plProps);
      void FindProp(string bstrPropName, ref int plPropNum);
      void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName);
      void GetPropVal(int lPropNum, ref object pvarPropVal);
      void SetPropVal(int lPropNum, ref object varPropVal);
      void IsPropReadable(int lPropNum, ref bool pboolPropRead);
      void IsPropWritable(int lPropNum, ref bool pboolPropWrite);
      void GetNMethods(ref int plMethods);
      void FindMethod(string bstrMethodName, ref int plMethodNum);
      void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName);
      void GetNParams(int lMethodNum, ref int plParams);
      void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue);
      void HasRetVal(int lMethodNum, ref bool pboolRetValue);
      void CallAsProc(int lMethodNum, [MarshalAs(UnmanagedType.SafeArray)] ref Array paParams);
      void CallAsFunc(int lMethodNum, ref object pvarRetValue, [MarshalAs(UnmanagedType.SafeArray)] ref Array paParam);
   }
}
