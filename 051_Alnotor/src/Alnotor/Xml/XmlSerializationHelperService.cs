/*
 * Builds XML serialization schemas for types and moves values between objects and
 * XmlSerializationInfo. Specialized helpers registered per type are asked first, and
 * reflection-based static defaults handle everything else. GetSerializationSchema picks a helper
 * by exact type and records the schema it returns in a second dictionary keyed by that schema.
 * GetObjectData, CreateObject and PopulateObject find a helper only through that schema
 * dictionary, so a schema must come from GetSerializationSchema on the same instance for its
 * helper to be used. Default schemas come from sorted properties, a static GetSerializationSchema
 * method, or a single public constructor, and default population writes properties and then fills
 * lists and dictionaries in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;

namespace Alnotor.Xml
{
	public class XmlSerializationHelperService
	{
		/// <summary>
		/// Passed to helpers and default routines to turn Type values into names and back. It stays
		/// null after the parameterless constructor, so the defaults then use
		/// TypeProvider.MainProvider when writing and Type.GetType when reading.
		/// </summary>
		private TypeProvider typeProvider;
		/// <summary>
		/// Read only when GetSerializationSchema falls back to the default schema; helper-built
		/// schemas ignore it.
		/// </summary>
		private bool useUpperCaseAttributeNames = false;

		/// <summary>
		/// Helpers keyed by exact type, filled by the parameterless constructor and on demand by
		/// CreateGenericHelper for KeyValuePair types.
		/// </summary>
		private Dictionary<Type, IXmlSerializationHelper> specializedHelpersLookupByType = new Dictionary<Type, IXmlSerializationHelper>();
		/// <summary>
		/// Maps each schema object returned by a helper back to that helper, so later calls that
		/// carry only the schema or info.schema reach the same helper.
		/// </summary>
		private Dictionary<XmlSerializationSchema, IXmlSerializationHelper> specializedHelpersLookupBySchema = new Dictionary<XmlSerializationSchema, IXmlSerializationHelper>();

		public XmlSerializationHelperService()
		{
			specializedHelpersLookupByType[typeof(StringDictionary)] = (IXmlSerializationHelper)new StringDictionaryHelper();
			specializedHelpersLookupByType[typeof(DictionaryEntry)] = (IXmlSerializationHelper)new DictionaryEntryHelper();
			specializedHelpersLookupByType[typeof(ArrayList)] = (IXmlSerializationHelper)new ArrayListHelper(typeof(ArrayList));
		}

		/// <summary>
		/// Registers no built-in helpers, so StringDictionary, DictionaryEntry and ArrayList take
		/// the default paths on an instance built here.
		/// </summary>
		public XmlSerializationHelperService(TypeProvider typeProvider)
		{
			this.typeProvider = typeProvider;
		}

		/// <summary>
		/// Should generate serialization schemas with member names in upper case.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Default is false.
		/// </para>
		/// <para>
		/// First letter only is changed. I.e, if original member name
		/// is "version" then schemaEntryName will be "Version" and
		/// inner XML content and attribute name will also be upper cased.
		/// </para>
		/// <para>
		/// Lower or upper case depends only on serializing side, deserializing
		/// code handles member names in a case insensitive way.
		/// </para>
		/// </remarks>
		public bool UseUpperCaseAttributeNames
		{
			get { return useUpperCaseAttributeNames; }
			set { useUpperCaseAttributeNames = value; }
		}

		/// <summary>
		/// Only an exact type match finds a helper here, so a class derived from ArrayList does not
		/// get ArrayListHelper. Only helper-made schemas are recorded in the schema dictionary;
		/// default schemas are returned without registration.
		/// </summary>
		public virtual XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == null) throw new ArgumentNullException("objectType");

			IXmlSerializationHelper helper = GetHelper(objectType, true);

			// The else pairs with the inner if. With no helper, a KeyValuePair<,> type gets a new
			// generic helper and continues below, while any other type returns its default schema
			// at once.
			if (helper == null)
				if (objectType.IsGenericImplementation(typeof(KeyValuePair<,>)))
					helper = CreateGenericHelper(typeof(KeyValuePairHelper<,>), objectType);
				else
					return GetSerializationSchemaDefault(objectType, true, useUpperCaseAttributeNames);

			XmlSerializationSchema schema = helper.GetSerializationSchema();
			// A later call that yields the same schema overwrites the entry with the current
			// helper.
			specializedHelpersLookupBySchema[schema] = helper;
			return schema;
		}

		/// <summary>
		/// With implicitlyForThisType true, only the exact type is tried. Otherwise the loop walks
		/// BaseType up to and including object until a registered type is found, so a class derived
		/// from ArrayList finds ArrayListHelper.
		/// </summary>
		public IXmlSerializationHelper GetHelper(Type objectType, bool implicitlyForThisType)
		{
			IXmlSerializationHelper helper;
			if (specializedHelpersLookupByType.TryGetValue(objectType, out helper))
				return helper;
			else if (implicitlyForThisType)
				return null;
			else
			{
				for (; objectType != null; objectType = objectType.BaseType)
				{
					if (specializedHelpersLookupByType.TryGetValue(objectType, out helper))
						return helper;
				}
				return null;
			}
		}

		private IXmlSerializationHelper CreateGenericHelper(Type genericHelperType, Type serializingObjectType)
		{
			// Closes the open helper type over the serialized type's arguments, e.g.
			// KeyValuePair<string,int> gives KeyValuePairHelper<string,int>.
			Type helperType = genericHelperType.MakeGenericType(serializingObjectType.GetGenericArguments());
			IXmlSerializationHelper helper = Activator.CreateInstance(helperType) as IXmlSerializationHelper;

			// Add is reached only after GetSerializationSchema's exact lookup missed this type,
			// and caching here makes the next lookup return the same helper.
			specializedHelpersLookupByType.Add(serializingObjectType, helper);

			return helper;
		}

		public virtual XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj)
		{
			if (schema == null) throw new ArgumentNullException("schema");
			// A null object produces no info at all rather than an empty one.
			if (obj == null) return null;

			XmlSerializationInfo xsi = null;

			IXmlSerializationHelper helper;
			if (specializedHelpersLookupBySchema.TryGetValue(schema, out helper))
				xsi = helper.GetObjectData(schema, obj, this.typeProvider);

			// A helper that returns null falls through to the object's own IXmlSerializable
			// implementation or to the property-based default.
			if (xsi == null)
				if (obj is IXmlSerializable)
					xsi = (obj as IXmlSerializable).GetObjectData(schema);
				else
					xsi = GetObjectDataDefault(schema, obj, typeProvider);

			return xsi;
		}

		/// <summary>
		/// The helper is used only when it reports CanCreateObjects; the default path gets this
		/// instance's typeProvider but no service for nested objects.
		/// </summary>
		public virtual object CreateObject(XmlSerializationInfo info)
		{
			if (info == null) throw new System.ArgumentNullException("info");

			IXmlSerializationHelper helper;
			if (specializedHelpersLookupBySchema.TryGetValue(info.schema, out helper) && helper.CanCreateObjects)
				return helper.CreateObject(info, this.typeProvider);
			else
				return CreateObjectDefault(info, typeProvider);
		}

		/// <summary>
		/// Passes a null provider, which reaches only the default path; there, string values for
		/// Type properties resolve through Type.GetType.
		/// </summary>
		public void PopulateObject(object obj, XmlSerializationInfo info)
		{
			PopulateObject(obj, info, null);
		}

		/// <summary>
		/// The typeProvider argument goes only to the default path, while a helper always receives
		/// the field. Passing this as the inner-object helper sends nested XmlSerializationInfo
		/// values back through this service.
		/// </summary>
		public virtual void PopulateObject(object obj, XmlSerializationInfo info, TypeProvider typeProvider)
		{
			IXmlSerializationHelper helper;
			if (specializedHelpersLookupBySchema.TryGetValue(info.schema, out helper) && helper.CanPopulateObjects)
				helper.PopulateObject(obj, info, this.typeProvider);
			else
				PopulateObjectDefault(obj, info, typeProvider, this);
		}

		/// <summary>
		/// Strings and self-serializing types are excluded up front. A registered exact type defers
		/// to its helper's CanPopulateObjects, and any other type needs a public parameterless
		/// constructor.
		/// </summary>
		public virtual bool CanCreateEmptyInstances(Type objectType)
		{
			if (objectType == typeof(string)) return false;
			if (typeof(IXmlSerializable).IsAssignableFrom(objectType)) return false;
			if (typeof(IXmlSelfSerializable).IsAssignableFrom(objectType)) return false;

			IXmlSerializationHelper helper;
			if (specializedHelpersLookupByType.TryGetValue(objectType, out helper))
				return helper.CanPopulateObjects;
			else if (objectType.GetConstructor(new Type[0]) == null)
				return false;
			else
				return true;
		}

		public static XmlSerializationSchema GetSerializationSchemaDefault(Type objectType, bool takeISerializableImplementationsIntoAccount)
		{
			return GetSerializationSchemaDefault(objectType, takeISerializableImplementationsIntoAccount, false);
		}
		
		/// <summary>
		/// Tries, in order, a static schema factory on the type or its bases, then a
		/// constructor-based schema for ValueType types, and finally a schema built from the type's
		/// properties.
		/// </summary>
		public static XmlSerializationSchema GetSerializationSchemaDefault(Type objectType, bool takeISerializableImplementationsIntoAccount, bool useUpperCaseAttributeNames)
		{
			if (objectType == null) throw new ArgumentNullException("objectType");

			// && binds tighter than ||, so IXmlSelfSerializable types take this branch even when
			// the flag is false, while IXmlSerializable types need the flag.
			if (takeISerializableImplementationsIntoAccount && typeof(IXmlSerializable).IsAssignableFrom(objectType) || typeof(IXmlSelfSerializable).IsAssignableFrom(objectType))
			{
				// Steps through base types explicitly, stopping before object, because a static
				// lookup without FlattenHierarchy sees only the type's own declarations. The first
				// parameterless static GetSerializationSchema found wins, and if none exists the
				// code falls through to the property-based schema.
				Type seek = objectType;
				do
				{
					MethodInfo mi = seek.GetMethod
					(
						"GetSerializationSchema",
						BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
						null,
						new Type[0],
						null
					);

					if (mi != null)
					{
						XmlSerializationSchema schema = (XmlSerializationSchema)mi.Invoke(null, null);
						if (schema == null)
							throw new SerializationException("Method " + mi.DeclaringType.FullName + "." + mi.Name + " should not return null.");
						// Lets a schema declared on a base class describe the derived type
						// actually requested.
						schema.OverrideObjectType(objectType);
						return schema;
					}

					seek = seek.BaseType;
				} while (seek != null && seek != typeof(object));
			}

			// Public members are always included; instance members are added with no attribute or
			// SerializeInstance, and static members for any other non-ValueType kind such as
			// SerializeClass.
			BindingFlags accessors = BindingFlags.Public;

			XmlSerializableTypeAttribute xsta = Attribute.GetCustomAttribute(objectType, typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;
			if (xsta != null)
			{
				if (xsta.SerializationType == XmlTypeSerializationType.ValueType)
				{
					// Searching for custom deserialization constructor

					ConstructorInfo ctor = GetValueTypeDeserializationConstructor(objectType);

					// ValueType types take their entries from the single public constructor and
					// skip the property scan below.
					return CreateSchemaFromContrsuctor(ctor, useUpperCaseAttributeNames);
				}

				if (xsta.SerializationType == XmlTypeSerializationType.SerializeInstance)
					accessors |= BindingFlags.Instance;
				else
					accessors |= BindingFlags.Static;
			}
			else
			{
				accessors |= BindingFlags.Instance;
			}

			XmlSerializationSchema schem = new XmlSerializationSchema(objectType, true, xsta != null ? xsta.SuppressStringConvertion : false);

			// Properties come sorted by name, so entry order does not depend on reflection order.
			foreach (PropertyInfo pi in GetSortedProperties(objectType, accessors))
			{
				// Indexers are skipped both by the name Item and, below, by having index
				// parameters; write-only properties are skipped too.
				if (pi.Name == "Item")
					continue;

				if (pi.GetIndexParameters() == null || pi.GetIndexParameters().Length > 0 || !pi.CanRead)
				{
					continue;
				}

				XmlSerializableAttribute xs = Attribute.GetCustomAttribute(pi, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;

				if (xs != null && xs.SerializationType == XmlSerializationType.DoNotSerialize)
				{
					continue;
				}

				// A read-only property is kept only when its type is a list or dictionary (generic
				// or not) or it is marked Content. Such values are filled in place on
				// deserialization rather than assigned.
				if (!pi.CanWrite && !typeof(IList).IsAssignableFrom(pi.PropertyType) && !typeof(IDictionary).IsAssignableFrom(pi.PropertyType)
					&& (xs == null || xs != null && xs.SerializationType != XmlSerializationType.Content)
					&& !IsListOrDictionaryType(pi.PropertyType))
				{
					continue;
				}

				XmlSerializationSchemaEntry entry = CreateSchemaEntryFromProperty(pi, useUpperCaseAttributeNames);
				schem.AddEntry(entry);
				// A type may mark at most one property EmbeddedList and at most one TextContent,
				// and a second one throws. The embedded list's item types are added to the schema
				// so its items can be recognised.
				if (xs != null && xs.SerializationType == XmlSerializationType.EmbeddedList)
				{
					if (schem.embeddedListEntry != null)
					{
						throw new SerializationException("Schema for {{" + objectType.FullName + "}} type define XmlSerializationType.EmbeddedList serialization type for more than one element (at least for " + schem.embeddedListEntry.memberName + " and " + pi.Name + ")");
					}
					schem.embeddedListEntry = entry;

					foreach (Type itemType in GetAvailableItemTypes(schem.embeddedListEntry.memberType))
					{
						Type lookupItemType = itemType;
						if (!schem.ContainsItemType(lookupItemType)) schem.AddItemType(lookupItemType);
					}
				}
				else if (xs != null && xs.SerializationType == XmlSerializationType.TextContent)
				{
					if (schem.textContentEntry != null)
					{
						throw new SerializationException("Schema for {{" + objectType.FullName + "}} type define XmlSerializationType.TextContent serialization type for more than one element (at least for " + schem.textContentEntry.memberName + " and " + pi.Name + ")");
					}
					schem.textContentEntry = entry;
				}
			}

			// Item types of the object type itself are added as well: indexer types, KeyValuePair
			// for generic dictionaries, DictionaryEntry for non-generic ones, or the element type
			// of IList<T> or IEnumerable<T>.
			foreach (Type itemType in GetAvailableItemTypes(objectType))
			{
				Type lookupItemType = itemType;
				if (!schem.ContainsItemType(lookupItemType)) schem.AddItemType(lookupItemType);
			}

			return schem;
		}

		/// <summary>
		/// A property becomes an XML attribute when Convertion reports its type can be turned into
		/// a string, unless its XmlSerializable attribute asks for Content or suppresses string
		/// conversion.
		/// </summary>
		public static XmlSerializationSchemaEntry CreateSchemaEntryFromProperty(PropertyInfo propertyInfo, bool useUpperCaseAttributeNames)
		{
			XmlSerializableTypeAttribute xsta = Attribute.GetCustomAttribute(propertyInfo.PropertyType, typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;
			XmlSerializableAttribute xa = Attribute.GetCustomAttribute(propertyInfo, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
			Type declaringType = propertyInfo.DeclaringType;

			bool suppressStringConversion = xa != null && xa.SuppressStringConvertion || xsta != null && xsta.SuppressStringConvertion;
			bool isAttribute = false;
			// With no property-level attribute, the conversion test runs even when the property
			// type's XmlSerializableType attribute suppresses string conversion.
			if (xa == null || !suppressStringConversion)
				isAttribute = Convertion.CanConvert(propertyInfo.PropertyType, typeof(string), false);

			if (xa != null && (xa.SerializationType == XmlSerializationType.Content || xa.SuppressStringConvertion))
				isAttribute = false;

			string schemaEntryName = propertyInfo.Name;
			string memberName = schemaEntryName;
			// Only attribute entries get their first letter recased: property Version becomes
			// member version by default, or stays Version with upper case on. Element entries keep
			// the property name unchanged.
			if (isAttribute)
				if (useUpperCaseAttributeNames)
					memberName = char.ToUpper(schemaEntryName[0]) + schemaEntryName.Substring(1);
				else
					memberName = char.ToLower(schemaEntryName[0]) + schemaEntryName.Substring(1);

			return new XmlSerializationSchemaEntry(schemaEntryName, propertyInfo.PropertyType, memberName, isAttribute, suppressStringConversion, propertyInfo);
		}

		/// <summary>
		/// GetConstructors lists public instance constructors, and exactly one is required: none
		/// throws ArgumentException and more than one throws InvalidOperationException.
		/// </summary>
		private static ConstructorInfo GetValueTypeDeserializationConstructor(Type objectType)
		{
			// Searching for custom deserialization constructor
			ConstructorInfo[] ctors = objectType.GetConstructors();

			if (ctors == null || ctors.Length == 0)
				throw new ArgumentException("XmlTypeSerializationType.ValueType serializable type should have constructors.", "objectType");
			else if (ctors.Length == 1)
				return ctors[0];
			else
				throw new InvalidOperationException();
		}

		/// <summary>
		/// Each constructor parameter must match a public property whose name is the parameter's
		/// with its first letter upper-cased (width maps to Width). Entries follow parameter order,
		/// which CreateObjectDefault uses to rebuild the arguments.
		/// </summary>
		public static XmlSerializationSchema CreateSchemaFromContrsuctor(ConstructorInfo ctor, bool useUpperCaseAttributeNames)
		{
			if (ctor == null)
				throw new ArgumentNullException("ctor");

			XmlSerializationSchema schem = new XmlSerializationSchema(ctor.DeclaringType);

			foreach (ParameterInfo pi in ctor.GetParameters())
			{
				string propName = char.ToUpper(pi.Name[0]) + pi.Name.Substring(1);
				PropertyInfo prop = ctor.DeclaringType.GetProperty(propName);

				if (prop == null)
					throw new ArgumentException("XmlTypeSerializationType.ValueType serializable types showld match properties and .ctor parameters.", "ctor");

				XmlSerializationSchemaEntry entry = CreateSchemaEntryFromProperty(prop, useUpperCaseAttributeNames);
				schem.AddEntry(entry);

				XmlSerializableAttribute xa = Attribute.GetCustomAttribute(prop, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
				if (xa != null && xa.SerializationType == XmlSerializationType.EmbeddedList)
				{
					schem.embeddedListEntry = entry;

					foreach (Type itemType in GetAvailableItemTypes(entry.memberType))
					{
						if (!schem.ContainsItemType(itemType)) schem.AddItemType(itemType);
					}
				}
			}

			return schem;
		}

		/// <summary>
		/// Default implementation of IXmlSerializbale.GetObjectData.
		/// </summary>
		/// <remarks>
		/// Lists can be native XML serializabla classes or ICollection interlaced objects.
		/// Default respects both inherited and interlaced list behavior.
		/// </remarks>
		public static XmlSerializationInfo GetObjectDataDefault(XmlSerializationSchema schema, object obj, TypeProvider typeProvider)
		{
			// Each entry's value is read through its stored PropertyInfo or, failing that, a
			// lookup by member name. Attribute entries are reduced to strings, with Type values
			// written as type names.
			XmlSerializationInfo info = new XmlSerializationInfo(schema);

			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				PropertyInfo pi = entry.basedOn;
				if (pi == null)
					pi = schema.ObjectType.GetProperty(entry.memberName);

				if (pi == null)
					throw new System.MissingMemberException(string.Format("Cannot find member {1} in {0}.", schema.objectType.FullName, entry.memberName));

				object memberValue = pi.GetValue(obj, null);
				if (entry.treatAsAttribute)
					if (memberValue is Type)
						if (typeProvider != null)
							memberValue = typeProvider.GetTypeName(memberValue as Type);
						else
							memberValue = TypeProvider.MainProvider.GetTypeName(memberValue as Type);
					else
						memberValue = Convertion.ToString(memberValue);

				// The comparison runs after the string conversion, so attribute entries are
				// compared in their string form; values equal to the default are omitted from the
				// info.
				if (object.Equals(memberValue, entry.defaultValue))
					// Skipping unnecessary serialization
					continue;

				// Cheking for ICollection awaring serializtion (not IList ancestor but implements IList)
				if (entry == schema.embeddedListEntry && memberValue is ICollection) info.OverrideItems(memberValue as ICollection);

				info.AddValue(entry, memberValue);
			}

			// An object that is itself a list or dictionary, and has no embedded list property,
			// hands its own enumeration over as items.
			if (IsListOrDictionary(obj))
				if (schema.embeddedListEntry == null) info.OverrideItems(obj as IEnumerable);

			return info;
		}

		/// <summary>
		/// Builds the object according to its XmlSerializableType kind, its IXmlSerializable
		/// constructor, array-ness, or a parameterless constructor, in that order of checks.
		/// </summary>
		public static object CreateObjectDefault(XmlSerializationInfo info, TypeProvider typeProvider)
		{
			XmlSerializableTypeAttribute xca = Attribute.GetCustomAttribute(info.schema.objectType, typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;

			// Creating object instance

			if (xca != null)
			{
				if (xca.SerializationType == XmlTypeSerializationType.SerializeClass)
				{
					// For SerializeClass, the Type object itself stands in as the target; static
					// properties are found and set through it, and that Type is returned.
					object staticTarget = info.schema.objectType;
					PopulateObjectDefault(staticTarget, info);
					return staticTarget;
				}
				else if (xca.SerializationType == XmlTypeSerializationType.ValueType)
				{
					ConstructorInfo ctor = GetValueTypeDeserializationConstructor(info.Schema.objectType);

					ParameterInfo[] ctorParams = ctor.GetParameters();
					object[] parameters = new object[ctorParams.Length];

					// Each argument is rebuilt by parameter name: a missing entry gets
					// Convertion's value for null, the embedded list parameter gets the items, and
					// any other parameter gets its stored value converted.
					for (int i = 0; i < ctorParams.Length; i++)
					{
						XmlSerializationSchemaEntry entry = info.schema.GetByXmlMemberName(ctorParams[i].Name, true);

						if (entry == null)
							parameters[i] = Convertion.Convert(null, ctorParams[i].ParameterType);
						else if (info.schema.embeddedListEntry == entry)
						{
							// If the items cannot be converted directly, an instance of the
							// property type is built from the items with its default schema,
							// recursively.
							if (Convertion.CanConvert(info.Items, ctorParams[i].ParameterType))
								parameters[i] = Convertion.Convert(info.Items, ctorParams[i].ParameterType);
							else
							{
								XmlSerializationInfo innerInfo = new XmlSerializationInfo(GetSerializationSchemaDefault(entry.memberType, true));
								innerInfo.OverrideItems(info.Items);
								parameters[i] = CreateObjectDefault(innerInfo, typeProvider);
							}
						}
						else
						{
							object propValue;
							if (info.TryGetValue(ctorParams[i].Name, out propValue))
								parameters[i] = Convertion.Convert(propValue, ctorParams[i].ParameterType);
							else
								parameters[i] = Convertion.Convert(null, ctorParams[i].ParameterType);
						}
					}

					return ctor.Invoke(parameters);
				}
			}

			// IXmlSerializable types must offer a constructor, public or not, that takes the
			// XmlSerializationInfo.
			if (typeof(IXmlSerializable).IsAssignableFrom(info.schema.objectType))
				return info.schema.ObjectType.InvokeMember(".ctor", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, null, new object[] { info });

			// Arrays are sized from the items, e.g. three items give a three-element array of the
			// schema's element type.
			if (info.schema.objectType.IsArray)
			{
				IList lst = info.Items as IList;
				if (lst == null)
				{
					lst = new ArrayList();
					foreach (object item in info.Items)
					{
						lst.Add(item);
					}
				}

				Array result = Array.CreateInstance(info.schema.objectType.GetElementType(), lst.Count);
				lst.CopyTo(result, 0);
				return result;
			}
			else
			{
				// Direct class serialization

				object instance = Activator.CreateInstance(info.schema.objectType);
				// Nested objects here are populated with no type provider and no helper service.
				PopulateObjectDefault(instance, info);
				return instance;
			}
		}

		public static void PopulateObjectDefault(object obj, XmlSerializationInfo info)
		{
			PopulateObjectDefault(obj, info, null, null);
		}

		/// <param name="typeProvider">TypeProvider that will be used to get object types that are specified by string. That types were serialized like strings to disallow sharing of schemas for any type on serialization side.</param>
		/// <param name="helperForInnerObjects">Helper that will be used to populate items and properties, thay are refers to objects.</param>
		public static void PopulateObjectDefault(object obj, XmlSerializationInfo info, TypeProvider typeProvider, XmlSerializationHelperService helperForInnerObjects)
		{
			foreach (XmlSerializationEntry entry in info.Entries)
			{
				// IgnoreCase makes the lookup accept member names in either case, and Static lets
				// SerializeClass types set static properties.
				PropertyInfo prop = info.schema.ObjectType.GetProperty
				(
					entry.schemaEntry.MemberName,
					BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase
				);

				if (prop == null)
					throw new System.MissingMemberException(string.Format("Cannot find member {1} in {0}.", info.schema.ObjectType.FullName, entry.schemaEntry.MemberName));

				object value = entry.Value;
				if (entry.schemaEntry.treatAsAttribute)
					if (prop.PropertyType == typeof(Type) && value is string)
						if (typeProvider != null)
							value = typeProvider.GetType(value as string);
						else
							value = Type.GetType(value as string);
					else
						value = Convertion.Convert(value, prop.PropertyType);

				// skipping content for list types serialized as custom classses
				object currentValue = prop.GetValue(obj, null);

				// skipping own list serialization
				if (entry.schemaEntry == info.schema.embeddedListEntry)
				{
					// The items go into the existing embedded list and are then overridden with
					// null before the final step, which tests info.Items for null before filling
					// the embedded list.
					PopulateListDefault(currentValue, info.Items);
					info.OverrideItems(null);
				}

				if (!entry.schemaEntry.treatAsAttribute)
					// only attributes could not be XmlSerializationInfo for simple (nonobject) types
					if (currentValue != null && value is XmlSerializationInfo)
					{
						if (helperForInnerObjects == null)
							PopulateObjectDefault(currentValue, (XmlSerializationInfo)value);
						else
							helperForInnerObjects.PopulateObject(currentValue, (XmlSerializationInfo)value);
						continue;
					}

				// A read-only property takes only list or dictionary content, filled in place; any
				// other value for it is dropped.
				if (!prop.CanWrite)
				{
					if (value is IEnumerable && IsListOrDictionaryType(prop.PropertyType))
						PopulateListDefault(currentValue, value as IEnumerable);
				}
				else
					prop.SetValue(obj, value, null);
			}

			// With no embedded list, the object itself is filled from the items;
			// PopulateListDefault leaves non-list objects untouched.
			if (info.schema.embeddedListEntry == null)
				PopulateListDefault(obj, info.Items);
			else if (info.Items != null)
			{
				PropertyInfo prop = info.schema.objectType.GetProperty(info.schema.embeddedListEntry.memberName);
				PopulateListDefault(prop.GetValue(obj, null), info.Items);
			}
		}

		/// <summary>
		/// Generic interfaces are checked before their non-generic ones, so a Dictionary&lt;K,V&gt;
		/// or List&lt;T&gt; goes through the typed populators. Dictionaries assign by key, so a
		/// repeated key keeps its last value, and a non-generic IList is cleared before items are
		/// appended.
		/// </summary>
		public static void PopulateListDefault(object obj, IEnumerable items)
		{
			Type interfaceType = obj.GetType().GetGenericImplementation(typeof(IDictionary<,>));
			if (interfaceType != null)
			{
				Type makeType = typeof(GenericDictionaryPopulate<,>).MakeGenericType
				(
					interfaceType.GetGenericArguments()
				);

				GenericDictionaryPopulate gdp = Activator.CreateInstance(makeType) as GenericDictionaryPopulate;

				gdp.PopulateObject(obj, items);
				return;
			}

			IDictionary dic = obj as IDictionary;
			if (dic != null)
			{
				foreach (DictionaryEntry de in items)
					dic[de.Key] = de.Value;
				return;
			}

			Type listInterfaceType = obj.GetType().GetGenericImplementation(typeof(IList<>));
			if (listInterfaceType != null)
			{
				Type makeType = typeof(GenericListPopulate<>).MakeGenericType
				(
					listInterfaceType.GetGenericArguments()
				);

				GenericListPopulate gdp = Activator.CreateInstance(makeType) as GenericListPopulate;

				gdp.PopulateObject(obj, items);
				return;
			}

			IList lst = obj as IList;
			if (lst != null)
			{
				lst.Clear();
				foreach (object item in items)
				{
					lst.Add(item);
				}
				return;
			}
		}

		public static bool IsListOrDictionaryType(Type type)
		{
			if (typeof(IList).IsAssignableFrom(type)) return true;
			if (type.IsGenericImplementation(typeof(IList<>))) return true;
			if (typeof(IDictionary).IsAssignableFrom(type)) return true;
			if (type.IsGenericImplementation(typeof(IDictionary<,>))) return true;
			return false;
		}

		/// <summary>
		/// A null object is not a list or dictionary.
		/// </summary>
		public static bool IsListOrDictionary(object obj)
		{
			if (obj == null) return false;
			if (obj is IList) return true;
			if (obj.GetType().IsGenericImplementation(typeof(IList<>))) return true;
			if (obj is IDictionary) return true;
			if (obj.GetType().IsGenericImplementation(typeof(IDictionary<,>))) return true;
			return false;
		}

		/// <summary>
		/// For example, Dictionary&lt;string,int&gt; yields int from its indexer plus
		/// KeyValuePair&lt;string,int&gt;, and List&lt;string&gt; yields string once, since
		/// duplicates are skipped.
		/// </summary>
		public static ICollection<Type> GetAvailableItemTypes(Type objectType)
		{
			List<Type> result = new List<Type>();

			// Every public member named Item that is a property contributes its type, which covers
			// indexer overloads.
			MemberInfo[] members = objectType.GetMember("Item");
			for (int i = 0; i < members.Length; i++)
			{
				MemberInfo member = members[i];

				PropertyInfo propinfo = member as PropertyInfo;
				if (propinfo == null) continue;
				if (!result.Contains(propinfo.PropertyType))
					result.Add(propinfo.PropertyType);
			}

			Type dicType = objectType.GetGenericImplementation(typeof(IDictionary<,>));
			if (dicType != null)
			{
				Type kvpType = typeof(KeyValuePair<,>).MakeGenericType
				(
					dicType.GetGenericArguments()
				);
				if (!result.Contains(kvpType)) result.Add(kvpType);
			}
			else if (typeof(IDictionary).IsAssignableFrom(objectType))
			{
				if (!result.Contains(typeof(DictionaryEntry)))
					result.Add(typeof(DictionaryEntry));
			}
			else
			{
				Type listType = objectType.GetGenericImplementation(typeof(IList<>));
				if (listType != null)
				{
					Type[] listTypeArgs = listType.GetGenericArguments();
					foreach (Type type in listTypeArgs)
						if (!result.Contains(type)) result.Add(type);
				}
				else
				{
					Type enumType = objectType.GetGenericImplementation(typeof(IEnumerable<>));
					if (enumType != null)
					{
						Type[] listTypeArgs = enumType.GetGenericArguments();
						foreach (Type type in listTypeArgs)
							if (!result.Contains(type)) result.Add(type);
					}
				}
			}

			return result;
		}

		public static PropertyInfo[] GetSortedProperties(Type objectType, BindingFlags flags)
		{
			if (objectType == null)
				throw new ArgumentException("objectType");

			// Array.Sort with the names as keys reorders the properties alongside them, using the
			// default string comparer.
			PropertyInfo[] props = objectType.GetProperties(flags);
			string[] names = new string[props.Length];

			for (int i = 0; i < props.Length; i++)
			{
				names[i] = props[i].Name;
			}

			Array.Sort(names, props);

			return props;
		}

		/// <summary>
		/// Applies the indexer, readability and DoNotSerialize rules of the schema builder, but
		/// keeps a read-only property only when its type is a non-generic IList or IDictionary.
		/// </summary>
		public static bool ShouldSerialize(PropertyInfo propertyInfo)
		{
			if (propertyInfo.GetIndexParameters() == null || propertyInfo.GetIndexParameters().Length > 0 || !propertyInfo.CanRead)
			{
				return false;
			}

			XmlSerializableAttribute xs = Attribute.GetCustomAttribute(propertyInfo, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;

			if (xs != null && xs.SerializationType == XmlSerializationType.DoNotSerialize)
			{
				return false;
			}

			if (!propertyInfo.CanWrite && !typeof(IList).IsAssignableFrom(propertyInfo.PropertyType) && !typeof(IDictionary).IsAssignableFrom(propertyInfo.PropertyType))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Makes the same attribute-or-element choice as CreateSchemaEntryFromProperty, without
		/// building an entry.
		/// </summary>
		public static bool TreatAsAttribute(PropertyInfo propertyInfo)
		{
			XmlSerializableAttribute xa = Attribute.GetCustomAttribute(propertyInfo, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
			XmlSerializableTypeAttribute xta = Attribute.GetCustomAttribute(propertyInfo.PropertyType, typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;
			bool suppressStringConversion = xa != null && xa.SuppressStringConvertion || xta != null && xta.SuppressStringConvertion;
			bool isAttribute = false;
			if (xa == null || !suppressStringConversion)
				isAttribute = Convertion.CanConvert(propertyInfo.PropertyType, typeof(string), false);

			if (xa != null && (xa.SerializationType == XmlSerializationType.Content || xa.SuppressStringConvertion))
				isAttribute = false;
			return isAttribute;
		}

		/// <summary>
		/// Only the type-level suppression flag is consulted, since no property attribute is
		/// available.
		/// </summary>
		public static bool TreatAsAttribute(Type propertyType)
		{
			XmlSerializableTypeAttribute xta = Attribute.GetCustomAttribute(propertyType, typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;
			bool suppressStringConversion = xta != null && xta.SuppressStringConvertion;
			bool isAttribute = false;
			if (!suppressStringConversion)
				isAttribute = Convertion.CanConvert(propertyType, typeof(string), false);
			return isAttribute;
		}
	}
}
