using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Serialization;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// A base class for objects with an expandable set of fields
	/// </summary>
	public abstract class Expandable : IExpandable
	{
		/// <summary>
		/// Values of declared extra fields live here, keyed by field name, alias or Uni; public
		/// properties of the concrete type are never stored here.
		/// </summary>
		protected FieldValueCollection fields = new FieldValueCollection();
		private FieldDictionaryWrapper _fieldWrapper;

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		protected Expandable()
		{
			// The wrapper holds this object, not a copy of the field values, so later changes to
			// Fields show through FieldsEngDictionary.
			_fieldWrapper = new FieldDictionaryWrapper(this);
		}

		#region Fields
		/// <summary>
		/// Collection of field values.
		/// </summary>
		[LocalizedName("Fields", "")]
		[DefaultValue( "code: new Alnotor.Warehouse.FieldValueCollection()")]
		public FieldValueCollection Fields
		{
			get { return fields; }
		}

		[XmlSerializable(XmlSerializationType.SerializeOnlyProperty)]
		public IDictionary<string, object> FieldsEngDictionary
		{
			get { return _fieldWrapper; }
		}
		#endregion

		#region IExpandable members
		/// <summary>
		/// Gets PropertyInfo object either for public 
		/// properties or a field from temporary field 
		/// collection and returns it fo reflection.
		/// </summary>
		/// <param name="propertyName">Name of the field/property.</param>
		/// <param name="declaredFields">Declared fields.</param>
		/// <returns>Information on the property or null if none was found.</returns>
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			// Public properties always win over declared fields of the same name, and the match
			// ignores case.
			PropertyInfo pi = this.GetType().GetProperty(propertyName, BindingFlags.IgnoreCase|BindingFlags.Instance|
				BindingFlags.Static|BindingFlags.Public);
			if ( pi != null )
				return pi;
			else
			{
				FieldInfo fi = declaredFields[propertyName];
				if ( fi != null )
					return new ExpandedPropertyInfo( fi );
				else
					return null;
			}
		}

		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			ArrayList pis = new ArrayList();
			foreach(PropertyInfo pi in this.GetType().GetProperties()) pis.Add(pi);
			// Declared fields are appended after the real properties, so a name present in both
			// appears twice in the result.
			foreach(FieldInfo fi in declaredFields) pis.Add(new ExpandedPropertyInfo(fi));
			return pis.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
		}

		/// <summary>
		/// Retrieves a field information of a field value
		/// stored in this object.
		/// </summary>
		/// <param name="fieldName">Name of the field whoose metadata is being obtained.</param>
		/// <returns>Field metadata or null if no such field was declared.</returns>
		public virtual FieldInfo GetAssociatedFieldInfo( string fieldName )
		{
			// Field metadata comes only from Environment.CommonFields; when that is null every
			// name is treated as undeclared.
			if (Environment.Instance.CommonFields != null)
				return Environment.Instance.CommonFields.FindByFieldName( fieldName );
			else
				return null;
		}

		/// <summary>
		/// Retrieves a field information of a field that is writable if present.
		/// If one is found and it's read only, contract is that the value should be silently omitted in the future write operations
		/// </summary>
		public virtual FieldInfo GetAssociatedFieldInfoWritable(string fieldName)
		{
			// Subclasses may narrow this; a read-only field returned here makes SetField drop the
			// value without error.
			return GetAssociatedFieldInfo(fieldName);
		}

		/// <summary>
		/// Gets a value of field by name
		/// </summary>
		/// <param name="fieldName">Name of the required field </param>
		/// <returns>Value of the required field</returns>
		public virtual object GetField( string fieldName )
		{
			return _baseGetField( fieldName, true );
		}

		/// <summary>
		/// Gets a value of field by name, where a preloaded metadata is available
		/// </summary>
		public virtual object GetField( string fieldName, FieldInfo associatedFieldInfo )
		{
			Type targetType;
			bool internalProperty;
			FieldInfo fieldInfo;

			// The preloaded metadata is used only when CommonFields has no entry for the name.
			return _baseGetField(fieldName, true, true, associatedFieldInfo, out targetType, out internalProperty, out fieldInfo);
		}

		protected object _baseGetField(string fieldName, bool addToReflCache )
		{
			Type targetType;
			bool internalProperty;
			FieldInfo fieldInfo;
			return _baseGetField( fieldName, addToReflCache, true,out targetType, out internalProperty, out fieldInfo);
		}

		protected object _baseGetField( string fieldName, bool addToReflCache, bool convertToTargetType, out Type targetType, out bool internalProperty, out FieldInfo fieldInfo)
		{
			return _baseGetField(fieldName, addToReflCache, convertToTargetType, null, out targetType, out internalProperty, out fieldInfo);
		}

		/// <summary>
		/// Lookup order is public property, then declared field (CommonFields first, then the
		/// preloaded one), then a raw entry in Fields.
		/// </summary>
		protected object _baseGetField( string fieldName, bool addToReflCache, bool convertToTargetType, FieldInfo asscoiatedFieldInfo, out Type targetType, out bool internalProperty, out FieldInfo fieldInfo)
		{
			targetType = null;

			//get a field
			fieldInfo = null;
			PropertyInfo pi =
				this.GetType().GetProperty( fieldName, BindingFlags.IgnoreCase|BindingFlags.Instance|
				BindingFlags.Static|BindingFlags.Public );

			if ( pi != null )
			{
				targetType = pi.PropertyType;
				internalProperty = true;
				object retVal = pi.GetValue( this, null );
				// A null property value still goes through Convertion.Convert so the target type's
				// conversion decides what an empty value reads as.
				if ( retVal == null )
					retVal = Convertion.Convert( retVal, targetType );
				return retVal;
			}
			else
			{
				internalProperty = false;
				FieldInfo fi = GetAssociatedFieldInfo( fieldName );
				if (fi == null)
				{
					fi = asscoiatedFieldInfo;
				}
				fieldInfo = fi;

				if ( fi == null )
				{
					// Undeclared names return the stored raw value unconverted, or whatever the
					// collection gives for a missing key.
					return fields[ fieldName ];
				}

				targetType = fi.FieldNativeType;

				// if a field is read-only calculate it using the value template
				if (fi.ReadOnly)
				{
					// Read-only fields are never read from storage; the template is run on every
					// read.
					return CalcTemplateField(fi);
				}

				object scriptedReturnValue = fields[fi.FieldName];
				object returnValue = scriptedReturnValue;

				// Falls back to the value stored under the alias, then under Uni, when the field
				// name holds nothing.
				if(returnValue == null && !string.IsNullOrEmpty(fi.Alias))
				   returnValue = fields[fi.Alias];

				if (returnValue == null && !string.IsNullOrEmpty(fi.Uni))
					returnValue = fields[fi.Uni];

				if ( !string.IsNullOrEmpty(fi.ValueTemplate)  && fi.OneTimeTemplateExecution)
				{
					// A one-time template runs only when no entry exists under name, alias or Uni,
					// or the resolved value is null; writing the result back means later reads
					// take the stored value instead of running the template again.
					if((!fields.Contains(fi.FieldName) && !fields.Contains(fi.Alias) && !fields.Contains(fi.Uni)) ||
						returnValue == null)
					{
						object templateValue = CalcTemplateField(fi);

						this.SetField(fieldName, templateValue);

						return templateValue;
					}
				}

				if ( targetType != null )
				{
					if (convertToTargetType)
					{
						// Conversion is skipped when the caller asks for the stored value as it
						// is, for example to compare it unchanged.
						returnValue = Convertion.Convert( returnValue, targetType );
					}
				}

				return returnValue;
			}
		}

		/// <summary>
		/// Sets a new value to the field
		/// </summary>
		/// <param name="fieldName">Name of the field to be modified</param>
		/// <param name="value">New value of the field</param>
		public virtual void SetField( string fieldName, object value )
		{
			PropertyInfo pi = this.GetType().GetProperty( fieldName, BindingFlags.IgnoreCase|BindingFlags.Instance|
				BindingFlags.Static|BindingFlags.Public );

			if (pi != null)
			{
				//no requirement for associated FieldInfo

				if (value == null)
				{
					// Null is set directly, since it has no runtime type to test for
					// assignability.
					pi.SetValue( this, value, null);
					return;
				}

				if ( pi.PropertyType.IsAssignableFrom( value.GetType() ) )
					pi.SetValue( this, value, null);
				else
				{
					object newValue = Convertion.Convert(value, pi.PropertyType);
					pi.SetValue(this, newValue, null);
				}
			}
			else
			{
				FieldInfo fi = GetAssociatedFieldInfoWritable(fieldName); 

				if (fi != null)
				{
					// Read-only values come from their template, so writes to them are discarded.
					if (fi.ReadOnly)
					{
						//Silently omit values for readonly fields
						return;
					}
					//remove the mark object first
					FieldValue delm = fields.FindByFieldName(fi.Uni);

					if (delm != null)
						fields.Remove(delm);

					Type nativeType = fi.FieldNativeType;
					// With no native type the value is stored as given; a null with a native type
					// still goes through conversion.
					if (nativeType == null || (value != null && nativeType.IsAssignableFrom(value.GetType())))
						fields[fi.FieldName] = value;
					else
						fields[fi.FieldName] = Convertion.Convert(value, nativeType);
				}
				else
					fields[fieldName] = value;
			}
		}

		private object CalcTemplateField(FieldInfo fInfo)
		{
			//process template
			ActionSessionTemp temp = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "Item" });
			temp.SetVariableValue("Item", this);

			object returnValue = null;
			//strings need to be processed as templated strings, while other types need to be evaluated as expressions
			if (fInfo.FieldType == "String")
			{
				returnValue = temp.ProcessTemplate(fInfo.ValueTemplate);
			}
			else
			{
				returnValue = temp.FindTemplateValue(fInfo.ValueTemplate, true);
			}

			// The result is converted to the type named by FieldType, so a template yielding text
			// can fill a numeric field.
			Type rt = FieldInfo.GetTypeFromTypeCode(fInfo.FieldType);
			if (rt != null)
			{
				returnValue = Convertion.Convert(returnValue, rt);
			}

			return returnValue;
		}

		/// <summary>
		/// The field's value as text; null when it has no such field.
		/// </summary>
		public string GetStringField(string fieldName)
		{
			object val = GetField(fieldName);
			if (val == null)
				return null;
			return Alnotor.DataCollection.Convertion.Convert(val, typeof(string)) as string;
		}

		/// <summary>
		/// Finds if an expandable has a named field, that's all there is to it.
		/// </summary>
		public virtual bool ContainsField( string fieldName )
		{
			Type t = GetType();

			PropertyInfo pi;

			pi = Reflection.GetProperty(t, fieldName);

			if (pi != null)
			{
				return true;
			}

			//fields.
			if (GetAssociatedFieldInfo(fieldName) != null)
			{
				return true;
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Checks whether every field of this object is present with an equal value in another Expandable-based object
		/// </summary>
		public virtual bool IsAllFieldsIn(object obj)
		{
			return EqualFieldsInternal(obj, false);
		}

		private bool EqualFieldsInternal(object obj, bool checkFieldCount)
		{
			Expandable other = obj as Expandable;
			if (other == null) return false;

			// With the count check the match is exact both ways; without it this object may be a
			// subset of the other.
			if (checkFieldCount && this.Fields.Count != other.Fields.Count) return false;

			foreach (FieldValue thisFieldValue in this.Fields)
			{
				FieldValue otherFieldValue = other.Fields.FindByFieldName(thisFieldValue.FieldName);
				if (otherFieldValue == null) return false;
				if (!thisFieldValue.Equals(otherFieldValue)) return false;
			}
			return true;
		}

		public virtual bool EqualFields(object obj)
		{
			return EqualFieldsInternal(obj, true);
		}

		public virtual bool Contains(string fieldName)
		{
			return Fields.Contains(fieldName);
		}

		protected void RemoveExpandoField(string fieldName)
		{
			FieldValue fv = fields.FindByFieldName(fieldName);
			if (fv != null)
				fields.Remove(fv);
		}

		protected void SetOrRemoveNullableField(string fieldName, object value)
		{
			// A null value removes the entry instead of storing null, so Contains reports false
			// afterwards.
			if (value == null)
				RemoveExpandoField(fieldName);
			else
				fields[fieldName] = value;
		}

		/// <summary>
		/// Presents a declared field as a property so reflection-based code can read and write it
		/// through GetField and SetField.
		/// </summary>
		class ExpandedPropertyInfo : PropertyInfo
		{
			private FieldInfo fi;

			public ExpandedPropertyInfo( FieldInfo fi )
			{
				this.fi = fi;
			}

			public override PropertyAttributes Attributes
			{
				get
				{
					return PropertyAttributes.None;
				}
			}

			public override bool CanRead
			{
				get
				{
					return true;
				}
			}

			public override bool CanWrite
			{
				get
				{
					return true;
				}
			}

			public override Type DeclaringType
			{
				get
				{
					return typeof (Expandable);
				}
			}

			public override Type ReflectedType
			{
				get
				{
					return typeof (Expandable);
				}
			}

			public override Type PropertyType
			{
				get
				{
					return fi.FieldNativeType;
				}
			}

			public override string Name
			{
				get
				{
					return fi.FieldName;
				}
			}

			/// <summary>
			/// No attributes or accessor methods exist for a declared field, so these return null
			/// or false.
			/// </summary>
			public override object[] GetCustomAttributes(bool inherit)
			{
				return null;
			}

			public override object[] GetCustomAttributes(Type attributeType, bool inherit)
			{
				return null;
			}

			public override bool IsDefined(Type attributeType, bool inherit)
			{
				return false;
			}

			public override System.Reflection.MethodInfo[] GetAccessors (bool nonPublic)
			{
				return null;
			}

			public override System.Reflection.MethodInfo GetGetMethod (bool nonPublic)
			{
				return null;
			}

			public override System.Reflection.MethodInfo GetSetMethod (bool nonPublic)
			{
				return null;
			}

			public override ParameterInfo[] GetIndexParameters ()
			{
				return null;
			}

			public override object GetValue (Object obj, BindingFlags invokeAttr, Binder binder, Object[] index, CultureInfo culture)
			{
				IExpandable ex = obj as IExpandable;
				if (ex == null)
				{
					throw new ArgumentException("Value should be an IExpandable object.", "obj");
				}
				else
				{
					return ex.GetField(this.fi.FieldName);
				}
			}

			public override void SetValue (Object obj, Object value, BindingFlags invokeAttr, Binder binder, Object[] index, CultureInfo culture)
			{
				IExpandable ex = obj as IExpandable;
				if (ex == null)
				{
					throw new ArgumentException("Value should be an IExpandable object.", "obj");
				}
				else
				{
					ex.SetField(this.fi.FieldName, value);
				}
			}
		}
	}
}
