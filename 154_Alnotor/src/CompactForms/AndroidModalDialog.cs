/*
 * Lets a thread block until the user clicks a button of an alert dialog built through Builder.
 * Show resets the signal, OnClick stores the clicked button and sets the signal, and
 * WaitDialogResult waits and then returns that value.
 */
using System;
using Android.App;
using Android.Content;
using System.Threading;
using Java.Interop;

namespace Alnotor.CompactForms
{
	public class AndroidModalDialog : Java.Lang.Object, IDialogInterfaceOnClickListener
	{
		readonly ManualResetEvent _modalDialogDoneEvent = new ManualResetEvent(false);

		AlertDialog.Builder _builder;

		public AlertDialog.Builder Builder
		{
			get { return _builder ?? (_builder = new AlertDialog.Builder(Common.Context)); }
		}

		public int ModalResult { get; private set; }

		public void Show()
		{ 
			_modalDialogDoneEvent.Reset();
			Builder.Show();
		}

		public int WaitDialogResult()
		{ 
			_modalDialogDoneEvent.WaitOne();
			return ModalResult;
		}

		public void OnClick(IDialogInterface dialog, int which)
		{
			ModalResult = which;
			_modalDialogDoneEvent.Set();
		}
	}
}
