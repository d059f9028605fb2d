using System;
using System.Runtime.InteropServices;
using MelleVia.GS1;
using MelleVia.ISO;

namespace MelleVia
{
    /// <summary>
    /// Статус <see cref="RfidReader"/>
    /// </summary>
    [Guid("E2D40298-A3D2-4863-9159-1749BD8B1036")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRfidReaderStatus
    {
        /// <summary>
        /// Получить статус пинга
        /// </summary>
        [DispId(100)]
        int PingStatus { get; }

        /// <summary>
        /// Получить описание статуса пинга
        /// </summary>
        [DispId(101)]
        string PingStatusDescription { get; }

        /// <summary>
        /// Получить статус доступа к сайту
        /// </summary>
        [DispId(102)]
        bool WebStatus { get; }

        /// <summary>
        /// Получить описание статуса доступа к сайту
        /// </summary>
        [DispId(103)]
        string WebStatusDescription { get; }
    }
}
