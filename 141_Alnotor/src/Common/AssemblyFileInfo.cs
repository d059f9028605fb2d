using System.Reflection;

namespace Alnotor.Common
{
	/// <summary>
	/// The file version an assembly declares, written from its caller PlatformComponents.GetComComponentVersion
	/// (which passes reflection-only loads, so the attribute is read through CustomAttributeData).
	/// </summary>
	public static class AssemblyFileInfo
	{
		/// <summary>
		/// The AssemblyFileVersion; without one, the assembly version when useAssemblyVersion is set, else null.
		/// </summary>
		public static string GetFileVersion(Assembly assembly, bool useAssemblyVersion)
		{
			foreach (CustomAttributeData data in CustomAttributeData.GetCustomAttributes(assembly))
			{
				if (data.Constructor.DeclaringType.FullName == typeof(AssemblyFileVersionAttribute).FullName)
					return (string)data.ConstructorArguments[0].Value;
			}
			return useAssemblyVersion ? assembly.GetName().Version.ToString() : null;
		}
	}
}
