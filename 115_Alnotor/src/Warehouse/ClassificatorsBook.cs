/*
 * Holds the collections of classifiers and classifier types, together with a version string. The
 * constructor registers this assembly with SerializationContext and obtains a reader keyed by the
 * type's full name. Persist then writes the data through that reader under the same key.
 * UpdateVersion replaces the version with a new GUID string.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse 
{

	[EntityBind("Alnotor.Warehouse.ClassificatorsBook")]
	[ProgId("Alnotor.Warehouse.ClassificatorsBook")]
	[Guid("94636739-d664-4215-aa46-08a11fcec5ee")]
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	[LocalizedName("ClassificatorsBook", "")]
	[Summary("Справочник классификаторов", "")]
	public class ClassificatorsBook: BusinessObject
	{
		/// <summary>
		/// Excluded from serialization, and assigned only in the public constructor, which Persist
		/// depends on.
		/// </summary>
		[NonSerialized]
		private ISerializationReader dataReader;
		private ClassificatorCollection classificators = new ClassificatorCollection();
		private ClassificatorTypeCollection types = new ClassificatorTypeCollection();
		private string version = "";

		public ClassificatorsBook()
		{
			// The Contains check keeps the assembly from being registered twice when more than one
			// instance is built.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ClassificatorsBook).Assembly))
					SerializationContext.RegisteredAssemblies.Add(typeof(ClassificatorsBook).Assembly);
			
			this.dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ClassificatorsBook");
		}

		// -------------------------------------------------------------
		public void Persist()
		{
			// Uses the same key the reader was obtained with in the constructor, with this type
			// passed as the data type.
			dataReader.WriteSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
		}

		/// <summary>
		/// Коллекция классификаторов.
		/// </summary>
		[Summary("Коллекция классификаторов.", "")]
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorCollection()")]
		[LocalizedName("Classificators", "")]
		public ClassificatorCollection Classificators
		{
			get { return this.classificators; }
		}

		/// <summary>
		/// Коллекция типов классификаторов.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorTypeCollection()")]
		[Summary("Коллекция типов классификаторов.", "")]
		[LocalizedName("Types", "")]
		public ClassificatorTypeCollection Types
		{
			get { return this.types; }
		}

		public string Version
		{
			get 
			{
				return this.version;
			}

			set 
			{
				this.version = value;
			}
		}

		/// <summary>
		/// Each call stores a new random GUID string, so two calls always give different values.
		/// Version starts as an empty string, and its setter accepts any value without checks.
		/// </summary>
		public void UpdateVersion()
		{
			this.version = Guid.NewGuid().ToString();
		}
	}
}
