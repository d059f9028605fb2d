/*
 * Plain XML-serializable records exchanged with the update web service, with byte arrays sent as
 * base64 text.
 */
namespace Alnotor.UpdateClient.UpdateService {
    /// <summary>
    /// Returned by the update-info queries; unlike UpdateDataStr, When is a real DateTime here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alnotor.ru/EasyWarehouse")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateData {
        
        public string AppName;
        
        public string Description;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        public System.DateTime When;
    }

    /// <summary>
    /// Returned by the full-update download. Here When is text that UpdateManager parses later, and
    /// a second archive, TsdData, is carried next to Data.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alnotor.ru/EasyWarehouse")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateDataStr {
        
        public string AppName;
        
        public string Description;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] TsdData;
        
        public string When;
    }
}
