using Android.Runtime;
using Com.Xcheng.Scanner;
using Java.Interop;
using Boolean = System.Boolean;

namespace Alnotor.Compact.Hardware.MertechMovfast
{
    /// <summary>
    /// Обертка для SDK механизма сообщения результата сканирования
    /// </summary>
    public class MertechScannerResult : Java.Lang.Object, IScannerResult
    {
        /// <summary>
        /// Scan results are not delivered through this callback; the body is empty.
        /// </summary>
        public void OnResult(string barcode)
        {

        }
    }
}
