/*
 * Exposes a static, process-wide book of entity versions that is loaded through the serialization
 * framework instead of being instantiated. The static constructor adds the assembly to
 * SerializationContext if it is not there yet. It then obtains the reader for the book's key and
 * reads the stored static data into the type. Persist writes that data back and Update reloads it
 * through the same reader.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
		[Guid("d2951395-09aa-4b3d-9bca-4accfcb7b285")]
		[ProgId("Alnotor.Warehouse.ProductsVersionBook")]
		[EntityType(EntityTypeCode.Book)]
		[EntityBind("Alnotor.Warehouse.ProductsVersionBook")]
		[LocalizedName("ProductsVersionBook", "ru-RU")]
		[LocalizedName("ProductsVersionBook")]
		public class ProductsVersionBook
		{
			[NonSerialized]
			static private ISerializationReader dataReader;

			static ProductsVersionBook()
			{
				if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ProductsVersionBook).Assembly))
					SerializationContext.RegisteredAssemblies.Add(typeof(ProductsVersionBook).Assembly);
				dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ProductsVersionBook");
				dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(ProductsVersionBook));
			}

			private ProductsVersionBook()
			{
			}

			static public void Persist()
			{
				dataReader.WriteSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(ProductsVersionBook));
			}

			static public void Update()
			{
				dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(ProductsVersionBook));
			}

				/// <summary>
				/// Static field initializers run before the static constructor body, so this empty
				/// collection already exists when ReadSingletonData loads the stored data.
				/// </summary>
				static EntityVersionCollection versions = new EntityVersionCollection();
				[DefaultValue("code: new Alnotor.Warehouse.EntityVersionCollection()")]
				[LocalizedName("Versions", "ru-RU")]
				[LocalizedName("Versions")]
				static public EntityVersionCollection Versions
				{
				get { return versions; }
			}
		}
}
