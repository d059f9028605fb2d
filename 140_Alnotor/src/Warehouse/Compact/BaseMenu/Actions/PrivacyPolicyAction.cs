/*
 * Always-visible menu action that starts PrivacyPolicyActivity with an explicit Android Intent on
 * Common.Context. It takes nothing from the MainForm passed to Init.
 */
using Android.Content;
using Android.Views;
using Android.Webkit;
using Newtonsoft.Json.Linq;

namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
	public class PrivacyPolicyAction : IMainFormAction {

		public string ActionName { get; set; }
		public string IconColor { get; set; }
		public string Icon { get; set; }

		public bool DoAction() {
			var intent = new Android.Content.Intent(Common.Context, typeof(PrivacyPolicyActivity));
			Common.Context.StartActivity(intent);
			
			return true;
		}

		public void Init(MainForm form) { }

		public bool NeedShow() { return true; }
	}
}
