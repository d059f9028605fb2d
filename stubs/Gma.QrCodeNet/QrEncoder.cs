// Stand-in for the QR encoder of QrCode.Net (Gma.QrCodeNet), which no package registry serves: the members
// 120's QRCode symbology calls (QrEncoder.Encode with an encoding and the ECI flag, QrCode.Matrix,
// TriStateMatrix, the WPF DrawingBrushRenderer with FixedCodeSize). The encoding is handed on to ZXing.Net's
// QR encoder; the library's own enums and ByteMatrix that 120 holds build beside these files.
using System.Collections.Generic;
using ZXing;
using ZXing.QrCode.Internal;

namespace Gma.QrCodeNet.Encoding
{
    /// <summary>A QR symbol's modules: true is dark.</summary>
    public abstract class BitMatrix
    {
        public abstract bool this[int i, int j] { get; set; }
        public abstract int Width { get; }
        public abstract int Height { get; }
    }

    /// <summary>A square module matrix that also keeps what each module is (function pattern or data).</summary>
    public class TriStateMatrix : BitMatrix
    {
        private readonly bool[,] modules;
        private readonly MatrixStatus[,] status;

        public TriStateMatrix(int width)
        {
            modules = new bool[width, width];
            status = new MatrixStatus[width, width];
        }

        public override bool this[int i, int j]
        {
            get { return modules[i, j]; }
            set { this[i, j, MatrixStatus.Data] = value; }
        }

        public bool this[int i, int j, MatrixStatus mstatus]
        {
            set
            {
                modules[i, j] = value;
                status[i, j] = mstatus;
            }
        }

        public MatrixStatus MStatus(int i, int j)
        {
            return status[i, j];
        }

        public override int Width { get { return modules.GetLength(0); } }

        public override int Height { get { return Width; } }
    }

    public class QrCode
    {
        public QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; private set; }
    }

    public class QrEncoder
    {
        public QrEncoder(ErrorCorrectionLevel errorCorrectionLevel)
        {
            ErrorCorrectionLevel = errorCorrectionLevel;
        }

        public ErrorCorrectionLevel ErrorCorrectionLevel { get; set; }

        /// <summary>
        /// Encodes the text in the given character set (ZXing's default, ISO-8859-1, when null); with
        /// isUseECI the symbol names the character set in an ECI segment.
        /// </summary>
        public QrCode Encode(string content, System.Text.Encoding encoding, bool isUseECI)
        {
            var hints = new Dictionary<EncodeHintType, object>();
            if (encoding != null)
                hints[EncodeHintType.CHARACTER_SET] = encoding.WebName;
            hints[EncodeHintType.DISABLE_ECI] = !isUseECI;
            ZXing.QrCode.Internal.QRCode code = Encoder.encode(content, ToZXing(ErrorCorrectionLevel), hints);
            ZXing.QrCode.Internal.ByteMatrix source = code.Matrix;
            var matrix = new TriStateMatrix(source.Width);
            for (int x = 0; x < source.Width; x++)
                for (int y = 0; y < source.Height; y++)
                    matrix[x, y, MatrixStatus.Data] = source[x, y] == 1;
            return new QrCode(matrix);
        }

        static ZXing.QrCode.Internal.ErrorCorrectionLevel ToZXing(ErrorCorrectionLevel level)
        {
            switch (level)
            {
                case ErrorCorrectionLevel.L: return ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
                case ErrorCorrectionLevel.Q: return ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                case ErrorCorrectionLevel.H: return ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                default: return ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
            }
        }
    }
}
