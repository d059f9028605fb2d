using System;
using System.Collections;
using System.Xml;

namespace Alnotor.Xml
{
	/// <summary>
	/// Type lookup of the Alnotor.Xml serializer: the DataCollection TypeProvider (names, registered
	/// assemblies, namespaces to try) with the members this serializer and its users call.
	/// </summary>
	public class TypeProvider : Alnotor.DataCollection.DataAccess.TypeProvider
	{
		/// <summary>
		/// Returns the type for a stored name, or null to let the next step try.
		/// </summary>
		public delegate Type TypeResolveEventHandler(object sender, string typeName);

		private static TypeProvider mainProvider = new TypeProvider();

		/// <summary>
		/// The provider used where no serializer's own provider is at hand.
		/// </summary>
		public static TypeProvider MainProvider
		{
			get { return mainProvider; }
		}

		/// <summary>
		/// Asked before the lookup tables; a type it returns wins.
		/// </summary>
		public event TypeResolveEventHandler TypeResolveOverride;

		/// <summary>
		/// Asked when the lookup finds no type for the name.
		/// </summary>
		public event TypeResolveEventHandler TypeResolve;

		/// <summary>
		/// Assemblies searched for names the tables do not hold.
		/// </summary>
		public IList RegisteredAssemblies
		{
			get { return registeredAssemblies; }
		}

		/// <summary>
		/// Writes formatted full names instead of short ones.
		/// </summary>
		public bool UseFullNames
		{
			get { return UseLongNames; }
			set { UseLongNames = value; }
		}

		public bool Contains(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			return namesLookup.Contains(type);
		}

		/// <summary>
		/// True when the type's name cannot stand as an XML element name (arrays, generics).
		/// </summary>
		public bool TypeNameIsInvalid(Type type)
		{
			try
			{
				XmlConvert.VerifyName(GetTypeName(type));
				return false;
			}
			catch (XmlException)
			{
				return true;
			}
		}

		public new Type GetType(string typeName)
		{
			if (typeName == null)
				throw new ArgumentNullException("typeName");

			if (TypeResolveOverride != null)
			{
				Type type = TypeResolveOverride(this, typeName);
				if (type != null)
					return type;
			}

			Type result = base.GetType(typeName);
			if (result == null && TypeResolve != null)
			{
				result = TypeResolve(this, typeName);
				if (result != null)
					notFoundTypesLookup.Remove(typeName);
			}
			return result;
		}
	}
}
