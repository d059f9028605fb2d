/*
 * Pairs a name with the binary form of one value; XmlSerializer writes the data as base64.
 * GlyphInfo.Restore sets the value onto the glyph property whose name matches Name, ignoring case.
 */
using System.Xml.Serialization;

namespace Alnotor.GlyphDesigner
{
    public class SerializableInfo 
    {
        private byte[] data;
        private string name;

        public SerializableInfo() 
        {
        }

        public SerializableInfo(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public byte[] Data 
        {
            get
            { 
                return data;
            }
            set
            {
                data = value;
            }
        }

        public string Name 
        {
            get
            { 
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
}
