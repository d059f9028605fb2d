using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    /// <summary>
    /// The callback binder an AIDL service answers a query through: its result transaction (the interface token, then
    /// the result's non-null flag and its parcel, which the reader reads) completes ResultTask with what the reader gives;
    /// its error transaction, or a reader that throws, fails it.
    /// </summary>
    public class GenericAidlResultCallback<T> : Binder
    {
        private readonly string _descriptor;
        private readonly int _resultTransaction;
        private readonly int _errorTransaction;
        private readonly Func<Parcel, T> _reader;
        private readonly TaskCompletionSource<T> _result = new TaskCompletionSource<T>();

        public GenericAidlResultCallback(string descriptor, int resultTransaction, int errorTransaction, Func<Parcel, T> reader)
        {
            _descriptor = descriptor;
            _resultTransaction = resultTransaction;
            _errorTransaction = errorTransaction;
            _reader = reader;
        }

        public Task<T> ResultTask => _result.Task;

        protected override bool OnTransact(int code, Parcel data, Parcel reply, [GeneratedEnum] TransactionFlags flags)
        {
            if (code != _resultTransaction && code != _errorTransaction)
                return base.OnTransact(code, data, reply, flags);

            data.EnforceInterface(_descriptor);
            try
            {
                if (code == _errorTransaction)
                    _result.TrySetException(new Exception("The service reported an error (" + _descriptor + ")"));
                else
                    _result.TrySetResult(data.ReadInt() != 0 ? _reader(data) : default(T));
            }
            catch (Exception ex)
            {
                _result.TrySetException(ex);
            }
            return true;
        }
    }
}
