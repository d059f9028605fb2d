/*
 * Describes an extension to a domain type: the type's name plus a property collection that the
 * constructor creates and nothing replaces.
 */
namespace Alnotor.Eaf.Model
{
	public class DomainTypeInfoExtension
	{
		public DomainTypeInfoExtension()
		{
			this.properties = new DomainPropertyInfoCollection();
		}

		string name;

		public string TypeName
		{
			get { return this.name; }
			set { this.name = value; }
		}

		DomainPropertyInfoCollection properties;

		public DomainPropertyInfoCollection Properties
		{
			get { return this.properties; }
		}
	}
}
