using System.Runtime.InteropServices;

namespace MelleVia.ManagedCOMDriver1C
{
    /// <summary>
    /// The 1C equipment interface of an RFID reader driver (revision 1.6), as 1C calls it through the add-in.
    /// </summary>
    public interface IRfidDriver1CImpl
    {
        bool Open([MarshalAs(UnmanagedType.BStr)] ref string DeviceID);
        bool Close([MarshalAs(UnmanagedType.BStr)] string DeviceID);
        bool DeviceTest([MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string DemoModeIsActivated);
        bool DoAdditionalAction([MarshalAs(UnmanagedType.BStr)] string ActionName);
        bool GetAdditionalActions([MarshalAs(UnmanagedType.BStr)] ref string TableActions);
        bool GetDescription([MarshalAs(UnmanagedType.BStr)] ref string Name, [MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string EquipmentType, ref int InterfaceRevision, ref bool IntegrationLibrary, ref bool MainDriverInstalled, [MarshalAs(UnmanagedType.BStr)] ref string GetDownloadURL);
        int GetLastError([MarshalAs(UnmanagedType.BStr)] ref string ErrorDescription);
        bool GetParameters([MarshalAs(UnmanagedType.BStr)] ref string TableParameters);
        string GetVersion();
        bool SetParameter([MarshalAs(UnmanagedType.BStr)] string Name, object Value);
        void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection);
        bool OpenSessionRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID);
        bool CloseSessionRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID);
        bool GetDataTagsRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID, [MarshalAs(UnmanagedType.BStr)] string PackageID, [MarshalAs(UnmanagedType.BStr)] ref string TagsTable);
        bool SaveDataTagRFID([MarshalAs(UnmanagedType.BStr)] string DeviceID, [MarshalAs(UnmanagedType.BStr)] ref string TID, [MarshalAs(UnmanagedType.BStr)] ref string EPC, [MarshalAs(UnmanagedType.BStr)] string Data, int MemoryBank, int Timeout);
    }
}
