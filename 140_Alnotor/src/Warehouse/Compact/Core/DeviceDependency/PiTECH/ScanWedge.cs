using Java.Lang.Reflect;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
    public class ScanWedge : JavaClassWrapper
    {
        public ScanWedge()
        {
        }

        protected override void Initialize()
        {
            // Loaded from the vendor APKs; the parameterless constructor then instantiates it
            // reflectively.
            _class = LoadClass("com.hht.scanwedge.Control");
        }

        public void DisableScanner()
        {
            InvokeMethod();
        }

        public void EnableScanner()
        {
            InvokeMethod();
        }
    }
}
