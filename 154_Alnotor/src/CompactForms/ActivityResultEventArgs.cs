/*
 * Carries the request code, result code and returned intent of an Android activity result as event
 * data, in public writable fields.
 */
using Android.App;
using Android.Content;
using System;

namespace Alnotor.CompactForms
{
    public class ActivityResultEventArgs : EventArgs
    {
        public ActivityResultEventArgs(int nRequestCode, Result resultCode, Intent data)
        {
            RequestCode = nRequestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode;
        public Result ResultCode;
        public Intent Data;
    };
}
