/*
 * Declares an empty abstract base type that derived classes construct through its protected
 * constructor.
 */
namespace System.Xml.Serialization
{
    public abstract class XmlSerializationGeneratedCode
    {
        protected XmlSerializationGeneratedCode()
        {
        }
    }
}
