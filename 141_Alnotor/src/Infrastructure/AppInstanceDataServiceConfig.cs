/*
 * Plugs the data service into AppInstanceServiceConfig: the base class calls these overrides to
 * tell whether a folder is a data service folder, to build a DataServiceWebConfig for a path, and
 * to read and write the data service impersonation entries in the registry, keyed by the app id it
 * passes as location.
 */
namespace Alnotor.Infrastructure
{
    public class AppInstanceDataServiceConfig : AppInstanceServiceConfig
    {
        public AppInstanceDataServiceConfig(string appId, string folderConfigPath, string globalConfigPath)
            : base(appId, folderConfigPath, globalConfigPath)
        {
        }

        public DataServiceWebConfig Config
        {
            // Gives the lazily created folder config; the as-cast yields null if that object is
            // not a DataServiceWebConfig.
            get { return FolderBaseConfig as DataServiceWebConfig; }
        }


        protected override bool IsServiceFolder(string folder)
        {
            return FolderInfo.IsDataServiceFolder(folder);
        }

        protected override ServiceWebConfigBase CreateConfig(string folder)
        {
            return DataServiceWebConfig.CreateByFolder(folder);
        }

        protected override string GetRegistryImpersonateLinkName(string location)
        {
            return ImpersonateServiceUser.GetRegistryDataServiceLinkName(location);
        }

        protected override string GetRegistryImpersonateLinkPassword(string location)
        {
            return ImpersonateServiceUser.GetRegistryDataServiceLinkPassword(location);
        }

        protected override void SetRegistryImpersonate(ImpersonateServiceUser user, string location)
        {
            PlatformRegistry.SetImpersonateDataService(user, location);
        }
    }
}
