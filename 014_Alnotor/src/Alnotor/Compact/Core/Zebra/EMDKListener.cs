using Symbol.XamarinEMDK;

namespace Alnotor.Compact.Core.Zebra
{
    /// <summary>
    ///     Обертка API
    ///     Делегат на подключение к сервису EMDK
    /// </summary>
    public class EMDKListener : Java.Lang.Object, EMDKManager.IEMDKListener
    {
        /// <summary>
        /// Receives the EMDK callbacks on the Java side and passes them on to a C# listener.
        /// </summary>
        private readonly ISharpEMDKListener _emdkListener;

        public EMDKListener(ISharpEMDKListener emdkListener)
        {
            // Must be non-null; both callbacks call it without a check.
            _emdkListener = emdkListener;
        }

        /// <summary>
        ///     Событие закрытия сервера
        /// </summary>
        public void OnClosed()
        {
            _emdkListener.OnClosed();
        }

        /// <summary>
        ///     Событие открытия сервера
        /// </summary>
        /// <param name="emdkManager"></param>
        public void OnOpened(EMDKManager emdkManager)
        {
            _emdkListener.OnOpened(emdkManager);
        }
    }
}
