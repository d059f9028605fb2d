/*
 * A masked text field for entering a date, and optionally a time, whose text follows a .NET date
 * format string, with a calendar end icon that opens a Material date picker. SetFormat does the
 * setup work: it normalizes the format, derives the input mask from it and relabels the mask's
 * placeholders for the current language. The Value getter and setter both parse and print text
 * with that same format under the invariant culture. Picking a day goes through
 * OnPositiveButtonClick, which either assigns Value directly or first asks for hour and minute in
 * a TimePickerFragment, then raises SelectDateFromDialog.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms.MaskedEditText;
using Alnotor.DataCollection;
using Google.Android.Material.DatePicker;
using Google.Android.Material.TextField;
using System;
using System.Collections.Generic;
using System.Globalization;
using AndroidX.Fragment.App;
using Android.Util;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Alnotor.CompactForms.DatePicker
{
    public class NewDatePicker : MaskedEditText.MaskedEditText,
        MaterialDatePicker.IMaterialPickerOnPositiveButtonClickListener, View.IOnClickListener
    {
        /// <summary>
        /// Current .NET date format, with dots replaced by slashes. It is used both to print and to
        /// parse Text, and is never empty once the constructor has run.
        /// </summary>
        private string format;
        /// <summary>
        /// Built once in the constructor and shown again on every end-icon click.
        /// </summary>
        MaterialDatePicker materialDatePicker;
        /// <summary>
        /// Maps a language code to six placeholder characters, read by position in
        /// CreateDateTimeMaskOverride: year, month, day, hour, minute, second.
        /// </summary>
        Dictionary<string, string> locales = new Dictionary<string, string>()
        {
            { "ru", "ГМДЧМС"}, { "en", "YMDHMS"}
        };

        /// <summary>
        /// Sets up the calendar dialog, then the default format and mask, then the end icon,
        /// registering this instance both as the dialog's positive-button listener and as the end
        /// icon's click listener.
        /// </summary>
        public NewDatePicker(Context context) : base(context)
        {
            format = "";
            MaterialDatePicker.Builder materialDateBuilder = MaterialDatePicker.Builder.DatePicker();
            materialDateBuilder.SetTitleText(LR.Get("Select a date"));
            materialDateBuilder.SetTheme(Resource.Style.MyMaterialCalendarTheme);
            // .Build() will add positive/negative button for us, see:
            // https://github.com/material-components/material-components-android/blob/b80351b/lib/java/com/google/android/material/datepicker/MaterialDatePicker.java#L191
            materialDatePicker = materialDateBuilder.Build();
            materialDatePicker.AddOnPositiveButtonClickListener(this);

            SetFormat("dd/MM/yyyy");
            EndIconMode = EndIconNone;
            SetEndIconDrawable(Resource.Drawable.material_ic_calendar_black_24dp);
            SetEndIconOnClickListener(this);
            // Set on the base because this class overrides the ValueType setter to discard every
            // assignment.
            base.ValueType = TypeCode.DateTime;          
        }
        
        public String DateString
        {
            get
            {
                return EditText.Text;
            }
        }

        /// <summary>
        /// Reads Value, so it also updates ContentError; empty or unparsable text gives
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DateValue
        {
            get {
                if (Value == null)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return (DateTime)Value;
                }
                
            }
        }

        /// <summary>
        /// SetFormat runs first, so the text is printed with the normalized format and the mask
        /// matches it; with emptyEdit the text is cleared and date is ignored.
        /// </summary>
        public void SetDate(DateTime date, string format, bool emptyEdit = false)
        {
            SetFormat(format);
            if(!emptyEdit)
            {
                Text = date.ToString(this.format, CultureInfo.InvariantCulture);
            }
            else
            {
                Text = string.Empty;
            }
            
        }

        public void SelectTextIfNeed()
        {
            EditText.SelectAll();
        }

        /// <summary>
        /// The getter parses Text with format and reports problems through ContentError: an
        /// unfilled mask sets it, a successful parse clears it, and a parse exception sets it and
        /// returns null. Empty text returns null and leaves ContentError as the mask check left it.
        /// </summary>
        public override Object Value
        {
            get
            {
                if (!IsFullCharactersSet)
                {
                    ContentError = true;
                }

                try
                {
                    if (string.IsNullOrEmpty(Text))
                    {
                        return null;
                    }

                    System.Text.RegularExpressions.Regex regex = null;
                    var converted = Convertion.ConvertWithFormat(Text,
                        TypeCode.DateTime, format, null, ref regex);
                    ContentError = false;

                    return converted;
                }
                catch
                {
                    ContentError = true;
                }

                return null;
            }
            // The setter accepts null, a string in the current format, or any value
            // Convertion.Convert can turn into a DateTime. Every failure is swallowed and ends as
            // DateTime.MinValue, and that value clears the text, so MinValue itself can never be
            // shown.
            set
            {
                if (value == null)
                {
                    Text = "";
                    return;
                }

                DateTime parsedValue = DateTime.MinValue;
                try
                {
                    if (value is string)
                    {
                        System.Text.RegularExpressions.Regex regex = null;
                        try
                        {
                            parsedValue = (DateTime)Convertion.ConvertWithFormat(value as string, TypeCode.DateTime, format, null, ref regex);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        parsedValue = (DateTime)Convertion.Convert(value, typeof (DateTime));
                    }
                }
                catch
                { }

                if (parsedValue == DateTime.MinValue)
                {
                    Text = "";
                    return;
                }

                // Printed with the invariant culture, so a '/' in the format comes out as '/'.
                Text = parsedValue.ToString(format, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Fixed at DateTime, because the setter discards whatever it is given.
        /// </summary>
        public override TypeCode ValueType
        {
            get
            {
                return base.ValueType;
            }
            set
            {
                //do not support any other type
            }
        }

        /// <summary>
        /// Raised only after the date, and the time when the format needs one, has been confirmed
        /// in the dialogs and written to Value.
        /// </summary>
        public event EventHandler SelectDateFromDialog;

        /// <summary>
        /// The Material picker hands over its selection as a boxed Java long holding milliseconds
        /// since the Unix epoch.
        /// </summary>
        public void OnPositiveButtonClick(Java.Lang.Object selection)
        {

            // FromUnixTime returns a DateTime whose Kind is Utc.
            var selectedLocalTime = FromUnixTime((long)selection);


            // When the format has a time part, the time dialog opens on the picked day; cancelling
            // it reports false, and then neither Value nor the event changes.
            if (CheckNeedTime(format))
            {
                TimePickerFragment
                .NewInstance(selectedLocalTime, (dd, res) =>
                {
                    if (res == true)
                    {
                        Value = dd;
                        SelectDateFromDialog?.Invoke(this, EventArgs.Empty);
                    }
                })
                .Show((FormStack.OwnerForm as FragmentActivity).SupportFragmentManager,
                       TimePickerFragment.TAG);
            }
            else
            {
                Value = selectedLocalTime;
                SelectDateFromDialog?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These are case-sensitive substring checks. 'dd/MM/yyyy' needs no time, since 'MM' is not
        /// 'mm', while 'dd/MM/yyyy HH:mm' needs one through 'mm'. A null format also counts as
        /// needing time.
        /// </summary>
        private bool CheckNeedTime(string format)
        {
            if (format == null ||
                format.Contains("h") ||
                format.Contains("mm") ||
                format.Contains("s"))
                return true;

            return false;
        }

        /// <summary>
        /// Adds the milliseconds to midnight of the Unix epoch in UTC; 86,400,000 gives exactly one
        /// day later.
        /// </summary>
        public DateTime FromUnixTime(long unixTimeMillis)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddMilliseconds(unixTimeMillis);
        }

        /// <summary>
        /// FormStack.OwnerForm must be a FragmentActivity; otherwise the cast gives null and Show
        /// throws.
        /// </summary>
        public void OnClick(View v)
        {
            Focus();
            materialDatePicker.Show((FormStack.OwnerForm as FragmentActivity).SupportFragmentManager, "");
        }

        /// <summary>
        /// Null or empty falls back to 'dd/MM/yyyy', and every '.' becomes '/', so 'dd.MM.yyyy' is
        /// stored as 'dd/MM/yyyy'. The mask is derived from the stored format, and then its
        /// placeholder letters are swapped for the current language.
        /// </summary>
        public void SetFormat(String format)
        {
            if (string.IsNullOrEmpty(format))
            {
                format = "dd/MM/yyyy";
            }
            format = format.Replace(".", "/");

            this.format = format;
            Mask = TextBox.ConvertMaskDateTimeFormat(format);

            // The language code comes from the current localization assets when present, else from
            // the current UI culture's two-letter ISO name, else it is empty.
            var languageCode = LR.CurrentLocalizationAssets == null ?
                CultureInfo.CurrentUICulture?.TwoLetterISOLanguageName == null ?
                    string.Empty : CultureInfo.CurrentUICulture?.TwoLetterISOLanguageName :
                LR.CurrentLocalizationAssets.LanguageCode;

            this.MaskControl.OverrideMask(CreateDateTimeMaskOverride(languageCode, format));
        }

        /// <summary>
        /// For a language listed in locales, replaces each y, M, d, H, m and s with that language's
        /// character and copies everything else; for 'en', 'dd/MM/yyyy HH:mm' becomes 'DD/MM/YYYY
        /// HH:MM'. Other languages get the format back unchanged.
        /// </summary>
        string CreateDateTimeMaskOverride(string languageCode, string format)
        {
            if (locales.TryGetValue(languageCode, out var datepartsByLocale))
            {
                var formatQ = new Queue<char>(format);

                var mask = "";
                // The loop dequeues before it tests the count, so it needs a non-empty format; its
                // only caller, SetFormat, never passes an empty one.
                do
                {
                    var ch = formatQ.Dequeue();
                    switch (ch)
                    {
                        case 'y':
                            mask += datepartsByLocale[0];
                            break;
                        case 'M':
                            mask += datepartsByLocale[1];
                            break;
                        case 'd':
                            mask += datepartsByLocale[2];
                            break;
                        case 'H':
                            mask += datepartsByLocale[3];
                            break;
                        case 'm':
                            mask += datepartsByLocale[4];
                            break;
                        case 's':
                            mask += datepartsByLocale[5];
                            break;
                        // Separators, and letters without a mapping such as lowercase 'h', are
                        // copied as they are.
                        default:
                            mask += ch;
                            break;
                    }
                } while (formatQ.Count > 0);

                return mask;
            }

            return format;
        }
    }
}
