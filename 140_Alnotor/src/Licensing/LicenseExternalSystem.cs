/*
 * Describes an external system named in a license by type, name, platform, version and a
 * remote-calls flag. It can format the system as a display line and filter a list down to the
 * entries that match a given system.
 */
using Alnotor.MultiLang;
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Licensing
{
    public class LicenseExternalSystem
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Platform { get; set; }
        public string Version { get; set; }
        public bool RemoteCallsEnabled { get; set; }

        public override string ToString()
        {
            // Example: type "ERP", platform "8.3", name "Trade", version "11.4" with remote calls
            // gives "ERP 8.3: Trade v.11.4" followed directly by the translated "(online)", with
            // no space before it.
            var bld = new StringBuilder();

            bld.Append(this.Type);


            if (!String.IsNullOrEmpty(this.Platform))
                bld.Append(" ").Append(this.Platform);
            if (!String.IsNullOrEmpty(this.Name))
                bld.Append(": ").Append(this.Name);
            if (!String.IsNullOrEmpty(this.Version))
                bld.Append(" v.").Append(this.Version);
            if (RemoteCallsEnabled)
                bld.Append(TR.Translate("AZA6ww-98", "(online)"));
            return bld.ToString();

        }

        /// <summary>
        /// Метод выбирает из информации о подсоеденённых системах [externalSystemsForCheck] подходящие по типу, версии и имени.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static List<LicenseExternalSystem> GetSupportedExtSystems(LicenseExternalSystem dataForCheck, List<LicenseExternalSystem> externalSystemsForCheck)
        {
            List<LicenseExternalSystem> result = new List<LicenseExternalSystem>();

            // A null list gives an empty result.
            if (externalSystemsForCheck == null)
                return result;
            foreach (LicenseExternalSystem extSys in externalSystemsForCheck)
            {
                if (extSys == null || String.IsNullOrEmpty(extSys.Type) || String.IsNullOrEmpty(dataForCheck.Type) || extSys.Type.ToLower() != dataForCheck.Type.ToLower())
                    continue;
                if (!String.IsNullOrEmpty(dataForCheck.Name) && !String.IsNullOrEmpty(extSys.Name) && dataForCheck.Name.ToLower().IndexOf(extSys.Name.ToLower()) < 0)
                    continue;

                if (!String.IsNullOrEmpty(dataForCheck.Platform) && !String.IsNullOrEmpty(extSys.Platform))
                {
                    string dataForCheckPlatform = dataForCheck.Platform;
                    if (dataForCheckPlatform.StartsWith("v"))
                        dataForCheckPlatform = dataForCheckPlatform.Substring(1);
                    string extSysPlatform = extSys.Platform;
                    if (extSysPlatform.StartsWith("v"))
                        extSysPlatform = extSysPlatform.Substring(1);
                    if (!dataForCheckPlatform.StartsWith(extSysPlatform))
                        continue;
                }

                if (!String.IsNullOrEmpty(dataForCheck.Version) && !String.IsNullOrEmpty(extSys.Version))
                {
                    string dataForCheckVersion = dataForCheck.Version;
                    if (dataForCheckVersion.StartsWith("v"))
                        dataForCheckVersion = dataForCheckVersion.Substring(1);
                    if (!dataForCheckVersion.StartsWith(extSys.Version))
                        continue;
                }

                result.Add(extSys);
            }
            return result;
        }
    }
}
