using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Сборник всех добавленных к товарам поиска пользователем
	/// </summary>
	[ComVisible(true)]
	[ProgIdAttribute("Alnotor.Warehouse.UserAddedProducts")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("7D437CE2-D893-4572-8F47-0CCAF5535E53")]
	[EntityBind("Alnotor.Warehouse.UserAddedProducts")]
	public class UserAddedProducts
	{
		[NonSerialized]
		ISerializationReader dataReader;

		ProductCollection products = new ProductCollection();
		[DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
		public ProductCollection Products
		{
			get { return products; }
		}

		IdReplacementCollection idReplacements = new IdReplacementCollection();
		[DefaultValue("code: new Alnotor.Warehouse.IdReplacementCollection()")]
		public IdReplacementCollection IdReplacements
		{
			get { return idReplacements; }
		}

		public UserAddedProducts()
		{
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(UserAddedProducts).Assembly))
				SerializationContext.RegisteredAssemblies.Add(typeof(UserAddedProducts).Assembly);
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.UserAddedProducts");
		}

		public void Persist()
		{
			dataReader.WriteSingletonData("Alnotor.Warehouse.UserAddedProducts", this);
		}
	}
}
