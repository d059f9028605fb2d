/*
 * Builds an unmanaged block of two pointers, a namespace pointer and a UTF-16 local name, for
 * native code to read through Structure. SetNamespace fills the first slot and keeps the namespace
 * object, so Dispose also disposes that namespace and frees the name string.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSDXML_NAME: WSD_BASE
    {
        WSDXML_NAMESPACE _wsdXmlNamespace;
        IntPtr _pLocalName = IntPtr.Zero;
        /// <summary>
        /// Two pointer slots take 16 bytes in a 64-bit process and 8 in a 32-bit one.
        /// </summary>
        static int _nSize = IntPtr.Size * 2;
        public WSDXML_NAME(string strLocalName)
        {
            _pLocalName = Marshal.StringToHGlobalUni(strLocalName);
            Structure = Marshal.AllocHGlobal(WSDXML_NAME._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, IntPtr.Zero);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, _pLocalName);
        }

        public void SetNamespace(WSDXML_NAMESPACE wsdXmlNamespace)
        {
            _wsdXmlNamespace = wsdXmlNamespace;
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, wsdXmlNamespace.Structure);
        }
        ~WSDXML_NAME()
        {
            Dispose();
        }
        public override void Dispose()
        {
            base.Dispose();
            if (_wsdXmlNamespace != null)
            {
                WSDXML_NAMESPACE wsdXmlNamespace = _wsdXmlNamespace;
                // The field is cleared before the call, which stops the recursion when the
                // namespace, through SetName, points back at this name.
                _wsdXmlNamespace = null;
                wsdXmlNamespace.Dispose();
            }
            if (_pLocalName != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_pLocalName);
                _pLocalName = IntPtr.Zero;
            }
        }
    }
}
