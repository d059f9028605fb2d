/*
 * Exposes application-wide settings through one shared IExpandable instance that keeps no values
 * of its own and works through BaseRuntimeContext.Current.AppInstance. Creating the instance
 * starts a file watcher on the custom settings folder and refreshes the app instance. Each change
 * the watcher reports triggers another refresh. GetField reads from CacheSettings. SetField
 * refreshes, takes the settings, sets the value and saves them as custom settings, all under a
 * lock. The reflection members return no properties.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Reflection;
    using Alnotor.Common;
    using Alnotor.Infrastructure;

    /// <summary>
    /// Global vars, shared for whole application
    /// </summary>
    public class GlobalVars : IExpandable
    {
        // singleton instance
        private static GlobalVars gv = new GlobalVars();

        private FilesChangeMonitor _customSettingsMonitor;

        /// <summary>
        /// Runs once, from the static initializer of gv, on first use of the type. Any failure
        /// during watcher setup or the first refresh is logged and swallowed, so GetOne still
        /// returns an instance, possibly without a running monitor.
        /// </summary>
        private GlobalVars()
        {
            try
            {
                //reloaded all when sever settings changed
                _customSettingsMonitor = new FilesChangeMonitor(0);
                _customSettingsMonitor.SetOnChanged(this.OnCustomSettingsFileChanged);
                _customSettingsMonitor.StartWatcher(BaseRuntimeContext.Current.AppInstance.Folders.CustomSettingsPath);

                BaseRuntimeContext.Current.AppInstance.Refresh();
            }
            catch (Exception ex)
            {
                Log.Write("GlobalVars.GetFiled.CustomSettingsMonitor initialization failed", ex);
            }
        }
        
        /// <summary>
        /// Ignores which file changed and how; any reported change reloads the whole app instance.
        /// </summary>
        private void OnCustomSettingsFileChanged(string fileName, System.IO.WatcherChangeTypes changeType)
        {
            BaseRuntimeContext.Current.AppInstance.Refresh();
        }

        /// <summary>
        /// Singleton getter
        /// </summary>
        public static GlobalVars GetOne()
        {
            return gv;
        }

        public static string DefaultFileName 
        {
            get
            {
                return "Alnotor.Warehouse.GlobalVars.xml";
            }
        }        

        #region IExpandable Members

        FieldValueCollection IExpandable.Fields
        {
            get
            {
                // Returns a new empty collection on each call; values are reached only by name
                // through GetField and SetField.
                return new FieldValueCollection();
            }
        }

        /// <summary>
        /// Get global variable by name.
        /// CacheSettings use this method
        /// </summary>
        public object GetField(string fieldName)
        {
            return BaseRuntimeContext.Current.AppInstance.CacheSettings.GetValue(fieldName);
        }

        /// <summary>
        /// CacheSettings use this method. Before use GlobalVars.Fields.GetProperties
        /// </summary>
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            return new PropertyInfo[0];
        }

        /// <summary>
        /// CacheSettings use this method. Before use GlobalVars.Fields.GetProperty
        /// </summary>
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            return null;
        }

        /// <summary>
        /// Set global variale by name
        /// </summary>
        public void SetField(string fieldName, object value)
        {
            // The lock makes refresh, modify and save one step for callers in this process, so two
            // writers cannot interleave. Refresh runs before GetSettings so the value is set on
            // the current state rather than on an older copy.
            lock (typeof(GlobalVars))
            {
                BaseRuntimeContext.Current.AppInstance.Refresh();
                AppInstanceSettings settings = BaseRuntimeContext.Current.AppInstance.GetSettings();

                settings.SetValue(fieldName, value);
                BaseRuntimeContext.Current.AppInstance.SaveCustomSettings(settings);
            }
        }

        #endregion
    }
}
