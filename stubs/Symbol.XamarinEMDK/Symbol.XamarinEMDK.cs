// Stand-in for the Zebra EMDK for Xamarin (the binding of the device's EMDK service, not in the repo): the manager and
// its listener, which 014's EMDKListener and EmdkXScannerBase (Compact/Core/Zebra) implement. The EMDK service is played
// here: GetEMDKManager opens a manager at once (the listener's OnOpened), which hands out the barcode feature
// (Symbol.XamarinEMDK.Barcode, one built-in imager) and a profile manager that takes every profile.
using System.Collections.Generic;
using Android.Content;

namespace Symbol.XamarinEMDK
{
    public sealed class EMDKManager : Java.Lang.Object
    {
        public interface IEMDKListener
        {
            void OnOpened(EMDKManager p0);
            void OnClosed();
        }

        public sealed class FEATURE_TYPE : Java.Lang.Enum
        {
            FEATURE_TYPE() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
            public static FEATURE_TYPE Barcode { get; } = new FEATURE_TYPE();
            public static FEATURE_TYPE Profile { get; } = new FEATURE_TYPE();
        }

        readonly Dictionary<FEATURE_TYPE, Java.Lang.Object> features = new Dictionary<FEATURE_TYPE, Java.Lang.Object>();

        public static EMDKResults GetEMDKManager(Context context, IEMDKListener listener)
        {
            listener.OnOpened(new EMDKManager());
            return new EMDKResults(EMDKResults.STATUS_CODE.Success);
        }

        public Java.Lang.Object GetInstance(FEATURE_TYPE feature)
        {
            if (!features.TryGetValue(feature, out Java.Lang.Object instance))
            {
                features[feature] = instance = feature == FEATURE_TYPE.Barcode ? new Barcode.BarcodeManager() : (Java.Lang.Object)new ProfileManager();
            }
            return instance;
        }

        public void Release(FEATURE_TYPE feature) => features.Remove(feature);

        // every feature (013's TC8000 scanner, when the service closes)
        public void Release() => features.Clear();
    }

    public class EMDKResults : Java.Lang.Object
    {
        public sealed class STATUS_CODE : Java.Lang.Enum
        {
            STATUS_CODE() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
            public static STATUS_CODE Success { get; } = new STATUS_CODE();
        }

        public EMDKResults(STATUS_CODE statusCode) { StatusCode = statusCode; }

        public STATUS_CODE StatusCode { get; }

        public string StatusString => StatusCode == STATUS_CODE.Success ? "SUCCESS" : "FAILURE";
    }

    public class ProfileManager : Java.Lang.Object
    {
        public sealed class PROFILE_FLAG : Java.Lang.Enum
        {
            PROFILE_FLAG() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }
            public static PROFILE_FLAG Set { get; } = new PROFILE_FLAG();
        }

        public EMDKResults ProcessProfile(string profileName, PROFILE_FLAG flag, string[] extraData) => new EMDKResults(EMDKResults.STATUS_CODE.Success);

    }
}
