/*
 * Represents, in a loaded action set, an action type the platform cannot run. Its XML constructor
 * keeps only the action's id and name, and it reads and discards every child node. On saving it
 * writes back just those two attributes, and ToString reports the action as unsupported using that
 * id and name.
 */
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Alnotor.Execution;
using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class NotSupportedAction : Action, IXmlSelfSerializable
    {
        // Cообщение-плейсхолдер для отсутствующего в текущей платформе действия
        public override string ToString()
        {
            return String.Format("Действие '{0}' ({1}) не поддерживается в новой платформе", Id, Name);
        }


        /// <summary>
        /// First reads all attributes, keeping id and name and ignoring any others. Then it calls
        /// ReadNode until ReadNode returns false, swallowing any exception so that a child node
        /// which fails to load does not stop the rest of the action from loading.
        /// </summary>
        public NotSupportedAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            var line = "";
            var property= "";

            while (formater.ReadAttribute(out line, out property))
            {
                switch(line)
                {
                    case "id":
                        Id = property;
                        break;
                    case "name":
                        Name = property;
                        break;
                    default:
                        break;
                }

            }

            object value = null; // Параметр совместимости с ReadNode
            
            while (true)
            {
                try
                {
                    if(formater.ReadNode(this, schema, out line, out value)==false)
                        break;
                }
                catch
                {
                    //Не обрабатываем элементы, которые не смогли загрузить
                }
            }
        }

        /// <summary>
        /// Writes only id and name; any other attributes or child content met while reading are not
        /// written back.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "id", Id);
            formater.WriteAttribute(schema, "name", Name);
        }
    }
}
