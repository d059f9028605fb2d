// Stand-in for Android.Views, Android.Widget, Android.Text and Android.Util of Mono.Android
// (Xamarin/.NET for Android). Android.Util.Log writes each line to standard output as logcat would show it.
using System;

namespace Android.Views
{
    /// <summary>A context with a theme of its own (the preferences built in code take the fragment's preference theme).</summary>
    public class ContextThemeWrapper : Android.Content.Context
    {
        public ContextThemeWrapper(Android.Content.Context context, int themeResId) { }
    }

    public class View : Java.Lang.Object
    {
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public KeyEvent Event { get; }
            public Keycode KeyCode { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public virtual ViewStates Visibility { get => visibility; set { visibility = value; OnVisibilityChanged(this, value); } }
        ViewStates visibility;
        public bool Focusable { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual void Invalidate() { }
        public void ClearAnimation() { }
        // No message loop runs here (no view is attached to a window): posted actions are not run.
        public bool Post(Action action) => false;
        public bool PostDelayed(Action action, long delayMillis) => false;
        // not attached to a window: no handler
        public Android.OS.Handler Handler => null;
        // No layout is inflated here: there is no view tree to find a view in.
        public static View Inflate(Android.Content.Context context, int resource, ViewGroup root) => null;
        public View FindViewById(int id) => FindViewTraversal(id);
        // for 154's switches: a view is found by its id in the views added to it (this one first)
        public int Id { get; set; }
        protected virtual View FindViewTraversal(int id) => id != 0 && id == Id ? this : null;
        public View() { }
        public View(Android.Content.Context context) { Context = context; }
        public Android.Content.Context Context { get; }
        public class BaseSavedState : AbsSavedState
        {
            public BaseSavedState(Android.OS.Parcel source) : base(source) { }
            public BaseSavedState(Android.OS.IParcelable superState) : base(superState) { }
        }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background) { Background = background; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        // No system bar shows or hides by itself here: the change is not raised.
        public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange;
        public class SystemUiVisibilityChangeEventArgs : EventArgs
        {
            public StatusBarVisibility Visibility { get; set; }
        }
        // for the Android forms' launcher: a view knows the group it was added to
        public IViewParent Parent { get; internal set; }
        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }
        public void RequestLayout() { }
        public bool HasFocus { get; private set; }
        public void ClearFocus() { SetFocus(false); }
        public bool RequestFocus() { SetFocus(true); return true; }
        // for 154's Android text box: a focus change reaches OnFocusChanged and FocusChange; a layout
        // change (none comes here: no layout pass runs) would be told by LayoutChange
        void SetFocus(bool focus)
        {
            if (HasFocus == focus)
                return;
            HasFocus = focus;
            OnFocusChanged(focus, FocusSearchDirection.Forward, null);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focus));
        }
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public class LayoutChangeEventArgs : EventArgs
        {
            public int Left { get; set; }
            public int Top { get; set; }
            public int Right { get; set; }
            public int Bottom { get; set; }
            public int OldLeft { get; set; }
            public int OldTop { get; set; }
            public int OldRight { get; set; }
            public int OldBottom { get; set; }
        }
        public bool RequestFocusFromTouch() => RequestFocus();
        public Android.OS.IBinder WindowToken => null;
        // no layout pass runs here: a view is measured at no size
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Android.Graphics.Rect previouslyFocusedRect) { }
        public int MeasuredHeight { get; private set; }
        public int MeasuredWidth { get; private set; }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        public event EventHandler Click;
        public Java.Lang.Object Tag { get; set; }
        public virtual bool DispatchKeyEvent(KeyEvent e) => keyListener != null && keyListener.OnKey(this, e.KeyCode, e);
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public bool Clickable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public void SetPadding(int left, int top, int right, int bottom) { }
        // for 154's Android views: the XML constructors, the key, touch and click hooks (a key event
        // goes to OnKeyDown/OnKeyUp, a click to the click listener and Click), drawing and the view's place
        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchKeyEventPreIme(KeyEvent e) => OnKeyPreIme(e.KeyCode, e);
        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }
        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }
        IOnTouchListener touchListener;
        IOnClickListener clickListener;
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual bool DispatchTouchEvent(MotionEvent e) => (touchListener != null && touchListener.OnTouch(this, e)) || OnTouchEvent(e);
        public virtual bool PerformClick()
        {
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return clickListener != null || Click != null;
        }
        public int Left { get; set; }
        public int Top { get; set; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { }
        public bool CallOnClick() { clickListener?.OnClick(this); return clickListener != null; }
        // no layout here: no view lies in a direction from another
        public View FocusSearch(FocusSearchDirection direction) => null;
        // virtual for 154's Android combo box, which hands it on to its edit view
        public virtual bool Enabled { get; set; } = true;
        public bool IsFocused => HasFocus;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        // a view's saved state (154's switches keep theirs in a bundle)
        protected virtual Android.OS.IParcelable OnSaveInstanceState() => null;
        protected virtual void OnRestoreInstanceState(Android.OS.IParcelable state) { }
        public Android.Content.Res.Resources Resources => Context?.Resources;
        // for 154's Android list: the key listener (a key event reaches it), the long-click listener (no
        // long press comes here: no touch screen), the visibility hook (told when Visibility is set) and an invalidation
        // from another thread (nothing is drawn here)
        public interface IOnKeyListener : Android.Runtime.IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }
        public interface IOnLongClickListener : Android.Runtime.IJavaObject
        {
            bool OnLongClick(View v);
        }
        IOnKeyListener keyListener;
        public void SetOnKeyListener(IOnKeyListener l) { keyListener = l; }
        public void SetOnLongClickListener(IOnLongClickListener l) { }
        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }
        public void PostInvalidate() { Invalidate(); }
    }

    /// <summary>A touch: its action and where it was.</summary>
    public sealed class MotionEvent : InputEvent
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; x0 = x; y0 = y; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, float pressure,
            float size, int metaState, float xPrecision, float yPrecision, int deviceId, int edgeFlags) => new MotionEvent(action, x, y);

        public void SetSource(InputSourceType source) { }
        readonly float x0, y0;
        public MotionEventActions Action { get; }
        public float GetX() => x0;
        public float GetY() => y0;
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    [Flags]
    public enum GravityFlags { HorizontalGravityMask = 7, NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80, Start = 8388611, End = 8388613 }

    public interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        Android.Graphics.Drawables.Drawable Icon { get; }
        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetActionView(View view);
        void SetShowAsAction(ShowAsAction actionEnum);
    }

    public class ViewGroup : View, IViewParent
    {
        // A group keeps the views added to it (none is laid out or drawn).
        readonly System.Collections.Generic.List<View> children = new System.Collections.Generic.List<View>();
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index < children.Count ? children[index] : null;
        public void AddView(View child) { AddView(child, null); }
        public void AddView(View child, LayoutParams layoutParams)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent.");
            if (layoutParams != null)
                child.LayoutParameters = layoutParams;
            children.Add(child);
            child.Parent = this;
        }
        public int IndexOfChild(View child) => children.IndexOf(child);
        protected override View FindViewTraversal(int id)
        {
            var found = base.FindViewTraversal(id);
            for (int i = 0; found == null && i < children.Count; i++)
                found = children[i].FindViewById(id);
            return found;
        }
        public void RemoveAllViews()
        {
            foreach (var child in children)
                child.Parent = null;
            children.Clear();
        }
        public void RemoveView(View view)
        {
            if (children.Remove(view))
                view.Parent = null;
        }
        public ViewGroup() { }
        public ViewGroup(Android.Content.Context context) : base(context) { }
        public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;
        public class ChildViewAddedEventArgs : EventArgs
        {
            public View Child { get; set; }
            public View Parent { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int TopMargin { get; set; }
            public int LeftMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        // for 154's wait dialog: no layout is inflated here (as View.Inflate)
        class Inflater : LayoutInflater { }
        public static LayoutInflater From(Android.Content.Context context) => new Inflater();
        public View Inflate(int resource, ViewGroup root) => null;
    }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(long downTime, long eventTime, KeyEventActions action, Keycode code, int repeat, MetaKeyStates metaState, int deviceId, int scancode, KeyEventFlags flags, InputSourceType source)
        {
            DownTime = downTime;
            EventTime = eventTime;
            Action = action;
            KeyCode = code;
            RepeatCount = repeat;
            MetaState = metaState;
            DeviceId = deviceId;
            ScanCode = scancode;
            Flags = flags;
            Source = source;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public long DownTime { get; }
        public long EventTime { get; }
        public int RepeatCount { get; }
        public MetaKeyStates MetaState { get; }
        public int DeviceId { get; }
        public int ScanCode { get; }
        public KeyEventFlags Flags { get; }
        public InputSourceType Source { get; }

        public KeyEvent(KeyEventActions action, Keycode code) : this(0, 0, action, code, 0, 0, 0, 0, 0, 0) { }
        public bool IsCtrlPressed => (MetaState & MetaKeyStates.CtrlOn) != 0;
        // No key character map here: a key stands for no character (0) unless a subclass says which.
        public virtual int UnicodeChar => 0;
        public MetaKeyStates Modifiers => MetaState;
        public bool IsCanceled => (Flags & KeyEventFlags.Canceled) != 0;
        public InputDevice Device => null;
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Back = 4,
        Escape = 111,
        F10 = 140,
        F11 = 141,
        F12 = 142,
        Space = 62,
        RightBracket = 72,
        F9 = 139,
        SystemNavigationUp = 280,
        ButtonR1 = 103,
        Unknown = 0,
        ThumbsUp = 286,
        ThumbsDown = 287,
        VolumeUp = 24,
        VolumeDown = 25,
        Enter = 66,
        Del = 67,
        Menu = 82,
        NumpadEnter = 160,
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        AltLeft = 57,
        AltRight = 58,
        ShiftLeft = 59,
        ShiftRight = 60,
        Home = 3,
        Num = 78,
        PageUp = 92,
        PageDown = 93,
        CapsLock = 115,
        ScrollLock = 116,
        CtrlLeft = 113,
        CtrlRight = 114,
        Window = 171,
        F1 = 131,
        F2 = 132,
        F3 = 133,
        F4 = 134,
        F5 = 135,
        F6 = 136,
        F7 = 137,
        F8 = 138,
        Num4 = 11,
        Num6 = 13,
        Tab = 61,
    }

    [Flags]
    public enum MetaKeyStates
    {
        CtrlOn = 4096,
    }

    [Flags]
    public enum KeyEventFlags
    {
        Canceled = 32,
        SoftKeyboard = 2,
    }

    public enum InputKeyboardType { None = 0, NonAlphabetic = 1, Alphabetic = 2 }

    /// <summary>An input device (no device is attached here: a key event comes from none).</summary>
    public sealed class InputDevice : Java.Lang.Object
    {
        public int Id { get; }
        public bool IsVirtual { get; }
        public bool IsExternal { get; }
        public InputKeyboardType KeyboardType { get; }
        public string Name { get; }
    }

    [Flags]
    public enum InputSourceType
    {
        Keyboard = 257,
        Touchscreen = 4098,
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView() { }
        public TextView(Android.Content.Context context) : base(context) { }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        // for 154's Android combo box: a text set (another than the one held) tells AfterTextChanged, whose
        // handler may edit it (IEditable over this view's text)
        string text;
        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(new Editable(this)));
            }
        }
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        class Editable : Java.Lang.Object, Android.Text.IEditable
        {
            readonly TextView view;
            public Editable(TextView view) { this.view = view; }
            public void Clear() { view.Text = ""; }
            public override string ToString() => view.Text;
        }
        public void SetTextColor(Android.Graphics.Color color) { }
        // for the Android forms' action bar: the text's buffer kind, typeface, gravity and hint are kept
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public void SetText(Java.Lang.ICharSequence text, BufferType type) { Text = text?.ToString(); }
        public Android.Graphics.Typeface Typeface { get; private set; }
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { Typeface = tf; }
        public Android.Views.GravityFlags Gravity { get; set; }
        public string Hint { get; set; }
        public void SetHintTextColor(Android.Graphics.Color color) { }
        // for 154's Android text box: the XML constructor, the text's size, and the hooks of a text
        // change, a selection change and the soft keyboard's editor action (none comes by itself here)
        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public float TextSize { get; private set; }
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { TextSize = Android.Util.TypedValue.ApplyDimension(unit, size, Context.Resources.DisplayMetrics); }
        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }
        protected virtual void OnSelectionChanged(int selStart, int selEnd) { }
        public virtual void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode) { }
    }

    /// <summary>A button (its click: View's PerformClick).</summary>
    public class Button : TextView
    {
        public Button(Android.Content.Context context) : base(context) { }
    }

    public class EditText : TextView
    {
        public Android.Text.InputTypes InputType { get; set; }
        // for 154's Android text box: the selection (a cursor at the start here)
        public EditText() { }
        public EditText(Android.Content.Context context) : base(context) { }
        public EditText(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public void SetSelection(int index)
        {
            SelectionStart = SelectionEnd = index;
            OnSelectionChanged(index, index);
        }
    }
}

