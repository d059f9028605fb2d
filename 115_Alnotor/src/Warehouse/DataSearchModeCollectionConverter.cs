using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Security;
using System.Security.Cryptography;
using System.Net.Security;
using System.Net.Cache;
using System.Net.Sockets;
using System.ComponentModel.Design;

namespace Alnotor.Warehouse
{
	/// <summary> Конвертор, предназначенный для PropertyGrid </summary>
	public class DataSearchModeCollectionConverter : TypeConverter
	{
		/// <summary> Конструктор по умолчанию </summary>
		public DataSearchModeCollectionConverter()
		{
		}

		/// <summary> Можно ли конвертировать в указанный тип </summary>
		public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(String) || destinationType == typeof(DataSearchModeCollection))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary> Конвертирует из объекта в строку </summary>
		public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object obj, Type destinationType)
		{
			if (obj == null)
				return null;

			// Any object becomes text through its own ToString, so a string round-trips only if
			// FromString reads that format.
			if (destinationType == typeof(String))
				return obj.ToString();

			if (destinationType == typeof(DataSearchModeCollection))
			{
				if (obj is String)
					return DataSearchModeCollection.FromString(obj as String);
				if (obj is DataSearchModeCollection)
					return obj;
			}

			// Unsupported targets return the input unchanged instead of throwing.
			return obj;
		}

		/// <summary> Можно ли конвертировать из строки </summary>
		public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(String) || sourceType == typeof(DataSearchModeCollection);
		}

		/// <summary> Конвертирует из строки в объект </summary>
		public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object obj)
		{
			// Null and empty text both give an empty collection rather than null, so the property
			// editor always holds an instance.
			if (obj == null)
				return new DataSearchModeCollection();

			if (obj is String)
			{
				string strNew = obj as string;
				if (string.IsNullOrEmpty(strNew) == true)
					return new DataSearchModeCollection();
				else
					return 	 DataSearchModeCollection.FromString(strNew);
			}

			if (obj is DataSearchModeCollection)
				return obj;

			return obj;
		}
	}
}
