/*
 * Declares a two-member enumeration of background kinds, stored as int values.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Widget;
using Android.Text;

namespace Alnotor.CompactForms
{
    public enum BackgroungListItemType
    {
        /// <summary>
        /// Zero, so default-initialized values select None.
        /// </summary>
        None = 0,
        ButtonFace = 1,
    }
}
