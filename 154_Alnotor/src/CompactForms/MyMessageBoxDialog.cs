using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Needed to dismiss the MsgBox by pressing "Hard" (physical) Enter key.
    /// </summary>
    public class MyMessageBoxDialog : AlertDialog, IDialogInterfaceOnClickListener
    {
        /// <summary>
        /// Process-wide flag set on show and attach, cleared on stop, detach and dismiss; with
        /// several dialogs the last transition wins.
        /// </summary>
        public static bool IsShowingAnyDialog { get; private set; }

        private Action positiveAction;
        private Context context;

        private Action onClose;

        protected MyMessageBoxDialog(Context context) : base(context) { }
        protected MyMessageBoxDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected MyMessageBoxDialog(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler) { }
        protected MyMessageBoxDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { }

        /// <summary>
        /// Create a MyMessageBoxDialog with common params.
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="title">title. can be null or empty string</param>
        /// <param name="mainView">view which will be displayed in the center of dialog. if scrollable is true, this view will be wrapped in ScrollView</param>
        /// <param name="positiveButtonText">if not null or empty (and positiveAction is not null) then "Ok"-like button will be showed with this text</param>
        /// <param name="positiveAction">if not null (and positiveButtonText is not empty) then positive button will be shown. and ths action will be executed when positive button pressed</param>
        /// <param name="contentView">this view will be added to content of dialog (sibling to mainView)</param>
        /// <param name="layoutParams">layout params for contentView</param>
        /// <param name="scrollable">if true then mainView will be wrapped in ScrollView. otherwise mainView wouldn't be scrollable</param>
        /// <param name="onClose">callback, which will be called when dialog closes</param>
        /// <returns></returns>
        public static MyMessageBoxDialog Create(Context context, string title, View mainView, string positiveButtonText, Action positiveAction, View contentView, ViewGroup.LayoutParams layoutParams, Action onClose, bool scrollable = false)
        {
            // Cancelable and touch-outside cancel are off, so closing relies on the positive
            // button, Dismiss or a key handler.
            var dialog = new MyMessageBoxDialog(context);
            dialog.context = context;
            dialog.positiveAction = positiveAction;
            dialog.onClose = onClose;

            dialog.SetCancelable(false); // back button wouldn't close the dialog
            dialog.SetCanceledOnTouchOutside(false); // clicking outside the dialog wouldn't close the dialog
            dialog.SetTitle(title);
            if (scrollable)
            {
                var scrView = new ScrollView(context);
                scrView.AddView(mainView);
                dialog.SetView(scrView);
            }
            else
            {
                dialog.SetView(mainView);
            }

            // Both text and action are required for the positive button; either missing means no
            // button.
            if (!string.IsNullOrEmpty(positiveButtonText) && positiveAction != null)
            {
                // -1 is the positive-button slot, and this dialog itself handles its click.
                dialog.SetButton(-1, positiveButtonText, dialog);
            }

            // contentView is added beside the main view, after SetView.
            dialog.AddContentView(contentView, layoutParams);

            return dialog;
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
            if (positiveAction != null)
                positiveAction();
        }

#pragma warning disable CA1416
        public override void Show()
        {
            // In full-screen or kiosk mode the window is made non-focusable while showing so the
            // system bars stay hidden, then focus is restored.
            bool isFullScreen = SystemUIHelper.IsHidden || FormOptions.Kiosk;
            if (isFullScreen)
            {
                Window.SetFlags(WindowManagerFlags.NotFocusable, WindowManagerFlags.NotFocusable);
                Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUIHelper.flags;
            }

            base.Show();
            IsShowingAnyDialog = true;

            if (isFullScreen)
                Window.ClearFlags(WindowManagerFlags.NotFocusable);
        }
#pragma warning restore CA1416

        protected override void OnStop()
        {
            IsShowingAnyDialog = false;

            base.OnStop();
            // Callbacks and context are dropped on stop; onClose runs at most once.
            positiveAction = null;
            context = null;

            if (onClose != null)
            {
                onClose();
                onClose = null;
            }
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            IsShowingAnyDialog = true;
        }

        public override void OnDetachedFromWindow()
        {
            IsShowingAnyDialog = false;
            base.OnDetachedFromWindow();
        }

        public override void Dismiss()
        {
            IsShowingAnyDialog = false;
            base.Dismiss();
        }
    }
}
