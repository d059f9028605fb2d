/*
 * Describes an entity type in the model. Every instance starts with a Guid primary-key property
 * Uid mapped to the column uid. GenerateKey reads that column from a data row to produce the key,
 * and EntryTypes holds the entry types attached to the entity.
 */
using System;
using System.Data.Common;

namespace Alnotor.Eaf.Model
{
	/// <summary>
	/// Provides information about an entity in a domain model.
	/// </summary>
	public class EntityTypeInfo : DomainTypeInfo
	{
		public EntityTypeInfo()
		{
			Alnotor.Eaf.Model.DomainPropertyInfo key = new DomainPropertyInfo();

			key.ColumnDbType = "UniqueIdentifier NOT NULL";
			key.ColumnName = "uid";
			key.IsPrimaryKey = true;
			key.PropertyName = "Uid";
			key.PropertyType = typeof(Guid);

			Properties.Add(key);
		}

		internal override object GenerateKey(DbDataReader reader)
		{
			return reader.GetGuid(reader.GetOrdinal("uid"));
		}

		EntryTypeInfoCollection entryTypes = new EntryTypeInfoCollection();

		public EntryTypeInfoCollection EntryTypes
		{
			get
			{
				return entryTypes;
			}
		}
	}
}
