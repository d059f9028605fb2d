// Stand-in for Zebra's device identifiers wrapper (Com.Zebra.Deviceidentifierswrapper, the vendor's Android library as
// bound for Xamarin; not in the repo): it asks the device's identifiers service for the serial number and answers
// through the callbacks. No Zebra device stands behind it here, so the request ends in the error callback.
namespace Com.Zebra.Deviceidentifierswrapper
{
    public interface IDIResultCallbacks : Android.Runtime.IJavaObject
    {
        void OnDebugStatus(string p0);
        void OnError(string p0);
        void OnSuccess(string p0);
    }

    public class DIHelper : Java.Lang.Object
    {
        public static void GetSerialNumber(Android.Content.Context context, IDIResultCallbacks callbackInterface)
        {
            callbackInterface.OnError("The device identifiers service is not available");
        }
    }
}
