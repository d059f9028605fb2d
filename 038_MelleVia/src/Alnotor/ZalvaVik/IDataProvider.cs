/*
 * Disposable exchange channel. It is set up from an initialization string and an
 * ExchangeDirection, then used to retrieve or send data, reset and close.
 */
namespace Alnotor.ZalvaVik
{
    using System;

    public interface IDataProvider : IDisposable
    {
        bool InitExchange(string initializationString, ExchangeDirection direction);
        bool IsInited { get; }
        int LastDataPosition { get; }
        void CloseExchange();
        object RetrieveData(params object[] paramenters);
        bool SendData(object data, params object[] parameters);
        bool ResetExchange();
        ExchangeDirection Direction { get; }
        string Id { get; }
    }
}
