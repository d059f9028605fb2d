// Stand-in for Android.Media.MediaScannerConnection and MediaPlayer, Android.Net.Uri, Android.OS.Environment and Java.IO.File of
// Mono.Android (Xamarin/.NET for Android), as 128's LaunchDirectoryHelper and Common.NotifyFileChanged call them.
// No media scanner or Java file system is here: a scan request does nothing and never calls its listener back,
// and a Java file has no path, kind or entries. No sound resources exist here: MediaPlayer.Create gives null, as
// Android does when a resource cannot be prepared. Uri.Parse gives null.
using Android.Content;
using Android.Runtime;

namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback) { }

        public interface IOnScanCompletedListener : IJavaObject
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public static MediaPlayer Create(Context context, int resid) => null;

        public event System.EventHandler Completion;

        public virtual void Start() { }

        public virtual void Release() { }

        public virtual void SeekTo(int msec) { }

        public interface IOnCompletionListener : IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        public interface IOnErrorListener : IJavaObject
        {
            bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra);
        }
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => null;
        public static Uri FromParts(string scheme, string ssp, string fragment) => null;
    }
}

namespace Android.OS
{
    public class Environment : Java.Lang.Object
    {
        public const string MediaMounted = "mounted";

        /// <summary>No external storage is mounted here.</summary>
        public static string ExternalStorageState => "unmounted";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File("/storage/emulated/0");
        /// <summary>The app has no all-files access here.</summary>
        public static bool IsExternalStorageManager => false;
    }
}

namespace Java.IO
{
    public interface ICloseable : IJavaObject
    {
        void Close();
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        readonly string path;

        public File() { }

        public File(string pathname) { path = pathname; }

        public bool Exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
        public virtual string Path => path;
        public virtual string AbsolutePath => path;
        public virtual string Name => null;
        public virtual bool IsHidden => false;
        public virtual bool IsDirectory => false;
        public virtual bool IsFile => false;
        public virtual File[] ListFiles() => new File[0];
        public virtual bool Delete() => false;
        public virtual string CanonicalPath => System.IO.Path.GetFullPath(path);
        /// <summary>Makes the folder (and the ones above it).</summary>
        public virtual bool Mkdirs() => System.IO.Directory.CreateDirectory(path).Exists;
    }

    /// <summary>A Java input stream (InputStreamInvoker's): no bytes wait in it.</summary>
    public class InputStream : Java.Lang.Object
    {
        public virtual int Available() => 0;
    }

    public class UnsupportedEncodingException : Java.Lang.Exception
    {
        public UnsupportedEncodingException(string message) : base(message) { }
    }
}
