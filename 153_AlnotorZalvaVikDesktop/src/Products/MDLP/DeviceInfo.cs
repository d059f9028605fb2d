namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    /// <summary>
    /// A device of the MDLP cloud connection (IConnector's device lists). Written from its callers.
    /// </summary>
    public class DeviceInfo
    {
        public string DeviceId { get; set; }
        public bool IsNew { get; set; }

        public override string ToString()
        {
            return DeviceId;
        }
    }
}
