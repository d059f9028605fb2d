using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Xunit;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests.XmlSerializerModel
{
	public enum TestFlags
	{
		A = 0,
		B = 1,
		C = 2,
		D = 3
	}

	public enum TestSigned
	{
		Unknown = -1,
		None = 0,
		One = 1
	}
}

namespace Enterprise.Tests
{
	using Enterprise.Tests.XmlSerializerModel;

	public class XmlSerializerTests
	{
		// As the product's callers fill a serializer (115 WarehouseModelReference.FillSerializer).
		private static DcXmlSerializer NewSerializer()
		{
			DcXmlSerializer serializer = new DcXmlSerializer();
			serializer.TypeProvider.AddAssembly(typeof(TestFlags).Assembly);
			if (!SerializationContext.TryOutNamespaces.Contains("Enterprise.Tests.XmlSerializerModel"))
				SerializationContext.TryOutNamespaces.Add("Enterprise.Tests.XmlSerializerModel");
			return serializer;
		}

		[Fact]
		public void StoredTypeNameItCannotResolveThrowsSerializationException()
		{
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><NoSuchStoredType number=\"1\" />";
			SerializationException e = Assert.Throws<SerializationException>(() => NewSerializer().Deserialize(xml));
			Assert.Contains("NoSuchStoredType", e.Message);
		}

		// Convertion (how the serializer turns attribute text into values): framework converters,
		// the joined VersionConverter, and the enum rule for mixed names and numbers.
		[Fact]
		public void ConvertionReadsConvertersAndEnumMixes()
		{
			Assert.Equal(new TimeSpan(1, 2, 3), Convertion.Convert("01:02:03", typeof(TimeSpan)));
			Assert.Equal(new Version(1, 2, 3, 4), Convertion.Convert("1.2.3.4", typeof(Version)));
			Assert.Equal(TestFlags.D, Convertion.ConvertEnumFromString("B, C", typeof(TestFlags)));
			Assert.Equal(TestFlags.A, Convertion.ConvertEnumFromString(null, typeof(TestFlags)));
		}

		// A stored number of an enum that has a negative member gives the member of that number.
		[Fact]
		public void ConvertionReadsANumberOfAnEnumWithANegativeMember()
		{
			Assert.Equal(TestSigned.One, Convertion.ConvertEnumFromString("1", typeof(TestSigned)));
		}

		// An enum value to its number, by 051's Alnotor.Convertion and the serializer's: the enum's converter gives
		// only text, so the built-in conversion does it.
		[Fact]
		public void ConvertionTurnsAnEnumValueIntoItsNumber()
		{
			Assert.Equal(2, Convertion.Convert(TestFlags.C, typeof(int)));
			Assert.Equal(2, global::Alnotor.Convertion.Convert(TestFlags.C, typeof(int)));
		}

		// A product's packings point back at it (XmlSerializationType.Reference): the back-reference is written only as
		// the reference to the product already written, and left out where the write keeps no references (as the
		// products book writes); reading gives the packings their product back either way.
		[Fact]
		public void BackReferenceIsNeverWrittenAsTheObject()
		{
			foreach (bool notUseRefs in new[] { false, true })
			{
				DcXmlSerializer serializer = Alnotor.Warehouse.WarehouseModel.CreateSerializer();
				serializer.NotUseRefs = notUseRefs;
				var product = new Alnotor.Warehouse.Product { Id = "p1", Name = "Milk" };
				product.Packings.Add(new Alnotor.Warehouse.Packing { Id = "box", Name = "box of 6", UnitsQuantity = 6m });

				string xml = serializer.Serialize(product);
				var loaded = (Alnotor.Warehouse.Product)serializer.Deserialize(xml);

				Assert.Single(System.Text.RegularExpressions.Regex.Matches(xml, "Milk"));
				Assert.Equal(notUseRefs ? 0 : 1, System.Text.RegularExpressions.Regex.Matches(xml, "<Product>ref:0</Product>").Count);
				Assert.Same(loaded, loaded.Packings.Product);
				Assert.Same(loaded, loaded.Packings.FindById("box").Product);
			}
		}

		// 051's helper service made without a type provider takes an ArrayList by the ArrayList helper: its schema is
		// the list's own, and its data is read from the list.
		[Fact]
		public void HelperServiceDescribesAnArrayListAsAList()
		{
			var service = new global::Alnotor.Xml.XmlSerializationHelperService();
			global::Alnotor.Xml.XmlSerializationSchema schema = service.GetSerializationSchema(typeof(ArrayList));
			Assert.Null(schema["key"]);
			Assert.NotNull(service.GetObjectData(schema, new ArrayList { 1, 2 }));
		}

		// A write to a file with a helper given leaves the whole document in it, and the file free to read.
		[Fact]
		public void SerializeToAFileWithAHelperLeavesTheWholeDocument()
		{
			DcXmlSerializer serializer = Alnotor.Warehouse.WarehouseModel.CreateSerializer();
			string path = Path.GetTempFileName();
			try
			{
				serializer.Serialize(new Alnotor.Warehouse.Product { Id = "p1", Name = "Milk" }, serializer.Helper, path);
				Assert.Equal("Milk", ((Alnotor.Warehouse.Product)serializer.DeserializeFile(path)).Name);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
