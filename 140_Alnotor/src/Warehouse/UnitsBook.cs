/*
 * Keeps one process-wide UnitCollection and a version string as static state, loaded when the type
 * is first used. The static constructor registers the assembly, gets a reader by the type's name
 * and reads stored data; Update reads again and Persist writes back through that reader. Creating
 * an instance clears the shared units, so doing it after a load empties the loaded list for every
 * caller.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	/// <summary>This singleton class UnitsBook </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.SingletonObject)]
	[Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.UnitsBook")]
	[System.Runtime.InteropServices.Guid("e8b319bc-c73c-4f1e-83bc-7ef9c8eaa88f")]

	public class UnitsBook{

		#region Private static fields

		[NonSerialized]
		private static Alnotor.DataCollection.DataAccess.ISerializationReader dataReader;

		/// <summary>
		/// Both fields are initialized before the static constructor body runs, so they already
		/// exist when ReadSingletonData fills the book; version starts as an empty string.
		/// </summary>
		private static Alnotor.Warehouse.UnitCollection units = new Alnotor.Warehouse.UnitCollection();
		private static System.String version = "";
	
		#endregion //Static fields
		#region Static constructor

		static UnitsBook()
		{
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(UnitsBook).Assembly)) {
				SerializationContext.RegisteredAssemblies.Add(typeof(UnitsBook).Assembly);
			}
			#region Deserialize Persisted field data
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.UnitsBook");
		
			dataReader.ReadSingletonData("Alnotor.Warehouse.UnitsBook", typeof(Alnotor.Warehouse.UnitsBook));
	
			#endregion
		}
	
		#endregion
		#region Constructors

		/// NowSingleton: the state is static; public because the desktop synchronizer's converters (029) make one to fill Units

	
		public UnitsBook()
		{
			// A new book starts empty, as the 1C drivers (097) and the synchronizer's converters fill it.
			units.Clear();
		}

		#endregion
		#region Singleton methods

		public static void Persist() 
		{
			dataReader.WriteSingletonData("Alnotor.Warehouse.UnitsBook", typeof(Alnotor.Warehouse.UnitsBook));
		}
	
		public static void Update()
		{
			dataReader.ReadSingletonData("Alnotor.Warehouse.UnitsBook", typeof(Alnotor.Warehouse.UnitsBook));
		}
	
		#endregion //Singleton methods
		#region Public static properties 
	
		[Alnotor.DataCollection.LocalizedName("Units", "ru-RU")]
		[Alnotor.DataCollection.LocalizedName("Units", "")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.UnitCollection()")]
		public static Alnotor.Warehouse.UnitCollection Units 
		{ 
			get 
			{ 
				return units; 
			} 
		} 
		/// <summary>
		/// Set directly, with no check and no change hook, unlike the Unit properties.
		/// </summary>
		public static System.String Version 
		{ 
			get 
			{ 
				return version; 
			} 
			set
			{
				version = value;
			}
		} 
		#endregion //Public  properties
	}
}
