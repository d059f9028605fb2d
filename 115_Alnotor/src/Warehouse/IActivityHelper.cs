using System.IO;
using MultiLang;

namespace Alnotor.Warehouse
{
    public static class IActivityHelper
    {
        /// <summary>
        /// Gets the real file path for the current activity.
        /// </summary>
        private static string GetFullFilePath(this IActivity activity)
        {
            if (!activity.IsGeneratedFileName)
                return activity.FilePath;

            // For generated names, the stored FilePath supplies only the directory.
            var directory = Path.GetDirectoryName(activity.FilePath);
            var fileName = activity.GenerateFileName();
            return Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Warning!!! Unreliable!!! Use carefully!!!
        /// Gets a local file name for the current activity.
        /// </summary>
        public static string GetFileName(this IActivity activity)
        {
            if (activity.IsGeneratedFileName)
            {
                return activity.GenerateFileName();
            }

            return Path.GetFileName(activity.FilePath);
        }

        /// <summary>
        /// Gets the file path for the current activity.
        /// </summary>
        /// <param name="directory">Working directory</param>
        public static string GetFilePath(this IActivity activity, string directory)
        {
            var filePath = GetFullFilePath(activity);
            // Existence is checked on the stored FilePath, not on the computed path. For example,
            // a missing FilePath "C:\old\a.xml" with directory "D:\work" gives "D:\work\a.xml". An
            // empty directory keeps the computed path.
            if (!string.IsNullOrEmpty(directory) && !File.Exists(activity.FilePath))
            {
                filePath = Path.Combine(directory, GetFileName(activity));
            }

            return filePath;
        }
    }


}
