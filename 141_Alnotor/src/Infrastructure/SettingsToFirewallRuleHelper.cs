using System.Diagnostics;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Firewall rules of a database's servers, named after the database with the "_Data" and "_Print"
	/// postfixes as 089's FirewallHelper names them. Written from its caller AppsManager.RemoveInstance,
	/// which logs a failure and goes on.
	/// </summary>
	internal static class SettingsToFirewallRuleHelper
	{
		public static void RemoveRulesUtil(AppInstance instance, AppInstanceSettings settings)
		{
			RemoveRule(instance.Name + "_Data");
			RemoveRule(instance.Name + "_Print");
		}

		static void RemoveRule(string name)
		{
			ProcessStartInfo psi = new ProcessStartInfo("netsh", string.Format("advfirewall firewall delete rule name=\"{0}\"", name));
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			using (Process p = Process.Start(psi))
			{
				p.WaitForExit();
			}
		}
	}
}
