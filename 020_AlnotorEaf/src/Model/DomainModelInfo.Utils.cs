/*
 * Turns the domain model into text by serializing it to XML with ToXml and running one of four
 * embedded XSLT stylesheets over it. An SQL Server 2005 dialect formatter is passed to the
 * stylesheet as an extension object. Models can also be built back from an XML string or an
 * assembly resource.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Reflection;

namespace Alnotor.Eaf.Model
{
	public partial class DomainModelInfo
	{
		public string GetDbml()
		{
			return this.XsltTransform("Alnotor.Eaf.Client.DomainModelToDbml.xslt");
		}

		public string GetDatabaseExistsSQLScript()
		{
			return this.XsltTransform("Alnotor.Eaf.Client.DomainModelToSqlExistsScript.xslt");
		}

		public string GetDatabaseCreateSQLScript()
		{
			return this.XsltTransform("Alnotor.Eaf.Client.DomainModelToSqlCreateScript.xslt");
		}

		public string GetDatabaseUpgradeSQLScript()
		{
			return this.XsltTransform("Alnotor.Eaf.Client.DomainModelToSqlUpgradeScript.xslt");
		}

		/// <summary>
		/// Each call loads and compiles the stylesheet again from this assembly's manifest
		/// resources, so the name must match the embedded resource name exactly.
		/// </summary>
		private string XsltTransform(string xsltResourceName) {
			XslCompiledTransform transform = new XslCompiledTransform();
			transform.Load(new XmlTextReader(typeof(DomainModelInfo)
				.Assembly.GetManifestResourceStream(xsltResourceName)));

			XmlTextReader source = new XmlTextReader(new StringReader(this.ToXml()));
			MemoryStream result = new MemoryStream();

			XsltArgumentList args = new XsltArgumentList();
			// A stylesheet can reach the formatter only through this namespace URI, so each XSLT
			// must declare the same one.
			args.AddExtensionObject(
				"http://alnotor.ru/SQL/SqlDialectFormatter",
				new MSSQL2005DialectFormatter());
			transform.Transform(source, args, result);

			// Output bytes are decoded with the stylesheet's output encoding, honouring any
			// byte-order mark.
			return new StreamReader(new MemoryStream(result.ToArray()), transform.OutputSettings.Encoding, true).ReadToEnd();
		}

		public static DomainModelInfo FromXml(string xml)
		{
			return ThisAssembly.FromXml<DomainModelInfo>(xml);
		}
		
		/// <summary>
		/// The given assembly is registered with the serializer's type provider before the resource
		/// is read.
		/// </summary>
		public static DomainModelInfo FromXmlResource(Assembly assembly, string resourceName)
		{
			ThisAssembly.XmlSerializer.TypeProvider.RegisteredAssemblies.Add(assembly);

			return ThisAssembly.FromXmlResource<DomainModelInfo>(assembly, resourceName);
		}
	}
}
