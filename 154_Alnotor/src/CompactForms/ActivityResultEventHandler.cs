using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Java.IO;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Обработчик события, связанного с результатом работы Activity.
    /// </summary>
    public delegate void ActivityResultEventHandler(object sender, ActivityResultEventArgs e);
}
