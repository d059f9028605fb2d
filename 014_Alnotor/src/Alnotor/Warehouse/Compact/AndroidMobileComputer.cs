using Android.OS;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The base of the Android drivers (in no part; written from its callers: 006's DefaultMobileComputer, which
    /// adds nothing to it, 014's, 025's and 054's drivers). An Android terminal with no scanner API of its own: the
    /// scanner and keys of MobileComputer, and the maker and model that Android reports (Build); the model and code
    /// is the hardware model and the serial, which Android 10 and later keep from applications
    /// ("#DEFAULTSERIALNEEDED#", as the drivers write it).
    /// </summary>
    public abstract class AndroidMobileComputer : MobileComputer
    {
        protected AndroidMobileComputer()
        {
        }

        protected override string GetManufacturer()
        {
            return Build.Manufacturer;
        }

        protected override string GetHardwareModel()
        {
            return Build.Model;
        }

        public override string GetDeviceCode()
        {
            return (int)Build.VERSION.SdkInt < 29 ? Build.GetSerial() : "#DEFAULTSERIALNEEDED#";
        }

        protected override string GetModelAndCode()
        {
            return GetHardwareModel() + "-" + GetDeviceCode();
        }
    }
}
