/*
 * Defines a view that only stores an Error and draws nothing of its own, and a portrait-only
 * activity that shows an InfoForm. On Lollipop or later, the activity copies the status bar
 * colour, task label and icon from FormStack.OwnerForm, so that form must already exist and be an
 * Activity when this one is created. The form's pager gets a four-page adapter, and the form
 * itself receives the page-change events.
 */
using Android.Content;
using Android.Views;
using Android.Runtime;
using Android.OS;
using Android.Util;
using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Форма отображения ошибок
    /// </summary>
    public class ErrorDescriptionForm : View
    {
        /// <summary>
        /// Backing field for the Error property; setting it does not redraw the view.
        /// </summary>
        private Error _error;

        public ErrorDescriptionForm(Context context)
          : base(context)
        {
          Initialize();
        }

        public ErrorDescriptionForm(Context context, IAttributeSet attrs)
          : base(context, attrs)
        {
          Initialize();
        }

        public ErrorDescriptionForm(Context context, IAttributeSet attrs, int defStyle)
           : base(context, attrs, defStyle)
        {
          Initialize();
        }

        /// <summary>
        /// Empty, so all three constructors leave the view in its base state.
        /// </summary>
        private void Initialize()
        {
        }

        public Error Error
        {
            get { return _error; }
            set { _error = value; }
        }
    }

    [Android.App.Activity(Label = "Alnotor Platform", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation, Theme = "@style/AppPreferencesTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InfoFormActivity : global::AndroidX.Fragment.App.FragmentActivity
    {

        // Метод вызывается при создании Activity
        protected override void OnCreate(Bundle bundle)
        {
            // Вызываем метод родительского класса
            base.OnCreate(bundle);

            // Скрываем ActionBar
            try
            {
                // Any exception while hiding the action bar is swallowed, so the activity is still
                // created.
                if (ActionBar != null)
                    ActionBar.Hide();
            }
            catch { }

            // Status bar colouring and task descriptions need API 21, so older devices skip this
            // block.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Bitmap icon = null;
                string label = string.Empty;

                // The label and icon come from the owner form's application, not from this
                // activity.
                var app = ((Context)((Android.App.Activity)FormStack.OwnerForm).Application).ApplicationInfo;
                if (app != null)
                {
                    label = app.LoadLabel(FormStack.OwnerForm.PackageManager);
                    icon = BitmapFactory.DecodeResource(FormStack.OwnerForm.Resources, app.Icon);
                }
                // The system bar background flag must be set and translucent status cleared for
                // the status bar colour to be applied.
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.SetStatusBarColor(FormStack.OwnerForm.ActionBarManager.StatusBarColor);
                // The task description changes only when the icon was decoded and the label is not
                // empty.
                if (icon != null && !string.IsNullOrEmpty(label))
                    SetTaskDescription(new ActivityManager.TaskDescription(label, icon,
                        FormStack.OwnerForm.ActionBarManager.StatusBarColor));
            }

            var form = new InfoForm(this, this);
            form.ViewPager.Adapter = new InfoFormAdapter(this.SupportFragmentManager);
            // The form itself is the listener, so it receives the pager's page-change callbacks.
            form.ViewPager.SetOnPageChangeListener(form);

            SetContentView(form);
        }
    }

    public class InfoFormAdapter : FragmentPagerAdapter
    {
        public InfoFormAdapter(AndroidX.Fragment.App.FragmentManager fm)
          : base(fm)
        {
        }

        public override int Count
        {
            // Fixed page count, so GetItem is asked for positions 0 through 3.
            get { return 4; }
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            return new InfoFormFragment(position);
        }

    }
}
