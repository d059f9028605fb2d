using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Window helpers of the COM services (StorageConnector.BringWindowToTop, GetHWND): find a
    /// top-level window by its title and bring it to the foreground.
    /// </summary>
    [ComVisible(false)]
    internal static class Util
    {
        /// <summary>
        /// How long a call with wait = true polls for the window to appear.
        /// </summary>
        private const int WAIT_TIMEOUT_MS = 10000;
        private const int WAIT_STEP_MS = 100;
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "BringWindowToTop")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool BringWindowToTopNative(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern IntPtr GetLastActivePopup(IntPtr hWnd);

        /// <summary>
        /// Handle of the top-level window with this title, or IntPtr.Zero.
        /// </summary>
        public static IntPtr GetHWND(string windowName)
        {
            return FindWindow(null, windowName);
        }

        public static void BringWindowToTop(string windowName, bool wait)
        {
            BringWindowToTop(FindWindowWaiting(windowName, wait), wait);
        }

        /// <summary>
        /// Brings up the window the parent last activated (its dialog), or the parent itself.
        /// </summary>
        public static void BringWindowToTopByParrent(string parentWindowName, bool wait)
        {
            IntPtr parent = FindWindowWaiting(parentWindowName, wait);
            if (parent == IntPtr.Zero) return;
            IntPtr popup = GetLastActivePopup(parent);
            BringWindowToTop(popup == IntPtr.Zero ? parent : popup, wait);
        }

        /// <summary>
        /// With wait = true the call retries until the window has come to the foreground.
        /// </summary>
        public static void BringWindowToTop(IntPtr hwnd, bool wait)
        {
            if (hwnd == IntPtr.Zero) return;
            if (IsIconic(hwnd)) ShowWindow(hwnd, SW_RESTORE);
            int waited = 0;
            while (!(SetForegroundWindow(hwnd) & BringWindowToTopNative(hwnd)) && wait && waited < WAIT_TIMEOUT_MS)
            {
                Thread.Sleep(WAIT_STEP_MS);
                waited += WAIT_STEP_MS;
            }
        }

        private static IntPtr FindWindowWaiting(string windowName, bool wait)
        {
            IntPtr hwnd = FindWindow(null, windowName);
            int waited = 0;
            while (hwnd == IntPtr.Zero && wait && waited < WAIT_TIMEOUT_MS)
            {
                Thread.Sleep(WAIT_STEP_MS);
                waited += WAIT_STEP_MS;
                hwnd = FindWindow(null, windowName);
            }
            return hwnd;
        }
    }
}
