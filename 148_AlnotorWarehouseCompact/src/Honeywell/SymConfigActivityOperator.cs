/*
 * Wraps the operator object returned by DecodeManager.getSymConfigActivityOperator and forwards
 * its calls through InvokeMethod. HoneywellScanner.ShowSettings calls start on it.
 */
using System;
using Android.OS;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;
using Java.Util;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class SymConfigActivityOperator : JavaClassWrapper
    {
        /// <summary>
        /// This is the only constructor, so an instance always wraps a Java object the decoder
        /// returned.
        /// </summary>
        public SymConfigActivityOperator(Java.Lang.Object obj) 
            : base(obj) 
        {
        }

        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.decodemanager.DecodeManager$SymConfigActivityOpeartor");
        }

        // methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Java.Util.ArrayList getAllSymbologyId()
        {
            // The Java result is cast straight to ArrayList, and its elements are left as Java
            // objects.
            return (Java.Util.ArrayList)InvokeMethod(new Java.Lang.Object[] { });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void start()
        {
            InvokeMethod(new Java.Lang.Object[] {});
        }
    }
}
