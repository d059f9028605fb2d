/*
 * Builds a black horizontal strip of three equal-width, single-line, auto-sized white labels: the
 * base code on the left, the device identifier in the center and the program version on the right.
 * The constructor attaches the panel to the given parent and fills in the version at once. The
 * other two labels start empty and are filled or cleared later by the Add and Remove methods.
 * Those methods post their text changes to the owner form's UI thread, so they can be called from
 * any thread.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Core.Widget;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.CommonControlsLib;

using Application = System.Windows.Forms.Application;

namespace Alnotor.Warehouse.Compact
{
    public class AboutAppPanel : LinearLayout
    {
        const int _padding = 6;
        public TextView BaseCodeTextView;
        public TextView DeviceIdTextView;
        private TextView _clientVersionTextView;

        public AboutAppPanel(Context context, ViewGroup parent)
            : base(context)
        {
            // Converts 6 dp to pixels with rounding: at density 2.0 this is 6*2+0.5 = 12.5,
            // truncated to 12 px on each side.
            this.SetPadding((int)(6f * Resources.DisplayMetrics.Density + 0.5f), 0, (int)(6f * Resources.DisplayMetrics.Density + 0.5f), 0);

            this.Id = Common.GetNextId();
            this.Orientation = Android.Widget.Orientation.Horizontal;
            this.SetBackgroundColor(Color.Black);
            this.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 120);

            BaseCodeTextView = CreateTextView("", GravityFlags.Left | GravityFlags.CenterVertical);
            DeviceIdTextView = CreateTextView("", GravityFlags.Center);
            _clientVersionTextView = CreateTextView(MainApp.ProgramVersionOnly, GravityFlags.Right | GravityFlags.CenterVertical);

            // A version that is too long keeps its tail visible, while a long base code keeps its
            // head.
            _clientVersionTextView.Ellipsize = TextUtils.TruncateAt.Start;
            BaseCodeTextView.Ellipsize = TextUtils.TruncateAt.End;

            parent.AddView(this, new ViewGroup.LayoutParams(-1, -2));

            AddView(BaseCodeTextView);
            AddView(DeviceIdTextView);
            AddView(_clientVersionTextView);
        }

        private TextView CreateTextView(string text, GravityFlags gravity)
        {
            var result = new TextView(Context)
            {
                Text = text,
                Gravity = gravity,
            };

            ApplyTextStyle(result);

            return result;
        }

        private void ApplyTextStyle(TextView textView)
        {
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // Text shrinks between 6 and 25 in steps of 1, and unit 1 is the
                // density-independent pixel unit. Devices below API 26 get the same behavior
                // through the AndroidX compat helper.
                textView.SetAutoSizeTextTypeUniformWithConfiguration(6, 25, 1, 1);
            }
            else
            {
                TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(textView, 6, 25, 1, 1);
            }

            textView.Typeface = Typeface.Create(name: "Roboto-Medium", Android.Graphics.TypefaceStyle.Normal);
            textView.SetTextColor(Color.White);
            // Zero width with weight 1 makes the three labels split the panel width equally.
            textView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1f);
            textView.SetSingleLine(true);
        }

        public void AddBaseCode()
        {
            // Ids longer than 12 characters are cut to the first 4 and last 7 around an ellipsis,
            // so ABCDEFGHIJKLMNOPQRST becomes ABCD…NOPQRST. An id of exactly 12 characters is
            // shown whole.
            string baseCode = MainApp.CurrentApp.Id.Length > 12
              ? $"{MainApp.CurrentApp.Id.Substring(0, 4)}…{MainApp.CurrentApp.Id[^7..]}"
              : MainApp.CurrentApp.Id;

            ((Activity)FormStack.OwnerForm).RunOnUiThread(() =>
            {
                BaseCodeTextView.Text = baseCode;
            });
        }

        public void RemoveBaseCode()
        {
            if (BaseCodeTextView != null)
                ((Activity)FormStack.OwnerForm).RunOnUiThread(() =>
                {
                    BaseCodeTextView.Text = string.Empty;
                });
        }
        public void AddDeviceId()
        {
            string deviceID = CommonDevice.Current.GetDeviceId();
            // When the raw id contains the ERRORID marker, the label shows only that marker;
            // otherwise it shows the hash instead of the raw id.
            if (!deviceID.Contains("ERRORID"))
            {
                deviceID = CommonDevice.Current.GetDeviceIdHash();
            }
            else
            {
                deviceID = "ERRORID";
            }

            ((Activity)FormStack.OwnerForm).RunOnUiThread(() =>
            {
                DeviceIdTextView.Text = deviceID;
            });
        }
        public void RemoveDeviceId()
        {
            if (DeviceIdTextView != null)
                ((Activity)FormStack.OwnerForm).RunOnUiThread(() =>
                {
                    DeviceIdTextView.Text = string.Empty;
                });
        }
    }
}
