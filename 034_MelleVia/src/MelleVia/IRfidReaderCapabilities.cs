using System.Runtime.InteropServices;

namespace MelleVia
{
    /// <summary>
    /// Описание материалов, содержащих информацию о возможностях RFID-ридера.
    /// </summary>
    [Guid("C120675B-CCA5-467c-9917-1ECB62C1FE5B")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidReaderCapabilities
    {
        /// <summary>
        /// The only capability exposed is the list of antennas.
        /// </summary>
        [DispId(100)]
        RfidAntennaInfoCollection Antennas
        {
            get;
        }
    }
}
