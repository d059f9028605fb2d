/*
 * Configures a visual action that plays a video by storing a video reference, a volume and a
 * stretching mode. It reads them from XML in its serialization constructor and writes them in
 * WriteXmlAttributes, each time after VisualAction handles the shared attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using MultiLang;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Forms;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Действие отображающее форму с картинкой и запускающее видео с громким звуком.
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL77w-489", "Video playback")]
    [Icon("Action - Видео")]
    [ml_DisplayGroup("BLL75Q-486", "Visual, optional")]
    public class PlayVideoAction : VisualAction
    {
        /// <summary>
        /// Starts at 100, the top of the range the Volume setter allows.
        /// </summary>
        byte volume = 100;

        /// <summary>
        /// Действие отображающее форму с картинкой и запускающее видео с громким звуком.
        /// </summary>
        public PlayVideoAction()
        {
        }

        protected PlayVideoAction(XmlSerializationSchema schema, XmlSerializationFormatter formatter)
            : base(schema, formatter)
        {
            Video = formatter.ReadAttribute(schema, "video", false);
            // Assigns the field directly, so the value read from XML does not pass through the
            // Volume setter's limit. Convert.ToByte throws for text that is not a number or lies
            // outside 0–255.
            volume = Convert.ToByte(formatter.ReadAttribute(schema, "volume", false));
            Stretching = (VideoStretching)Alnotor.DataCollection.Convertion.Convert(formatter.ReadAttribute(schema, "stretching", false), typeof(VideoStretching));
        }

        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);
            formater.WriteAttribute(schema, "video", Video, false);
            formater.WriteAttribute(schema, "volume", volume, true);
            formater.WriteAttribute(schema, "stretching", Stretching);
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Video
        {
            get;
            set;
        }

        public VideoStretching Stretching
        {
            get;
            set;
        }

        public byte Volume
        {
            get { return volume; }
            set 
            { 
                // Values above 100 are clamped rather than rejected, so setting 200 stores 100.
                // The byte type already rules out negatives.
                if (value > 100)
                    volume = 100;
                else
                    volume = value;
            }
        }
    }
}
