/*
 * Holds an image either as a file path or as base64 text, and stored content takes priority over
 * the path in every read. GetBytes, Save and GetBase64Content fall back to the file only when no
 * content is held. GetBase64Content and XML writing cache the file's encoded bytes back into the
 * content field. XML serialization always writes a "Content" node and reads only that node back,
 * so a deserialized picture carries content and no path. The nested converter maps between
 * Picture, string and byte arrays.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.IO;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// A image usually used as the product image.
    /// </summary>
    [Guid("CC19CBE2-DAA5-4288-B50A-A08BD1896EA2")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.Picture")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Picture : BusinessObject, IXmlSelfSerializable
    {
        /// <summary>
        /// A image usually used as the product image.
        /// </summary>
        public Picture() { }
        /// <summary>
        /// Creates a picture from a file path or from base64 content.
        /// </summary>
        /// <param name="pathOrbase64">The file path or the base64 content.</param>
        public Picture(string pathOrbase64)
        {
            // Null or empty input leaves both path and content empty, so GetBytes returns null and
            // Save returns true without writing a file.
            if (String.IsNullOrEmpty(pathOrbase64))
                return;
            Uri uri;
            if (pathOrbase64.Length <= 255 && Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri))
            {
                path = pathOrbase64;
            }
            else
            {
                strContent = pathOrbase64;
            }
        }
        /// <summary>
        /// A image usually used as the product image.
        /// </summary>
        /// <param name="bytes">The image as a byte array.</param>
        public Picture(byte[] bytes)
        {
            // The bytes are kept only as base64 text; a null array makes Convert.ToBase64String
            // throw ArgumentNullException.
            strContent = Convert.ToBase64String(bytes);
        }
        /// <summary>
        /// Both fields start empty. Every reader below tests content before path, so content wins
        /// when both are set.
        /// </summary>
        private string path = "";
        private string strContent = "";
        /// <summary>
        /// The path to the image.
        /// </summary>
        public string Path
        {
            get { return path; }
        }
        /// <summary>
        /// Save image to device.
        /// </summary>
        /// <param name="savePath">The path to save to.</param>
        /// <returns>True if save sucseed.</returns>
        public bool Save(string savePath)
        {
            // Any failure inside the try, such as an unreadable source or malformed base64, is
            // caught and reported as false.
            bool result = false;
            try
            {
                if (!String.IsNullOrEmpty(strContent))
                {
                    byte[] bts = Convert.FromBase64String(strContent);
                    // FileMode.Create truncates any existing file at savePath.
                    using (FileStream fs = new FileStream(savePath, FileMode.Create))
                    {
                        fs.Write(bts, 0, bts.Length);
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(path))
                    {
                        // File.Copy without the overwrite flag throws when savePath already
                        // exists, and the catch turns that into a false result.
                        File.Copy(path, savePath);
                    }
                }
                // Also reached when neither content nor path is set, so writing nothing still
                // counts as success.
                result = true;
            }
            catch (Exception)
            { }
            return result;
        }
        /// <summary>
        /// Gets the file as a byte array.
        /// </summary>
        /// <returns>The image as a byte array or null if can't.</returns>
        public byte[] GetBytes()
        {
            // Malformed base64 content throws FormatException here, because nothing in this method
            // catches it.
            if (!String.IsNullOrEmpty(strContent))
            {
                byte[] bts = Convert.FromBase64String(strContent);
                return bts;
            }
            else if (!String.IsNullOrEmpty(path) && File.Exists(path))
                return File.ReadAllBytes(path);
            // Null when there is no content and the path is empty or names a missing file.
            return null;
        }

        public string GetBase64Content()
        {
            if (!String.IsNullOrEmpty(strContent))
                return strContent;
            byte[] bts = GetBytes();
            if (bts == null) return null;
            // Caching the encoding means later calls and XML writing reuse it and no longer read
            // the file, even if the file changes.
            strContent = Convert.ToBase64String(bts);
            return strContent;
        }
        #region XML SERIALIZATION
        internal Picture(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            try
            {
                // Any exception while reading the node is swallowed, leaving strContent at its
                // empty initial value; path is never restored.
                strContent = formater.ReadNode(this, schema, "Content", false) as string;
            }
            catch (Exception)
            {
            }
        }

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            try
            {
                if (String.IsNullOrEmpty(strContent))
                    if (!String.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        // The file is decoded as an image rather than copied byte for byte, so the
                        // stored content is a re-encoding of the picture.
                        System.Drawing.Bitmap bitm = new System.Drawing.Bitmap(path);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            System.Drawing.Imaging.ImageFormat format = bitm.RawFormat;
                            // GIF, JPEG and PNG sources keep their format; any other format, such
                            // as BMP, is re-encoded as JPEG.
                            if (!bitm.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif) && !bitm.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) && !bitm.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                                format = System.Drawing.Imaging.ImageFormat.Jpeg;
                            bitm.Save(ms, format);
                            byte[] bts = ms.ToArray();
                            // Storing the result caches it, so the file is read only on the first
                            // write.
                            strContent = Convert.ToBase64String(bts);
                            bitm.Dispose();
                        }
                    }
            }
            catch
            { }
            // Written outside the try, so the node is emitted even when loading the file failed,
            // carrying whatever content is held.
            formater.WriteNode(schema, "Content", strContent);
        }
        #endregion

        #region TYPE CONVERTER
        /// <summary>
        /// Provides the conversion string &lt;-&gt; Picture and byte[] &lt;-&gt; Picture
        /// </summary>
        [ComVisible(false)]
        public class PictureTypeConverter : System.ComponentModel.TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                // String, Picture and byte array sources are accepted directly; other types defer
                // to the base converter.
                if (sourceType == typeof(String) || sourceType == typeof(Picture) || sourceType == typeof(byte[]))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(String) || destinationType == typeof(Picture) || destinationType == typeof(byte[]))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value == null)
                    return null;
                else if (value is string)
                {
                    // Empty text and empty arrays convert to null instead of an empty Picture.
                    if (value.ToString() == "")
                        return null;
                    else
                        return new Picture(value as string);
                }
                else if (value is byte[])
                {
                    if ((value as byte[]).Length == 0)
                        return null;
                    else
                        return new Picture(value as byte[]);
                }
                else if (value is Picture)
                    return (value as Picture).GetBytes();
                return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (value == null)
                    return null;
                else
                {
                    // For a Picture target, strings and byte arrays build a new instance, empty
                    // inputs give null, and an existing Picture is returned as is.
                    if (destinationType == typeof(Picture))
                    {
                        if (value is string)
                        {
                            if (value.ToString() == "")
                                return null;
                            return new Picture(value as string);
                        }
                        else if ((value is byte[]))
                        {
                            if ((value as byte[]).Length == 0)
                                return null;
                            return new Picture(value as byte[]);
                        }
                        else if (value is Picture)
                            return value;
                    }
                    else if (destinationType == typeof(string))
                    {
                        // Converting a Picture to string returns its base64 text, which also
                        // caches that content inside the Picture.
                        if (value is string)
                            return value;
                        else if (value is Picture)
                            return (value as Picture).GetBase64Content();
                    }
                    else if (destinationType == typeof(byte[]))
                    {
                        if (value is byte[])
                            return value;
                        else if (value is Picture)
                            return (value as Picture).GetBytes();
                    }
                    // Reached for every pair not handled above. Unsupported destinations never
                    // reach the base converter, so converting a Picture to int throws here.
                    throw new Exception(String.Format(MultiLang.TR.Translate("AZ6sjg-215","Failed to convert the '{0}'object To the '{1}' type"), value, destinationType.Name));
                }
            }

        }
        #endregion
    }
}
