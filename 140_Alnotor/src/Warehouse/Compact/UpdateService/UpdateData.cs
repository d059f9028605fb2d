/*
 * Plain data type for XML serialization in the update service's XML namespace, carrying an app
 * name, a description, a binary payload and a timestamp.
 */
namespace Alnotor.Warehouse.Compact.UpdateService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://alnotor.ru/EasyWarehouse")]
    public class UpdateData {
        
        public string AppName;
        
        public string Description;
        
        /// <summary>
        /// Serialized as base64 text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        public System.DateTime When;
    }
}
