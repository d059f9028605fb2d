// Stand-in for OpenNETCF.Win32.Win32Window (the Smart Device Framework's wrapper over a native window handle),
// with the members the handheld client calls. On the desktop a window is a WinForms Control found by its
// handle: SetForegroundWindow activates its form, SetWindowPos moves and sizes it and shows it.
using System;
using System.Windows.Forms;

namespace OpenNETCF.Win32
{
	public enum HWND
	{
		TOP = 0,
		BOTTOM = 1,
		TOPMOST = -1,
		NOTOPMOST = -2
	}

	[Flags]
	public enum SWP
	{
		NOSIZE = 0x0001,
		NOMOVE = 0x0002,
		NOZORDER = 0x0004,
		SHOWWINDOW = 0x0040
	}

	public class Win32Window
	{
		private readonly IntPtr handle;

		private Win32Window(IntPtr handle)
		{
			this.handle = handle;
		}

		public IntPtr Handle
		{
			get { return handle; }
		}

		public static Win32Window FromControl(Control control)
		{
			if (control == null)
				return null;
			return new Win32Window(control.Handle);
		}

		public static bool SetForegroundWindow(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			Form form = control.FindForm();
			if (form != null)
				form.Activate();
			control.BringToFront();
			return true;
		}

		public static bool SetWindowPos(IntPtr hWnd, HWND hWndInsertAfter, int x, int y, int cx, int cy, SWP flags)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			if ((flags & SWP.NOMOVE) == 0)
				control.Location = new System.Drawing.Point(x, y);
			if ((flags & SWP.NOSIZE) == 0)
				control.Size = new System.Drawing.Size(cx, cy);
			if (hWndInsertAfter == HWND.TOP && (flags & SWP.NOZORDER) == 0)
				control.BringToFront();
			if ((flags & SWP.SHOWWINDOW) != 0)
				control.Show();
			return true;
		}
	}
}
