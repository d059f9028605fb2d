using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace Alnotor.DataCollection
{
    /// <summary>
    /// <b>[B3 definition]</b> Converter of System.Drawing.Bitmap values into a text string and back
    /// 
	/// The conversion saves only original image (or its resized version) without any layers or 
	/// animation, with particular resolution, and in B3 is saved internaly in JPEG format
    /// </summary>
	/// <remarks>
	/// The following code example shows how to use <c>Bitmap</c>
	/// properties in class member. In this example, the
	/// <b>Bitmap</b> serializes – writes and reads back value to/from a text
	/// string during the class serialization to XML.
	/// 
	/// <code>
	/// using System.Xml.Serialization;
	/// using System.Drawing;
	/// using Alnotor.DataCollection;
	/// public class YourClass
	/// {
	/// 	[XmlElement(Type = typeof(Bitmap), ElementName = "PhotoCapture" )]
	/// 	[TypeConverter(typeof(BitmapConverter))]
	/// 	public Bitmap Bmp = null;
	/// }
	/// </code>
    /// </remarks>
    public class BitmapConverter : TypeConverter
    {
        /// <summary>
        /// <b>[B3 definition]</b> Default instance of <c>BitmapConverter</c> converter class
        /// </summary>
        public BitmapConverter()
        {

        }

        /// <summary>
        /// <b>[B3 definition]</b>
        /// returns true if can convert from Bitmap or string
        /// </summary>
        /// <param name="context">environment context</param>
        /// <param name="sourceType">type to be converted</param>
        /// <returns>true, if can be converted</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(Bitmap) || sourceType == typeof(string))
                return true;
            else
                return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// <b>[B3 definition]</b>
        /// true if can convert to Bitmap or string
        /// </summary>
        /// <param name="context">environment context</param>
        /// <param name="destinationType">type to be converted to</param>
        /// <returns>true, if can be converted</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(Bitmap) || destinationType == typeof(string))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// <b>[B3 definition]</b>
        /// Convert from Bitmap to string and from string to Bitmap
        /// the Bitmap is subsealed to JPEG
        /// </summary>
        /// <param name="context">environment context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">object to be converted</param>
        /// <param name="destinationType">destination type</param>
        /// <returns>converted object</returns>
        public override object ConvertTo(ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture, object value, 
            Type destinationType)
        {
            // Any other pairing returns null rather than throwing.
            if ((value is Bitmap) && (destinationType == typeof(string)))
                return ConvertImageToString(value as Bitmap);
            if ((value is string) && (destinationType == typeof(Bitmap)))
                return ConvertStringToImage(value as string);
            return null;
        }

        /// <summary>
        /// <b>[B3 definition]</b>
        /// from Bitmap to string and from string to Bitmap
        /// the Bitmap is subsealed to JPEG
        /// </summary>
        /// <param name="context">environment context</param>
        /// <param name="culture">culture</param>
        /// <param name="value">object to be converted</param>
        /// <returns>converted object</returns>
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value) 
        {
            if (value is Bitmap)
                return ConvertImageToString(value as Bitmap);
            if (value is string)
                return ConvertStringToImage(value as string);
            // Other source types go to the base class, which throws for unsupported types.
            return base.ConvertFrom(context, culture, value);
        }

		  //*** Convert Image to String
		  private string ConvertImageToString(Bitmap bmp)
		  {
			  using (MemoryStream ms = new MemoryStream())
			  {
				  // Saving as JPEG is lossy, so a round trip does not give back identical pixels,
				  // and any transparency is lost.
				  bmp.Save(ms, ImageFormat.Jpeg);
				  byte[] byteArray = ms.ToArray();
				  // Base64 keeps the image text-safe for XML; it grows the data by about a third,
				  // so 3000 JPEG bytes become 4000 characters.
				  return Convert.ToBase64String(byteArray);
			  }
		  }

		  //*** Convert string to Image
		  private Bitmap ConvertStringToImage(string str)
		  {
			  // Throws FormatException when the text is not valid Base64.
			  byte[] bytes = Convert.FromBase64String(str);
			  using (MemoryStream ms = new MemoryStream(bytes, false))
			  {
				  // The Bitmap is built while the stream is open; the stream is disposed on
				  // return, while the Bitmap stays with the caller, who must dispose it.
				  Bitmap bmp;
				  using (Bitmap src = new Bitmap(ms))
					  bmp = new Bitmap(src);
				  return bmp;
			  }
		  }
    }
}
