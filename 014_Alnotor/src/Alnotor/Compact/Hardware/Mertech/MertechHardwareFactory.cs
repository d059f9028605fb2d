/*
 * Recognises the supported devices from the lowercased Android build manufacturer and model and
 * builds the matching MobileComputer. Create first rejects anything IsMertechHardware does not
 * accept. It then picks P8 or P10 by exact manufacturer and model pairs, passing the RK3568_R key
 * processor to every branch except plain MODEL_ROCKCHIP_RK3288. That processor rewrites one scan
 * code into a key event that reports the group separator character and leaves all other events
 * untouched.
 */
using Android.Content;
using Android.Views;
using Alnotor.Compact.Hardware.Mertech;
using Alnotor.Warehouse.Compact;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Views.KeyEvent;

namespace Alnotor.Compact.Hardware.Mertech
{
    public static class MertechHardwareFactory
    {
        private const string MANUFACTURER_ROCKCHIP = "rockchip";
        private const string MANUFACTURER_UNKNOWN = "unknown";

        private const string MODEL_ROCKCHIP_RK3288 = "rk3288";
        private const string MODEL_ROCKCHIP_RK3568_R = "rk3568_r";
        private const string MODEL_ROCKCHIP_RK3288_Android10 = "rk3288_android10";
        private const string MODEL_ROCKCHIP_RK3568_R103WA_MIPI = "rk3568_r103wa_mipi";

        /// <summary>
        /// Accepted models for both allowed manufacturer strings; which manufacturer goes with
        /// which model is checked only later, in Create.
        /// </summary>
        private static readonly IEnumerable<string> _rockchipModels = new List<string>
        {
            MODEL_ROCKCHIP_RK3288,
            MODEL_ROCKCHIP_RK3568_R,
            MODEL_ROCKCHIP_RK3288_Android10,
            MODEL_ROCKCHIP_RK3568_R103WA_MIPI
        };

        /// <summary>
        /// Holds the same four models as _rockchipModels, so IsMertechPriceChecker gives the same
        /// answer as IsMertechHardware.
        /// </summary>
        private static readonly IEnumerable<string> _priceCheckerModels = new List<string>
        {
            MODEL_ROCKCHIP_RK3288,
            MODEL_ROCKCHIP_RK3568_R,
            MODEL_ROCKCHIP_RK3288_Android10,
            MODEL_ROCKCHIP_RK3568_R103WA_MIPI
        };

        public static MobileComputer Create(Context context)
        {
            if (!IsMertechHardware())
                throw new Exception("Current hardware is not Mertech");

            string manufacturer = Android.OS.Build.Manufacturer.ToLowerInvariant();
            string model = Android.OS.Build.Model.ToLowerInvariant();

            // Pairs that pass the hardware check but match no branch fall through to the exception
            // below, for example the rockchip manufacturer with the android10 model, or unknown
            // with plain MODEL_ROCKCHIP_RK3288.
            if (manufacturer == MANUFACTURER_ROCKCHIP)
            {
                if (model == MODEL_ROCKCHIP_RK3288)
                {
                    return new P8MobileComputer(context);
                }
                if (model == MODEL_ROCKCHIP_RK3568_R)
                {
                    return new P8MobileComputer(context, KeyEventProcessor_Rockchip_RK3568_R);
                }
                if (model == MODEL_ROCKCHIP_RK3568_R103WA_MIPI)
                {
                    return new MertechP10MobileComputer(KeyEventProcessor_Rockchip_RK3568_R);
                }
            }
            else if (manufacturer == MANUFACTURER_UNKNOWN && model == MODEL_ROCKCHIP_RK3288_Android10)
            {
                return new MertechP10MobileComputer(KeyEventProcessor_Rockchip_RK3568_R);
            }

            throw new Exception("Mertech hardware creation failed");
        }

        public static bool IsMertechHardware()
        {
            string manufacturer = Android.OS.Build.Manufacturer.ToLowerInvariant();
            string model = Android.OS.Build.Model.ToLowerInvariant();

            return (manufacturer == MANUFACTURER_ROCKCHIP || manufacturer == MANUFACTURER_UNKNOWN) && _rockchipModels.Contains(model);
        }

        public static bool IsMertechPriceChecker()
        {
            if (IsMertechHardware())
            {
                string model = Android.OS.Build.Model.ToLowerInvariant();

                return _priceCheckerModels.Contains(model);
            }

            return false;
        }

        private const int RK3568_R_GROUP_SEPARATOR_SCAN_CODE = 66;

        /// <summary>
        /// Both branches return a one-element list, so callers get exactly one event per input.
        /// Scan code 66 becomes a GroupSeparatorSymbolKeyEvent, and any other event is returned as
        /// it is.
        /// </summary>
        private static IEnumerable<KeyEvent> KeyEventProcessor_Rockchip_RK3568_R(KeyEvent keyEvent)
        {
            if (keyEvent.ScanCode == RK3568_R_GROUP_SEPARATOR_SCAN_CODE)
            {
                return new List<KeyEvent>
                {
                    new GroupSeparatorSymbolKeyEvent(keyEvent),
                };
            }

            return new List<KeyEvent> { keyEvent };
        }

        /// <summary>
        /// Copies timing, action, repeat count, meta state, device, scan code, flags and source
        /// from the original event, but sets the key code to Space and reports character 29, the
        /// ASCII group separator, through UnicodeChar.
        /// </summary>
        private class GroupSeparatorSymbolKeyEvent : KeyEvent
        {
            private const char GROUP_SEPARATOR_SYMBOL = (char)29;

            public GroupSeparatorSymbolKeyEvent(KeyEvent keyEvent) : base(keyEvent.DownTime, keyEvent.EventTime, keyEvent.Action, Keycode.Space, keyEvent.RepeatCount, keyEvent.MetaState, keyEvent.DeviceId, keyEvent.ScanCode, keyEvent.Flags, keyEvent.Source)
            {
            }

            public override int UnicodeChar => GROUP_SEPARATOR_SYMBOL;
        }
    }
}
