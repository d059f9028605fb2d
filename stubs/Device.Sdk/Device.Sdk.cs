// Stand-in for Point Mobile's Android device SDK as bound for Xamarin (Device.Sdk's ScanManager and Information,
// Device.Common's DecodeResult; the vendor's Java library, not in the repo): the members 025's Point Mobile driver calls.
// The scan engine keeps its settings as set (decode, trigger, result prefixes and type, each symbology's switch and local
// properties) and is an imager (2D). The engine's read is played by ScanManager.Decode(data, symType, symName): a label
// under the beam while decoding and the trigger are enabled and its symbology is on; the result is kept for
// ADecodeGetResult and announced by the SDK's broadcast, device.common.USERMSG.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Device.Common
{
    public class DecodeResult : Java.Lang.Object
    {
        string data;

        public string SymName { get; set; }
        public int SymType { get; set; }

        public DecodeResult Recycle()
        {
            data = null;
            SymName = null;
            SymType = 0;
            return this;
        }

        internal void Set(string data, int symType, string symName)
        {
            this.data = data;
            SymType = symType;
            SymName = symName;
        }

        public override string ToString() => data;
    }
}

namespace Device.Sdk
{
    using Device.Common;

    public class ScanManager : Java.Lang.Object
    {
        int decodeEnable, resultSymIdEnable, resultAimIdEnable, resultType, triggerEnable;
        readonly Dictionary<int, int> symbologyEnabled = new Dictionary<int, int>();
        readonly Dictionary<(int, int), int> localProperties = new Dictionary<(int, int), int>();
        string data, symName;
        int symType;

        public int ADecodeGetDecodeEnable() => decodeEnable;
        public void ADecodeSetDecodeEnable(int enable) => decodeEnable = enable;
        public int ADecodeGetResultSymIdEnable() => resultSymIdEnable;
        public void ADecodeSetResultSymIdEnable(int enable) => resultSymIdEnable = enable;
        public int ADecodeGetResultAimIdEnable() => resultAimIdEnable;
        public void ADecodeSetResultAimIdEnable(int enable) => resultAimIdEnable = enable;
        public int ADecodeGetResultType() => resultType;
        public void ADecodeSetResultType(int type) => resultType = type;
        public int ADecodeGetTriggerEnable() => triggerEnable;
        public void ADecodeSetTriggerEnable(int enable) => triggerEnable = enable;
        public int ADecodeGetSupport2D() => 1;
        public int ADecodeSymGetEnable(int symId) => symbologyEnabled.TryGetValue(symId, out var enable) ? enable : 1;
        public void ADecodeSymSetEnable(int symId, int enable) => symbologyEnabled[symId] = enable;
        public void ADecodeSymSetLocalPropEnable(int symId, int property, int enable) => localProperties[(symId, property)] = enable;
        public void ADecodeGetResult(DecodeResult result) => result.Set(data, symType, symName);

        /// <summary>A label under the beam: decoded and announced while decoding and the trigger are enabled and its symbology is on.</summary>
        public bool Decode(string data, int symType, string symName)
        {
            if (decodeEnable == 0 || triggerEnable == 0 || ADecodeSymGetEnable(symType) == 0) return false;
            this.data = data;
            this.symType = symType;
            this.symName = symName;
            Application.Context.SendBroadcast(new Intent("device.common.USERMSG"));
            return true;
        }
    }

    public class Information : Java.Lang.Object
    {
        /// <summary>The terminal's serial number, which the stand-in reads from Android's Build.</summary>
        public string SerialNumber => Android.OS.Build.Serial;
    }
}
