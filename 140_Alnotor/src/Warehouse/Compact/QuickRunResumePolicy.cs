/*
 * Decision rules for launch and resume. After app selection, a failed selection stops, a normal
 * run continues, and a quick run continues only with quick login, a restored bundle or a saved
 * user id. The login handler runs outside quick run, the document is restored when not restored
 * from a bundle, and saved state loads with camera permission.
 */
namespace Alnotor.Warehouse.Compact
{
    public static class QuickRunResumePolicy
    {
        public static bool ShouldContinueAfterSelectApp(bool selectAppResult, bool quickRun, bool quickLogin, bool restoredFromBundle, bool hasSavedUserId)
        {
            if (!selectAppResult)
                return false;

            if (!quickRun)
                return true;

            return quickLogin || restoredFromBundle || hasSavedUserId;
        }

        public static bool ShouldRunLoginUserHandler(bool quickRun, bool restoredFromBundle)
        {
            return !quickRun;
        }

        public static bool ShouldRestoreOpenedDocument(bool restoredFromBundle)
        {
            return !restoredFromBundle;
        }

        public static bool ShouldLoadAndroidSavedState(bool cameraPermissionGranted, bool hasOpenedDocumentState)
        {
            return cameraPermissionGranted;
        }
    }
}
