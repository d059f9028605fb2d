using System;
using Android.Runtime;
using Java.Lang.Reflect;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    /// <summary>
    /// Android InvocationHandler.
    /// </summary>
    public class InvocationHandler : Java.Lang.Object, IInvocationHandler
    {
        private readonly ISharpInvocationHandler _sharpInvocationHandler;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Alnotor.Warehouse.Compact.Core.DeviceDependency.InvocationHandler"/> class.
        /// </summary>
        /// <param name="sharpInvocationHandler">Sharp invocation handler.</param>
        public InvocationHandler(ISharpInvocationHandler sharpInvocationHandler)
        {
            _sharpInvocationHandler = sharpInvocationHandler;
        }

        /// <summary>
        /// Главный обработчик операций при вызове.
        /// </summary>
        /// <param name="proxy">Экземпляр для вызова метода.</param>
        /// <param name="method">Метод для вызова.</param>
        /// <param name="args">Аргументы метода.</param>
        public Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args)
        {
            // Handler is not null-checked; a null handler passed to the constructor throws here.
            return _sharpInvocationHandler.Invoke(proxy, method, args);
        }
    }
}
