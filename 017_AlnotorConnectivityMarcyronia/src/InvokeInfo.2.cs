using System;

using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia
{
    //Класс для работы с информацией по функциям обмена.
    internal class InvokeInfo
    {
        //Действие, которое нужно выполнить при вызове функции
        private Action<InvokeArgs, InvokeResult> _invokeFunc;
        /// <summary>
        /// Runs with the call's arguments and fills the result passed in, so the action reports
        /// through that result object rather than a return value.
        /// </summary>
        public Action<InvokeArgs, InvokeResult> InvokeFunc { get { return _invokeFunc; } set { _invokeFunc = value; } }

        //Необходимость наличия действующей лицензии для выполнения функции
        private bool _needLicense = true;
        /// <summary>
        /// Defaults to true, so a function requires a valid license unless this is cleared
        /// explicitly.
        /// </summary>
        public bool NeedLicense { get { return _needLicense; } set { _needLicense = value; } }
    }
}
