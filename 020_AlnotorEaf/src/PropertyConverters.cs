/*
 * Shared registry of value converters keyed by a property type and its underlying raw type,
 * preloaded with the Guid-to-entity converter; lookups fall back along the property type's base
 * classes.
 */
using System;
using System.Collections.Generic;
using Alnotor.Collections;
using Alnotor.Eaf.Model;

namespace Alnotor.Eaf {
    public static class PropertyConverters {
        static TwiceDictionary<Type, Type, IPropertyValueConverter> converters;

        static PropertyConverters() {
            converters = new TwiceDictionary<Type, Type, IPropertyValueConverter>();
            converters.Add(typeof(EntityObject), typeof(Guid), new UidToEntityConverter());
        }

        public static TwiceDictionary<Type, Type, IPropertyValueConverter> Converters {
            get { return converters; }
        }

        public static void AddConverter(Type propertyType, Type underlyingType, IPropertyValueConverter converter) {
            converters.Add(propertyType, underlyingType, converter);
        }

        public static void RemoveConverter(Type propertyType, Type underlyingType) {
            converters.Remove(propertyType, underlyingType);
        }

        /// <summary>
        /// Only propertyType is widened, never underlyingType, and interfaces are not searched; a
        /// subclass of EntityObject with underlying Guid reaches the EntityObject entry through
        /// BaseType steps, and the loop returns null once it passes object.
        /// </summary>
        public static IPropertyValueConverter SelectConverter(Type propertyType, Type underlyingType) {
            while (propertyType != null) {
                IPropertyValueConverter converter;
                if (converters.TryGetValue(propertyType, underlyingType, out converter))
                    return converter;
                propertyType = propertyType.BaseType;
            }
            return null;
        }
    }
}
