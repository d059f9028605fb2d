// Stand-in for the vendor's RFID service library com.talvavel (its .aar, not in the repo) as bound for Xamarin:
// the Com.Talvavel.Rfid value classes and the abstract IRfidServiceInterface.Stub whose invoker 167 holds.
// No Java VM or RFID service runs here: the classes hold no Java value.
using System;
using Android.Runtime;

namespace Com.Talvavel.Rfid
{
    [Register("com/talvavel/rfid/AllGen2Settings", DoNotGenerateAcw = true)]
    public class AllGen2Settings : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/AllQValue", DoNotGenerateAcw = true)]
    public class AllQValue : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/AllRFLink", DoNotGenerateAcw = true)]
    public class AllRFLink : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/AuthenticateIncRepLen", DoNotGenerateAcw = true)]
    public class AuthenticateIncRepLen : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/AuthenticateSenRep", DoNotGenerateAcw = true)]
    public class AuthenticateSenRep : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/ContinuousInventoryTime", DoNotGenerateAcw = true)]
    public class ContinuousInventoryTime : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/DeviceInfo", DoNotGenerateAcw = true)]
    public class DeviceInfo : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/DeviceResponse", DoNotGenerateAcw = true)]
    public class DeviceResponse : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/DeviceVoltageInfo", DoNotGenerateAcw = true)]
    public class DeviceVoltageInfo : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/EPCEncodingScheme", DoNotGenerateAcw = true)]
    public class EPCEncodingScheme : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/Gen2Settings", DoNotGenerateAcw = true)]
    public class Gen2Settings : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/InventoryType", DoNotGenerateAcw = true)]
    public class InventoryType : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/JapanChannel", DoNotGenerateAcw = true)]
    public class JapanChannel : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/LockTarget", DoNotGenerateAcw = true)]
    public class LockTarget : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/ModuleTemperature", DoNotGenerateAcw = true)]
    public class ModuleTemperature : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/NotificationParams", DoNotGenerateAcw = true)]
    public class NotificationParams : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/PowerMode", DoNotGenerateAcw = true)]
    public class PowerMode : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/QValue", DoNotGenerateAcw = true)]
    public class QValue : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/RFIDMemoryBank", DoNotGenerateAcw = true)]
    public class RFIDMemoryBank : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/RFIDMode", DoNotGenerateAcw = true)]
    public class RFIDMode : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/RFLink", DoNotGenerateAcw = true)]
    public class RFLink : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/RfidEpcFilter", DoNotGenerateAcw = true)]
    public class RfidEpcFilter : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/RfidOutputConfiguration", DoNotGenerateAcw = true)]
    public class RfidOutputConfiguration : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/ScanMode", DoNotGenerateAcw = true)]
    public class ScanMode : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/UntraceableRange", DoNotGenerateAcw = true)]
    public class UntraceableRange : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/UntraceableTID", DoNotGenerateAcw = true)]
    public class UntraceableTID : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/UntraceableU", DoNotGenerateAcw = true)]
    public class UntraceableU : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/UntraceableUser", DoNotGenerateAcw = true)]
    public class UntraceableUser : Java.Lang.Object
    {
    }

    [Register("com/talvavel/rfid/WorkMode", DoNotGenerateAcw = true)]
    public class WorkMode : Java.Lang.Object
    {
    }
}

