// Stand-in for the Dorvator (Chainway) device SDK's barcode API as bound for Xamarin (Com.Rscja.Barcode and
// Com.Rscja.Deviceapi, the vendor's Java library; not in the repo): the members 014's Dorvator decoder calls. The scanner
// service's settings (output mode, keyboard helper, release scan, Zebra engine parameters) change nothing here. The
// device's engine is played by BarcodeDecoder.Decode(data): a label under the beam, which reaches the decode callback
// while the decoder is open.
using Android.Content;

namespace Com.Rscja.Deviceapi.Entity
{
    public class BarcodeEntity : Java.Lang.Object
    {
        public BarcodeEntity(int resultCode, int errCode, string barcodeData)
        {
            ResultCode = resultCode;
            ErrCode = errCode;
            BarcodeData = barcodeData;
        }

        public int ResultCode { get; }
        public int ErrCode { get; }
        public string BarcodeData { get; }
    }
}

namespace Com.Rscja.Barcode
{
    using Com.Rscja.Deviceapi.Entity;

    public class BarcodeDecoder : Java.Lang.Object
    {
        public interface IDecodeCallback
        {
            void OnDecodeComplete(BarcodeEntity p0);
        }

        IDecodeCallback callback;

        public bool IsOpen { get; private set; }
        public bool Open(Context context) => IsOpen = true;
        public void Close() => IsOpen = false;
        public void StartScan() { }
        public void StopScan() { }
        public void SetDecodeCallback(IDecodeCallback callback) => this.callback = callback;

        /// <summary>A label under the beam: decoded (result 1, error 0) while the decoder is open.</summary>
        public bool Decode(string data)
        {
            if (!IsOpen || callback == null) return false;
            callback.OnDecodeComplete(new BarcodeEntity(1, 0, data));
            return true;
        }
    }

    public class BarcodeFactory : Java.Lang.Object
    {
        public static BarcodeFactory Instance { get; } = new BarcodeFactory();
        public BarcodeDecoder BarcodeDecoder { get; } = new BarcodeDecoder();
    }

    public class BarcodeUtility : Java.Lang.Object
    {
        public enum ModuleType { Barcode2d }

        public static BarcodeUtility Instance { get; } = new BarcodeUtility();

        public void Open(Context context, ModuleType type) { }
        public void Close(Context context, ModuleType type) { }
        public void SetOutputMode(Context context, int mode) { }
        public void OpenKeyboardHelper(Context context) { }
        public void SetReleaseScan(Context context, bool release) { }
        public void SetParam_zebra(Context context, int paramId, int value) { }
    }
}
