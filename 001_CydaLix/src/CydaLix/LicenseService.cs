/*
 * Decides whether this PC may use the add-in, based on a license tied to a hardware ID and the
 * company GLN. The device ID combines a prefix, the machine's hardware ID and the GLN.
 * LoadCurrentInfo checks that ID against a block list, asks LicenseManager for licenses in the
 * platform license folder and picks one into currentProgramLic, recording any failure in
 * LastError. CheckLicense loads on first use and throws KnownException when there is no GLN, no
 * license or no add-in permission. Changing Gln clears the cached license, so the next check
 * reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor;
using Alnotor.Connectivity;
using Alnotor.Licensing;
using Alnotor.Infrastructure;
using System.Runtime.InteropServices;

namespace CydaLix
{
    [ComVisible(false)]
    public class LicenseService
    {
        #region Constants

        internal const string PREFIX_KIZ = "KIZ-";
        internal const string PRODUCT_NAME = "Клеверенс: Шубный маркиратор";
        internal const string PRODUCT_ID = "FF6BAE2E-B19F-4708-8ADB-44CCEAE25DC9";
        internal const string ADDIN_FEATURE = "KIZAddInEnabled";
        #endregion

        #region License Management


        private string _gln;

        public string Gln
        {
            get
            {
                return _gln;
            }
            set
            {
                // Only a real change clears the cache, because the cached license was looked up
                // with the DeviceId built from the old GLN; assigning the same value keeps it.
                if (_gln != value)
                {
                    _gln = value;
                    currentProgramLic = null;
                }
            }
        }
        /// <summary>
        /// With a GLN this is the prefix, the hardware ID, a dash and the GLN; with no GLN it
        /// returns an error text instead of an ID.
        /// </summary>
        public string DeviceId
        {
            get
            {
                if (string.IsNullOrEmpty(Gln))
                    return "ОШИБКА! Не задан GLN юридического лица!";
                else
                    return DEVICE_ID + "-" + Gln;
            }
        }
        /// <summary>
        /// The same ID without the GLN suffix.
        /// </summary>
        public string DeviceIdOldStyle
        {
            get
            {
                return DEVICE_ID;
            }
        }
        /// <summary>
        /// Device IDs that are refused outright; LoadCurrentInfo compares the upper-cased DeviceId
        /// against them, and repeated entries make no difference to Contains.
        /// </summary>
        private static string[] bannedIds = new string[]
        {
            "KIZ-8D0FBF8242CED03641BC28486F8953CC","KIZ-5282EB29CB9A2E98F4DFFEFC0F15166C","KIZ-6D3ECB5FB5841A798D163B945FCBBDDC",

            "KIZ-FA790B56CECB0390DD0B51AF12BB7AE5-4607065002220","KIZ-16526782A357D2A6C73D0B3E84BE2F7D-4610020179998","KIZ-A5B6374D4132D061BA708461612A338C",
"KIZ-D5951D385A2D7A1022024570B7584A24","KIZ-C30BB6C7192E2B137589DE09B6F5CDE8","KIZ-589CD3109CF9E27A7479FDB8014AB5C8",
"KIZ-3557FBBC7376C33FE9ACC746CF9A4D52-4620022909998","KIZ-1159DAA9E4D61C246C19BDA26643AFC1",
"KIZ-1FC93F1DA067EC10ED88FA99E00CEA6F-4650078209995","KIZ-CC96C287DEE5C22BD9E23DA6FC4943B6-4660030389993",
"KIZ-5150BB1BECB04BFDDAA724274E43A8F0-4670022269998","KIZ-8F6687DC98BA5081FBE843D488B898C7",
"KIZ-A93538F453B5B4E51486B70DA409133B-4660027759990","KIZ-B10F183A1DE7D7E765DA1378C7B5AA82-4650073609998","KIZ-5F7B2E9A6522FC08B25BFB8E2A6CB43D-4670022059995","KIZ-D79057FE4939A400ABF67D003BBB9357-4670023909992",
"KIZ-3F2381DC04E2ACCAF899C2599D25D732-4610026469994","KIZ-5150BB1BECB04BFDDAA724274E43A8F0-4670022269998",
"KIZ-8F6687DC98BA5081FBE843D488B898C7","KIZ-3E414382536A4937B133C7DD98158FC6-4670022529993"


        };
        /// <summary>
        /// The license chosen by LoadCurrentInfo; null means none has been found yet or a GLN
        /// change cleared it, and IsLicensed tests only this.
        /// </summary>
        private Alnotor.Licensing.LicensingInfo currentProgramLic = null;
        /// <seealso cref="DeviceId"/>
        private string DEVICE_ID
        {
            get
            {
                // The hardware ID is read again on each access, not cached here.
                return PREFIX_KIZ + WinMachineHardwareId.Value();
            }
        }

        /// <summary>
        /// Error during license check in runtime. No scan limit exceeds and no missing license error should be here.
        /// That may be some unknown error about license file packages, file reading errors, etc.
        /// </summary>
        public string LastError { get; set; }

        public Alnotor.Licensing.LicensingInfo CurrentLicense
        {
            get { return currentProgramLic; }
        }

        /// <summary>
        /// Check for license or trial period. Use this to check what program can be used and
        /// to determinate what license application should be used.
        /// </summary>
        public bool IsLicensed
        {
            get
            {
                return currentProgramLic != null;
            }
        }

        /// <summary>
        /// Sets currentProgramLic only when licenses are found and never resets it to null itself,
        /// so a failed load leaves the field as it was.
        /// </summary>
        private void LoadCurrentInfo()
        {
            LastError = null;
            string defaultLicDir = FolderInfo.GetPlatformLicenseDir();

            List<Alnotor.Licensing.LicensingInfo> licList = null;
            Exception ex = null;
            try
            {
                // With an empty GLN no lookup is done: licList stays null, no exception occurs,
                // and LastError stays null.
                if (!string.IsNullOrEmpty(Gln))
                {
                    // This throw is caught below, so a blocked PC ends with no license and with
                    // LastError set to this message.
                    if (bannedIds.Contains(DeviceId.ToUpperInvariant()))
                        throw new Exception(string.Format("ПК с кодом '{0}' заблокирован по причине замены лицензии.", DeviceId));
                    licList = LicenseManager.CheckLicense(defaultLicDir, DeviceId, PRODUCT_NAME, LicenseManager.DeviceType.UNKNOWN);
                }
            }
            catch (Exception exTemp)
            {
                ex = exTemp;
            }
            // An empty result is recorded only when an exception occurred; an empty list without
            // an error leaves LastError null, so CheckLicense reports its generic message.
            if (licList == null || licList.Count == 0)
            {
                if (ex != null)
                {
                    Log.Write("Проверка лицензии программы", ex);
                    LastError = ex.Message;
                }
            }
            else
            {
                // Falls back to the first license even if none grants the add-in feature;
                // IsAddInLicensed then returns false.
                currentProgramLic = licList[0];

                List<Alnotor.Licensing.LicensingInfo> productLicList = new List<LicensingInfo>();

                // Collects the licenses whose entry for this device has the add-in flag; licenses
                // without an entry for DeviceId are skipped.
                foreach (var lic in licList)
                {
                    var productDeviceInfo = lic.GetDevice(DeviceId, LicenseManager.DeviceType.UNKNOWN);
                    if (productDeviceInfo == null)
                        continue;

                    if (_IsAddInLicensed(productDeviceInfo))
                    {
                        productLicList.Add(lic);
                    }
                }

                //удаляем старую лицензию, если есть новая
                if (productLicList.Count > 0)
                {
                    // Starts with the first add-in license, then replaces it with the first
                    // license in the full licList whose EndDate is null, if there is one.
                    currentProgramLic = productLicList[0];

                    foreach (var lic in licList)
                    {
                        if (lic.EndDate == null)
                        {
                            currentProgramLic = lic;
                            break;
                        }
                    }
                }

                LastError = null;
            }
        }

        #endregion
        /// <summary>
        /// Check for AddIn permission in license. Should be true to use with CS AddIn!
        /// </summary>
        public bool IsAddInLicensed
        {
            get
            {
                if (!IsLicensed)
                    return false;

                // The device entry is looked up again with the current DeviceId, so the result
                // reflects the GLN at the time of the call.
                var productDeviceInfo = currentProgramLic.GetDevice(DeviceId, LicenseManager.DeviceType.UNKNOWN);

                if (productDeviceInfo == null)
                    return false;

                return _IsAddInLicensed(productDeviceInfo);
            }
        }

        /// <summary>
        /// Check if adding device has permissions to use with this library
        /// </summary>
        /// <param name="devLicInfo">Device info with feature list.</param>
        /// <returns></returns>
        private bool _IsAddInLicensed(Alnotor.Licensing.DeviceLicensingInfo devLicInfo)
        {
            // The add-in is allowed only when the device's KIZAddInEnabled flag reads true.
            return devLicInfo.GetBoolField(ADDIN_FEATURE);
        }

        /// <summary>
        /// Check license and throw exception if it is incorrect. Does not ignore license valid period.
        /// </summary>
        public void CheckLicense()
        {
            // The GLN is checked first because DeviceId, and therefore the license lookup, depends
            // on it.
            if (string.IsNullOrEmpty(Gln))
                throw new KnownException("Не задан GLN.");

            // A cached license is reused until Gln changes, while a failed load is retried on
            // every call.
            if (currentProgramLic == null)
                LoadCurrentInfo();

            if (currentProgramLic == null)
            {
                // LastError carries the specific reason, such as a blocked PC; otherwise a generic
                // not-found message is used.
                if (!string.IsNullOrEmpty(LastError))
                    throw new KnownException(LastError);
                else
                    throw new KnownException("Не найдена подходящая лицензия.");
            }

            // A license without the add-in flag still counts as found by IsLicensed, so this
            // separate check raises its own error.
            if (!IsAddInLicensed)
                throw new KnownException("Лицензия на программу найдена, но она не содержит разрешения на работу с компонентой AddIn.CydaLix.");
        }

    }
}
