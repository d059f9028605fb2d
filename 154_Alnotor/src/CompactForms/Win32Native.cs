using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Windows CE window and GDI entry points the forms call (coredll.dll on the device), with the constants and
    /// structures they pass. Written from its callers (the inplace editors, the combo boxes, PopupFormControl).
    /// </summary>
    public static class Win32Native
    {
        public const int WM_ACTIVATE = 0x0006;
        public const int WM_MOUSEACTIVATE = 0x0021;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int MK_LBUTTON = 0x0001;

        public const int DT_CENTER = 0x0001;
        public const int DT_RIGHT = 0x0002;
        public const int DT_VCENTER = 0x0004;
        public const int DT_SINGLELINE = 0x0020;
        public const int DT_NOPREFIX = 0x0800;

        public const int DFC_BUTTON = 4;
        public const int DFCS_INACTIVE = 0x0100;
        public const int DFCS_CHECKED = 0x0400;

        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        public enum ShowWindowCommands
        {
            SW_SHOWNOACTIVATE = 4
        }

        [Flags]
        public enum SetWindowPosFlags
        {
            SWP_NOACTIVATE = 0x0010
        }

        [Flags]
        public enum GetWindowStyleFlags
        {
            WS_POPUP = unchecked((int)0x80000000)
        }

        [Flags]
        public enum GetWindowStyleExFlags
        {
            WS_EX_TOPMOST = 0x00000008,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_NOACTIVATE = 0x08000000
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(Rectangle r)
            {
                Left = r.Left;
                Top = r.Top;
                Right = r.Right;
                Bottom = r.Bottom;
            }
        }

        [DllImport("coredll.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("coredll.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("coredll.dll")]
        public static extern int IsWindow(IntPtr hWnd);

        [DllImport("coredll.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("coredll.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport("coredll.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("coredll.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("coredll.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("coredll.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("coredll.dll")]
        public static extern int GetSysColor(int nIndex);

        [DllImport("coredll.dll")]
        public static extern bool DrawFrameControl(IntPtr hdc, ref RECT lprc, int uType, int uState);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern int DrawText(IntPtr hdc, string lpString, int nCount, ref RECT lpRect, uint uFormat);

        [DllImport("coredll.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("coredll.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("coredll.dll")]
        public static extern int SetTextColor(IntPtr hdc, int crColor);

        [DllImport("coredll.dll")]
        public static extern int TransparentImage(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hSrc, int xSrc, int ySrc, int cxSrc, int cySrc, int transparentColor);
    }
}

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The system colour indexes (GetSysColor) the forms ask for; written from its caller (InplaceComboBoxTextBlock).
    /// </summary>
    public static class FormControls
    {
        public enum SysColor
        {
            GrayText = 17
        }
    }
}
