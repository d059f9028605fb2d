/*
 * Holds a picture in up to three forms: cached encoded bytes, a decoded Image, and a path it can
 * be reloaded from. GetBytes fills the byte cache from the file at the path or by JPEG-encoding
 * the bitmap. GetImage decodes from the bitmap, the bytes, or a single ImageCache.Loader attempt.
 * CleanNativeResources and Dispose free the decoded bitmap, with CleanNativeResources first
 * keeping JPEG bytes when there is no path. XML self-serialization round-trips the bytes as
 * Base-64 in a Content node, and the nested converter maps pictures to and from strings and byte
 * arrays.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Alnotor.CompactForms;
using System.IO;
using SW = System.Windows;
using SWP = System.Windows.Forms.PictureBox;

namespace Alnotor.Warehouse
{
    [Intellisense(true, ContextInfo = ContextInfo.Device)]
    public class Picture : Alnotor.DataCollection.Xml.IXmlSelfSerializable, IDisposable, ICacheablePicture
    {
        /// <summary>
        /// Once set, GetBytes returns this array without touching the file or bitmap again; only
        /// the Path setter clears it.
        /// </summary>
        private byte[] _arrContent = null; // Закешированное содержимое рисунка	
        private Image bmp; // Содержимое рисунка в виде Bitmap
        // Путь к рисунку, по которому мы можем подгружать содержимое.
        // Это может быть как системный путь, так и локальный путь вида {primary}\3\1320383986511.unistore
        private string path = "";
        /// <summary>
        /// Set before the first loader call in GetImage and reset only by the Path setter, so a
        /// failed load by path is not retried on later calls.
        /// </summary>
        private bool tryingToLoadByPath = false; // Чтобы не пытаться в ошибках несколько раз грузить по этому пути

        /// <summary>
        /// Guards bmp; several methods test bmp outside the lock and test it again inside, because
        /// another thread may clear it in between.
        /// </summary>
        private object _lockBmp = new object();

        public Picture() { }

        /// <summary>
        /// Создание нового рисунка из пути/строки Base-64, передаваемой в ТСД, или из последней строки файла datamatrix
        /// </summary>
        /// <param name="pathOrbase64">Путь к файлу или Base-64 строка</param>
        public Picture(string pathOrbase64) : this()
        {
            // Null or empty input leaves a picture with no path, bytes or bitmap.
            if(string.IsNullOrEmpty(pathOrbase64)) return;
            const int MAX_PATH_LEN = 255;
            // Strings up to 255 characters are tried as a URI first, and longer ones go straight
            // to Base-64 decoding. Any short string that Uri.TryCreate accepts as relative or
            // absolute is kept as the path and not decoded.
            if (pathOrbase64.Length <= MAX_PATH_LEN)
            {
                Uri uriResult;
                bool isPath = Uri.TryCreate(pathOrbase64, UriKind.RelativeOrAbsolute, out uriResult);
                if (isPath)
                {
                    this.path = pathOrbase64;
                    return;
                }
            }
            // Text that is not valid Base-64 makes Convert.FromBase64String throw FormatException
            // out of the constructor.
            _arrContent = Convert.FromBase64String(pathOrbase64);
        }


        /// <summary>
        /// Создает кешируемый рисунок, который возвращает путь как FileName. Все операции с этим рисунком должны быть молниеносными.
        /// </summary>
        public Picture(string path, Bitmap bmp) : this()
        {
            // With both set, FileName comes from the path and GetImage returns the bitmap without
            // any file IO.
            this.path = path;
            this.bmp = bmp;
        }

        /// <summary>
        /// Создает рисунок из исходного файла
        /// </summary>
        public Picture(byte[] bytes) : this()
        {
            this._arrContent = bytes;
        }

        /// <summary>
        /// Создает рисунок без пути. Такой рисунок не может выгружаться и подгружаться повторно
        /// </summary>
        public Picture(Bitmap bmp) : this()
        {
            this.bmp = bmp;
        }

        /// <summary>
        /// Возвращает путь к рисунку
        /// </summary>
        public string Path
        {
            get { return path; }
            // Assigning a path drops the cached bytes and bitmap and allows one new load attempt,
            // so the next GetBytes or GetImage reads from the new location. The old bitmap is
            // released here without being disposed.
            set 
            {
                path = value;
                tryingToLoadByPath = false;
                _arrContent = null;
                lock(_lockBmp)
                {
                    bmp = null;
                }
            }
        }

        /// <summary>
        /// Возвращает имя рисунка
        /// </summary>
        public string FileName
        {
            // For a path such as {primary}\3\1320383986511.unistore this yields
            // 1320383986511.unistore.
            get { return String.IsNullOrEmpty(path) ? "" : System.IO.Path.GetFileName(path); }
        }

        /// <summary>
        /// Возвращает содержимое рисунка
        /// </summary>
        public byte[] GetBytes()
        {
			// Sources are tried in order: cached bytes, then the file at the path, then a JPEG
			// encoding of the bitmap. With none of them the result is null.
			if( _arrContent != null )
				return _arrContent;

			if( !string.IsNullOrEmpty(path) && File.Exists(path) )
			{
                using( FileStream file = new FileStream(path, FileMode.Open) )
				{
					byte[] _bytes = new byte[file.Length];
					file.Read(_bytes, 0, (int) file.Length);
					_arrContent = _bytes;
				}
			}
			else
				if( bmp != null )
				{
                    lock (_lockBmp)
                    {
                        if (bmp != null)
                        {
                            using (MemoryStream mem = new MemoryStream())
                            {
                                // Encodes a copy made with new Bitmap(bmp) rather than the shared
                                // image. The JPEG result becomes the byte cache, so later calls
                                // return the same bytes.
                                using (Bitmap thisBmp = new Bitmap(bmp))
                                    thisBmp.Save(mem, ImageFormat.Jpeg);

                                _arrContent = mem.ToArray();
                            }
                        }
                    }
				}

			return _arrContent;
        }

        /// <summary>
        /// Возвращает содержимое рисунка как base64 строку
        /// </summary>
        public string GetBase64Content()
        {
            // Null when GetBytes finds no source; otherwise the Base-64 text of those same bytes.
            byte[] bytes = GetBytes();
            if (bytes == null) return null;
            return Convert.ToBase64String(bytes);
        }

				/// <summary>
				/// Возвращает сразу картинку, предотвращая возможное ИО считывания с флеши устройства
				/// </summary>
				/// <returns>Картинку с содержимым рисунка</returns>
				public Image GetImage()
				{
				    // The whole lookup runs under the lock, so concurrent callers do not decode
				    // twice. Order: existing bitmap, then cached bytes, then the path loader.
				    lock (_lockBmp)
				    {
				        if (bmp != null)
				        {
				            // Registered with ImageCache each time the held bitmap is handed out.
				            ImageCache.RegisterPicture(this);
				            try
				            {
				                // Reading Width probes the bitmap. If that throws
				                // ObjectDisposedException, the field is cleared and the method
				                // falls through to the bytes or the path.
				                if (bmp.Width < 0)
				                    return null;

				                return bmp;
				            }
				            catch (ObjectDisposedException) { bmp = null; }
				        }

				        if (_arrContent != null)
				        {
				            try
				            {
				                using (MemoryStream pic = new MemoryStream(_arrContent, false))
				                {
				                    // The decoded bitmap is kept in bmp for later calls. A decode
				                    // failure is logged, and the path is tried next.
				                    bmp = new Bitmap(pic);
				                    return bmp;
				                }
				            }
				            catch (Exception ex)
				            {
				                Log.Write(LR.Get("Picture.getImage of bytes"), ex);
				            }
				        }

				        if (!string.IsNullOrEmpty(path) && !tryingToLoadByPath)
				        {
				            try
				            {
				                // The flag is set before the load, so an exception or a null
				                // result still counts as the one attempt.
				                tryingToLoadByPath = true;
				                string error;
				                var newImage = ImageCache.Loader.LoadImage(path, out error);
				                if (newImage == null)
				                {
				                    Log.Write(string.Format(LR.Get("Picture.getImage on the path '{0}' was not received."), path));
				                    return null;
				                }

				                // A clone of the loader's image is stored, not the instance the
				                // loader returned.
				                bmp = (Image)newImage.Clone();
				                return bmp;
				            }
				            catch (Exception ex)
				            {
				                Log.Write(LR.Get("Picture.getImage from the path") + path, ex);
				                return null;
				            }
				        }
				    }
				    // Reached when no source is available, or when the path attempt has already
				    // been used.
				    return null;
				}

        /// <summary>
        /// Сохраняет картинку по указанному пути
        /// </summary>
        /// <param name="path">Путь где сохранить</param>
        /// <returns>true - если сохранение прошло успешно, false - если сохранение потерпело неудачу</returns>
        public bool Save(string path, ImageFormat imageFormat)
        {
            bool result = false;
            try
            {
                // The destination becomes this picture's path before anything is written, even if
                // the write then fails.
                this.path = path;

                // The else below pairs with this if, so raw bytes are written only when there is
                // no bitmap. The bitmap branch writes JPEG data. Exceptions are swallowed and
                // reported as false.
                if (bmp != null)
                    lock (_lockBmp)
                    {
                        if (bmp != null)
                        {
                            using (Bitmap thisBmp = new Bitmap(bmp))
                                thisBmp.Save(path, ImageFormat.Jpeg);
                            result = true;
                        }
                    }
                else if (_arrContent != null)
                {
                    // if bmp doesn't exist just save datamatrix file
                    using (System.IO.FileStream datamatrixFile = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
                    {
                        // Cached bytes are written unchanged, in whatever encoding they already
                        // hold.
                        datamatrixFile.Write(_arrContent, 0, _arrContent.Length);
                    }
                    result = true;
                }
            }
            catch (Exception)
            { }

            return result;
        }

				/// <summary>
				/// Cохраняет картинку по указанному пути
				/// </summary>
				/// <param name="path">Путь где сохранить</param>
				/// <returns>
				/// true - если сохранение прошло успешно
				/// false - если сохранение потерпело неудачу
				/// </returns>
				public bool Save(string path)
			  {
				// Delegates with JPEG as the format.
				return Save(path, ImageFormat.Jpeg);
			  }

		/// <summary>
		/// Сохраняет картинку по пути, указанному ранее
		/// </summary>
		/// <exception cref="System.Exception">Генерируется, если пути сохранения/загрузки не были определены</exception>
		/// <returns></returns>
	  public bool Save()
	  {
		// Without a path this throws; otherwise it saves back to the current path through the JPEG
		// overload.
		if(String.IsNullOrEmpty(path)) throw new System.Exception(LR.Get("The image (Picture) cannot be saved because the path to the file is not set"));
		return Save(path);
	  }

      /// <summary>
      /// Reads the Content node written by WriteObjectData as Base-64. Any failure, such as a
      /// missing node or bad text, is swallowed and leaves the picture empty.
      /// </summary>
      internal Picture(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
      {
          try
          {
            string str = formater.ReadNode(this, schema, "Content", false) as string;
            _arrContent = Convert.FromBase64String(str);
          }
          catch
          {
          }
      }

    /// <summary>
    /// Prefers the byte cache, then the file at the path. The bitmap is encoded only when the path
    /// is empty, so a set path whose file is missing writes an empty Content. Unlike GetBytes, this
    /// never fills the byte cache. Errors are logged, and Content is still written.
    /// </summary>
    void Alnotor.DataCollection.Xml.IXmlSelfSerializable.WriteObjectData(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
    {
        string contentBase64 = string.Empty;
        try
        {
            if (this._arrContent != null)
            {
                contentBase64 = System.Convert.ToBase64String(this._arrContent);
            }
            else
            {
                if (!string.IsNullOrEmpty(this.path))
                {
                    if (System.IO.File.Exists(path))
                    {
                        using (System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Open))
                        {
                            byte[] _bytes = new byte[file.Length];
                            int rr = file.Read(_bytes, 0, (int)file.Length);
                            contentBase64 = Convert.ToBase64String(_bytes);
                        }
                    }
                }
                else
                {
                    if (bmp != null)
                    {
                        lock (_lockBmp)
                        {
                            if (bmp != null)
                            {
                                using (MemoryStream mem = new MemoryStream())
                                {
                                    using (Bitmap thisBmp = new Bitmap(bmp))
                                        thisBmp.Save(mem, ImageFormat.Jpeg);

                                    contentBase64 = Convert.ToBase64String(mem.ToArray());
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Alnotor.Log.Write(Alnotor.LR.Get("Picture error creating string content"), ex);
        }
        formater.WriteNode(schema, "Content", contentBase64);
    }

    /// <summary>
    /// Releases the decoded bitmap to free native memory. A picture without a path first keeps JPEG
    /// bytes, so GetImage can decode it again later. Any exception is swallowed.
    /// </summary>
    public void CleanNativeResources()
    {
        lock (_lockBmp)
        {
            try
            {
                if (bmp == null)
                    return;

                if (string.IsNullOrEmpty(path))
                {
                    // Данные могут потеряться так как пути нет. Сохраняем содержимое
                    if (_arrContent == null || _arrContent.Length == 0)
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Only runs when the byte cache is null or empty, so bytes already
                            // held are never overwritten by a re-encode.
                            bmp.Save(ms, ImageFormat.Jpeg);
                            _arrContent = ms.ToArray();
                        }
                }

                bmp.Dispose();
                bmp = null;
            }
            catch
            {
            }
        }
    }

  	/// <summary>
  	/// Makes Dispose run its work once; later calls return immediately.
  	/// </summary>
  	private bool disposed = false;

    /// <summary>
    /// Only the bitmap is released; the path and cached bytes stay, and the instance does not
    /// refuse further use.
    /// </summary>
    public void Dispose()
    {
      if( disposed ) return;
      lock (_lockBmp)
      {
          if (bmp != null)
          {
              bmp.Dispose();
              bmp = null;
          }
      }
      disposed = true;
    }

    ~Picture()
    {
      // The finalizer reuses Dispose, so a picture that was never disposed still releases its
      // bitmap when collected.
      Dispose();
    }

    /// <summary>
    /// Converts Picture to and from string (path or Base-64) and byte[], accepting the same three
    /// types in both directions.
    /// </summary>
    public class PictureTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)
                || sourceType == typeof(Picture)
                || sourceType == typeof(byte[])
                )
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)
                || destinationType == typeof(Picture)
                || destinationType == typeof(byte[])
                )
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Null, an empty string or an empty array yields null rather than an empty Picture.
            if (value == null) return null;
            if (value is string)
            {
                if ((String)value == "")
                    return null;
                else
                    return new Picture((String)value);
            }
            if (value is byte[])
            {
                if (((byte[])value).Length == 0)
                    return null;
                else
                    return new Picture((byte[])value);
            }
            // A Picture passed to ConvertFrom comes back as its bytes, not as a Picture.
            if (value is Picture)
                return ((Picture)value).GetBytes();

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null) return null;
            // Dispatches on the destination type; a Picture converting to Picture is returned as
            // the same instance.
            if (destinationType == typeof(Picture))
            {
                if (value is string)
                {
                    if ((String)value == "")
                        return null;
                    else
                        return new Picture((String)value);
                }
                if (value is byte[])
                {
                    if (((byte[])value).Length == 0)
                        return null;
                    else
                        return new Picture((byte[])value);
                }
                if (value is Picture)
                    return value;
            }
            else if (destinationType == typeof(String))
            {
                if (value is string)
                    return value;
                if (value is Picture)
                    return Convert.ToBase64String(((Picture)value).GetBytes());
            }
            else if (destinationType == typeof(byte[]))
            {
                if (value is byte[])
                    return value;
                if (value is Picture)
                    return ((Picture)value).GetBytes();
            }

            // Every pair not handled above ends here, for example an int converted to string.
            throw new Exception(string.Format(LR.Get("Couldn't convert the '{0}'object To the '{1}'type"), value, destinationType.Name));
        }
    }

  }
}
