using System.Collections.Generic;
using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The images the markup's img and button blocks show, by path (written from its callers): loaded by the client's
    /// loader (or from the file when it sets none) and kept when the loader lets them be cached.
    /// </summary>
    public static class ImageCache
    {
        private static readonly Dictionary<string, Image> cache = new Dictionary<string, Image>();
        // images registered for a while only (not permanently), and the pictures that handed out their bitmap
        private static readonly List<Image> dynamicImages = new List<Image>();
        private static readonly List<ICacheablePicture> pictures = new List<ICacheablePicture>();

        public static ImageLoader Loader { get; set; }

        /// <summary>
        /// The image at the path, null when there is none.
        /// </summary>
        public static Image GetImage(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            lock (cache)
            {
                Image image;
                if (cache.TryGetValue(path, out image))
                    return image;
                string absolutePath;
                if (Loader != null)
                    image = Loader.LoadImage(path, out absolutePath);
                else if (System.IO.File.Exists(path))
                    image = Image.FromFile(path);
                if (image != null && (Loader == null || Loader.CanCache(path)))
                    cache[path] = image;
                return image;
            }
        }
    

        public static bool ContainsCached(string key)
        {
            lock (cache) return cache.ContainsKey(key);
        }

        public static bool ContainsCached(Image image)
        {
            lock (cache) return cache.ContainsValue(image);
        }

        public static bool ContainsDynamic(Image image)
        {
            lock (cache) return dynamicImages.Contains(image);
        }

        public static void RegisterInCache(string key, Image image, bool permanently)
        {
            lock (cache)
            {
                cache[key] = image;
                if (!permanently)
                    dynamicImages.Add(image);
            }
        }

        public static void RegisterPicture(ICacheablePicture picture)
        {
            lock (cache)
            {
                if (!pictures.Contains(picture))
                    pictures.Add(picture);
            }
        }
    }
}
