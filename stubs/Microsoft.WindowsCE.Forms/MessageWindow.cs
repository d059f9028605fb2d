// Stand-in for Microsoft.WindowsCE.Forms (the Compact Framework's Windows CE forms library, which these machines
// lack): MessageWindow, the hidden window whose handle a device driver hands to a native scanner or camera library
// and whose WndProc receives that library's messages, over a hidden WinForms control; Message, the message it gets.
using System;

namespace Microsoft.WindowsCE.Forms
{
	public struct Message
	{
		public IntPtr HWnd { get; set; }
		public int Msg { get; set; }
		public IntPtr WParam { get; set; }
		public IntPtr LParam { get; set; }
		public IntPtr Result { get; set; }
	}

	public class MessageWindow : IDisposable
	{
		readonly Window window;

		public MessageWindow()
		{
			window = new Window(this);
			window.CreateControl();
			windows.Add(this);
		}

		public IntPtr Hwnd { get { return window.Handle; } }

		protected virtual void WndProc(ref Message m)
		{
			var message = System.Windows.Forms.Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
			window.BaseWndProc(ref message);
			m.Result = message.Result;
		}

		public void Dispose()
		{
			windows.Remove(this);
			window.Dispose();
		}

		static readonly System.Collections.Generic.List<MessageWindow> windows = new System.Collections.Generic.List<MessageWindow>();

		/// <summary>
		/// What a device program's PostMessage to HWND_BROADCAST does to the message windows (a CipherLab reader announces
		/// each decode so): each open window gets the message. Called by the test that plays the device.
		/// </summary>
		public static void Broadcast(int msg, IntPtr wParam, IntPtr lParam)
		{
			foreach (MessageWindow target in windows.ToArray())
			{
				var message = new Message { HWnd = target.Hwnd, Msg = msg, WParam = wParam, LParam = lParam };
				target.WndProc(ref message);
			}
		}

		class Window : System.Windows.Forms.Control
		{
			readonly MessageWindow owner;

			public Window(MessageWindow owner) { this.owner = owner; }

			public void BaseWndProc(ref System.Windows.Forms.Message m) { base.WndProc(ref m); }

			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				var message = new Message { HWnd = m.HWnd, Msg = m.Msg, WParam = m.WParam, LParam = m.LParam };
				owner.WndProc(ref message);
				m.Result = message.Result;
			}
		}
	}
}
