/*
 * Shows and hides one app-wide progress dialog, held with its name in static fields that all
 * callers share. ShowMessage runs through FormStack.Invoke and either changes the text of the
 * dialog already showing or builds a new one with MyCustomProgressDialog.ShowDialog. The new
 * dialog gets the shared listener, which turns cancels and escape keys into the public Cancel
 * event. Hide dismisses the dialog unless it is given a name that differs from the stored one.
 * Clearing the static field after dismissal lets the next ShowMessage create a fresh dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Alnotor.CompactForms
{
  public class ProgressDialogCustom
  {
    /// <summary>
    /// The one dialog for the whole app; it is null after Hide, so the next ShowMessage builds a
    /// new one.
    /// </summary>
    static MyCustomProgressDialog dialog;

    /// <summary>
    /// Shows custom ProgressDialog
    /// </summary>
    public static void ShowMessage(string message, string name = "", Context context = null)
    {
        ShowMessage(message, 0, name, context);
    }

    /// <summary>
    /// Shows custom ProgressDialog
    /// </summary>
    public static void ShowMessage(string message, int delayMsek, string name = "", Context context = null)
    {
      if (context == null) context = FormStack.OwnerForm;

      FormStack.Invoke(delegate
      {
        // While a dialog is showing, a second call changes only its text. The name and delay of
        // that call are ignored, and an empty message keeps the old text.
        if (dialog != null && dialog.IsShowing)
        {
          if (!string.IsNullOrEmpty(message))
            dialog?.SetMessage(message);
        }
        else
        {
          // The name is stored so that a named Hide closes only the dialog it was shown with.
          dialogName = name;
          dialog = MyCustomProgressDialog.ShowDialog(message, delayMsek, context, listener);
        }
      });
    }

    /// <summary>
    /// Show ProgressDialog without message
    /// </summary>
    public static void Show(string name = "", Context context = null)
    {
      ShowMessage("", name, context);
    }

    /// <summary>
    /// Hide ProgressDialog
    /// </summary>
    public static void Hide(string name = "")
    {
      FormStack.Invoke(delegate
      {
        // The comparison is case-sensitive. For a dialog shown as "load", Hide("save") returns and
        // leaves it open, while Hide("load") or Hide() dismisses it.
        if (!string.IsNullOrEmpty(name) && String.Compare(name, dialogName) != 0)
          return;
        if (dialog != null)
        {
          dialog.Dismiss();
          dialog = null;
          dialogName = "";
        }
      });
    }

    static string dialogName = "";

    /// <summary>
    /// A single instance of this listener serves every dialog that ShowDialog creates.
    /// </summary>
    class MyListener : Java.Lang.Object, Android.Content.IDialogInterfaceOnCancelListener, Android.Content.IDialogInterfaceOnKeyListener
    {
      public event CancelEventHandler Cancel;
      void OnCancelEvent(Android.Content.IDialogInterface dialog)
      {
        // The handler is copied to a local, so the list cannot change between the null check and
        // the call.
        var cancelHandler = Cancel;
        if (cancelHandler != null)
        {
          var e = new CancelEventArgs(false);
          cancelHandler(this, e);
          // A subscriber that sets e.Cancel keeps this code from dismissing the dialog. With no
          // subscribers, nothing is dismissed here.
          if (!e.Cancel && dialog != null)
            dialog.Dismiss();
        }
      }

      void Android.Content.IDialogInterfaceOnCancelListener.OnCancel(Android.Content.IDialogInterface dialog)
      {
        OnCancelEvent(dialog);
      }

      bool Android.Content.IDialogInterfaceOnKeyListener.OnKey(Android.Content.IDialogInterface dialog, Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
      {
        // Escape or the key set in FormOptions raises the cancel path. Returning true consumes
        // that key, so it gets no further handling.
        if (keyCode == Keycode.Escape || keyCode == FormOptions.EscapeKey)
        {
          OnCancelEvent(dialog);
          return true;
        }
        return false;
      }
    }

    private static MyListener listener = new MyListener();

    /// <summary>
    /// Occurs when the user cancels the operation.
    /// </summary>
    public static event CancelEventHandler Cancel
    {
      // The static event forwards to the listener instance, so subscriptions carry over to every
      // later dialog.
      add { listener.Cancel += value; }
      remove { listener.Cancel -= value; }
    }
  }

  public class MyCustomProgressDialog: Dialog
  {
    public MyCustomProgressDialog(Context context) : base(context)
    {
    }

    public MyCustomProgressDialog(Context context, int theme):base(context, theme)
    {
    }

    public override void Show()
    {
      // In kiosk mode the window is made not focusable while it is shown. It also copies the
      // system UI visibility of the owner activity. The flag is cleared after base.Show so the
      // dialog can take input afterwards.
      var kiosk = Alnotor.CompactForms.FormOptions.Kiosk;
      if (kiosk)
      {
        // Make the window not focusable in kiosk mode while it is being shown
        Window.SetFlags(Android.Views.WindowManagerFlags.NotFocusable, WindowManagerFlags.NotFocusable);

        // Also apply last ui visibility flags
        Window.DecorView.SystemUiVisibility = ((Activity)FormStack.OwnerForm).Window.DecorView.SystemUiVisibility;
      }

      base.Show();

      // Clear not focusable flag after the dialog has been shown
      if (kiosk)
      {
        Window.ClearFlags(Android.Views.WindowManagerFlags.NotFocusable);
      }
    }

    public void SetMessage(string message)
    {
      if (string.IsNullOrEmpty(message)) return;

      // These views are found only in the ProgressDialogCustom layout. In the plain dialog without
      // a content view, no views are found and the method does nothing.
      var progress = Window.DecorView.FindViewById(Resource.Id.progressBar1);
      if(Window.DecorView.FindViewById(Resource.Id.complexWaitMessageParent) is ViewGroup messageParentView)
      {
        if (progress != null)
        {
          // A Label is added as the second child when the parent does not hold exactly two
          // children. The text is set only if child 1 is a Label.
          if (messageParentView.ChildCount != 2)
          {
            var newMessageView = new Alnotor.CompactForms.Label(messageParentView.Context);
            var messageParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            messageParams.Gravity = GravityFlags.CenterVertical;
            messageParams.SetMargins((int)FormStyle.CurrentStyle.MainHorizSpacing, 0, 0, 0);
            messageParentView.AddView(newMessageView, messageParams);
          }
          if (messageParentView.GetChildAt(1) is Label messageView)
          {
            messageView.SetOrUpdateTemplatedText(message);
            // Once a message is shown, the progress bar is hidden and the window behind is dimmed
            // to 0.5.
            progress.Visibility = ViewStates.Gone;
            messageParentView.Visibility = ViewStates.Visible;
            Window.SetDimAmount(.5f);
            Window.AddFlags(WindowManagerFlags.DimBehind);
          }
        }
      }
    }

    /// <summary>
    /// This is used for a delayed message: nothing shows and nothing is dimmed until the delayed
    /// SetMessage runs.
    /// </summary>
    public void HideAllControls()
    {
      var progress = Window.DecorView.FindViewById(Resource.Id.progressBar1);
      var messageParentView = Window.DecorView.FindViewById(Resource.Id.complexWaitMessageParent) as ViewGroup;
      if (progress != null)
        progress.Visibility = ViewStates.Gone;
      if (messageParentView != null)
        messageParentView.Visibility = ViewStates.Gone;
      Window.SetDimAmount(0f);
      Window.ClearFlags(WindowManagerFlags.DimBehind);
    }

    public static MyCustomProgressDialog ShowDialog(string message, int delayMsek, Context context, object listener)
    {
      if (context == null) context = Common.ActiveContext;
      MyCustomProgressDialog dialog = null;
      var currentForm = FormStack.Current;
      // When the current form shows its own wait message, the dialog gets no content view. It is
      // only a transparent window that still receives cancel and key events.
      if (currentForm != null && currentForm.IsWaitMessageShown)
      {
        dialog = new MyCustomProgressDialog(context);
        dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
      }
      else
      {
        dialog = new MyCustomProgressDialog(context, Resource.Style.Widget_AppCompat_ProgressBar);
        dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
        dialog.SetContentView(Resource.Layout.ProgressDialogCustom);
      }
      dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

      // Dimming stays off until SetMessage turns it on.
      dialog.Window.ClearFlags(Android.Views.WindowManagerFlags.DimBehind);

      // Back cancels the dialog and reaches the listener, while touches outside it are ignored.
      dialog.SetCancelable(true);
      dialog.SetCanceledOnTouchOutside(false);
      if (listener is IDialogInterfaceOnCancelListener) dialog.SetOnCancelListener(listener as IDialogInterfaceOnCancelListener);
      if (listener is IDialogInterfaceOnKeyListener) dialog.SetOnKeyListener(listener as IDialogInterfaceOnKeyListener);

      // With delay 0 the message is applied at once; with an empty message, SetMessage returns
      // early and the layout stays as inflated. With a delay such as 500, the dialog is invisible
      // for 500 ms before the message appears.
      if (delayMsek == 0)
      {
        dialog.SetMessage(message);
      }
      else
      {
        dialog.HideAllControls();
        dialog.Window.DecorView.PostDelayed(() =>
        { 
          dialog?.SetMessage(message); 
        }, delayMsek);
      }
      dialog.Show();
      return dialog;
    }
  }
}
