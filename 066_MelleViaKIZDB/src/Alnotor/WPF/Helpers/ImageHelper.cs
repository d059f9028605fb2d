// Written from its caller (066's RezisingImagesInDB migration): only the member it uses.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alnotor.WPF.Helpers
{
    public static class ImageHelper
    {
        /// <summary>Writes the image at sourcePath to targetPath, scaled down to fit maxWidth x maxHeight
        /// (kept as it is when it fits already). The two paths may be the same file.</summary>
        public static void ResizeAndCopyImage(string sourcePath, string targetPath, double maxWidth, double maxHeight)
        {
            Bitmap result;
            using (var source = Image.FromFile(sourcePath))
            {
                var scale = Math.Min(1.0, Math.Min(maxWidth / source.Width, maxHeight / source.Height));
                var width = Math.Max(1, (int)Math.Round(source.Width * scale));
                var height = Math.Max(1, (int)Math.Round(source.Height * scale));
                result = new Bitmap(width, height);
                using (var graphics = Graphics.FromImage(result))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(source, 0, 0, width, height);
                }
            }
            using (result)
                result.Save(targetPath, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
    }
}
