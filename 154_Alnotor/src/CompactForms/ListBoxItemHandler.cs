using System;
using Android.Graphics;
using Android.Views;
using Android.Runtime;
using System.Windows.Forms;
using static Android.Views.View;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Делегат для события элемента ListBox-а.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="item"></param>
    public delegate void ListBoxItemHandler(Object sender, ListItem item);

}
