// Stand-in for the Zebra EMDK for Xamarin (the binding of the device's EMDK service, not in the repo): the manager and
// its listener, which 014's EMDKListener (Compact/Core/Zebra) implements. No EMDK service runs here.
namespace Symbol.XamarinEMDK
{
    public sealed class EMDKManager : Java.Lang.Object
    {
        public interface IEMDKListener : Android.Runtime.IJavaObject
        {
            void OnOpened(EMDKManager p0);
            void OnClosed();
        }
    }
}
