/*
 * Holds three string settings and one flag, and carries them through ISerializable. Each setter
 * stores a new value only when it differs from the current one and then calls a virtual
 * On...Changed hook, so a subclass reacts only to real changes. GetObjectData writes the string
 * fields only when they are non-null, but always writes showEmpty. The serialization constructor
 * reads entries back by name, and any field whose entry is absent keeps its default of null or
 * false.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Interface)]
	[EntityBind("Alnotor.Warehouse.InfoString")]
	[LocalizedName("InfoString", "ru-RU")]
	[LocalizedName("InfoString","")]
	[Guid("50d9a2e0-0da1-4dcc-b364-6ce2a40a9525")]
	public class InfoString : ISerializable
	{
		private string keyName;
		private string prefix;
		private bool showEmpty;
		private string emptyString;

		public InfoString()
			: base()
		{
		}

		#region Serialization support

		/// <summary>
		/// Actual entity constructor to support <see cref="ISerializable"/> implementation
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		InfoString(SerializationInfo info, StreamingContext context)
			: this()
		{
			// All entries are copied into a Hashtable first so each field can be looked up by
			// name. Hashtable.Add throws on a repeated entry name.
			Hashtable dict = new Hashtable();
			SerializationInfoEnumerator iter = info.GetEnumerator();

			while (iter.MoveNext())
			{
				SerializationEntry entry = iter.Current;
				dict.Add(entry.Name, entry.Value);
			}

			if (dict.Contains(@"keyName"))
			{
				// If the converted value is not a string, the as-cast leaves keyName null instead
				// of throwing.
				keyName = Convertion.Convert(dict[@"keyName"], typeof(string)) as string;
			}

			if (dict.Contains(@"prefix"))
			{
				prefix = Convertion.Convert(dict[@"prefix"], typeof(string)) as string;
			}

			if (dict.Contains(@"showEmpty"))
			{
				// Unlike the string fields, this uses a direct unboxing cast. A converted value
				// that is not a bool throws InvalidCastException, and a null result throws
				// NullReferenceException.
				showEmpty = (bool)Convertion.Convert(dict[@"showEmpty"], typeof(bool));
			}

			if (dict.Contains(@"emptyString"))
			{
				emptyString = Convertion.Convert(dict[@"emptyString"], typeof(string)) as string;
			}

		}

		#endregion // Serialization support		

		#region KeyName property
		
		[LocalizedName("KeyName", "ru-RU")]
		[LocalizedName("KeyName", "")]
		public string KeyName
		{
			get
			{
				return keyName;
			}
			set
			{
				// String != compares by value, so assigning an equal string, or null over null,
				// does not call OnKeyNameChanged.
				if (keyName != value)
				{
					keyName = value;
	 				OnKeyNameChanged();
				}
			}
		}

		/// <summary>
		/// This method is called when value of <see cref="KeyName"/> property is changed
		/// </summary>
		protected virtual void OnKeyNameChanged()
		{
		}
		
		#endregion	// KeyName property
		
		#region Prefix property
		
		[LocalizedName("Prefix", "ru-RU")]
		[LocalizedName("Prefix", "")]
		public string Prefix
		{
			get
			{
				return prefix;
			}
			set
			{
				if (prefix != value)
				{
					prefix = value;
	 				OnPrefixChanged();
				}
			}
		}

		/// <summary>
		/// This method is called when value of <see cref="Prefix"/> property is changed
		/// </summary>
		protected virtual void OnPrefixChanged()
		{
		}
		
		#endregion	// Prefix property
		
		#region ShowEmpty property
		
		[LocalizedName("ShowEmpty", "ru-RU")]
		[LocalizedName("ShowEmpty", "")]
		public bool ShowEmpty
		{
			get
			{
				return showEmpty;
			}
			set
			{
				// The same change guard as the string properties applies: setting the current
				// value again raises no hook.
				if (showEmpty != value)
				{
					showEmpty = value;
	 				OnShowEmptyChanged();
				}
			}
		}

		/// <summary>
		/// This method is called when value of <see cref="ShowEmpty"/> property is changed
		/// </summary>
		protected virtual void OnShowEmptyChanged()
		{
		}
		
		#endregion	// ShowEmpty property
		
		#region EmptyString property
		
		[LocalizedName("EmptyString", "ru-RU")]
		[LocalizedName("EmptyString", "")]
		public string EmptyString
		{
			get
			{
				return emptyString;
			}
			set
			{
				if (emptyString != value)
				{
					emptyString = value;
	 				OnEmptyStringChanged();
				}
			}
		}

		/// <summary>
		/// This method is called when value of <see cref="EmptyString"/> property is changed
		/// </summary>
		protected virtual void OnEmptyStringChanged()
		{
		}
		
		#endregion	// EmptyString property
		
        #region ISerializable implementation

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			// Null strings are left out of the stream, which is why the constructor checks
			// Contains before reading each name. showEmpty is a value type and is always written.
			if (keyName != null)
			{
				info.AddValue(@"keyName", keyName);
			}

			if (prefix != null)
			{
				info.AddValue(@"prefix", prefix);
			}

			info.AddValue(@"showEmpty", showEmpty);

			if (emptyString != null)
			{
				info.AddValue(@"emptyString", emptyString);
			}

       }

        #endregion // ISerializable implementation
    }
}
