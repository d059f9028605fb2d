/*
 * Builds a row key for association types from the value of every primary-key column, read in the
 * order of Properties, wrapped in a ComposedKey.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

namespace Alnotor.Eaf.Model
{
    public class AssociationTypeInfo : DomainTypeInfo
    {
        public AssociationTypeInfo()
			: base()
        {
        }

        internal override object GenerateKey(DbDataReader reader)
        {
            var l = new List<object>();

            // A column is read only if its property is marked as a primary key.
            foreach (var property in Properties)
                if (property.IsPrimaryKey)
                    l.Add(reader.GetValue(reader.GetOrdinal(property.PropertyName)));

            return new ComposedKey(l.ToArray());
        }
    }
}
