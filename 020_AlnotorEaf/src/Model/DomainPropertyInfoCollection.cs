/*
 * Holds a type's property descriptions keyed by PropertyName and lets them be found also by their
 * underlying property name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alnotor.Eaf.Model
{
    public class DomainPropertyInfoCollection : KeyedCollection<string, DomainPropertyInfo>
    {
        public DomainPropertyInfoCollection()
        {
        }

        protected override string GetKeyForItem(DomainPropertyInfo item)
        {
            return item.PropertyName;
        }

        public DomainPropertyInfo this[string propertyName]
        {
            get
            {
                // After the key lookup misses, the properties are scanned in order and the first
                // whose UnderlyingPropertyName matches is returned; null means no match by either
                // name.
                if (this.Contains(propertyName))
                    return base[propertyName]; 
                else
                    foreach (var property in this)
                        if(property.UnderlyingPropertyName == propertyName)
                            return property;
                
                return null;
            }
        }
    }
}
