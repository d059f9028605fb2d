/*
 * Wraps an unmanaged memory block from Marshal.AllocHGlobal in a SafeHandle, so FreeHGlobal runs
 * when the handle is released. It can be built from an existing pointer, as empty, from a byte
 * size, or from a byte array that is copied in. Implicit conversions go to and from IntPtr and out
 * to a byte array whose size LocalSize reports.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace System.Runtime.InteropServices
{
	public class HGlobalSafeHandle : SafeHandle
	{
		[DllImport("kernel32", SetLastError = true)]
		static extern uint LocalSize(IntPtr hMem);


		public HGlobalSafeHandle(IntPtr ptr) : base(ptr, true)
		{

		}

		public HGlobalSafeHandle() : base(IntPtr.Zero, true)
		{

		}

		public HGlobalSafeHandle(int size) : base(Marshal.AllocHGlobal(size), true)
		{

		}

		public HGlobalSafeHandle(byte[] buffer) : this(buffer.Length)
		{
			Marshal.Copy(buffer, 0, this.handle, buffer.Length);
		}

		public static implicit operator HGlobalSafeHandle(IntPtr ptr)
		{
			return new HGlobalSafeHandle(ptr);
		}
		public static implicit operator IntPtr(HGlobalSafeHandle h)
		{
			return h.handle;
		}
		public uint Length
		{
			get { return LocalSize(this.handle); }
			// Setting Length reallocates the block to the new size and stores the returned pointer
			// through SetHandle.
			set { this.SetHandle(Marshal.ReAllocHGlobal(this.handle, new IntPtr(value))); }
		}
		public static implicit operator byte[](HGlobalSafeHandle h)
		{
			uint len = h.Length;
			byte[] arr = new byte[len];
			Marshal.Copy(h.handle, arr, 0, (int)len);
			return arr;
		}
        protected override bool ReleaseHandle()
		{
			Marshal.FreeHGlobal(this.handle);
			return true;
		}
		public override bool IsInvalid
		{
			get
			{
				// A zero pointer, as the parameterless constructor leaves, counts as invalid, so
				// ReleaseHandle is not run for it.
				return this.handle == IntPtr.Zero;
			}
		}
		public override string ToString()
		{
			string s;
			try
			{
				// Reads the memory as a null-terminated platform-default string; any exception
				// gives an empty string.
				s = Marshal.PtrToStringAuto(this.handle);
			}
			catch
			{
				s = string.Empty;
			}
			return s;
		}
	}
}
