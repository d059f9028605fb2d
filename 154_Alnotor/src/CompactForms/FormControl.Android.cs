using Android.Content;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' screen (the Android version of the shared FormControl, written from its Android callers): a
    /// view the owner activity shows (FormStack), told when the configuration changes and when it is shown again.
    /// </summary>
    public class FormControl : BaseView
    {
        public FormControl(Context context) : base(context)
        {
        }

        /// <summary>Shows the form on top of the stack.</summary>
        public void Show()
        {
            FormStack.Show(this);
        }

        /// <summary>Takes the form off the stack.</summary>
        public virtual void Close()
        {
            FormStack.Close(this);
        }

        /// <summary>The form's action buttons, set when it is shown (the plain form has none).</summary>
        public virtual void UpdateActionBar()
        {
        }

        /// <summary>The screen turned or resized: the form lays itself out again.</summary>
        public virtual void UpdateOnConfigurationChanged()
        {
            RequestLayout();
        }

        /// <summary>Whether the form shows a wait message of its own (then the progress dialog shows none).</summary>
        public bool IsWaitMessageShown { get; set; }

        /// <summary>The form's background picture, which its controls draw over (BaseControl.ParentBackground).</summary>
        public Android.Graphics.Bitmap BackgroundImage { get; set; }

        /// <summary>The form is on top again after childForm closed.</summary>
        public virtual void UpdateOnRestore(FormControl childForm)
        {
        }

        /// <summary>The key and touch events of every form (140's Android RFID reader base watches them; the forms'
        /// view code that raises them, 154's BaseControl, is not built, so nothing raises them here).</summary>
        public static event KeyEventHandler GlobalKeyDown;
        public static event KeyEventHandler GlobalKeyUp;
        public static event KeyPressEventHandler GlobalKeyPress;
        public static event System.EventHandler<Android.Views.View.TouchEventArgs> GlobalTouchEvent;
    }
}
