using Alnotor.Barcoding.ZXing;
using Android.Graphics;
using Xunit;
using Format = Com.Alnotor.Zxing.BarcodeFormat;

namespace Enterprise.Tests
{
    /// <summary>
    /// 140's camera decoder (Alnotor.Barcoding.ZXing, over the ZXing binding's stand-in): a camera frame holding a
    /// Code 128 barcode upright (its bars across the frame) is read once the frame's luminance is turned a quarter
    /// counterclockwise; unturned, the 1D reader (which reads rows) finds nothing.
    /// </summary>
    public class AndroidZxingDecoderTests
    {
        [Fact]
        public void UprightBarcode_IsReadFromTheTurnedFrame()
        {
            // The barcode lies along the frame's height: the frame's pixel (x, y) is the code's (y, 99 - x).
            var code = new ZXing.OneD.Code128Writer().encode("ALNOTOR-0042", ZXing.BarcodeFormat.CODE_128, 300, 100);
            int width = code.Height, height = code.Width;
            var frame = new byte[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    frame[y * width + x] = code[y, width - 1 - x] ? (byte)0 : (byte)255;
            var wrapper = new PlanarYUVLuminanceWrapper(new YuvImage(frame, ImageFormatType.Nv21, width, height, null));

            var result = new MultiReader().Decode(wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.Counter90));
            Assert.Equal("ALNOTOR-0042", result.Text);
            Assert.Equal(Format.Code128, result.BarcodeFormat);
            Assert.Null(new MultiReader().Decode(wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion)));
        }

        [Fact]
        public void DecodeWithoutHints_AfterQrOnlyHints_ReadsTheBarcodeAgain()
        {
            // 140's client decoder (Alnotor.Decoder): hints that allow QR codes only, then a decode without hints,
            // which must go back to the full reader set and read the Code 128 barcode.
            var code = new ZXing.OneD.Code128Writer().encode("ALNOTOR-0042", ZXing.BarcodeFormat.CODE_128, 300, 100);
            var frame = new byte[code.Width * code.Height];
            for (int y = 0; y < code.Height; y++)
                for (int x = 0; x < code.Width; x++)
                    frame[y * code.Width + x] = code[x, y] ? (byte)0 : (byte)255;
            var wrapper = new PlanarYUVLuminanceWrapper(new YuvImage(frame, ImageFormatType.Nv21, code.Width, code.Height, null));
            var image = new Com.Alnotor.Zxing.BinaryBitmap(new Com.Alnotor.Zxing.Common.HybridBinarizer(wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion)));
            var reader = new Alnotor.Decoder.MultiReader();
            var qrOnly = new System.Collections.Generic.Dictionary<Com.Alnotor.Zxing.DecodeHintType, object>
            {
                { Com.Alnotor.Zxing.DecodeHintType.PossibleFormats, new System.Collections.Generic.List<Format> { Format.QrCode } }
            };

            Assert.Null(reader.Decode(image, qrOnly));
            var result = reader.Decode(image);
            Assert.NotNull(result);
            Assert.Equal("ALNOTOR-0042", result.Text);
        }
    }
}
