using Android.Media;

namespace Alnotor
{
    public partial class Common
    {
        /// <summary>
        /// Сообщает медиасканеру об изменении файла, чтобы он стал виден (или пропал) в медиа и при подключении по MTP.
        /// changed: true for a file just created or deleted, false for files announced again; the scanner
        /// treats both alike. listener (may be null) is called once the scan of each path completes.
        /// </summary>
        public static void NotifyFileChanged(string path, bool changed, MediaScannerConnection.IOnScanCompletedListener listener)
        {
            NotifyFileChanged(new string[] { path }, changed, listener);
        }

        public static void NotifyFileChanged(string[] paths, bool changed, MediaScannerConnection.IOnScanCompletedListener listener)
        {
            MediaScannerConnection.ScanFile(Context, paths, null, listener);
        }
    }
}
