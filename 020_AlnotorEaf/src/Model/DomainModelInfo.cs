/*
 * Holds the domain model's database name and its collection of domain types, which the constructor
 * creates and no setter can replace.
 */
using System.Xml.Xsl;

namespace Alnotor.Eaf.Model
{
	public partial class DomainModelInfo
	{
		public DomainModelInfo()
		{
			this.domainTypes = new DomainTypeInfoCollection();
		}

		string databaseName;

		public string DatabaseName
		{
			get { return this.databaseName; }
			set { this.databaseName = value; }
		}

		DomainTypeInfoCollection domainTypes;

		public DomainTypeInfoCollection DomainTypes
		{
			get { return this.domainTypes; }
		}
	}
}
