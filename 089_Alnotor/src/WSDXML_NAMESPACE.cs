/*
 * Lays out an unmanaged block for a namespace: the URI and preferred prefix as UTF-16 strings, a
 * pointer to one name, then two 16-bit fields. SetName links a WSDXML_NAME and sets the first
 * 16-bit field to 1. Dispose disposes that name and frees both strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSDXML_NAMESPACE: WSD_BASE
    {
        WSDXML_NAME _wsdName;
        IntPtr _pUri = IntPtr.Zero;
        IntPtr _pPrefferedPrefix = IntPtr.Zero;
        /// <summary>
        /// Three pointers plus two 16-bit fields take 28 bytes on 64-bit (24 + 2 + 2) and 16 bytes
        /// on 32-bit.
        /// </summary>
        static int _nSize = IntPtr.Size * 3 + 2 + 2;
        public WSDXML_NAMESPACE(string strUri, string strPrefferedPrefix)
        {
            _pUri = Marshal.StringToHGlobalUni(strUri);
            _pPrefferedPrefix = Marshal.StringToHGlobalUni(strPrefferedPrefix);
            Structure = Marshal.AllocHGlobal(WSDXML_NAMESPACE._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, _pUri);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, _pPrefferedPrefix);
            Marshal.WriteIntPtr(Structure, 2 * IntPtr.Size, IntPtr.Zero);
            Marshal.WriteInt16(Structure, 3 * IntPtr.Size, 0);
            Marshal.WriteInt16(Structure, 3 * IntPtr.Size + 2, 0);
        }

        public void SetName(WSDXML_NAME wsdName)
        {
            _wsdName = wsdName;
            Marshal.WriteIntPtr(Structure, 2 * IntPtr.Size, wsdName.Structure);
            Marshal.WriteInt16(Structure, 3 * IntPtr.Size, 1);
        }

        ~WSDXML_NAMESPACE()
        {
            Dispose();
        }
        public override void Dispose()
        {
            base.Dispose();
            if (_wsdName != null)
            {
                // The field is nulled before the name is disposed. When that name's Dispose comes
                // back here for its namespace, this check is false and the mutual calls end.
                WSDXML_NAME wsdName = _wsdName;
                _wsdName = null;
                wsdName.Dispose();
            }
            if (_pUri != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_pUri);
                _pUri = IntPtr.Zero;
            }
            if (_pPrefferedPrefix != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_pPrefferedPrefix);
                _pPrefferedPrefix = IntPtr.Zero;
            }
        }
    }
}
