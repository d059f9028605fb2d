using Alnotor.Common;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Firewall rules of a database's servers, named after the database with 089's FirewallHelper's "_Data" and
	/// "_Print" postfixes. Written from its caller AppsManager.RemoveInstance, which logs a failure and goes on.
	/// </summary>
	internal static class SettingsToFirewallRuleHelper
	{
		public static void RemoveRulesUtil(AppInstance instance, AppInstanceSettings settings)
		{
			FirewallHelper.RemoveForDataServer(instance.Name);
			FirewallHelper.RemoveForPrintServer(instance.Name);
		}
	}
}
