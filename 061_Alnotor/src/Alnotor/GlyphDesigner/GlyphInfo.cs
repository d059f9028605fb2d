/*
 * Captures one glyph's state for XML storage and puts it back. The constructor walks the glyph's
 * public properties and binary-serializes each qualifying value into a named SerializableInfo. It
 * then adds fixed entries for settings the XML serializer skips, text measured on an off-screen
 * bitmap, a font file name and a visibility value; DevX glyphs also save their component into
 * ComponentInfo. After XML deserialization has set Glyph, SerializableData and ComponentInfo,
 * Restore sets each entry back onto the glyph by property name and then loads the component bytes.
 * Each pass reuses a single MemoryStream and BinaryFormatter, rewound before every value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Alnotor.Barcoding;
using Alnotor.GlyphDesigner.LabelDesign;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class GlyphInfo 
  {
    /// <summary>
    /// The glyph whose state is captured; XmlSerializer writes it through the Glyph property, using
    /// the types known to DesignPageSerializer.
    /// </summary>
    private Glyph glyph;

    /// <summary>
    /// Holds the bytes written by DevXGlyph.Save. It is set only for DevXGlyph instances and stays
    /// null otherwise; Restore applies it last.
    /// </summary>
    private byte[] componentInfo;

    /// <summary>
    /// Named binary values in the order they were collected. Restore applies them in this order, so
    /// when two entries share a name, the later one is set last and wins.
    /// </summary>
    private SerializableInfo[] serializableData;  
    #region Methods
    
    public GlyphInfo()
    {

    }

    /// <summary>
    /// Collects at once, so glyph must not be null, and later edits to the glyph are not seen.
    /// </summary>
    public GlyphInfo(Glyph glyph)
    {
      this.glyph = glyph;

      CollectInfo();
    }

    #endregion

    #region Properties
    public Glyph Glyph
    {
      get
      { 
        return glyph;
      }
      set
      {
        glyph = value;
      }
    }

    public byte[] ComponentInfo
    {
        get
        { 
          return componentInfo;
        }
        set
        {
          componentInfo = value;
        }
      
    }

    #endregion
    /// <summary>
    /// Fallback sample text, measured when a label or barcode has no text or its text does not fit.
    /// </summary>
    const string TestString = "Teстовая Строка";

    /// <summary>
    /// A type counts as binary-serializable when it implements ISerializable, directly or through a
    /// base, or carries [Serializable] on itself.
    /// </summary>
    private bool IsSerializable(Type type) 
    {
        if (typeof(ISerializable).IsAssignableFrom(type))
            return true;

        object[] attrs = type.GetCustomAttributes(typeof(SerializableAttribute), false);

        if (attrs != null && attrs.Length > 0)
            return true;

        return false;
   }

    /// <summary>
    /// Only an [XmlIgnore] placed on the property itself excludes it. Ignores set through
    /// XmlAttributeOverrides in DesignPageSerializer are not attributes, so they do not count here.
    /// </summary>
    private bool IsSerializable(PropertyInfo property) 
    {
         object[] attrs = property.GetCustomAttributes(typeof(XmlIgnoreAttribute), false);

        if (attrs != null && attrs.Length > 0)
            return false;

        return true;
    } 
       

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, a property passes either when it is readable,
    /// writable, not [XmlIgnore], has no index parameters and the runtime type of its value is
    /// serializable, or when it is declared as Color regardless of the other checks. For example, a
    /// read-only Color property passes.
    /// </summary>
    protected virtual bool NeedSerialize(PropertyInfo property, Type objType) 
    {
      return 
       (
       property.CanWrite &&
        property.CanRead &&
        IsSerializable(property) &&
        property.GetIndexParameters().Length == 0 &&
        IsSerializable(objType)
        || property.PropertyType == typeof(Color)   
      );
    }

    public SerializableInfo[] SerializableData
    {
      get
      { 
        return serializableData;
      }
      set
      {
        serializableData = value;
      }
    }

      /// <summary>
      /// Returns a Graphics on a 1000×1000 pixel bitmap at 100 DPI, set to pixel units and
      /// antialiased grid-fit text, used only for measuring strings. The caller owns both objects;
      /// CollectInfo disposes them at its end.
      /// </summary>
      private Graphics GetBitmap(out Bitmap page)
      {
          Rectangle rect = new Rectangle(0, 0, 1000, 1000);
          page = new Bitmap(rect.Width, rect.Height);
          page.SetResolution(100.0f, 100.0f);
          Graphics resul = Graphics.FromImage(page);
          resul.PageUnit = GraphicsUnit.Pixel;
          resul.CompositingQuality = CompositingQuality.AssumeLinear;
          resul.PixelOffsetMode = PixelOffsetMode.Half;
          resul.SmoothingMode = SmoothingMode.AntiAlias;
          resul.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
          return resul;
      }
      

    private void CollectInfo()
    {
        Bitmap page;
        Graphics g = GetBitmap(out page);
        BinaryFormatter formatter = new BinaryFormatter ();
        using (MemoryStream s = new MemoryStream ())
        {
            // Properties come from the runtime type, so members declared on subclasses are
            // included.
            Type objType = glyph.GetType ();
            PropertyInfo[] properties = objType.GetProperties ();
            ArrayList data = new ArrayList ();
            foreach (PropertyInfo property in properties)
            {

                // Indexers are skipped, since GetValue with null arguments cannot read them.
                if (property.GetIndexParameters().Length == 0)
                {
                    object value = property.GetValue(glyph, null);

                    // Null values are skipped, so such a property keeps the deserialized glyph's
                    // value on restore.
                    if (value != null && NeedSerialize(property, value.GetType()))
                    {
                        s.Position = 0;
                        formatter.Serialize(s, value);

                        SerializableInfo info = new SerializableInfo(property.Name, s.ToArray());
                        data.Add(info);
                    }
                }
            }
            // Only one branch of this chain runs: Barcode2DGlyph, else DevXImageGlyph, else
            // DevXLabelGlyph, else DevXBarCodeGlyph.
            if (glyph is Barcode2DGlyph)
            {
                Barcode2DGlyph gl = glyph as Barcode2DGlyph;
                // The XML overrides in DesignPageSerializer exclude these three settings, so these
                // entries are what carries them.
                SerializableInfo ser = WriteToStream(formatter, s, "Text", gl.Text);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "Symbology", gl.Symbology);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "Resolution", gl.Resolution);
                data.Add(ser);
            }
            else
            {
                DevXImageGlyph img = glyph as DevXImageGlyph;
                if (img != null)
                {
                    // Only the image resolutions are recorded, and only when the picture holds an
                    // image.
                    Image bit = img.Picture.Image;
                    if (bit != null)
                    {
                        SerializableInfo ser = WriteToStream(formatter, s, "ImageHorizontalResolution", bit.HorizontalResolution);
                        data.Add(ser);
                        ser = WriteToStream(formatter, s, "ImageVerticalResolution", bit.VerticalResolution);
                        data.Add(ser);

                    }
                }
                else
                {
                    DevXLabelGlyph liabel = glyph as DevXLabelGlyph;
                    if (liabel != null)
                    {

                        XRLabel l = liabel.Label;
                        // Empty label text is measured as TestString, so there is always a
                        // non-empty sample.
                        string txt = String.IsNullOrEmpty(l.Text) ? TestString : l.Text;
                        float bottom;
                        // GetMeasureString returns the size and, through bottom, a limit to
                        // compare the height against. When the height exceeds that limit, the
                        // measurement is redone with TestString, so the stored text always matches
                        // the stored size.
                        SizeF size = liabel.GetMeasureString(txt, g, l.Font, out bottom);

                        if (size.Height > bottom)
                        {
                            txt = TestString;
                            size = liabel.GetMeasureString(TestString, g, l.Font, out bottom);
                        }
                        MeasureStringData gg = new MeasureStringData(txt, size);
                        SerializableInfo ser = WriteToStream(formatter, s, "MeasureStringData", gg);
                        data.Add(ser);
                    }
                    else
                    {
                        DevXBarCodeGlyph barCodeGlyph = glyph as DevXBarCodeGlyph;
                        if (barCodeGlyph != null)
                        {
                            XRBarCode barCode = barCodeGlyph.BarCode;
                            // A barcode that does not show its text gets no measurement entry.
                            if (barCode != null && barCode.ShowText)
                            {

                                string txt = String.IsNullOrEmpty(barCode.Text) ? TestString : barCode.Text;
                                float bottom;
                                SizeF size = barCodeGlyph.GetMeasureString(txt, g, barCode.Font, out bottom);

                                if (size.Height > bottom)
                                {
                                    txt = TestString;
                                    size = barCodeGlyph.GetMeasureString(TestString, g, barCode.Font, out bottom);
                                }
                                MeasureStringData gg = new MeasureStringData(txt, size);
                                SerializableInfo ser = WriteToStream(formatter, s, "MeasureStringData", gg);
                                data.Add(ser);
                            }
                        }
                    }
                }
            }
            if (glyph is ZintBarcodeGlyph)
            {
                ZintBarcodeGlyph gl = glyph as ZintBarcodeGlyph;
                // These settings are written even if the reflection loop already stored them;
                // several are excluded from the XML by the serializer overrides, and this list is
                // what keeps them.
                SerializableInfo ser = WriteToStream(formatter, s, "SymbolID", gl.SymbolID);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "TextToEncode", gl.TextToEncode);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "CompositeMode", gl.CompositeMode);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "DatabarExpandedSegments", gl.DatabarExpandedSegments);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "Module", gl.Module);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "DataMatrixSize", gl.DataMatrixSize);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "SeparatorGS1", gl.SeparatorGS1);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "QRCodeSize", gl.QRCodeSize);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "PDF417RowHeight", gl.PDF417RowHeight);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "PDF417Columns", gl.PDF417Columns);
                data.Add(ser);
                ser = WriteToStream(formatter, s, "Alignment", gl.Alignment);
                data.Add(ser);
            }

            IFontInfo fontInfo = glyph as IFontInfo;
            if (fontInfo != null)
            {
                // Only the file name part is kept, upper-cased; a path ending in "arial.ttf" is
                // stored as "ARIAL.TTF". No entry is written when no file name is found.
                string fontFileName = FontInfoForAndroid.GetFontFileName(fontInfo.Font);
                if (!string.IsNullOrEmpty(fontFileName))
                {
                    fontFileName = Path.GetFileName(fontFileName).ToUpper();
                    SerializableInfo info = WriteToStream(formatter, s, "FontFileName", fontFileName);
                    data.Add(info);
                }
            }

            IGlyphVisible visibleInfo = glyph as IGlyphVisible;
            if (visibleInfo != null)
            {
                // A null value becomes an empty string, so every IGlyphVisible glyph gets a
                // GlyphVisible entry.
                string varlues = visibleInfo.GlyphVisible ?? "";
                SerializableInfo info = WriteToStream(formatter, s, "GlyphVisible", varlues);
                data.Add(info);
            }

            serializableData = data.ToArray(typeof(SerializableInfo)) as SerializableInfo[];
            if (glyph is DevXGlyph)
            {
                // The stream is emptied before Save, so ComponentInfo holds only what the
                // component wrote.
                s.Position = 0;
                s.SetLength(0);
                DevXGlyph component = glyph as DevXGlyph;
                component.Save(s);
                componentInfo = s.ToArray();
            }
        }
        // The measuring bitmap and its Graphics are released after the stream is closed.
        g.Dispose();
        page.Dispose();
    }

      /// <summary>
      /// Empties the shared stream before serializing, so the returned bytes hold only this value;
      /// name becomes the property looked up in Restore.
      /// </summary>
      private SerializableInfo WriteToStream(BinaryFormatter formatter, MemoryStream stream, string name, object val)
      {
          stream.Position = 0;
          stream.SetLength(0);
          formatter.Serialize(stream, val);
          SerializableInfo info = new SerializableInfo(name, stream.ToArray());
          return info;
      }

    /// <summary>
    /// Copies buffer to the start of the shared stream and rewinds it; the formatter then reads one
    /// object graph from position 0.
    /// </summary>
    private object  LoadObject(IFormatter formatter, byte[] buffer, Stream stream)
    { 
      stream.Position = 0;
      stream.Write(buffer, 0, buffer.Length);
      stream.Position = 0;
      return formatter.Deserialize(stream);
      
    }

    /// <summary>
    /// Unlike LoadObject, this empties the stream first, so Load sees exactly the saved component
    /// bytes.
    /// </summary>
    private void RestoreDevXGlyph(DevXGlyph glyph, byte[] buffer, Stream stream)
    {
      stream.Position = 0;
      stream.SetLength(0);
      stream.Write(buffer, 0, buffer.Length);
      stream.Position = 0;
      glyph.Load(stream);
    }
    
    /// <summary>
    /// Requires Glyph and SerializableData to be set, as XML deserialization does. Names are
    /// matched, ignoring case, against public instance or static properties of the glyph's runtime
    /// type, and names without such a property are skipped. An entry whose bytes fail to
    /// deserialize or whose setter throws is skipped, and the remaining entries still apply.
    /// Component bytes are loaded after all properties, and the same glyph object is returned.
    /// </summary>
    public Glyph Restore()
    {
      BinaryFormatter formatter = new BinaryFormatter();
      using (MemoryStream s = new MemoryStream())
      {
        Type objType = glyph.GetType();

        foreach (SerializableInfo info in serializableData)
        {
          try
          {
            object val = LoadObject(formatter, info.Data, s);
      
            PropertyInfo p = objType.GetProperty(info.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (p != null)
            {
              p.SetValue(glyph, val, null);
            }
          }
          catch {}
        }
        if (componentInfo != null)
        {
          DevXGlyph comp = glyph as DevXGlyph;
          RestoreDevXGlyph(comp, componentInfo, s); 
        }
      }
          
      return glyph;
    }
  }
}
