/*
 * Watches the authorization file path and raises the parameterless AuthorizationFileChanged event
 * on each reported change. The static constructor creates and starts the watcher, so watching
 * begins on first access to this class.
 */
using System.IO;
namespace Alnotor.Infrastructure.Helpers
{
    public static class LKAuthorizationFileMonitor
    {
        public static FilesChangeMonitor _authorizationFileMonitor;

        static LKAuthorizationFileMonitor()
        {
            _authorizationFileMonitor = new FilesChangeMonitor(5000);
            _authorizationFileMonitor.SetOnChanged(OnAuthorizationFileChanged);
            _authorizationFileMonitor.StartWatcher(Alnotor.LK.LKConnectionSettings.AuthorizationFilePath);
        }
        public delegate void FileChanged();

        public static event FileChanged AuthorizationFileChanged;


        /// <summary>
        /// The file name and change type are dropped, so subscribers cannot tell which change
        /// occurred.
        /// </summary>
        public static void OnAuthorizationFileChanged(string fileName, WatcherChangeTypes changeType)
        {
            AuthorizationFileChanged?.Invoke();
        }        
    }
}
