/*
 * Holds the settings of a photo-taking visual action: camera type, illumination, aiming, quality,
 * picture size, the path template for saving, and the direction to take on error. ToMemory works
 * out from PathTemplate whether the picture is meant for a file or stays in memory. Quality
 * defaults to 50, and width and height default to 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [Guid("D840F87B-879A-4CD0-928F-A2EB76BBA564")]
    [ProgId("Alnotor.Warehouse.PhotoAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PhotoAction : VisualAction
    {
        private CameraType cameraType;
        /// <summary>
        /// Exposed as a string for the designer. The setter parses enum names case-insensitively
        /// and throws on a null or unknown name.
        /// </summary>
        public string CameraType
        {
            get { return cameraType.ToString(); }
            set { cameraType = (CameraType)Enum.Parse(typeof(CameraType), value, true); }
        }

        bool illumination = false;
        public bool Illumination
        {
            get { return illumination; }
            set { illumination = value; }
        }

        bool aiming = false;
        public bool Aiming
        {
            get { return aiming; }
            set { aiming = value; }
        }

        int quality = 50;
        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        int width=0;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        int height = 0;
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        string pathTemplate = "";
        public string PathTemplate
        {
            get { return pathTemplate; }
            set { pathTemplate = value; }
        }

        private string errorDirection = "";
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }

        /// <summary>
        /// Trims the path, then checks case-sensitively whether it ends with .bmp, .jpg, .gif,
        /// .tiff or .png. Example: "photo.jpg " counts as a file path, but "photo.JPG" and
        /// "photo.jpeg" do not.
        /// </summary>
        private bool IsFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            path = path.Trim();

            if (path.EndsWith(".bmp"))
                return true;
            if (path.EndsWith(".jpg"))
                return true;
            if (path.EndsWith(".gif"))
                return true;
            if (path.EndsWith(".tiff"))
                return true;
            if (path.EndsWith(".png"))
                return true;
            return false;
        }

        /// <summary>
        /// True when PathTemplate is empty or lacks one of those extensions, including the default
        /// empty template.
        /// </summary>
        public bool ToMemory
        {
            get
            {
                return !IsFilePath(pathTemplate);
            }
        }
    }
}
