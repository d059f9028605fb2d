/*
 * Wraps one pointer-sized handle in a value type that is copied on assignment.
 */
using System;

namespace MelleVia
{
    internal struct RFIDDeviceActivateParam
    {
		public IntPtr DeviceHandle;
    }
}
