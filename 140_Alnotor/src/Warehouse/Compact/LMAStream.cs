using System;
using System.IO;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// A stream over a block of native memory, the form IPointer.ToStream gives its memory in. Written from that
	/// interface, the one place that names it.
	/// </summary>
	public unsafe class LMAStream : UnmanagedMemoryStream
	{
		public LMAStream(IntPtr pointer, long length)
			: base((byte*)pointer.ToPointer(), length, length, FileAccess.ReadWrite)
		{
		}
	}
}
