/*
 * A reference book of units that holds a unit collection and a version string. The constructor
 * starts with an empty collection and an empty version, registers this assembly with
 * SerializationContext if it is not already registered, and gets the reader for the
 * "Alnotor.Warehouse.UnitsBook" key. Persist asks that reader to write singleton data under the
 * same key.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Справочник единиц измерения. Подробнее смотрите <see cref="Unit">Unit</see>
	/// </summary>
	[ProgId("Alnotor.Warehouse.UnitsBook")]
	[ClassInterface(ClassInterfaceType.AutoDual), Guid("e8b319bc-c73c-4f1e-83bc-7ef9c8eaa88f")]
	[EntityBind("Alnotor.Warehouse.UnitsBook")]
	public class UnitsBook : BusinessObject
	{
		/// <summary>
		/// Marked NonSerialized so the reader is not part of the object's serialized state.
		/// </summary>
		[NonSerialized]
		ISerializationReader dataReader;
		UnitCollection units;

		string version;

		public UnitsBook()
		{
			units = new UnitCollection();
			version = String.Empty;

            // The Contains check stops the assembly from being added again each time another
            // UnitsBook is constructed.
            if (!SerializationContext.RegisteredAssemblies.Contains(typeof(UnitsBook).Assembly))
                SerializationContext.RegisteredAssemblies.Add(typeof(UnitsBook).Assembly);

			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.UnitsBook");
		}

		public void Persist()
		{
			dataReader.WriteSingletonData("Alnotor.Warehouse.UnitsBook", typeof(UnitsBook));
		}

		/// <summary>
		/// Коллекция единиц измерения в справочнике.
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.UnitCollection()")]
		public UnitCollection Units
		{
			get { return units; }
		}

		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		/// <summary>
		/// Assigns a newly generated GUID string, so each call gives a different version from the
		/// one before.
		/// </summary>
		public void UpdateVersion()
		{
			version = System.Guid.NewGuid().ToString();
		}
	}
}
