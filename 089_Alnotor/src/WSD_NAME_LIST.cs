/*
 * Forms a singly linked chain of unmanaged two-pointer nodes. Slot 0 points at another list node
 * and slot 1 at a WSDXML_NAME block. The one-argument constructor ends the chain with a zero link,
 * and the two-argument one adds a node that links to an existing list. Dispose walks the chain,
 * disposing the linked nodes and their names.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSD_NAME_LIST: WSD_BASE
    {
        WSD_NAME_LIST _wsdNameList;
        WSDXML_NAME _wsdXmlName;
        static int _nSize = IntPtr.Size * 2;
        public WSD_NAME_LIST(WSD_NAME_LIST wsdNameList, WSDXML_NAME wsdXmlName)
        {
            _wsdNameList = wsdNameList;
            _wsdXmlName = wsdXmlName;
            Structure = Marshal.AllocHGlobal(WSD_NAME_LIST._nSize);
            // wsdNameList must be non-null. For a single name, use the one-argument constructor,
            // which writes zero here.
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, wsdNameList.Structure);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, wsdXmlName.Structure);
        }

        public WSD_NAME_LIST(WSDXML_NAME wsdXmlName)
        {
            _wsdXmlName = wsdXmlName;
            Structure = Marshal.AllocHGlobal(WSD_NAME_LIST._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, IntPtr.Zero);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, wsdXmlName.Structure);
        }

        ~WSD_NAME_LIST()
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
            if (_wsdXmlName != null)
            {
                _wsdXmlName.Dispose();
                _wsdXmlName = null;
            }
        }
    }
}
