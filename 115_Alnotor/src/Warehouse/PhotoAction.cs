/*
 * Declares a camera action whose properties hold the camera type, the illumination and aiming
 * switches, image quality and size, an output path and an error transition. The one computed value
 * is ToMemory. It passes PathTemplate to IsFilePath to decide whether the photo is written to a
 * file or kept in memory.
 */
using System;
using Alnotor.Warehouse.Design;
using System.ComponentModel;
using System.Drawing.Design;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL75g-487", "Camera")]
    [ml_DisplayGroup("BLL75Q-486", "Visual, optional")]

    public class PhotoAction : VisualAction
    {
        public PhotoAction() :
            base()
        {
        }


        /// <summary>
        /// Тип камеры - слева или справа
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.CameraTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CameraTypeConverter, Alnotor.ZalvaVik.Design")]
        public string CameraType
        {
            get { return cameraType.ToString(); }
            // The getter returns the enum name, and the setter parses the text case-insensitively,
            // so "imager" sets CameraType.Imager. An unknown name makes Enum.Parse throw
            // ArgumentException, and null makes it throw ArgumentNullException; in both cases the
            // stored value stays unchanged.
            set { cameraType = (CameraType)Enum.Parse(typeof(CameraType), value, true); }
        }
        CameraType cameraType = Alnotor.Warehouse.CameraType.Imager;

        /// <summary>
        /// Включить ли подсветку (если ее поддерживает устройство)
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool Illumination
        {
            get { return illumination; }
            set { illumination = value; }
        }
        bool illumination = false;

        /// <summary>
        /// Включить ли прицельную рамку (если она поддерживается устройством)
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool Aiming
        {
            get { return aiming; }
            set { aiming = value; }
        }
        bool aiming = false;

        /// <summary>
        /// Качество/сжатие изображения 0 .. 100
        /// </summary>
        public int Quality
        {
            // The setter stores the value as given, without clamping it.
            get { return quality; }
            set { quality = value; }
        }
        int quality = 50;

        /// <summary>
        /// Желаемая ширина снимка
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        /// <summary>
        /// Width and Height both start at 0.
        /// </summary>
        int width = 0;

        /// <summary>
        /// Желаемая высота снимка
        /// </summary>
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        int height = 0;

        /// <summary>
        /// Полный путь, включающий имя файла, в котором будет сохранена фотография. Если путь пустой, фотография будет передана в память.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string PathTemplate
        {
            get { return pathTemplate; }
            set { pathTemplate = value; }
        }
        string pathTemplate = "";

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }
        /// <summary>
        /// ErrorDirection starts as an empty string.
        /// </summary>
        string errorDirection = "";

        /// <summary>
        /// Decides by extension alone. After trimming, the path counts as a file only if it ends in
        /// .bmp, .jpg, .gif, .tiff or .png, compared case-sensitively. For example, " photos/a.jpg
        /// " trims to photos/a.jpg and returns true, while a.JPG, a.jpeg and a.tif all return
        /// false.
        /// </summary>
        private bool IsFilePath(string path)
        {
            // Null and empty paths are not files.
            if (string.IsNullOrEmpty(path))
                return false;

            // Trimming affects only this check; the stored pathTemplate keeps its spaces.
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
        /// ToMemory is true whenever IsFilePath rejects pathTemplate. An empty path, a folder path
        /// with no extension or an unrecognised extension all send the photo to memory.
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
