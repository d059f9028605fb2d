/*
 * Mirrors the native property key and property value layouts so they can cross the COM boundary by
 * value, and turns a property value into a managed object. Data reads the value's raw bytes and
 * yields a string, ulong, Guid, list of strings or null, depending on the vt tag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct PROPERTYKEY
    {
        public const uint PID_FIRST_USABLE = 2;
        /// <summary>
        /// Kept as a 16-byte inline array so the struct matches the native GUID layout; the Guid
        /// property converts on every access, so a default-constructed key throws from its getter
        /// because the array is null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        byte[] _guid;
        uint _pid;

        public Guid Guid
        {
            get { return new Guid(_guid); }
            set { _guid = value.ToByteArray(); }
        }
        public uint Pid { get { return _pid; } set { _pid = value; } }

        public PROPERTYKEY(Guid guid, uint pid)
        {
            _guid = guid.ToByteArray();
            _pid = pid;
        }      
    }
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct PROPVARIANT
    {
        public ushort vt;
        ushort _reserved1;
        ushort _reserved2;
        ushort _reserved3;
        IntPtr _p1;
        Int32 _p2;
        public object Data
        {
            get
            {
                // Boxes a copy of this struct and pins it, so bytes can be read by address; the
                // finally block frees the handle on every path.
                GCHandle handle = GCHandle.Alloc(this, GCHandleType.Pinned);
                try
                {
                    IntPtr p = handle.AddrOfPinnedObject();
                    if ((vt & (ushort)VarEnum.VT_VECTOR) == (ushort)VarEnum.VT_VECTOR) //array
                    {
                        // Skips vt and the three reserved ushorts (4 × 2 = 8 bytes) to reach the
                        // element count, then the element-array pointer is read at byte 12.
                        p = new IntPtr(p.ToInt64() + 8);//8=offset for array size 
                        int size = Marshal.ReadInt32(p); //getting the size of array
                        p = new IntPtr(p.ToInt64() + 4);//4=offset for reading first element
                        List<string> strList = new List<string>();
                        IntPtr elems = Marshal.ReadIntPtr(p);
                        for (int i = 0; i < size; i++)
                        {
                            // Only string vectors fill the list; a vector of any other type still
                            // loops over the count but returns an empty list.
                            if ((vt & (ushort)VarEnum.VT_LPWSTR) == (ushort)VarEnum.VT_LPWSTR)
                            {
                                IntPtr strPtr = Marshal.ReadIntPtr(elems, i * IntPtr.Size);
                                strList.Add(Marshal.PtrToStringUni(strPtr));
                            }
                        }
                        return strList;
                    }
                    else
                    {
                        switch ((VarEnum)vt)
                        {
                            case VarEnum.VT_UI8:
                                return (ulong)_p1.ToInt64();
                            case VarEnum.VT_LPWSTR:
                                return Marshal.PtrToStringUni(_p1);
                            case VarEnum.VT_CLSID:
                                byte[] b = new byte[16];
                                Marshal.Copy(_p1, b, 0, b.Length);
                                return new Guid(b);
                            default:
                                return null;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception raised while reading yields null, the same result as an
                    // unsupported vt.
                    return null;
                }
                finally
                {
                    handle.Free();
                }
            }
        }

    }
}
