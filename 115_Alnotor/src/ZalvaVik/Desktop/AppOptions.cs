/*
 * Answers per-edition questions about a client app: which store page and download file to offer,
 * which Android variant name applies, and which platforms and features the edition supports. Most
 * Is* predicates compare the description's AppId with ids from Apps, and also accept an app whose
 * parent, looked up with Apps.FindById, has one of those ids. The link and variant methods chain
 * these predicates in a fixed order, so an edition that matches several predicates takes the first
 * match.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Alnotor.Infrastructure;

namespace Alnotor.ZalvaVik.Desktop
{               
    /// <summary>
    /// Has only static members and keeps no state, so every answer comes from the description
    /// passed in.
    /// </summary>
    public class AppOptions
    {
        /// <summary>
        /// A null description or the base ZalvaVik edition always gets the base store link. For
        /// any other edition, a non-empty PlayApkLink wins over the built-in links.
        /// </summary>
        public static string GetPlayLink(AppDescription appDescription)
        {
            // The null test must come first, because IsZalvaVik reads AppId. PriceCheck and MDLP
            // editions have no branch in the chain and fall through to the base link. For example,
            // a Retail app with an empty PlayApkLink gets the Retail link, and
            // WarehouseFullCyronia gets the WH link because IsWareHouse is tested before
            // IsCyronia.
            if (appDescription == null || IsZalvaVik(appDescription))
                return "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3";
            else
                return !string.IsNullOrEmpty(appDescription.PlayApkLink) ? appDescription.PlayApkLink
                : IsWareHouse(appDescription) ? "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3.WH"
                : IsCyronia(appDescription) ? "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3.krv"
                : IsRetail(appDescription) ? "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3.Retail"
                : IsEgais3(appDescription) ? "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3.EGAIS3"
                : IsExpress(appDescription) ? "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3.Express"
                : "https://play.google.com/store/apps/details?id=com.alnotor.android.ZalvaVik.v3";
        }

        public static string GetSiteApkLink(AppDescription appDescription)
        {
            // A zero minimum version is passed to the update lookup.
            var minVer = new Version(0, 0, 0, 0);
            // When ApkUpdateLink is set, it is split at its last '/'. For "x/y/app.apk" the
            // directory is "x/y", and the next line takes "app.apk" as the file name.
            var siteDir = string.IsNullOrEmpty(appDescription?.ApkUpdateLink) ? CheckUpdate.PATH_SERVER : appDescription.ApkUpdateLink.Substring(0, appDescription.ApkUpdateLink.LastIndexOf('/'));
            // Without a link, the file is sought under the update server path as "Android/" plus
            // the variant name. A Retail edition looks for "Android/Retail", and a null
            // description looks for "Android/ZalvaVik".
            var filename = string.IsNullOrEmpty(appDescription?.ApkUpdateLink)? "Android/"+ GetAndroidClientVariant(appDescription) : appDescription.ApkUpdateLink.Substring(appDescription.ApkUpdateLink.LastIndexOf('/') + 1);
            var file = CheckUpdate.IsUpdateAvailableFullInfoPath(siteDir, minVer, filename);
            // Null when the lookup finds no file.
            return file?.FilePath;
        }

        /// <summary>
        /// Maps an edition to its Android client variant name. A null or ZalvaVik description
        /// gives "ZalvaVik". The checks run in order and the first match wins, so an app that
        /// is both WH and Retail gets "WH".
        /// </summary>
        public static string GetAndroidClientVariant(AppDescription appDescription = null)
        {                        
            // The leading test is true for null or the exact ZalvaVik id. Unlike GetPlayLink, this
            // chain also covers PriceCheck and both MDLP variants, which are reached only if no
            // earlier check matches.
            return !(appDescription != null && !IsZalvaVik(appDescription)) ? "ZalvaVik" 
                : IsWareHouse(appDescription) ? "WH"
                : IsCyronia(appDescription) ? "Cyronia"
                : IsRetail(appDescription) ? "Retail"
                : IsEgais3(appDescription) ? "Egais3"
                : IsExpress(appDescription) ? "Express"
                : IsPriceCheck(appDescription) ? "PriceCheck"
                : IsMDLPTSD(appDescription) ? "MDLPTSD"
                : IsMDLPRA(appDescription) ? "MDLPRA"               
                : "ZalvaVik";
        }

        /// <summary>
        /// A null description counts as supported. The MDLP cloud, Express and Cyronia editions are
        /// excluded.
        /// </summary>
        public static bool WinCESupported(AppDescription appDescription)
        {
            // IsMdlpCloud works by marking part, not by id. Any app whose MainMarkingPart is
            // "MDLP" is therefore excluded here.
            return (appDescription == null || (!IsMdlpCloud(appDescription) && !IsExpress(appDescription) && !IsCyronia(appDescription)));
        }

        /// <summary>
        /// Printing is offered only for Cyronia. A null description gives false.
        /// </summary>
        public static bool PrintingSupported(AppDescription appDescription)
        {
            return (appDescription != null && IsCyronia(appDescription));
        }
        
        /// <summary>
        /// Same as WinCESupported, except that Cyronia is allowed.
        /// </summary>
        public static bool WinSupported(AppDescription appDescription)
        {
            return (appDescription == null || (!IsMdlpCloud(appDescription) && !IsExpress(appDescription)));
        }
        
        public static bool AndroidSupported(AppDescription appDescription)
        {
            // Returns true for every edition and for null, and never reads the argument.
            return true;
        }

        public static bool IsZalvaVik(AppDescription appDescription)
        {
            // Only an exact id match counts. Unlike most predicates below, children of the
            // ZalvaVik app are not included.
            return (appDescription.AppId == Apps.ZalvaVik.Id);
        }

        public static bool IsWareHouse(AppDescription appDescription)
        {
            // Matches 16 warehouse root ids, each taken either directly or as the app's parent.
            // For example, an app whose ParentId is WarehouseFullBeer counts. Only one level is
            // checked: a grandchild matches only if its own parent is listed. FindById is
            // evaluated again for each parent comparison until a match is found.
            return (appDescription.AppId == Apps.Warehouse.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.Warehouse.Id

                || appDescription.AppId == Apps.WarehouseRFIDFull.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseRFIDFull.Id

                || appDescription.AppId == Apps.WarehouseFullCyronia.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullCyronia.Id

                || appDescription.AppId == Apps.WarehouseFullTires.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullTires.Id

                || appDescription.AppId == Apps.WarehouseFullMilk.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullMilk.Id

                || appDescription.AppId == Apps.WarehouseFullPerfume.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullPerfume.Id

                || appDescription.AppId == Apps.WarehouseFullPhoto.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullPhoto.Id

                || appDescription.AppId == Apps.WarehouseFullMOTP.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullMOTP.Id

                || appDescription.AppId == Apps.WarehouseFullEGAIS_MOTP.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullEGAIS_MOTP.Id

                || appDescription.AppId == Apps.WarehouseFullMDLP_FarmX.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullMDLP_FarmX.Id

                || appDescription.AppId == Apps.WarehouseFull_TraceX.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFull_TraceX.Id

                || appDescription.AppId == Apps.WarehouseFullWater.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullWater.Id

                || appDescription.AppId == Apps.WarehouseFullBicycle.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullBicycle.Id

                || appDescription.AppId == Apps.WarehouseFullWheelchair.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullWheelchair.Id

                || appDescription.AppId == Apps.WarehouseFullBeer.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullBeer.Id
                 
                || appDescription.AppId == Apps.WarehouseFullGrocery.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.WarehouseFullGrocery.Id);
        }
        public static bool IsCyronia(AppDescription appDescription)
        {
            // Only ShoesMarkFullCycle and its children match. WarehouseFullCyronia and
            // RetailFullCyronia are counted by the warehouse and retail predicates instead.
            return (appDescription.AppId == Apps.ShoesMarkFullCycle.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.ShoesMarkFullCycle.Id);
        }

        public static bool IsRetail(AppDescription appDescription)
        {
            // Same pattern as IsWareHouse, over 7 retail root ids.
            return (appDescription.AppId == Apps.Retail.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.Retail.Id

                || appDescription.AppId == Apps.RetailFullCyronia.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullCyronia.Id

                || appDescription.AppId == Apps.RetailFullMOTP.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullMOTP.Id

                || appDescription.AppId == Apps.RetailFullEGAISMOTP.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullEGAISMOTP.Id

                || appDescription.AppId == Apps.RetailFullGrocery.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullGrocery.Id

                || appDescription.AppId == Apps.RetailFullGroceryNoEGAIS.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullGroceryNoEGAIS.Id

                || appDescription.AppId == Apps.RetailFullMDLP.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.RetailFullMDLP.Id);
        }

        public static bool IsEgais3(AppDescription appDescription)
        {
            return (appDescription.AppId == Apps.EGAIS3.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.EGAIS3.Id);
        }

        public static bool IsExpress(AppDescription appDescription)
        {
            return (appDescription.AppId == Apps.Express.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.Express.Id);
        }

        public static bool IsPriceCheck(AppDescription appDescription)
        {
            return (appDescription.AppId == Apps.PriceChecker.Id
                || Apps.FindById(appDescription.AppId).ParentId == Apps.PriceChecker.Id);
        }

        public static bool IsMDLPTSD(AppDescription appDescription)
        {            
            // Matches by exact id, covering both MdlpCloud and MdlpLocal, whereas IsMdlpCloud
            // checks the marking part.
            return (appDescription.AppId == Apps.MdlpCloud.Id || appDescription.AppId == Apps.MdlpLocal.Id);
        }

        public static bool IsMDLPRA(AppDescription appDescription)
        {
            return (appDescription.AppId == Apps.MdlpReverceAccept.Id);
        }

        public static bool IsCloudLite(AppDescription appDescription)
        {
            // MDLP cloud apps are rejected first, so an app is never both CloudLite and MdlpCloud.
            // After that, only a MainMarkingPart of "RTL15" qualifies.
            if (IsMdlpCloud(appDescription)) return false;
            var app = Apps.FindById(appDescription.AppId);
            return app != null && app.MainMarkingPart == "RTL15";
        }
        public static bool IsCloudCommon(AppDescription appDescription)
        {
            // The union of the two cloud checks above.
            return IsMdlpCloud(appDescription) || IsCloudLite(appDescription);
        }

        public static bool IsMdlpCloud(AppDescription appDescription)
        {
            // A null description gives false here, which lets the support checks above call this
            // on null safely.
            if (appDescription == null)
                return false;
            var app = Apps.FindById(appDescription.AppId);
            // An id that FindById cannot resolve gives false.
            return app != null && app.MainMarkingPart == "MDLP";
        }

        public static bool IsMdlpLocal(AppDescription appDescription)
        {
            // Null-safe exact id match, with no parent lookup.
            return appDescription != null && appDescription.AppId == Apps.MdlpLocal.Id;            
        }
    }
}
