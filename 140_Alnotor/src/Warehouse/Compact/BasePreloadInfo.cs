/*
 * Reads the environment and authorization descriptions from two XML configuration files and keeps
 * them, along with a flag telling whether both were obtained. Load registers both types with the
 * serializer, reads the environment file and then the authorization file, and sets IsLoaded only
 * when both results are non-null; IsEmpty is its negation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

using Alnotor.DataCollection.Xml;

#pragma warning disable 1591

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Информация, полученная на момент запуска из файлов конфигурации.
    /// </summary>
    public class BasePreloadInfo
    {
        private EnvironmentDescription _envDesc;

        public EnvironmentDescription EnvDesc
        {
            get { return _envDesc; }
        }

        private AuthorizationDescription _authDesc;

        public AuthorizationDescription AuthDesc
        {
            get { return _authDesc; }
        }

        private bool _isLoaded;

        public bool IsLoaded
        {
            get { return _isLoaded; }
        }
		
		public bool IsEmpty
		{
			get {return !IsLoaded;}
		}

        public void Load()
        {
            // Cleared first so that an exception thrown out of Load leaves IsLoaded false.
            _isLoaded = false;

            Alnotor.DataCollection.Xml.XmlSerializer xmlSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();

            try
            {
                xmlSerializer.Booster = new DeserializationBooster();

                xmlSerializer.TypeProvider.Add(typeof(EnvironmentDescription), "Environment", true);
                xmlSerializer.TypeProvider.Add(typeof(AuthorizationDescription), "Authorization", true);
                _envDesc = (EnvironmentDescription)xmlSerializer.DeserializeFile(PathConfiguration.EnvironmentPath);
                _authDesc = (AuthorizationDescription)xmlSerializer.DeserializeFile(PathConfiguration.AuthorizationPath);
            }
            catch (SerializationException ex)
            {
                // In folder-based exchange or manual sync mode, only a serialization error caused
                // by a missing file is swallowed and any other is rethrown; outside those modes
                // every SerializationException is swallowed.
                if (MainApp.FolderBasedExchange || ConnectionManager.ManualSync)
                {
                    FileNotFoundException fileNotFoundException = ex.InnerException as FileNotFoundException;
                    if (fileNotFoundException == null)
                        throw;
                }

                _isLoaded = false;
            }
            catch
            {
                throw;                
            }

            // Both descriptions are required, so one file missing or read as null leaves IsLoaded
            // false.
            if (_envDesc == null
                || _authDesc == null)
            {
                _isLoaded = false;
                return;
            }

            _isLoaded = true;
        }
    }
}
