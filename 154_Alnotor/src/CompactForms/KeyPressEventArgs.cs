using System;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Carries Android's key event arguments rather than WinForms ones.
    /// </summary>
    public delegate void KeyEventHandler(Object sender, View.KeyEventArgs e);

    /// <summary>
    /// Делегат для события нажатия клавиши.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void KeyPressEventHandler(Object sender, View.KeyEventArgs e);

}
