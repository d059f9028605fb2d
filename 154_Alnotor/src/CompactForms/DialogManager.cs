/*
 * Holds one static reference to the most recently registered dialog; each registration replaces
 * the previous one.
 */
using Android.App;

namespace Alnotor.CompactForms
{
	public static class DialogManager
	{
		static Dialog _lastShownDialog;

		public static void RegisterLastActionDialog(Dialog dialog)
		{
			_lastShownDialog = dialog;
		}

		public static Dialog GetLastDialog()
		{
			return _lastShownDialog;
		}
	}
}
