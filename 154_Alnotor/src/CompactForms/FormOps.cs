/*
 * Wraps two user32 calls returning handles of the calling thread's active window and focused
 * window.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.CompactForms
{
    public class FormOps
    {
        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        public static extern IntPtr GetActiveWindow();
        [DllImport("user32.dll", EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();
    }
}
