/*
 * Delegate that receives an unmanaged pointer to a frame on each call.
 */
using System;

namespace DirectShowNETCF.Imports
{
	public delegate void FrameCallback(IntPtr frame);
}
