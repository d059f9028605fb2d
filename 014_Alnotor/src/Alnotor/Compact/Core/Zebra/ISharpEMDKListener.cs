using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    /// <summary>
    /// The C# side of the EMDK service's callbacks, which EMDKListener passes on (in no part; written from EMDKListener).
    /// </summary>
    public interface ISharpEMDKListener
    {
        void OnClosed();

        void OnOpened(EMDKManager emdkManager);
    }
}
