// Stand-in for Android.Graphics, Android.Graphics.Drawables and Android.Animation of Mono.Android (Xamarin/.NET for
// Android): colours are parsed and kept; no canvas draws and no animator runs here (nothing is shown).
using System;

namespace Android.Graphics
{
    public struct Color
    {
        int argb;

        public Color(int argb) { this.argb = argb; }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            long value = Convert.ToInt64(colorString.Substring(1), 16);
            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        }

        public static implicit operator int(Color color) => color.argb;
        public int ToArgb() => argb;
        public Color(int r, int g, int b, int a) { argb = (a << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF); }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill, Stroke, FillAndStroke }

        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public int Alpha { get; set; }
        public void SetStyle(Style style) { }
        public Paint() { }
        public Paint(PaintFlags flags) { AntiAlias = (flags & PaintFlags.AntiAlias) != 0; }
        // Nothing is drawn here: the filter is not applied.
        public ColorFilter SetColorFilter(ColorFilter filter) => filter;
        public bool FilterBitmap { get; set; }
        public bool Dither { get; set; }
        public PaintFlags Flags { get; set; }
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; } = 12;
        public PathEffect PathEffect { get; private set; }
        public PathEffect SetPathEffect(PathEffect effect) => PathEffect = effect;
        public Typeface Typeface { get; private set; }
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
        // No font is loaded here: a glyph is half the text size wide, the ascent 0.8 and the descent 0.2 of it.
        public float MeasureText(string text) => text == null ? 0 : text.Length * TextSize / 2;
        public FontMetrics GetFontMetrics() => new FontMetrics { Top = -0.8f * TextSize, Ascent = -0.8f * TextSize, Descent = 0.2f * TextSize, Bottom = 0.2f * TextSize };

        public class FontMetrics : Java.Lang.Object
        {
            public float Top, Ascent, Descent, Bottom;
        }
        // for 154's Android views: the text's bounds in the metrics above, the stroke's ends and joins
        public float Ascent() => -0.8f * TextSize;
        public float Descent() => 0.2f * TextSize;
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Left = 0; bounds.Right = (int)((end - start) * TextSize / 2);
            bounds.Top = (int)Ascent(); bounds.Bottom = (int)Descent();
        }
        public void GetTextBounds(char[] text, int index, int count, Rect bounds) => GetTextBounds(new string(text), index, index + count, bounds);
        public enum Cap { Butt, Round, Square }
        public enum Join { Miter, Round, Bevel }
        public Cap StrokeCap { get; set; }
        public Join StrokeJoin { get; set; }
    }

    public class Typeface : Java.Lang.Object
    {
        // for 154's Android font: a typeface of a family in a style
        public static Typeface SansSerif { get; } = new Typeface();
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface { Style = style };
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface { Style = style };
        public TypefaceStyle Style { get; private set; }
    }

    public class PathEffect : Java.Lang.Object
    {
    }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase) { }
    }

    public class PathDashPathEffect : PathEffect
    {
        public PathDashPathEffect(Path shape, float advance, float phase, Style style) { }

        public sealed class Style : Java.Lang.Object
        {
            public static Style Translate { get; } = new Style();
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool IsRecycled { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => src == null ? null : new Bitmap { Width = dstWidth, Height = dstHeight };
        public void Recycle() { IsRecycled = true; }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap) { clips.Peek().Right = Width = bitmap.Width; clips.Peek().Bottom = Height = bitmap.Height; }
        // for 154's Android views: the bitmap's size, a clip that replaces the last, circles
        public int Width { get; }
        public int Height { get; }
        public bool ClipRect(Rect rect, Region.Op op)
        {
            if (op != Region.Op.Replace)
                return ClipRect(rect);
            var clip = clips.Peek();
            clip.Left = rect.Left; clip.Top = rect.Top; clip.Right = rect.Right; clip.Bottom = rect.Bottom;
            return !clip.IsEmpty;
        }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawColor(Color color, PorterDuff.Mode mode) { }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawRect(Rect rect, Paint paint) { }
        // the save and clip stack (nothing is drawn): the bitmap's bounds, narrowed by each clip
        readonly System.Collections.Generic.Stack<Rect> clips = new System.Collections.Generic.Stack<Rect>(new[] { new Rect() });
        public Canvas() { }
        public Rect ClipBounds => new Rect(clips.Peek().Left, clips.Peek().Top, clips.Peek().Right, clips.Peek().Bottom);
        public int SaveCount => clips.Count;
        public bool GetClipBounds(Rect bounds)
        {
            var clip = clips.Peek();
            bounds.Left = clip.Left; bounds.Top = clip.Top; bounds.Right = clip.Right; bounds.Bottom = clip.Bottom;
            return !bounds.IsEmpty;
        }
        public int Save() { clips.Push(ClipBounds); return clips.Count - 1; }
        public void Restore() { if (clips.Count > 1) clips.Pop(); }
        public void RestoreToCount(int saveCount) { while (clips.Count > saveCount && clips.Count > 1) clips.Pop(); }
        public bool ClipRect(Rect rect) => ClipRect(rect.Left, rect.Top, rect.Right, rect.Bottom);
        public bool ClipRect(float left, float top, float right, float bottom)
        {
            var clip = clips.Peek();
            clip.Left = Math.Max(clip.Left, (int)left); clip.Top = Math.Max(clip.Top, (int)top);
            clip.Right = Math.Min(clip.Right, (int)right); clip.Bottom = Math.Min(clip.Bottom, (int)bottom);
            return !clip.IsEmpty;
        }
        public void DrawText(string text, float x, float y, Paint paint) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
    }

    public class Path : Java.Lang.Object
    {
        public Path() { }
        public Path(Path src) { }
        public void MoveTo(float x, float y) { }
        public void LineTo(float x, float y) { }
        public void Close() { }
        public void Reset() { }
        public void Transform(Matrix matrix) { }
        public void ArcTo(RectF oval, float startAngle, float sweepAngle) { }
        public void AddCircle(float x, float y, float radius, Direction dir) { }

        public sealed class Direction : Java.Lang.Object
        {
            public static Direction Cw { get; } = new Direction();
        }
    }

    public class Matrix : Java.Lang.Object
    {
        public void SetTranslate(float dx, float dy) { }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static Mode Clear { get; } = new Mode();
            public static Mode SrcAtop { get; } = new Mode();
            public static Mode SrcIn { get; } = new Mode();
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    /// <summary>A camera frame in a YUV format: its bytes and size, as given.</summary>
    public class YuvImage : Java.Lang.Object
    {
        readonly byte[] yuv;
        public YuvImage(byte[] yuv, ImageFormatType format, int width, int height, int[] strides) { this.yuv = yuv; Width = width; Height = height; }
        public byte[] GetYuvData() => yuv;
        public int Width { get; }
        public int Height { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual void Draw(Android.Graphics.Canvas canvas) { }
        public virtual void SetAlpha(int alpha) { }
        /// <summary>The drawable's own state, shared with no other drawable (each GetDrawable here is a new one).</summary>
        public virtual Drawable Mutate() => this;
        public int Alpha { get; set; }
        public virtual void SetColorFilter(Android.Graphics.ColorFilter colorFilter) { }
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) { }
        public virtual int Opacity => 0;
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int MinimumHeight => 0;
        public virtual int MinimumWidth => 0;
        protected Drawable() { }
        protected Drawable(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Graphics.Rect Bounds { get; set; } = new Android.Graphics.Rect();
        // Nothing is drawn here: no view redraws its drawable.
        public void InvalidateSelf() { }
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Android.Graphics.Rect(left, top, right, bottom); }
    }

    /// <summary>A drawable of a shape filled with its paint (154's controls read the paint's colour).</summary>
    public class ShapeDrawable : Drawable
    {
        public Android.Graphics.Paint Paint { get; } = new Android.Graphics.Paint();
    }

    /// <summary>A shape drawable (a drawable resource's shape): its fill colour.</summary>
    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public void SetColor(int argb) { Color = argb; }
    }

    public class PaintDrawable : ShapeDrawable
    {
        public PaintDrawable() { }
        public PaintDrawable(Android.Graphics.Color color) { Paint.Color = color; }
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator : Android.Runtime.IJavaObject
    {
    }

    public abstract class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;
        public void RemoveAllListeners() { }
        public virtual void Start() { }
        public virtual void Cancel() { }
        public virtual void End() { }

        public interface IAnimatorListener : Android.Runtime.IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;

        public interface IAnimatorUpdateListener : Android.Runtime.IJavaObject
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }

        public static long FrameDelay { get; set; } = 10;
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator();
        public Java.Lang.Object AnimatedValue => null;
        public bool IsRunning { get; private set; }
        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; }
        public ValueAnimator SetDuration(long duration) => this;
        public void SetInterpolator(ITimeInterpolator value) { }
        public void AddUpdateListener(IAnimatorUpdateListener listener) { }
        public void RemoveAllUpdateListeners() { }
        public event EventHandler<AnimatorUpdateEventArgs> Update;
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }
}
