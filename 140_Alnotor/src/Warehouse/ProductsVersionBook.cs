/*
 * Keeps one shared, persisted EntityVersionCollection for the whole process; all state is static
 * and the constructor is private. The static constructor registers the assembly once, gets an XML
 * reader for this singleton under the database data path and loads the stored data. Persist writes
 * the static state back through that same reader, and Update reads it again.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	/// <summary>This singleton class ProductsVersionBook </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.SingletonObject)]
	[Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.ProductsVersionBook")]
	[System.Runtime.InteropServices.Guid("d2951395-09aa-4b3d-9bca-4accfcb7b285")]
	[Alnotor.DataCollection.LocalizedName("ProductsVersionBook", "ru-RU")]
	[Alnotor.DataCollection.LocalizedName("ProductsVersionBook", "")]

	public class ProductsVersionBook{

		#region Private static fields

		[NonSerialized]
		private static Alnotor.DataCollection.DataAccess.ISerializationReader dataReader;

		private static Alnotor.Warehouse.EntityVersionCollection versions = new Alnotor.Warehouse.EntityVersionCollection();
	
		#endregion //Static fields
		#region Static constructor

		/// <summary>
		/// Field initializers run before this body, so versions already holds an empty collection
		/// when ReadSingletonData runs; the registration check keeps the assembly listed once
		/// however many singletons share it.
		/// </summary>
		static ProductsVersionBook()
		{
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ProductsVersionBook).Assembly)) {
				SerializationContext.RegisteredAssemblies.Add(typeof(ProductsVersionBook).Assembly);
			}
			#region Deserialize Persisted field data
			dataReader = SerializationContext.GetXMLReaderForSingleton(typeof(ProductsVersionBook), PathConfiguration.DatabaseDataPath);
		
			dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(Alnotor.Warehouse.ProductsVersionBook));
	
			#endregion
		}
	
		#endregion
		#region Non-public Constructors

		/// NowSingleton Ctor private ProductsVersionBook()

	
		private ProductsVersionBook()
		{}

		#endregion
		#region Singleton methods

		/// <summary>
		/// Persist and Update both rely on the reader made in the static constructor, which has
		/// already run by the time any static member here is reached.
		/// </summary>
		public static void Persist() 
		{
			dataReader.WriteSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(Alnotor.Warehouse.ProductsVersionBook));
		}
	
		public static void Update()
		{
			dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsVersionBook", typeof(Alnotor.Warehouse.ProductsVersionBook));
		}
	
		#endregion //Singleton methods
		#region Public static properties 
	
		[Alnotor.DataCollection.LocalizedName("Versions", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("Versions", "")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.EntityVersionCollection()")]
		public static Alnotor.Warehouse.EntityVersionCollection Versions 
		{ 
			get 
			{ 
				return versions; 
			} 
		} 
		#endregion //Public  properties
	}
}
