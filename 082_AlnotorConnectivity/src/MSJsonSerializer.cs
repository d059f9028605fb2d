/*
 * Serializes objects to indented JSON and back with Newtonsoft.Json. It writes type names only
 * where the declared type differs, and on read it accepts only type names that resolve to an
 * allowlisted set of assemblies and core library types. Objects derived from Expandable have their
 * dynamic fields written and read as ordinary top-level JSON properties instead of through their
 * Fields collections. Booleans are read through a lenient converter, and one JsonSerializer is
 * built lazily per instance and reused.
 */
namespace Alnotor.Connectivity
{
    using System;
    using System.Collections.Generic;

    using Alnotor.DataCollection;
    using Alnotor.Warehouse;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// A class with advanced Json serializing support using Newtonsoft.Json library
    /// </summary>
    public class MSJsonSerializer : ISerializer
    {
        private JsonSerializer serializer;

        public JsonSerializer Serializer
        {
            get
            {
                // Built on first access and kept for the life of this instance, so the settings
                // are applied only once.
                if (this.serializer == null)
                {
                    this.serializer = this.CreateSerializer();
                }

                return this.serializer;
            }
        }

        public object Deserialize(string str)
        {
            // With no target type, the JSON itself and any accepted $type name decide what comes
            // back.
            return this.DeserializeInternal(str, null);
        }

        public object DeserializeWithType(string str, Type type)
        {
            return this.DeserializeInternal(str, type);
        }

        public string Serialize(object obj)
        {
            // A null object yields an empty string instead of the JSON literal null.
            if (obj == null)
                return "";
            string str = "";

            using (var stringWriter = new System.IO.StringWriter())
            {
                using (var jsonWriter = new JsonTextWriter(stringWriter))
                {
                    this.Serializer.Serialize(jsonWriter, obj);
                }

                str = stringWriter.ToString();
            }

            return str;
        }

        private JsonSerializer CreateSerializer()
        {
            JsonSerializer jsonSerializer = new JsonSerializer();
            // Auto writes a $type name only when a value's runtime type differs from its declared
            // type, for example a derived object held in a base-typed property, and every such
            // name passes through the binder below on read.
            jsonSerializer.TypeNameHandling = TypeNameHandling.Auto;
            jsonSerializer.Binder = new KnownAssembliesBinder();
            // Members whose value is null are left out of the output entirely.
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            jsonSerializer.Formatting = Formatting.Indented;

            jsonSerializer.Converters.Add(new BoolConverter());
            var resolver = new MSContractResolver();
            // ISerializable implementations are ignored, so such types are also read and written
            // through their members.
            resolver.IgnoreSerializableInterface = true;
            jsonSerializer.ContractResolver = resolver;

            return jsonSerializer;
        }

        private object DeserializeInternal(string str, Type type)
        {
            using (var stringReader = new System.IO.StringReader(str))
            using (var jsonReader = new JsonTextReader(stringReader))
            {
                return this.Serializer.Deserialize(jsonReader, type);
            }
        }

        /// <summary>
        /// A class with serializing abilities for Expandable objects
        /// </summary>
        public class MSContractResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(System.Type objectType)
            {
                JsonContract jsonContract = base.CreateContract(objectType);
                // Only Expandable types get the extension-data hooks, and every other contract is
                // returned as the base resolver built it.
                if (typeof(Expandable).IsAssignableFrom(objectType))
                {
                    JsonObjectContract jsonObjectContract = jsonContract as JsonObjectContract;

                    // JSON properties that match no member are passed to SetField, so an unknown
                    // "Color": "Red" becomes the field Color with the value "Red".
                    jsonObjectContract.ExtensionDataSetter = (o, key, value) =>
                        { var expandable = o as Expandable; if (expandable != null) expandable.SetField(key, value); };

                    // On write, each FieldValue becomes an extra top-level property, so a field
                    // Color holding "Red" appears as "Color": "Red" next to the regular members.
                    jsonObjectContract.ExtensionDataGetter = (o) =>
                            {
                                List<KeyValuePair<object, object>> retVal = new List<KeyValuePair<object, object>>();
                                var expandable = o as Expandable;
                                if (expandable != null)
                                {
                                    foreach (FieldValue xVal in expandable.Fields)
                                    {
                                        retVal.Add(new KeyValuePair<object, object>(xVal.FieldName, xVal.Value));
                                    }
                                }
                                return retVal;
                            };
                }
                return jsonContract;
            }

            protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);

                if ((member.Name == "FieldsEngDictionary" || member.Name == "Fields")
                    && typeof(Expandable).IsAssignableFrom(member.DeclaringType))
                {
                    // These collections are never written themselves, since their fields already
                    // travel as extension data.
                    property.ShouldSerialize = (o => { return false; });
                }

                return property;
            }
        }
        /// <summary>
        /// Resolves type names only to types of the application and base library assemblies
        /// </summary>
        private class KnownAssembliesBinder : DefaultSerializationBinder
        {
            private static readonly System.Reflection.Assembly[] KnownAssemblies = new System.Reflection.Assembly[]
            {
                typeof(MSJsonSerializer).Assembly,
                typeof(Expandable).Assembly,
                typeof(FieldValue).Assembly,
                typeof(Product).Assembly,
                typeof(WarehouseModel).Assembly,
                typeof(InvokeArgs).Assembly,
                typeof(int).Assembly,
                typeof(Uri).Assembly
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The base binder resolves the name first, and an unresolved name or a type
                // outside the allowlist stops deserialization with JsonSerializationException.
                Type type = base.BindToType(assemblyName, typeName);
                if (type == null || !IsKnownType(type))
                {
                    throw new JsonSerializationException(string.Format("Type '{0}' is not allowed for deserialization.", typeName));
                }

                return type;
            }

            private static bool IsKnownType(Type type)
            {
                // Arrays are judged by their element type, recursively, so Product[][] is allowed
                // exactly when Product is.
                if (type.IsArray)
                {
                    return IsKnownType(type.GetElementType());
                }

                if (Array.IndexOf(KnownAssemblies, type.Assembly) < 0)
                {
                    return false;
                }

                // Types from the core library assemblies must also pass the narrower list below,
                // while any type from the other listed assemblies is accepted.
                if ((type.Assembly == typeof(int).Assembly || type.Assembly == typeof(Uri).Assembly) && !IsAllowedLibraryType(type))
                {
                    return false;
                }

                // Generic arguments are checked recursively: List<Product> passes because List<>
                // lives in System.Collections.Generic and the assembly of Product is listed, while
                // a generic whose argument is an unlisted type is refused.
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsKnownType(argument))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            private static bool IsAllowedLibraryType(Type type)
            {
                // Simple values, enums, Nullable<T> and the two collection namespaces are the only
                // core library types allowed, so a type such as System.IO.FileInfo is refused.
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Uri) || type == typeof(object))
                {
                    return true;
                }

                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    return true;
                }

                return type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel";
            }
        }

        private class BoolConverter : Newtonsoft.Json.JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(bool);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Every token value goes through Convertion.ToBoolean, so the values accepted for
                // a bool are whatever that conversion accepts, not only true and false; writing
                // stays a plain JSON value.
                return Alnotor.Convertion.ToBoolean(reader.Value);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(value);
            }
        }
    }
}
