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
			window.Dispose();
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
