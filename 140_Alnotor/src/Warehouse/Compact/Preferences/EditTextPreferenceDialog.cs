/*
 * Dialog fragment that edits a preference through the intPreference layout and restricts its text
 * field to digits. Create passes the preference key in the arguments Bundle under "key", where the
 * base fragment reads it. OnBindDialogView sets the numeric input type before the base class fills
 * in the text.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Preference;
using Java.Lang;

namespace Alnotor.Warehouse.Compact.Preferences
{
    public class EditTextPreferenceDialog : EditTextPreferenceDialogFragmentCompat
    {
        public static EditTextPreferenceDialog Create(string key)
        {
            var fragment = new EditTextPreferenceDialog();
            var b = new Bundle(1);
            b.PutString("key", key);
            fragment.Arguments = b;
            return fragment;
        }

        protected override View OnCreateDialogView(Context context)
        {
            return View.Inflate(context, Resource.Layout.intPreference, null);
        }

        /// <summary>
        /// Flattens a view tree. A non-group returns itself. A group adds itself before each
        /// child's list, so a group with leaves a and b gives [group, a, group, b]. An empty group
        /// gives an empty list.
        /// </summary>
        List<View> getAllChildren(View v)
        {
            if (!(v is ViewGroup)) {
                return new List<View>() { v };
            }

            var result = new List<View>();
            var vg = (ViewGroup)v;
            for (int i = 0; i < vg.ChildCount; i++)
            {
                var child = vg.GetChildAt(i);

                var viewArr = new List<View>();
                viewArr.Add(v);
                viewArr.AddRange(getAllChildren(child));

                result.AddRange(viewArr);
            }
            return result;
        }

        protected override void OnBindDialogView(View view)
        {
            var tmp = view.FindViewById(Android.Resource.Id.Edit);
            var et = tmp as EditText;
            // Stops before the base bind when the layout has no EditText with that id.
            if (tmp as EditText == null) return;
            et.InputType = InputTypes.ClassNumber;

            base.OnBindDialogView(view);
        }
    }
}
