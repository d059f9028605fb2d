/*
 * Allocates a four-pointer unmanaged block that describes one service. Slot 1 holds an optional
 * name list, slot 2 holds the service identifier as a UTF-16 string, and slots 0 and 3 are written
 * as zero. Dispose frees the identifier string and disposes the name list, which this object owns
 * once it is passed in.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSD_SERVICE_METADATA: WSD_BASE
    {
        WSD_NAME_LIST _wsdNameList;
        IntPtr _pServiceId = IntPtr.Zero;
        /// <summary>
        /// 32 bytes on 64-bit, 16 on 32-bit.
        /// </summary>
        static int _nSize = IntPtr.Size * 4;
        public WSD_SERVICE_METADATA(string strServiceId, WSD_NAME_LIST wsdNameList = null)
        {
            _wsdNameList = wsdNameList;
            _pServiceId = Marshal.StringToHGlobalUni(strServiceId);
            Structure = Marshal.AllocHGlobal(WSD_SERVICE_METADATA._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, IntPtr.Zero);
            // With no name list, the slot gets a zero pointer instead of reading Structure from
            // null.
            if (wsdNameList == null)
                Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, IntPtr.Zero);
            else
                Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, wsdNameList.Structure);
            Marshal.WriteIntPtr(Structure, 2 * IntPtr.Size, _pServiceId);
            Marshal.WriteIntPtr(Structure, 3 * IntPtr.Size, IntPtr.Zero);
        }

        ~WSD_SERVICE_METADATA()
        {
            Dispose();
        }
        public override void Dispose()
        {
            base.Dispose();
            if (_wsdNameList != null)
            {
                _wsdNameList.Dispose();
                _wsdNameList = null;
            }
            if (_pServiceId != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_pServiceId);
                _pServiceId = IntPtr.Zero;
            }
        }
    }
}
