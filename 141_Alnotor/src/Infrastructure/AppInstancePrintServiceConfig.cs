/*
 * Applies the same pattern to the print service: the base class uses these overrides to recognise
 * a print service folder, build a PrintServiceWebConfig and reach the print service impersonation
 * entries in the registry under the app id.
 */
namespace Alnotor.Infrastructure
{
	public class AppInstancePrintServiceConfig : AppInstanceServiceConfig
	{
		public AppInstancePrintServiceConfig(string appId, string folderConfigPath, string globalConfigPath)
			: base(appId, folderConfigPath, globalConfigPath)
		{
		}

		public PrintServiceWebConfig Config
		{
			// Creates the folder config on first access; the result is null if it is not a
			// PrintServiceWebConfig.
			get { return FolderBaseConfig as PrintServiceWebConfig; }
		}


		protected override bool IsServiceFolder(string folder)
		{
			return FolderInfo.IsPrintServiceFolder(folder);
		}

		protected override ServiceWebConfigBase CreateConfig(string folder)
		{
			return PrintServiceWebConfig.CreateByFolder(folder);
		}

		protected override string GetRegistryImpersonateLinkName(string location)
		{
			return ImpersonateServiceUser.GetRegistryPrintServiceLinkName(location);
		}

		protected override string GetRegistryImpersonateLinkPassword(string location)
		{
			return ImpersonateServiceUser.GetRegistryPrintServiceLinkPassword(location);
		}

		protected override void SetRegistryImpersonate(ImpersonateServiceUser user, string location)
		{
			PlatformRegistry.SetImpersonatePrintService(user, location);
		}
	}
}
