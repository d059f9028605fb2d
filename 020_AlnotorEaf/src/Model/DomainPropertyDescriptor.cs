/*
 * Exposes a domain object's property to data binding through the PropertyDescriptor API. Reads and
 * writes go through a real CLR property when the domain type declares one, and otherwise through
 * the object's own GetValue and SetValue by name. Every write first converts the value to the
 * declared property type, and any component that is not a DomainObject is rejected.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Alnotor.Eaf.Model
{
    /// <summary>
    /// Wrapper class for associate <see cref="DomainObject" /> properties and data bindings.
    /// </summary>
    public class DomainPropertyDescriptor : PropertyDescriptor
    {
        private Type domainType;
        private Type propertyType;
        private PropertyInfo reflectedProperty;

        public DomainPropertyDescriptor(Type domainType, string propertyName, Type propertyType)
            : base(propertyName, null)
        {
            if (domainType == null)
                throw new ArgumentNullException("domainType");
            if (propertyType == null)
                throw new ArgumentNullException("propertyType");

			this.domainType = domainType;
            this.propertyType = propertyType;

            // Stays null when the domain type has no public property of this name, which selects
            // the by-name path.
            reflectedProperty = domainType.GetProperty(propertyName);        
        }

        // Properties
        public override Type ComponentType
        {
            get { return domainType; }
        }

        public override Type PropertyType
        {
            get { return propertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        // Methods
        public override object GetValue(object component)
        {
            DomainObject domObj = component as DomainObject;
            // Only domain objects are supported; any other component throws NotSupportedException.
            if (domObj == null) throw new NotSupportedException();

            if (reflectedProperty != null)
                return reflectedProperty.GetValue(component, null);
            else
                return domObj.GetValue(this.Name);
        }

        public override void SetValue(object component, object value)
        {
            DomainObject domObj = component as DomainObject;
            if (domObj == null) throw new NotSupportedException();

            // The incoming value, often text from a bound control, is converted to propertyType
            // before it is stored.
            value = Alnotor.Convertion.Convert(value, propertyType);

            if (reflectedProperty != null)
                reflectedProperty.SetValue(component, value, null);
            else
                domObj.SetValue(this.Name, value);
        }

        public override void ResetValue(object component)
        {
            // Resetting writes null, which also passes through the conversion in SetValue.
            SetValue(component, null);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Values are never reported as needing serialization.
            return false; 
        }
    }
}
