// Stand-in for Android.Graphics.RectF of Mono.Android: a rectangle of float edges (060's GraphicsPathAdapter gives
// Path.ArcTo its oval in one).
namespace Android.Graphics
{
    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
