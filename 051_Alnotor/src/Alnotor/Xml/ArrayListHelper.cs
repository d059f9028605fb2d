/*
 * Supplies the XML serialization schema for a type derived from ArrayList, built by the default
 * schema routine with its Capacity entry removed, and writes object data through the default
 * routine. It cannot create or populate objects. Callers must check CanCreateObjects and
 * CanPopulateObjects, which are false, before calling CreateObject or PopulateObject, which throw.
 */
namespace Alnotor.Xml
{
    using System;
    using System.Collections;

    public class ArrayListHelper : IXmlSerializationHelper
    {
        private XmlSerializationSchema schema;

        public ArrayListHelper(Type arrayListDescendant)
        {
            if (!typeof(ArrayList).IsAssignableFrom(arrayListDescendant))
                throw new ArgumentException();

            schema = XmlSerializationHelperService.GetSerializationSchemaDefault(arrayListDescendant, true);
            // The indexer finds the entry by XML member name, ignoring case, while RemoveEntry
            // takes the member name.
            if (schema["Capacity"] != null)
                schema.RemoveEntry("Capacity");
        }

        public XmlSerializationSchema GetSerializationSchema()
        {
            return schema;
        }

        public XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj, TypeProvider typeProvider)
        {
            return XmlSerializationHelperService.GetObjectDataDefault(schema, obj, typeProvider);
        }

        public bool CanCreateObjects
        {
            get { return false; }
        }

        public object CreateObject(XmlSerializationInfo info, TypeProvider typeProvider)
        {
            throw new NotImplementedException();
        }

        public bool CanPopulateObjects
        {
            get { return false; }
        }

        public void PopulateObject(object obj, XmlSerializationInfo info, TypeProvider typeProvider)
        {
            throw new NotImplementedException();
        }
    }
}
