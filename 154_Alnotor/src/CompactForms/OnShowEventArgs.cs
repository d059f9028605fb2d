/*
 * Event data that carries the FormControl given to the constructor, exposed read-only through
 * FormCtrl.
 */
using System;

namespace Alnotor.CompactForms
{
	public class OnShowEventArgs : System.EventArgs
	{
		private FormControl _formCtrl;
		public OnShowEventArgs(FormControl ctrl)
			: base()
		{
			_formCtrl = ctrl;
		}

		public FormControl FormCtrl
		{
			get
			{
				return _formCtrl;
			}
		}
	}
}
