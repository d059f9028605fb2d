// Stand-in for OpenNETCF.Win32's registry classes (Registry, RegistryKey, RegistryValueKind: the Compact Framework's
// missing registry), over Microsoft.Win32's registry, which Mono keeps in its own store: the members the drivers call.
namespace OpenNETCF.Win32
{
	public enum RegistryValueKind { Unknown = 0, String = 1, ExpandString = 2, Binary = 3, DWord = 4, MultiString = 7 }

	public static class Registry
	{
		public static readonly RegistryKey LocalMachine = new RegistryKey(Microsoft.Win32.Registry.LocalMachine);
	}

	public class RegistryKey
	{
		readonly Microsoft.Win32.RegistryKey key;

		internal RegistryKey(Microsoft.Win32.RegistryKey key) { this.key = key; }

		static RegistryKey Wrap(Microsoft.Win32.RegistryKey key) { return key == null ? null : new RegistryKey(key); }

		public RegistryKey OpenSubKey(string name, bool writable) { return Wrap(key.OpenSubKey(name, writable)); }

		public RegistryKey CreateSubKey(string name) { return Wrap(key.CreateSubKey(name)); }

		public object GetValue(string name, object defaultValue) { return key.GetValue(name, defaultValue); }

		public void SetValue(string name, object value, RegistryValueKind kind) { key.SetValue(name, value, (Microsoft.Win32.RegistryValueKind)kind); }
	}
}
