/*
 * Holds the outcome of matching one barcode against a template: a success flag, the captured field
 * values keyed by field name without regard to case, the field-to-pattern maps copied from the
 * template description, and the Ean128 object when the EAN128 route was used. Callers read values
 * by name through the indexer or GetField. Fields copies the values into a FieldValueCollection
 * for IExpandable consumers.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Reflection;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
#endregion


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Parsing result.
	/// </summary>
	[ComVisible( false )]
	[Intellisense( true )]
	public class ParsingResult: IExpandable
	{
		/// <summary>
		/// Auxiliary constructor.
		/// </summary>
		/// <param name="success"></param>
		[Intellisense( false )]
		public ParsingResult( bool success )
		{
			Success = success;
		}

		/// <summary>
		/// Parsing success.
		/// </summary>
		public bool Success
		{
			get; private set;
		}

		/// <summary>
		/// List of parsing data.
		/// </summary>
		public NameValueCollection Values = new NameValueCollection( StringComparer.CurrentCultureIgnoreCase );

		#region Members
		/// <summary>
		/// Recognized value in the field.
		/// </summary>
		/// <param name="key">Name of the field.</param>
		/// <returns>Field value.</returns>
		public string this[ string key ]
		{
			get
			{
				// The lookup uses the case-insensitive comparer given to Values, so "Qty" and
				// "qty" reach the same entry. A name that was never captured gives null.
				return Values[key];
			}
		}
		#endregion
		#region Members
		/// <summary>
		/// Matches abbreviations: Fields
		/// </summary>
		public NameValueCollection PatternInfos = new NameValueCollection();

		/// <summary>
		/// Mapping abbreviations: original patterns.
		/// </summary>
		public NameValueCollection OrigPatternInfos = new NameValueCollection();
		#endregion

		#region Members
		/// <summary>
		/// Processed EAN128 barcode.
		/// </summary>
		public Ean128 Ean128
		{
			get { return _ean128; }
			set
			{
				_ean128 = value;
			}
		}
		private Ean128 _ean128;
		#endregion


		#region IExpandable Members

		/// <summary>
		/// Returns the recognized values as fields.
		/// </summary>
		/// <returns>IFieldCollection object.</returns>
		[Intellisense( false )]
		public FieldValueCollection Fields
		{
			get
			{
				// A new collection is built on every read, so changes made to the returned fields
				// do not flow back into Values.
				FieldValueCollection result = new FieldValueCollection();

				IEnumerator keysEnum = this.Values.Keys.GetEnumerator();
				while( keysEnum.MoveNext() )
				{
					FieldValue @field = new FieldValue();
					@field.FieldName = (string) keysEnum.Current;
					@field.Value = this.Values[@field.FieldName];
					result.Add( @field );
				}

				return result;
			}
		}

		/// <summary>
		/// Returns the properties.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="declaredFields">The fields are declared.</param>
		/// <returns>Property.PropertyInfo object.</returns>
		[Intellisense( false )]
		public PropertyInfo GetProperty( string propertyName, FieldInfoCollection declaredFields )
		{
			return null;
		}

		/// <summary>
		/// Returns all the properties associated with a particular object.
		/// </summary>
		/// <param name="declaredFields">The fields are declared.</param>
		/// <returns>Array of object PropertyInfo.PropertyInfo.</returns>
		[Intellisense( false )]
		public PropertyInfo[] GetProperties( FieldInfoCollection declaredFields )
		{
			return null;
		}

		/// <summary>
		/// Gets the value of a public property or, if there is none, of a recognized field.
		/// </summary>
		/// <param name="fieldName">The name of the field.</param>
		/// <returns>An object representing the value of the field.</returns>
		[Intellisense( false )]
		public object GetField( string fieldName )
		{
			// The runtime type is looked up once and kept in thisType for later calls.
			if( this.thisType == null )
				this.thisType = this.GetType();

			// Public instance properties take precedence over captured fields, matched without
			// regard to case. For example, a template field named "success" is shadowed by the
			// Success property, so this returns the bool rather than the captured text.
			PropertyInfo property = this.thisType.GetProperty( fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public );

			if( property != null )
				return property.GetValue( this, null );
			else
				return this[ fieldName ];
		}

		/// <summary>
		/// Setting fields is not supported; does nothing.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="value">The value to set.</param>
		[Intellisense( false )]
		public void SetField( string fieldName, object value )
		{
		}

		/// <summary>
		/// NonSerialized keeps the cached Type out of the serialized object. GetField fills it
		/// again on first use.
		/// </summary>
		[NonSerialized]
		private Type thisType;

		#endregion
	}
}
