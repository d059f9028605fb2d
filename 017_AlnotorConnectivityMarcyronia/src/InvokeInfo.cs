/*
 * Holds a callback over InvokeArgs and InvokeResult together with a NeedLicense flag.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia
{
    class InvokeInfo
    {
        private Action<InvokeArgs, InvokeResult> _invokeFunc;

        public Action<InvokeArgs, InvokeResult> InvokeFunc
        {
            get { return _invokeFunc; }
            set { _invokeFunc = value; }
        }

        public bool NeedLicense
        {
            get { return _needLicense; }
            set { _needLicense = value; }
        }

        /// <summary>
        /// Starts true, so NeedLicense stays set unless a caller clears it.
        /// </summary>
        private bool _needLicense = true;
    }
}
