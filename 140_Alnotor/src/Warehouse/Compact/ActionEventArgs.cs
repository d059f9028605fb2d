using System;

namespace Alnotor.Warehouse.Compact
{
	public class ActionEventArgs : EventArgs
	{
		/// <summary>
		/// RequestingState defaults to Normal when omitted.
		/// </summary>
		public ActionEventArgs(String nextActionName, ApplicationState requestingState)
		{
			NextActionName = nextActionName;
			RequestingState = requestingState;
		}

		public ActionEventArgs(String nextActionName)
			: this(nextActionName, ApplicationState.Normal)
		{
		}

		/// <summary>
		/// Defaults to an empty action name.
		/// </summary>
		public ActionEventArgs() : this("")
		{
		}

		public String NextActionName { get; private set; }

		public ApplicationState RequestingState { get; private set; }

		/// <summary>
		/// Only code in the same assembly can set this and Searching.
		/// </summary>
		public Boolean TemporaryFinish { get; internal set; }

		public Boolean Searching { get; internal set; }

		/// <summary>
		/// A finish raised while the action goes on reading (RFID tags): it shows no blocking dialogs.
		/// </summary>
		public Boolean WithoutLockUI { get; internal set; }

		public Boolean BackWasPressed { get; set; }
	}
}
