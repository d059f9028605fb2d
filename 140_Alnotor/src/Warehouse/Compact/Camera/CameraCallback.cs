/*
 * Stores a completion callback and a device in protected fields for derived Java-object callback
 * classes to use.
 */
namespace Alnotor.Warehouse.Compact.Camera
{
    internal class CameraCallback : Java.Lang.Object
    {
        protected OnCompleteCallback _onComplete;
        protected Device _device;

        public CameraCallback(OnCompleteCallback onComplete, Device device)
        {
            _onComplete = onComplete;
            _device = device;
        }
    }
}