namespace Google.Android.Material.TextField
{
    /// <summary>Material's text field editor (an EditText here).</summary>
    public class TextInputEditText : global::Android.Widget.EditText
    {
        public TextInputEditText(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    [Flags]
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2 }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
    }

    public class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source) => null;
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => null;
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance => null;
    }
}

namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject
    {
    }
}

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }

    /// <summary>A resolved theme attribute's value (its resource id).</summary>
    public class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        public int Data { get; set; }
        /// <summary>A dimension in pixels, as Android converts it (a point is 1/72 inch).</summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static class Log
    {
        static int Println(string priority, string tag, string msg)
        {
            string line = priority + "/" + tag + ": " + msg;
            Console.WriteLine(line);
            return line.Length;
        }

        public static int Debug(string tag, string msg) => Println("D", tag, msg);
        public static int Info(string tag, string msg) => Println("I", tag, msg);
        public static int Warn(string tag, string msg) => Println("W", tag, msg);
        public static int Error(string tag, string msg) => Println("E", tag, msg);
    }
}

namespace Android
{
    /// <summary>Ids of the Android framework resources (android.R) that the code names.</summary>
    public sealed class Resource
    {
        public sealed class Drawable
        {
            public const int IcDialogAlert = 17301543;
            public const int IcMenuSearch = 17301583;
        }

        public sealed class Dimension
        {
            public const int AppIconSize = 17104896;
        }

        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Edit = 16908291;
            public const int Home = 16908332;
            public const int Message = 16908299;
        }

        public sealed class String
        {
            public const int Ok = 17039370;
            public const int Yes = 17039379;
        }
    }
}
