using Alnotor.Warehouse;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    #region Plugin interfaces
    /// <summary>
    /// Интерфейс клиента, которому передается лог
    /// </summary>
    public interface ILogClient
    {
        /// <summary>
        /// The host assigns the log after the client is created, so implementations should expect
        /// it to be null until then.
        /// </summary>
        Alnotor.Connectivity.ILog Log { get; set; }
    }

    /// <summary>
    /// Интерфейс для принятия решений при ручной перепроведении документов
    /// </summary>
    [Obsolete]
    public interface IReProcessor
    {
        /// <summary>
        /// Reprocess is only meaningful when this returns true.
        /// </summary>
        bool WantReprocessDocuments { get; }
        void Reprocess(Document doc);
    }



    #endregion

    #region Invocation
    /// <summary>
    /// Описывает методику вызова событий сервера
    /// </summary>
    public interface IServerEventsStrategy
    {
        /// <summary>
        /// Добавляет коннектор
        /// </summary>
        /// <param name="connector"></param>
        void AddConnector(IConnectivityBase connector);
        /// <summary>
        /// Очищает коннекторы
        /// </summary>
        void ClearConnections();
        /// <summary>
        /// Добавляет обработчик события сервера
        /// </summary>
        /// <param name="invokeInfo"></param>
        void AddHandler(ServerEventInvokeInfo invokeInfo);
        /// <summary>
        /// Очищает обработчики событий сервера
        /// </summary>
        void ClearHandlers();
        /// <summary>
        /// Вызывает событие сервера
        /// </summary>
        /// <param name="eventType">Тип события</param>
        /// <param name="prms">Параметры</param>
        object RunEvent(EventType eventType, ServerEventParams prms);
        /// <summary>
        /// Указывает, есть ли обработчик для данного сообытия
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        bool EventExists(EventType eventType);
    }

    /// <summary>
    /// Сервер, предоставляющий ссылку на менеджер
    /// </summary>
    public interface IServerEventsEx
    {
        /// <summary>
        /// Ссылка на менеджер, требуется для некоторых плагинов
        /// </summary>
        ConnectivityManager ConnectivityManager { get; }
    }


    /// <summary>
    /// Описывает вызываемый метод сервера
    /// </summary>
    public interface IServerMethod
    {
        /// <summary>
        /// Вызывает метод
        /// </summary>
        /// <returns></returns>
        object Invoke();
    }
    #endregion


    /// <summary>
    /// The numbers are set explicitly so that a stored or configured integer keeps meaning the same
    /// behaviour; renaming a member does not change its value.
    /// </summary>
    public enum TimeoutBehavaior
    {
        /// <summary>
        /// При истечении таймаута выбрасывается исключение.
        /// </summary>
        ThrowException = 0,
        /// <summary>
        /// При истечении таймаута вызов повторяется.
        /// </summary>
        ReInvoke = 1,
        /// <summary>
        /// The timeout is not enforced (104's driver connectors start with it, so a debugged 1C call is not cut off):
        /// on timeout the call is neither failed nor repeated.
        /// </summary>
        NoTimeoutForDebug = 2,
    }


    #region ComSupport
    /// <summary>
    /// MS-internal interface for detecting IDispatchEx in a dynamic object.
    /// </summary>

    [Guid("A6EF9860-C720-11d0-9337-00A0C90DCAA9")] // GUID_IDispatchEx
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IDispatchEx
    {
        /// <summary>
        /// For an IUnknown-based interface the vtable layout follows the declaration order, not the
        /// DispId values, so members must not be reordered, inserted or removed.
        /// </summary>
        [PreserveSig, DispId(28)][return: MarshalAs(UnmanagedType.Error)]
        void GetDispID(string name, int grfdex, out int id);

        /// <summary>
        /// InvokeEx carries the dispatch call itself; the result and exception info come back as
        /// raw pointers that the caller has to read and release.
        /// </summary>
        [
        PreserveSig,
        DispId(1),
        ]
        [return: MarshalAs(UnmanagedType.Error)]
        void InvokeEx(int id, int lcid, int wFlags, IntPtr pdp, out IntPtr pvarRes, out IntPtr pei, Object pspCaller);

        [PreserveSig, DispId(2)][return: MarshalAs(UnmanagedType.Error)]
        void DeleteMemberByName(string name, int grfdex);

        [PreserveSig, DispId(3)][return: MarshalAs(UnmanagedType.Error)]
        void DeleteMemberByDispID(int id);

        [PreserveSig, DispId(4)][return: MarshalAs(UnmanagedType.Error)]
        void GetMemberProperties(int id, int grfdexFetch, IntPtr pgrfdex);

        [PreserveSig, DispId(5)][return: MarshalAs(UnmanagedType.Error)]
        void GetMemberName(int id, out string pbstrName);

        [PreserveSig, DispId(6)][return: MarshalAs(UnmanagedType.Error)]
        void GetNameSpaceParent(int grfdex, int id, IntPtr pid);

        [PreserveSig, DispId(7)][return: MarshalAs(UnmanagedType.Error)]
        void GetNextDispID(
             [MarshalAs(UnmanagedType.IUnknown)]
             out Object ppunk);
    }
    #endregion
}
