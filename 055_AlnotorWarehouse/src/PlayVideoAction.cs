/*
 * Describes a video to play with its volume and stretching mode. It reads and writes them as the
 * XML attributes video, volume and stretching, alongside the base action's attributes.
 */
using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    public class PlayVideoAction : VisualAction
    {
        private byte volume = 100;
        public PlayVideoAction() 
            : base()
        {

        }

        protected PlayVideoAction(XmlSerializationSchema schema, XmlSerializationFormatter formatter)
            : base(schema, formatter)
        {
            Video = formatter.ReadAttribute(schema, "video", false);
            // Assigns the field directly, so the 100 cap in the Volume setter does not apply to
            // loaded values. Convert.ToByte throws on text that is not a number from 0 to 255.
            this.volume = Convert.ToByte(formatter.ReadAttribute(schema, "volume", false));
            Stretching = (VideoStretching)DataCollection.Convertion.Convert(formatter.ReadAttribute(schema, "stretching", false), typeof(VideoStretching));
        }


        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);

            formater.WriteAttribute(schema, "video", this.Video);
            formater.WriteAttribute(schema, "volume", volume, true);
            formater.WriteAttribute(schema, "stretching", Stretching);

        }

        //Записывать в val формат "проект/видеоФайл.*"
        public string Video { get; set; }
        public VideoStretching Stretching { get; set; }
        public byte Volume 
        {
            get => volume;
            // Caps the volume at 100: setting 150 stores 100.
            set { volume = value > 100 ? (byte)100 : value;}
        }

    }
}