namespace Com.Talvavel.Rfidbaseclass
{
    [Register("com/talvavel/rfidbaseclass/IRfidServiceInterface$Stub", DoNotGenerateAcw = true)]
    public abstract class RfidServiceInterfaceStub : Android.OS.Binder
    {
        protected RfidServiceInterfaceStub(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract bool ConnectionStatus { get; }
        public abstract global::Com.Talvavel.Rfid.DeviceInfo DeviceInfo { get; }
        public abstract int DevicePowerSavingState { get; }
        public abstract string LastError { get; }
        public abstract global::Com.Talvavel.Rfid.PowerMode PowerMode { get; }
        public abstract global::Com.Talvavel.Rfid.QValue QValue { get; }
        public abstract global::Com.Talvavel.Rfid.RFIDMode RFIDMode { get; }
        public abstract int RFIDSwitchStatus { get; }
        public abstract int RFIDSwitchStatus_EX { get; }
        public abstract global::Com.Talvavel.Rfid.RFLink RFLink { get; }
        public abstract global::Com.Talvavel.Rfid.ScanMode ScanMode { get; }
        public abstract global::Com.Talvavel.Rfid.RFIDMemoryBank SelectedMemoryBank { get; }
        public abstract string ServiceVersion { get; }
        public abstract int TxPower { get; }
        public abstract global::Com.Talvavel.Rfid.WorkMode WorkMode { get; }
        public abstract bool DetectRfidReady();
        public abstract int DeviceTriggerStatus();
        public abstract int EnableDeviceTrigger(bool p0);
        public abstract int FirmwareUpdate(string p0);
        public abstract int GetAllGen2(global::Com.Talvavel.Rfid.AllGen2Settings p0);
        public abstract int GetAllQValue(global::Com.Talvavel.Rfid.AllQValue p0);
        public abstract int GetAllRFLink(global::Com.Talvavel.Rfid.AllRFLink p0);
        public abstract int GetBatteryLifePercent(global::Com.Talvavel.Rfid.DeviceVoltageInfo p0);
        public abstract int GetContinuousInventoryTime(global::Com.Talvavel.Rfid.ContinuousInventoryTime p0);
        public abstract int GetDataOutputSettings(global::Com.Talvavel.Rfid.RfidOutputConfiguration p0);
        public abstract int GetExcludedEPCFilter(global::Com.Talvavel.Rfid.RfidEpcFilter p0);
        public abstract int GetGen2(global::Com.Talvavel.Rfid.Gen2Settings p0);
        public abstract int GetIncludedEPCFilter(global::Com.Talvavel.Rfid.RfidEpcFilter p0);
        public abstract int GetJapanChannel(global::Com.Talvavel.Rfid.JapanChannel p0);
        public abstract int GetModuleTemperature(global::Com.Talvavel.Rfid.ModuleTemperature p0);
        public abstract int GetNotification(global::Com.Talvavel.Rfid.NotificationParams p0);
        public abstract int GetRecognizedEPCEncoding(global::Com.Talvavel.Rfid.EPCEncodingScheme p0);
        public abstract void KeepDeviceAlive();
        public abstract int LoadFactoryDefaultSettings();
        public abstract int LoadUserSettings();
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectAuthenticateTag(byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, byte[] p3, global::Com.Talvavel.Rfid.AuthenticateSenRep p4, global::Com.Talvavel.Rfid.AuthenticateIncRepLen p5, byte[] p6, int p7);
        public abstract int RFIDDirectCancelInventoryRound();
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectKillTag(byte[] p0, byte[] p1);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectLockTag(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectPermanentLockTag(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2);
        public abstract int RFIDDirectReadTagByEPC(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, int p5);
        public abstract int RFIDDirectReadTagByTID(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, int p5);
        public abstract int RFIDDirectStartInventoryRound(global::Com.Talvavel.Rfid.InventoryType p0, int p1);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectUnlockTag(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectUntraceableTag(byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, byte[] p3, global::Com.Talvavel.Rfid.UntraceableU p4, int p5, global::Com.Talvavel.Rfid.UntraceableTID p6, global::Com.Talvavel.Rfid.UntraceableUser p7, global::Com.Talvavel.Rfid.UntraceableRange p8, int p9);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectWriteTagByEPC(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, byte[] p5);
        public abstract global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectWriteTagByTID(byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, byte[] p5);
        public abstract int RFIDReadTagMassive(byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, int p3);
        public abstract int RFIDWriteTagMassive(byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, byte[] p2, int p3, int p4);
        public abstract int ResetToDefault();
        public abstract int SaveUserSettings();
        public abstract int SelectMemoryBank(global::Com.Talvavel.Rfid.RFIDMemoryBank p0);
        public abstract int SetAllGen2(global::Com.Talvavel.Rfid.AllGen2Settings p0);
        public abstract int SetAllQValue(global::Com.Talvavel.Rfid.AllQValue p0);
        public abstract int SetAllRFLink(global::Com.Talvavel.Rfid.AllRFLink p0);
        public abstract int SetContinuousInventoryTime(global::Com.Talvavel.Rfid.ContinuousInventoryTime p0);
        public abstract int SetDataOutputSettings(global::Com.Talvavel.Rfid.RfidOutputConfiguration p0);
        public abstract int SetDevicePowerSavingState(int p0);
        public abstract int SetExcludedEPCFilter(global::Com.Talvavel.Rfid.RfidEpcFilter p0);
        public abstract int SetGen2(global::Com.Talvavel.Rfid.Gen2Settings p0);
        public abstract int SetIncludedEPCFilter(global::Com.Talvavel.Rfid.RfidEpcFilter p0);
        public abstract int SetJapanChannel(global::Com.Talvavel.Rfid.JapanChannel p0);
        public abstract int SetNotification(global::Com.Talvavel.Rfid.NotificationParams p0);
        public abstract int SetPowerMode(global::Com.Talvavel.Rfid.PowerMode p0);
        public abstract int SetQValue(global::Com.Talvavel.Rfid.QValue p0);
        public abstract int SetRFIDMode(global::Com.Talvavel.Rfid.RFIDMode p0);
        public abstract int SetRFIDSwitchStatus(bool p0);
        public abstract int SetRFIDSwitchStatus_EX(int p0);
        public abstract int SetRFLink(global::Com.Talvavel.Rfid.RFLink p0);
        public abstract int SetRecognizedEPCEncoding(global::Com.Talvavel.Rfid.EPCEncodingScheme p0);
        public abstract int SetScanMode(global::Com.Talvavel.Rfid.ScanMode p0);
        public abstract int SetTxPower(int p0);
        public abstract int SetWorkMode(global::Com.Talvavel.Rfid.WorkMode p0);
        public abstract int ShutdownDevice();
        public abstract int SoftScanTrigger(bool p0);
    }
}
