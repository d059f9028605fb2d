/*
 * Wraps the scan wedge Control Java class: Initialize loads the class, the base no-argument
 * constructor instantiates it, and each method calls the Java method of the same name with no
 * arguments.
 */
using Java.Lang.Reflect;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
    public class ScanWedge : JavaClassWrapper
    {
        public ScanWedge()
        {
        }

        protected override void Initialize()
        {
            _class = LoadClass("com.hht.scanwedge.Control");
        }

        /// <summary>
        /// NoInlining keeps this method's own stack frame, so InvokeMethod reads the right name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableScanner()
        {
            InvokeMethod();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableScanner()
        {
            InvokeMethod();
        }
    }
}
