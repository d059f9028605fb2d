/*
 * S40C variant of the S40 computer. It reports manufacturer MERTECHMOVFAST and model S40C, and
 * builds its identifier from the SDK serial alone. There is no _axiType switch and no firmware
 * message, unlike the base class.
 */
using System;
using Android.Content;
using Alnotor.Compact.Hardware.MertechMovfast.S40;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.MertechMovfast.S40C
{
    public class MertechMovfastS40CMobileComputer : MertechMovfastS40MobileComputer
    {
        private readonly Context _context;

        public MertechMovfastS40CMobileComputer(Context context) : base(context)
        {
            _context = context;
            Log.LogCat("MertechMovfastS40CMobileComputer init", "MertechIntegration", Log.LogType.Debug);
        }

        protected override string GetManufacturer()
        {
            return "MERTECHMOVFAST";
        }

        protected override string GetHardwareModel()
        {
            return "S40C";
        }

        protected override string GetModelAndCode()
        {
            var serialNumber = GetDeviceSerialNumber();
            // Example: a serial read as X gives S40C-X, while a null or empty result gives
            // S40C-ERRORID.
            return GetHardwareModel() + "-" + (string.IsNullOrEmpty(serialNumber) ? "ERRORID" : serialNumber);
        }

        private string GetDeviceSerialNumber()
        {
            try
            {
                var instance = Com.Xcheng.Pandora.Pdaosservice.XCDeviceConfigManager.GetInstance(_context);
                // Checks before sleeping, so a serial that is already available returns at once.
                // With no serial there are five checks and five one-second sleeps, about five
                // seconds in all.
                for (short index = 0; index < 5; index++)
                {
                    if (instance != null && !string.IsNullOrEmpty(instance.SN))
                    {
                        return instance.SN;
                    }

                    System.Threading.Thread.Sleep(1000);
                }
            }
            catch (Exception exception)
            {
                // Failures from the SDK are only logged and become a null return, which the caller
                // turns into ERRORID.
                Log.Write(exception);
            }

            return null;
        }
    }
}
