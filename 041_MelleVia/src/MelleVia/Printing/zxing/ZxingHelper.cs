#if DESKTOP
using System;
using System.Drawing;
using System.Reflection.Emit;
using ZXing;

namespace MelleVia.Printing.zxing
{
    public class ZxingHelper
    {
        public static Boolean Is_1D(BarcodeFormat barcodeFormat)
        {
            return ((barcodeFormat & BarcodeFormat.All_1D) == barcodeFormat);
        }

        public static Bitmap CreateRotateBitmap(Result r, Bitmap image)
        {
            Bitmap res = new Bitmap(image);
            int orientation = 0;
            if (TryGetOrientation(r, out orientation))
            {
                if (orientation == 90 || orientation == 270) // rotated
                    res.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }

            return res;
        }

        public static bool ComputeActualPoint(Result res, Size size, out Point actualPoint)
        {
            actualPoint = new Point();
            if (res == null) return false;
            if (!Is_1D(res.BarcodeFormat)) // is not one dimensional format
                return false;

            int orientation; // metadata
            if (!TryGetOrientation(res, out orientation))
                return false;

            if (res.ResultPoints == null)
                return false;

            int firstX = (int)res.ResultPoints[0].X; // in rotated image
            int firstY = (int)res.ResultPoints[0].Y; // in rotated image

            // for 0 and 180 no need to rotate
            actualPoint.X = firstX;
            actualPoint.Y = firstY;
            if (orientation == 0 || orientation == 180)
                return true;

            // they can be got only for codes below width=80 (vertical (for rotated) code width=77 works. disappear when width=78)
            // if we need to get actual points for it we need another way of rotation
            if (res.ResultPoints.Length != 2) // no start and stop points, no ValuePoints
                return false;

            int secondX = (int)res.ResultPoints[1].X;
            int secondY = (int)res.ResultPoints[1].Y;
            // if vertical x1 > x0 === start point – up, else bottom, if horizontal y1 > y0 === start point – left, else right
            bool start_up_or_left = firstX < secondX;

            if ((start_up_or_left && orientation == 270) ||
                (!start_up_or_left && orientation == 90)) // clockwise rotation required
            {
                actualPoint.X = firstY;
                actualPoint.Y = size.Width - firstX;
            }
            else // counter-clockwise rotation required
            {
                actualPoint.X = size.Height - firstY;
                actualPoint.Y = firstX;
            }
            if (actualPoint.X < 0 || actualPoint.Y < 0) // should not be negative values
                return false;
            return true;
        }

        public static bool TryGetOrientation(Result r, out int orientation)
        {
            orientation = 0;
            if (r == null) return false;
            if (!r.ResultMetadata.ContainsKey(ResultMetadataType.ORIENTATION)) // for 1D = 0,90,180,270, in encode in sizes max(x == ResultPoints[1].X) => 0 or 180
                return false;
            orientation = (int)r.ResultMetadata[ResultMetadataType.ORIENTATION];
            return true;
        }
    }

    #if DESKTOP
    public interface ILogger
    {
        void Write(string text, Exception exception);
    }
    #endif
}
#endif
