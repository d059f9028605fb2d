/*
 * Holds a collection of per-type model extensions and loads it by XML deserialization, either from
 * a string or from an embedded resource of a given assembly.
 */
using System.Reflection;
using System.Xml.Serialization;

namespace Alnotor.Eaf.Model
{
    public class DomainModelInfoExtension
    {
        DomainTypeInfoExtensionCollection domainTypeExtensions = new DomainTypeInfoExtensionCollection();

        public DomainModelInfoExtension()
        {
        }

        public DomainTypeInfoExtensionCollection DomainTypeExtensions
        {
            get { return domainTypeExtensions; }
        }

        public static DomainModelInfoExtension FromXml(string xml)
        {
            return ThisAssembly.FromXml<DomainModelInfoExtension>(xml);
        }

        public static DomainModelInfoExtension FromXmlResource(Assembly assembly, string resourceName)
        {
            // The resource's assembly is added to the shared serializer's type provider before
            // reading, and is added again on each call.
            ThisAssembly.XmlSerializer.TypeProvider.RegisteredAssemblies.Add(assembly);
            return ThisAssembly.FromXmlResource<DomainModelInfoExtension>(assembly, resourceName);
        }
    }
}
