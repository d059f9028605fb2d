using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    /// <summary>
    /// Сообщает, изменился ли статус RfidReader
    /// </summary>
    [Guid("ACB080BA-D5DB-4273-AAE8-FB313D399E6F")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidReaderStatusEvents
    {
        /// <summary>
        /// Сообщает об изменении статуса RfidReader
        /// </summary>
        /// <param name="readerUrl">Адрес изменившегося RfidReader.</param>
        [DispId(0x0000B47A)]
        void StatusChanged(string readerUrl);
    }
}
