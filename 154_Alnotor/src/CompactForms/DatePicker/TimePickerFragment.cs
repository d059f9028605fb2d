/*
 * A dialog fragment that asks for an hour and minute in a 24-hour TimePickerDialog, starting from
 * a given date-time, and reports back through a callback. On confirm it passes the chosen time on
 * the same day, with seconds set to zero, plus true; on cancel it passes the unchanged starting
 * value plus false. NewInstance stores the start value and the callback in fields, not in fragment
 * arguments.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Fragment.App;
using System;

namespace Alnotor.CompactForms.DatePicker
{
    public class TimePickerFragment : AndroidX.Fragment.App.DialogFragment ,TimePickerDialog.IOnTimeSetListener
    {

        /// <summary>
        /// Tag under which NewDatePicker shows this fragment.
        /// </summary>
        public  static readonly string TAG = "MyTimePickerFragment";

        /// <summary>
        /// The no-op default keeps the handler call away from a null delegate when the fragment is
        /// created without NewInstance.
        /// </summary>
        Action<System.DateTime, bool> timeSelectedHandler =
            (a, b) => { };
        System.DateTime _dt;

        public static TimePickerFragment NewInstance(DateTime dt, Action<DateTime, bool> onTimeSelected)
        {
            TimePickerFragment frag = new TimePickerFragment();
            frag._dt = dt;
            frag.timeSelectedHandler = onTimeSelected;
            // Keeps this instance, and with it _dt and the callback that live only in fields,
            // across configuration changes of the activity.
            frag.RetainInstance = true;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime time = _dt;
            // The final true selects the 24-hour view.
            TimePickerDialog dialog = new TimePickerDialog(Activity, this, time.Hour,
                    time.Minute, true);
            return dialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            timeSelectedHandler(_dt, false);
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            System.DateTime dt = _dt;
            // Year, month and day come from _dt and seconds are set to 0; for example, a start of
            // 14:05:30 and a choice of 9:45 give 09:45:00 on the same day.
            System.DateTime newDate = new System.DateTime(dt.Year, dt.Month,
                         dt.Day, hourOfDay, minute, 0);
            timeSelectedHandler(newDate, true);
        }
    }
}
