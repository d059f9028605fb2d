/*
 * Static helpers for density conversions and for reading colours from the context's theme.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics.Drawables;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Resource = Alnotor.CompactForms.Resource;

namespace Alnotor.Controls {
    class UtilsTri {

        public static float ConvertDpToPixel(Context context, float dp) {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // Scales by density over the 160 dpi baseline: at 480 dpi the factor is 3, so 10 dp
            // gives 30 px. DensityDpi is cast to int because it is exposed as an enum.
            float px = dp * ((int)metrics.DensityDpi / 160f);
            return px;
        }

        public static float ConvertPixelsToDp(Context context, float px) {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // The inverse of ConvertDpToPixel: at 480 dpi, 30 px gives 10 dp.
            float dp = px / ((int)metrics.DensityDpi / 160f);
            return dp;
        } 

        public static int GetAccentColor(Context context) {
            TypedValue typedValue = new TypedValue();
            Android.Content.Res.TypedArray a = context.ObtainStyledAttributes(typedValue.Data, new int[] {Resource.Attribute.colorAccent});
            // Reads the one requested attribute at index 0 and returns 0 (fully transparent) when
            // it does not resolve to a colour. Recycle must come after the read because it hands
            // the array back for reuse; the other colour getters follow the same steps.
            int color = a.GetColor(0, 0);
            a.Recycle();
            return color;
        }

        public static int GetPrimaryColor(Context context) {
            TypedValue typedValue = new TypedValue();
            Android.Content.Res.TypedArray a = context.ObtainStyledAttributes(typedValue.Data, new int[] {Resource.Attribute.colorPrimary});
            int color = a.GetColor(0, 0);
            a.Recycle();
            return color;
        }

        public static int GetPrimaryColorDark(Context context) {
            TypedValue typedValue = new TypedValue();
            Android.Content.Res.TypedArray a = context.ObtainStyledAttributes(typedValue.Data, new int[] {Resource.Attribute.colorPrimaryDark});
            int color = a.GetColor(0, 0);
            a.Recycle();
            return color;
        }

        public static int GetDefaultBackgroundColor(Context context) {
            TypedValue typedValue = new TypedValue();
            Android.Content.Res.TypedArray a = context.ObtainStyledAttributes(typedValue.Data, new int[]{Resource.Attribute.colorControlHighlight});
            int color = a.GetColor(0, 0);
            a.Recycle();
            return color;
        }
    }
}
