/*
 * Keeps a connector entry from XML as raw text so it can be written back unchanged.
 * SubscribeReadUnknownType (only under a ConnectorCollection) or ReadXml captures the element's
 * outer XML into description. SetId then reads id, timeoutBehavaior and enabled from it to answer
 * the interface members, and WriteXml emits the same text. The interface setters discard writes,
 * and nothing here assigns timeout, so Timeout reads 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Alnotor.DataCollection.Xml;
using Alnotor.XmlExtension;


namespace Alnotor.Connectivity
{
    public class UnknownConnector : IConnector, IConnectivityBase, IXmlSelfSerializable, IXmlSerializableWithTypeName
    {
        public UnknownConnector()
        {
        }

        string id;
        string description;
        int timeout;
        string timeoutBehavaior;
        bool enabled;

        public string Id { get { return id; } }

        [System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringViewer, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Description { get { return description; } }

        int IConnector.Timeout
        {
            get { return timeout; }
            // Writes are dropped, as in the other setters here, so the reported values come only
            // from the kept XML or the field defaults.
            set { }
        }

        TimeoutBehavaior IConnector.TimeoutBehavaior
        {
            // The name read from the XML, or ThrowException where it names no member.
            get { TimeoutBehavaior value; Enum.TryParse(timeoutBehavaior, true, out value); return value; }
            set { }
        }

        bool IConnectivityBase.Enabled
        {
            get { return enabled; }
            set { }
        }

        public string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return "";
        }
        public Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }
        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

        /// <summary>
        /// Emits nothing; in this class only WriteXml writes the kept XML.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
        }
        /// <summary>
        /// ParseXML turns the text into nested dictionaries, and the first entry's value is read as
        /// the element holding the fields. Any exception is swallowed. Fields read before it keep
        /// their new values, and the rest stay as they were, which on a new instance means a null
        /// id and false enabled, so an unreadable entry still loads.
        /// </summary>
        void SetId()
        {
            try
            {
                var idMember = XmlToDynamic.ParseXML(description);
                var element = idMember.FirstOrDefault().Value as IDictionary<string, object>;
                id = XmlToDynamic.ReadString(element, "id");
                timeoutBehavaior = XmlToDynamic.ReadString(element, "timeoutBehavaior");
                enabled = XmlToDynamic.ReadBool(element, "enabled");
            }
            catch
            {

            }
        }
        /// <summary>
        /// Any other parent schema gets null, and the reader is left untouched.
        /// </summary>
        public static object SubscribeReadUnknownType(XmlSerializationSchema parentSchema, XmlReader reader, string nodeName)
        {
            if (parentSchema.ObjectType != typeof(ConnectorCollection))
                return null;
            var connector = new UnknownConnector();
            // ReadOuterXml consumes the whole element and moves the reader past it.
            connector.description = reader.ReadOuterXml();
            connector.SetId();
            return connector;
        }
        public void ReadXml(XmlReader reader)
        {
            description = reader.ReadOuterXml();
            SetId();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteRaw(description);
        }
    }
}
