/*
 * Defines a callback interface whose single method takes no arguments and returns nothing.
 */
using Alnotor.Compact.Core;

namespace Alnotor.Compact.Core.IxvenorV5100
{
    public interface DeviceCallback
    {
        void onScannerReady();
    }
}
