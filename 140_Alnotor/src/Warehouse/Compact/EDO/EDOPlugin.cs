/*
 * Asks the generic plugin manager for a remote service by the EDO provider intent name, with
 * EDOPluginConnection as the connection type and a factory override that makes a new instance each
 * call.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Warehouse.Compact.Plugins;

namespace Alnotor.Warehouse.Compact.EDO {
	internal class EDOPlugin : PluginManagerBase<EDOPluginConnection> {
		const string intentName = "com.alnotor.intent.EDOProvider";
		const string pluginName = "com.alnotor.android.ZalvaVik.v3.EDO";

		public EDOPluginConnection GetPluginConnection() {
			return base.GetRemoteService(intentName, intentName);
		}

		protected override EDOPluginConnection CreatePluginConnection() {
			return new EDOPluginConnection();
		}
	}
}
