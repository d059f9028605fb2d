/*
 * Holds the framework's resource manager and a single XmlSerializer, both created once in the
 * static constructor. The FromXml helpers deserialize from a string, a file or a manifest resource
 * with that serializer. They cast the result to T1, which throws InvalidCastException when the
 * root object is not a T1.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using Alnotor.Xml;
using System.Resources;

namespace Alnotor.Eaf
{
	/// <summary>
	/// A class to hold assembly-level resources.
	/// </summary>
	static internal class ThisAssembly
	{
		static ThisAssembly()
		{
			resources = new ResourceManager(typeof(ThisAssembly));

			//Initialize predefined type aliases
			serializer = new XmlSerializer();
			// Registers this assembly with the serializer's type provider before any helper can
			// deserialize, since the static constructor runs before the first member access.
			serializer.TypeProvider.RegisteredAssemblies.Add(typeof(ThisAssembly).Assembly);
		}

		static ResourceManager resources;
		/// <summary>
		/// Framework resources.
		/// </summary>
		public static ResourceManager Resources
		{
			get
			{
				return resources;
			}
		}

		static XmlSerializer serializer;
		/// <summary>
		/// XML serializer for the EAF.
		/// </summary>
		public static XmlSerializer XmlSerializer
		{
			get
			{
				return serializer;
			}
		}

		internal static T1 FromXml<T1>(string xml)
		{
			return (T1)serializer.Deserialize(xml);
		}

		internal static T1 FromXmlFile<T1>(string path)
		{
			return (T1)serializer.DeserializeFile(path);
		}

		internal static T1 FromXmlResource<T1>(string resourceName)
		{
			// Defaults to resources embedded in this framework's own assembly.
			return FromXmlResource<T1>(typeof(ThisAssembly).Assembly, resourceName);
		}

		internal static T1 FromXmlResource<T1>(Assembly assembly, string resourceName)
		{
			Stream input = assembly.GetManifestResourceStream(resourceName);
			// GetManifestResourceStream returns null for an unknown name. This turns that into an
			// ArgumentException naming the resource instead of a failure inside the reader.
			if (input == null)
				throw new ArgumentException("No resource named '" + resourceName + "' found.", "resourceName");
			return (T1)serializer.Deserialize(new XmlTextReader(input));
		}
	}
}
