using System.Runtime.InteropServices;

// Types of the RFID server's objects that their users name and no part holds, written from those users.
namespace MelleVia.Server
{
    /// <summary>What happened to a tagged object (Extensions gives each its description and colour).</summary>
    public enum RfidObjectEventCode
    {
        Register,
        SeenSold,
        SeenNotSold,
        Return,
        Sell
    }

    /// <summary>COM collection of object infos, as IRfidObjectEventCollection is for events.</summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("5B0C1D2E-7A43-4F6B-9E21-3C8D4A6F1B70")]
    public interface IRfidObjectInfoCollection
    {
        [DispId(100)]
        int IndexOf(RfidObjectInfo item);
        [DispId(102)]
        void Insert(int index, RfidObjectInfo item);
        [DispId(103)]
        void RemoveAt(int index);
        RfidObjectInfo this[int index] { get; }
        [DispId(104)]
        void Add(RfidObjectInfo item);
        [DispId(105)]
        void Clear();
        [DispId(106)]
        bool Contains(RfidObjectInfo item);
        [DispId(107)]
        void CopyTo(RfidObjectInfo[] array, int arrayIndex);
        [DispId(108)]
        int Count { get; }
        [DispId(109)]
        bool Remove(RfidObjectInfo item);
    }

    /// <summary>One antenna of a mode's antenna settings: its number, whether it is used and its power.</summary>
    public class RfidServerAntennaParamsNode
    {
        public int Number { get; set; }
        public bool Use { get; set; }
        public int Power { get; set; }
    }
}
