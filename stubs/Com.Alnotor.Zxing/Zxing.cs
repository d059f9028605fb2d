// Stand-in for the vendor's Xamarin binding of the Java ZXing library (namespaces Com.Alnotor.Zxing.*), which is not in
// the repository: the members 140's decoders (Barcoding/ZXing, Decoder, Warehouse/Compact/Decoder) call, in the
// binding's names, handed on to ZXing.Net. The enums take ZXing.Net's values. Java's readers throw when they find no
// code; ZXing.Net's give null, which the decoders take as a miss too.
using System.Collections.Generic;
using System.Linq;
using Net = global::ZXing;

namespace Com.Alnotor.Zxing
{
    public enum BarcodeFormat
    {
        Aztec = Net.BarcodeFormat.AZTEC, Codabar = Net.BarcodeFormat.CODABAR, Code39 = Net.BarcodeFormat.CODE_39,
        Code93 = Net.BarcodeFormat.CODE_93, Code128 = Net.BarcodeFormat.CODE_128, DataMatrix = Net.BarcodeFormat.DATA_MATRIX,
        Ean8 = Net.BarcodeFormat.EAN_8, Ean13 = Net.BarcodeFormat.EAN_13, Itf = Net.BarcodeFormat.ITF,
        Maxicode = Net.BarcodeFormat.MAXICODE, Pdf417 = Net.BarcodeFormat.PDF_417, QrCode = Net.BarcodeFormat.QR_CODE,
        Rss14 = Net.BarcodeFormat.RSS_14, RssExpanded = Net.BarcodeFormat.RSS_EXPANDED, UpcA = Net.BarcodeFormat.UPC_A,
        UpcE = Net.BarcodeFormat.UPC_E,
    }

    public enum DecodeHintType
    {
        TryHarder = Net.DecodeHintType.TRY_HARDER,
        PossibleFormats = Net.DecodeHintType.POSSIBLE_FORMATS,
        NeedResultPointCallback = Net.DecodeHintType.NEED_RESULT_POINT_CALLBACK,
    }

    public interface IResultPointCallback
    {
        void FoundPossibleResultPoint(ResultPoint point);
    }

    public class ResultPoint : Java.Lang.Object
    {
        public ResultPoint(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
    }

    public class Result : Java.Lang.Object
    {
        internal Result(Net.Result result) { Text = result.Text; BarcodeFormat = (BarcodeFormat)result.BarcodeFormat; }
        public string Text { get; }
        public BarcodeFormat BarcodeFormat { get; }
    }

    public abstract class LuminanceSource : Java.Lang.Object
    {
        internal readonly Net.LuminanceSource Source;
        internal LuminanceSource(Net.LuminanceSource source) { Source = source; }
        public int Width => Source.Width;
        public int Height => Source.Height;
        public bool IsRotateSupported => Source.RotateSupported;
        public LuminanceSource RotateCounterClockwise() => new Wrapped(Source.rotateCounterClockwise());
        public LuminanceSource Invert() => new Wrapped(Source.invert());
        public byte[] GetMatrix() => Source.Matrix;

        class Wrapped : LuminanceSource
        {
            public Wrapped(Net.LuminanceSource source) : base(source) { }
        }
    }

    public class PlanarYUVLuminanceSource : LuminanceSource
    {
        public PlanarYUVLuminanceSource(byte[] yuvData, int dataWidth, int dataHeight, int left, int top, int width, int height, bool reverseHorizontal)
            : base(new Net.PlanarYUVLuminanceSource(yuvData, dataWidth, dataHeight, left, top, width, height, reverseHorizontal)) { }
    }

    public abstract class Binarizer : Java.Lang.Object
    {
        internal readonly Net.Binarizer Net;
        internal Binarizer(Net.Binarizer binarizer) { this.Net = binarizer; }
    }

    public class BinaryBitmap : Java.Lang.Object
    {
        internal readonly Net.BinaryBitmap Net;
        public BinaryBitmap(Binarizer binarizer) { this.Net = new Net.BinaryBitmap(binarizer.Net); }
    }

    public interface IReader
    {
        Result Decode(BinaryBitmap image);
        Result Decode(BinaryBitmap image, IDictionary<DecodeHintType, object> hints);
        void Reset();
    }

    /// <summary>A binding reader over ZXing.Net's reader of the same name.</summary>
    public abstract class ReaderBase : Java.Lang.Object, IReader
    {
        readonly Net.Reader reader;
        internal ReaderBase(Net.Reader reader) { this.reader = reader; }

        public Result Decode(BinaryBitmap image) => Decode(image, null);

        public Result Decode(BinaryBitmap image, IDictionary<DecodeHintType, object> hints)
        {
            Net.Result result = reader.decode(image.Net, ToNet(hints));
            return result == null ? null : new Result(result);
        }

        public void Reset() => reader.reset();

        internal static IDictionary<Net.DecodeHintType, object> ToNet(IDictionary<DecodeHintType, object> hints)
        {
            if (hints == null)
                return null;
            var net = new Dictionary<Net.DecodeHintType, object>();
            foreach (var hint in hints)
            {
                object value = hint.Value;
                if (value is IEnumerable<BarcodeFormat> formats)
                    value = formats.Select(f => (Net.BarcodeFormat)f).ToList();
                else if (value is IResultPointCallback callback)
                    value = new Net.ResultPointCallback(p => callback.FoundPossibleResultPoint(p == null ? null : new ResultPoint(p.X, p.Y)));
                net[(Net.DecodeHintType)hint.Key] = value;
            }
            return net;
        }
    }
}

namespace Com.Alnotor.Zxing.Common
{
    public class HybridBinarizer : Binarizer
    {
        public HybridBinarizer(LuminanceSource source) : base(new Net.Common.HybridBinarizer(source.Source)) { }
    }
}

namespace Com.Alnotor.Zxing.Qrcode
{
    public class QRCodeReader : ReaderBase { public QRCodeReader() : base(new Net.QrCode.QRCodeReader()) { } }
}

namespace Com.Alnotor.Zxing.Datamatrix
{
    public class DataMatrixReader : ReaderBase { public DataMatrixReader() : base(new Net.Datamatrix.DataMatrixReader()) { } }
}

namespace Com.Alnotor.Zxing.Aztec
{
    public class AztecReader : ReaderBase { public AztecReader() : base(new Net.Aztec.AztecReader()) { } }
}

namespace Com.Alnotor.Zxing.Pdf417
{
    public class PDF417Reader : ReaderBase { public PDF417Reader() : base(new Net.PDF417.PDF417Reader()) { } }
}

namespace Com.Alnotor.Zxing.Maxicode
{
    public class MaxiCodeReader : ReaderBase { public MaxiCodeReader() : base(new Net.Maxicode.MaxiCodeReader()) { } }
}

namespace Com.Alnotor.Zxing.Oned
{
    public class MultiFormatOneDReader : ReaderBase
    {
        public MultiFormatOneDReader(IDictionary<DecodeHintType, object> hints) : base(new Net.OneD.MultiFormatOneDReader(ToNet(hints))) { }
    }
}
